/*
 * Checks that a song with a tempo change fires each note once, in order and on time from
 * fakeMusic, while music trails it by lead and takes no notes after Stop.
 */
using System.Collections.Generic;
using NAudio.Midi;
using UnityEngine;
using Xunit;

public class MusicTests
{
    [Fact]
    public void NotesFireOnceInOrderAtTheirTimesWithFakeMusicTheLeadAhead()
    {
        // 120 beats a minute, then 60 from beat 2: beats 1, 3 and 4 fall at 0.5, 2 and 3 seconds.
        Game.Load(new TempoEvent(500000, 0), Game.Note(0, 1), new TempoEvent(1000000, 2 * Game.TICKS_PER_BEAT), Game.Note(3, 3), Game.Note(1, 4));
        MusicControllerBehaviour music = Game.Music;
        float start = Time.time;
        List<float[]> played = new List<float[]>(), fakePlayed = new List<float[]>();
        // Each record holds the channel, the player's own song position, and real seconds since
        // the test began.
        music.music.AddMidiNoteOnListener((channel, note, velocity) => played.Add(new[] { channel, music.music.seconds, Time.time - start }));
        music.fakeMusic.AddMidiNoteOnListener((channel, note, velocity) => fakePlayed.Add(new[] { channel, music.fakeMusic.seconds, Time.time - start }));

        Game.Run(4);
        music.Stop();
        // Running on after Stop gives late notes time to arrive, so the counts below also show
        // nothing fires after it.
        Game.Run(3);

        float[][] expected = { new[] { 0, 0.5f }, new[] { 3, 2f }, new[] { 1, 3f } };
        Assert.Equal(3, fakePlayed.Count);
        for (int i = 0; i < expected.Length; i++)
        {
            Assert.Equal(expected[i][0], fakePlayed[i][0]);
            Assert.Equal(expected[i][1], fakePlayed[i][1], 3);
            // Notes are seen once per frame, so real time may trail a note by up to a frame but
            // never lead it.
            Assert.InRange(fakePlayed[i][2] - expected[i][1], -0.001f, Game.FRAME);
        }
        // music plays the lead later, and only its first note comes before Stop.
        Assert.Single(played);
        Assert.Equal(0, played[0][0]);
        Assert.InRange(played[0][2] - music.lead - 0.5f, -0.001f, Game.FRAME);
    }
}
