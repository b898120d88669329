using System.Collections.Generic;
using System.IO;
using System.Linq;
using NAudio.Midi;

/// <summary>
/// Plays a MIDI song silently: as its position in seconds advances, it fires each note-on to its
/// listeners once, in order, with channels counted from 0 as in Channels.
/// </summary>
public class MidiPlayer
{
    private const int DEFAULT_MICROSECONDS_PER_QUARTER_NOTE = 500000;

    public delegate void MidiNoteOnHandler(int channel, int note, int velocity);

    private class Note
    {
        public float seconds;
        public int channel, note, velocity;
    }

    public float seconds;

    private List<Note> notes = new List<Note>();
    private int nextNote;
    private bool playing;
    private MidiNoteOnHandler noteOnListeners;

    public MidiPlayer(byte[] song, float startSeconds)
    {
        seconds = startSeconds;

        MidiFile midi = new MidiFile(new MemoryStream(song), false);
        int microsecondsPerQuarterNote = DEFAULT_MICROSECONDS_PER_QUARTER_NOTE;
        double time = 0;
        long tick = 0;

        // Tempo changes stretch only the ticks after them, so the tracks are walked as one list.
        foreach (MidiEvent e in midi.Events.SelectMany(track => track).OrderBy(e => e.AbsoluteTime))
        {
            time += (e.AbsoluteTime - tick) * microsecondsPerQuarterNote / 1000000.0 / midi.DeltaTicksPerQuarterNote;
            tick = e.AbsoluteTime;

            TempoEvent tempo = e as TempoEvent;
            if (tempo != null)
            {
                microsecondsPerQuarterNote = tempo.MicrosecondsPerQuarterNote;
            }

            NoteOnEvent noteOn = e as NoteOnEvent;
            if (noteOn != null && noteOn.Velocity > 0)
            {
                notes.Add(new Note { seconds = (float)time, channel = noteOn.Channel - 1, note = noteOn.NoteNumber, velocity = noteOn.Velocity });
            }
        }
    }

    public void AddMidiNoteOnListener(MidiNoteOnHandler handler)
    {
        noteOnListeners += handler;
    }

    public void Play()
    {
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    /// <summary>
    /// While a note's listeners run, seconds is that note's time.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (!playing)
        {
            return;
        }

        float target = seconds + deltaTime;
        while (nextNote < notes.Count && notes[nextNote].seconds <= target)
        {
            Note note = notes[nextNote++];
            seconds = note.seconds;
            if (noteOnListeners != null)
            {
                noteOnListeners(note.channel, note.note, note.velocity);
            }
        }
        seconds = target;
    }
}
