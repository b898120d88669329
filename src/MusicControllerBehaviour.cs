using UnityEngine;

/// <summary>
/// Plays the song twice: fakeMusic runs lead seconds ahead of music, so that enemies can be sent
/// down their lanes before music plays their notes.
/// </summary>
public class MusicControllerBehaviour : MonoBehaviour
{
    public TextAsset song;
    public float lead = 3;

    public MidiPlayer music;
    public MidiPlayer fakeMusic;

    void Awake()
    {
        // music starts lead seconds before the song, so every note comes after its fake one.
        music = new MidiPlayer(song.bytes, -lead);
        fakeMusic = new MidiPlayer(song.bytes, 0);
    }

    void Update()
    {
        music.Update(Time.deltaTime);
        fakeMusic.Update(Time.deltaTime);
    }

    public void Play()
    {
        music.Play();
        fakeMusic.Play();
    }

    public void Stop()
    {
        music.Stop();
        fakeMusic.Stop();
    }
}
