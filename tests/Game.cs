using System;
using System.IO;
using NAudio.Midi;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start program's gameplay scene on a song made in the test.
/// </summary>
static class Game
{
    public const float FRAME = 1 / 60f;
    public const int TICKS_PER_BEAT = 480;

    static Game()
    {
        GameplayScene.Register();
    }

    /// <summary>
    /// A note on a 0-based channel, at a beat counted from the song's start.
    /// </summary>
    public static MidiEvent Note(int channel, float beat)
    {
        return new NoteOnEvent((long)(beat * TICKS_PER_BEAT), channel + 1, 60, 100, 0);
    }

    public static byte[] Song(params MidiEvent[] events)
    {
        MidiEventCollection song = new MidiEventCollection(0, TICKS_PER_BEAT);
        song.AddTrack();
        long end = 0;
        foreach (MidiEvent e in events)
        {
            song.AddEvent(e, 0);
            end = Math.Max(end, e.AbsoluteTime);
        }
        song.AddEvent(new MetaEvent(MetaEventType.EndTrack, 0, end + TICKS_PER_BEAT), 0);
        song.PrepareForExport();
        string path = Path.GetTempFileName();
        MidiFile.Export(path, song);
        byte[] bytes = File.ReadAllBytes(path);
        File.Delete(path);
        return bytes;
    }

    /// <summary>
    /// Loads the gameplay scene on a song at 120 beats a minute: half a second a beat.
    /// </summary>
    public static void Load(params MidiEvent[] events)
    {
        Host.RegisterAsset(GameplayScene.SONG_PATH, new TextAsset(Song(events)));
        Host.LoadScene("gameplay");
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FRAME); i++)
        {
            Host.Frame(FRAME);
        }
    }

    public static void Key()
    {
        Host.PressKey();
        Host.Frame(FRAME);
    }

    public static MusicControllerBehaviour Music
    {
        get { return GameObject.Find("Camera").GetComponent<MusicControllerBehaviour>(); }
    }

    /// <summary>
    /// What the game prints while the action runs.
    /// </summary>
    public static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
