using UnityEngine;

/// <summary>
/// One lane: the scene object "Track" + index, whose children are its tiles from the far end to
/// the player. The lane's notes flash its tiles.
/// </summary>
public class TrackController
{
    public Vector3[] tilePositions;

    private TrackTileBehaviour[] tiles;
    private int channel;
    private bool noteOn;

    public void Initialize(int index)
    {
        channel = Channels.tracksToChannelsDictionary[index];

        Transform track = GameObject.Find("Track" + index).transform;
        tiles = new TrackTileBehaviour[track.childCount];
        tilePositions = new Vector3[track.childCount];
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i] = track.GetChild(i).GetComponent<TrackTileBehaviour>();
            tilePositions[i] = tiles[i].transform.position;
            tiles[i].Initialize();
        }
    }

    /// <summary>
    /// Only records the note; Update flashes the tiles on the main loop.
    /// </summary>
    public void ProcessNote(int channel)
    {
        if (channel == this.channel)
        {
            noteOn = true;
        }
    }

    public void Update()
    {
        if (noteOn)
        {
            noteOn = false;
            foreach (TrackTileBehaviour tile in tiles)
            {
                tile.Press();
            }
        }
    }
}
