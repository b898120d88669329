/*
 * Tests of the gameplay scene, loaded through Game on songs built from chosen notes. They run
 * frames and press keys, then check what was printed, the objects in the scene, the camera and the
 * music. Notes fall half a second a beat, and time adds up across calls within a test.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    static Vector3 CameraPosition
    {
        get { return Camera.main.transform.position; }
    }

    [Fact]
    public void AKeyInTheWindowPunchesTheEnemyWithAFistThatFliesToItsFaceAndBack()
    {
        Game.Load(Game.Note(0, 4));
        // The channel-0 note at beat 4 falls 2 seconds in. Running the music's lead on top puts
        // the key where the test expects it to land in the note's window.
        Game.Run(2 + Game.Music.lead);
        // The fist is expected to pass within 0.1 of this point, one unit above the eighth child
        // of Track0.
        Vector3 face = GameObject.Find("Track0").transform.GetChild(7).position + Vector3.up;

        string output = Game.Output(Game.Key);

        Assert.Contains("Sound: punch", output);
        Assert.DoesNotContain("Sound: hurt", output);
        Assert.Empty(Object.FindObjectsOfType<EnemyBehaviour>());
        Assert.Null(GameObject.Find("TutorialText"));
        float nearest = float.MaxValue;
        // The loop stops when the fist is gone or after 60 frames, keeping the nearest distance
        // seen. The fist must have gone by then.
        for (int i = 0; i < 60 && Object.FindObjectOfType<FistBehaviour>() != null; i++)
        {
            nearest = Mathf.Min(nearest, Vector3.Distance(Object.FindObjectOfType<FistBehaviour>().transform.position, face));
            Host.Frame(Game.FRAME);
        }
        Assert.InRange(nearest, 0, 0.1f);
        Assert.Null(Object.FindObjectOfType<FistBehaviour>());
    }

    [Fact]
    public void AKeyWithNoEnemyAndAnEnemyLeftAloneEachHurtAndShakeTheCamera()
    {
        Game.Load(Game.Note(0, 4));
        // At 1 second no enemy is near, so the key hurts.
        Game.Run(1);
        Vector3 still = CameraPosition;

        string output = Game.Output(() =>
        {
            Game.Key();
            // The shake is added after the camera's Update, so it shows from the next frame.
            Host.Frame(Game.FRAME);
            Assert.NotEqual(still, CameraPosition);
            Game.Run(0.5f);
            Assert.Equal(still, CameraPosition);
            // About 1.53 seconds have run, so this reaches just past 2 seconds plus the lead,
            // where the one enemy still waits. In the next 0.3 seconds it passes unpunched and
            // hurts a second time.
            Game.Run(2 + Game.Music.lead - 1.5f);
            Assert.Single(Object.FindObjectsOfType<EnemyBehaviour>());
            Game.Run(0.3f);
        });

        Assert.Equal(2, Regex.Matches(output, "Sound: hurt").Count);
        Assert.Empty(Object.FindObjectsOfType<EnemyBehaviour>());
        // The tutorial text stays because no punch landed. The first test sees it gone after one.
        Assert.NotNull(GameObject.Find("TutorialText"));
    }

    [Fact]
    public void HealthComesBackUntilTheLastHitThenTheMusicStopsAndTheLevelReloads()
    {
        // The only note is 20 seconds in, so each key here finds no enemy and hurts.
        Game.Load(Game.Note(3, 40));
        GameplayBehaviour gameplay = Object.FindObjectOfType<GameplayBehaviour>();
        Game.Run(1);

        string output = Game.Output(() =>
        {
            Game.Key();
            Game.Key();
            // Two seconds bring one point back, so two more hits leave a little health.
            Game.Run(2.1f);
            Game.Key();
            Game.Key();
        });
        Assert.DoesNotContain("death", output);

        // The fifth hit, with one point regained, is the last.
        output = Game.Output(Game.Key);
        Assert.Contains("Sound: death", output);
        float stoppedAt = Game.Music.music.seconds;
        // For 1.9 seconds after death the music stays stopped and the same gameplay object stays.
        // By 2.1 seconds the level has reloaded.
        Game.Run(1.9f);
        Assert.Equal(stoppedAt, Game.Music.music.seconds);
        Assert.Same(gameplay, Object.FindObjectOfType<GameplayBehaviour>());

        Game.Run(0.2f);
        Assert.NotSame(gameplay, Object.FindObjectOfType<GameplayBehaviour>());
        // The reloaded music starts at minus the lead and has run at most about 0.1 seconds.
        Assert.InRange(Game.Music.music.seconds, -Game.Music.lead, 0.1f - Game.Music.lead);
    }

    [Fact]
    public void EachChapterNoteStartsTheNextChapterThroughTheEndingWhichReloadsTheLevel()
    {
        List<NAudio.Midi.MidiEvent> notes = new List<NAudio.Midi.MidiEvent>();
        for (int i = 1; i <= 17; i++)
        {
            // Beats 2 to 34, so the notes fall at 1 to 17 seconds.
            notes.Add(Game.Note(Channels.EFFECT, 2 * i));
        }
        Game.Load(notes.ToArray());
        GameplayBehaviour gameplay = Object.FindObjectOfType<GameplayBehaviour>();
        // fullnightMask starts at -1, so the check for 0 fails if full night never comes.
        // seminightMask starts at 0, which the check for 1 << 8 also rejects.
        int seminightMask = 0, fullnightMask = -1;
        bool lightsFlew = false, wallsFlew = false, speakersCame = false;

        string output = Game.Output(() =>
        {
            Host.Frame(Game.FRAME);
            Assert.IsType<EffectsChaptersController.FirstEffectsChapter>(EffectsChaptersController.Get().GetCurrentEffectsChapter());
            // 17 chapter notes two beats apart end before 40 seconds.
            for (int frame = 0; frame < 40 / Game.FRAME && gameplay == Object.FindObjectOfType<GameplayBehaviour>(); frame++)
            {
                Host.Frame(Game.FRAME);
                EffectsChaptersController.EffectsChapter chapter = EffectsChaptersController.Get().GetCurrentEffectsChapter();
                if (chapter is EffectsChaptersController.SeminightEffectsChapter)
                {
                    seminightMask = Camera.main.cullingMask;
                    lightsFlew |= GameObject.Find("Lights").transform.childCount > 0;
                }
                if (chapter is EffectsChaptersController.FullnightEffectsChapter)
                {
                    fullnightMask = Camera.main.cullingMask;
                }
                if (chapter is EffectsChaptersController.ExplodeEffectsChapter)
                {
                    // Unlike the |= checks around it, this is overwritten on each explode frame,
                    // so it keeps the state of the last such frame.
                    wallsFlew = !GameObject.Find("sciana1").rigidbody.isKinematic && !GameObject.Find("sufit").rigidbody.isKinematic;
                    speakersCame |= GameObject.Find("Speakers").transform.childCount > 0;
                }
            }
            // The reloaded scene starts on its first frame.
            Host.Frame(Game.FRAME);
        });

        // The greedy \S+ leaves the second group the text after the last plus, the inner name of a
        // nested type.
        MatchCollection started = Regex.Matches(output, @"Chapter index (\d+) named \S+\+(\w+) started");
        // One start at load, one for each of the 17 notes, and one for the reloaded scene make 19.
        // The first 18 count 0 to 17 in order.
        Assert.Equal(19, started.Count);
        for (int i = 0; i < 18; i++)
        {
            Assert.Equal(i.ToString(), started[i].Groups[1].Value);
        }
        Assert.Equal("SecondEffectsChapter", started[1].Groups[2].Value);
        Assert.Equal("EndingEffectsChapter", started[17].Groups[2].Value);
        Assert.Equal("FirstEffectsChapter", started[18].Groups[2].Value);
        // Seminight shows layer 8 alone, and full night shows no layer.
        Assert.Equal(1 << 8, seminightMask);
        Assert.True(lightsFlew);
        Assert.Equal(0, fullnightMask);
        Assert.True(wallsFlew);
        Assert.True(speakersCame);
        Assert.Contains("Sound: explosion", output);
    }

    [Fact]
    public void AudioManagerWarnsOfAMissingClipTurnsDuplicatesDownAndRemovesEndedSounds()
    {
        Game.Load();
        Host.Frame(Game.FRAME);
        AudioManager audio = AudioManager.Get();
        AudioManager.SoundConfig duplicates = new AudioManager.SoundConfig { volumeDownIfDuplicated = true };

        // A name with no clip gives null and prints the warning checked below.
        string output = Game.Output(() => Assert.Null(audio.PlaySound("missing")));
        AudioManager.Sound first = audio.PlaySound("hurt", duplicates);
        AudioManager.Sound second = audio.PlaySound("hurt", duplicates);
        AudioManager.Sound looped = audio.PlaySound("punch", new AudioManager.SoundConfig { loop = true });
        // Pitch changes only after the looped sound has started, so only the last sound plays at
        // half pitch.
        audio.globalPitch = 0.5f;
        AudioManager.Sound slow = audio.PlaySound("punch");

        Assert.Contains("Warning: Audio: missing wasnt found.", output);
        Assert.Equal(1f, first.source.volume);
        Assert.Equal(0.75f, second.source.volume);
        // A sound goes one second after its clip's half second has played.
        Game.Run(1.4f);
        Assert.True(first.source != null);
        Game.Run(0.2f);
        Assert.True(first.source == null);
        // The looped sound is still there at 1.6 seconds, past where its half-second clip plus one
        // second would end.
        Assert.True(looped.source != null);
        // At half pitch the half second clip plays for a second.
        Game.Run(0.3f);
        // Times add up: the half-pitch sound should go at 1 + 1 = 2 seconds, so it is still there
        // at 1.9 and gone at 2.1.
        Assert.True(slow.source != null);
        Game.Run(0.2f);
        Assert.True(slow.source == null);
    }
}
