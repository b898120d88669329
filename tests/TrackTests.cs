/*
 * Drives the track and enemy controllers frame by frame and checks what the player would see. The
 * first test follows one enemy to the last tile of lane 0, which it must reach on its note at 3
 * seconds and not before, while the beat state passes NONE, ACCEPT and AFTER, then falls back to
 * NONE once the enemy is dead. The second checks that a note on channel 1 tints only lane 1's
 * tiles.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrackTests
{
    [Fact]
    public void AnEnemyLandsOnTheLastTileOnItsNoteAndItsWindowOpensThenPasses()
    {
        Game.Load();
        TrackController track = new TrackController();
        track.Initialize(0);
        TrackEnemiesController enemies = new TrackEnemiesController();
        enemies.Initialize(0, track);
        enemies.PlanNextMove(0, 3);
        enemies.PlanNextMove(1, 3);
        Vector3 lastTile = GameObject.Find("Track0").transform.GetChild(7).position;

        float start = Time.time;
        List<TrackEnemiesController.BeatState> states = new List<TrackEnemiesController.BeatState>();
        bool landedEarly = false, landedOnTime = false;
        for (float seconds = 0; seconds < 3.5f; seconds = Time.time - start)
        {
            Host.Frame(Game.FRAME);
            // Time is read again after the frame, so the checks and the planner see this frame's
            // clock.
            seconds = Time.time - start;
            EnemyBehaviour[] spawned = Object.FindObjectsOfType<EnemyBehaviour>();
            if (spawned.Length > 0)
            {
                Assert.Single(spawned);
                // Half a frame's margin for the float clock.
                landedEarly |= seconds < 3 - Game.FRAME / 2 && spawned[0].transform.position == lastTile;
                landedOnTime |= seconds < 3 + Game.FRAME / 2 && spawned[0].transform.position == lastTile;
            }
            enemies.UpdatePlanner(seconds);
            TrackEnemiesController.BeatState state = enemies.GetBeatState(seconds);
            // Only changes are stored, so the list holds the sequence of states rather than one
            // entry per frame.
            if (states.Count == 0 || states[states.Count - 1] != state)
            {
                states.Add(state);
            }
        }

        Assert.False(landedEarly);
        Assert.True(landedOnTime);
        Assert.Equal(new[] { TrackEnemiesController.BeatState.NONE, TrackEnemiesController.BeatState.ACCEPT, TrackEnemiesController.BeatState.AFTER }, states);
        enemies.GetEnemy().alive = false;
        Assert.Equal(TrackEnemiesController.BeatState.NONE, enemies.GetBeatState(Time.time - start));
    }

    [Fact]
    public void ALanesNoteFlashesOnlyThatLanesTiles()
    {
        // Beat 4 is 2 seconds into the song; music reaches it the lead later.
        Game.Load(Game.Note(1, 4));
        Game.Run(2 + Game.Music.lead + 0.1f);

        for (int track = 0; track < 3; track++)
        {
            Transform lane = GameObject.Find("Track" + track).transform;
            for (int i = 0; i < lane.childCount; i++)
            {
                // A tile counts as flashed when its color is not white, so lanes 0 and 2 must stay
                // white.
                Assert.Equal(track == 1, lane.GetChild(i).renderer.material.color != Color.white);
            }
        }
    }
}
