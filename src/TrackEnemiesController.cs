using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends one enemy down the lane for each of the lane's notes in the fake music, hopping a tile
/// every HOP_DURATION, so that it lands on the last tile, in front of the player, on the note's time
/// in the music.
/// </summary>
public class TrackEnemiesController
{
    public enum BeatState
    {
        NONE, ACCEPT, AFTER
    }

    private const string ENEMY_PATH = "Prefabs/Enemy";
    private const float HOP_DURATION = 0.25f;
    private const float ACCEPT_WINDOW = 0.15f;
    private const float FACE_HEIGHT = 1f;

    private class PlannedEnemy
    {
        public float seconds;
        public int tile = -1;
        public EnemyBehaviour enemy;
    }

    private int channel;
    private TrackController track;
    private GameObject enemyPrefab;

    private List<PlannedEnemy> plannedEnemies = new List<PlannedEnemy>();

    public void Initialize(int index, TrackController track)
    {
        channel = Channels.tracksToChannelsDictionary[index];
        this.track = track;
        enemyPrefab = Resources.Load<GameObject>(ENEMY_PATH);
    }

    public void PlanNextMove(int channel, float seconds)
    {
        if (channel == this.channel)
        {
            plannedEnemies.Add(new PlannedEnemy { seconds = seconds });
        }
    }

    public void UpdatePlanner(float seconds)
    {
        Vector3[] tiles = track.tilePositions;
        int last = tiles.Length - 1;

        foreach (PlannedEnemy planned in plannedEnemies)
        {
            // The tile it must be on next: the last one on its note, one further back every hop before.
            int tile = Mathf.Min(last, last - Mathf.FloorToInt((planned.seconds - seconds) / HOP_DURATION));
            if (tile <= planned.tile)
            {
                continue;
            }

            if (planned.tile < 0)
            {
                GameObject created = (GameObject)GameObject.Instantiate(enemyPrefab, tiles[0], enemyPrefab.transform.rotation);
                planned.enemy = created.GetComponent<EnemyBehaviour>();
            }
            planned.enemy.JumpTo(tiles[tile], planned.seconds - (last - tile) * HOP_DURATION - seconds);
            planned.tile = tile;
        }
    }

    /// <summary>
    /// For the front enemy still alive: ACCEPT within ACCEPT_WINDOW of its note, AFTER once that
    /// has passed.
    /// </summary>
    public BeatState GetBeatState(float seconds)
    {
        while (plannedEnemies.Count > 0 && plannedEnemies[0].tile >= 0 && !plannedEnemies[0].enemy.alive)
        {
            plannedEnemies.RemoveAt(0);
        }
        if (plannedEnemies.Count == 0 || seconds < plannedEnemies[0].seconds - ACCEPT_WINDOW)
        {
            return BeatState.NONE;
        }
        return seconds <= plannedEnemies[0].seconds + ACCEPT_WINDOW ? BeatState.ACCEPT : BeatState.AFTER;
    }

    public EnemyBehaviour GetEnemy()
    {
        return plannedEnemies[0].enemy;
    }

    public Vector3 GetDestinedEnemyFacePosition()
    {
        return track.tilePositions[track.tilePositions.Length - 1] + Vector3.up * FACE_HEIGHT;
    }
}
