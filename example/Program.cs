// The host program, in Unity's place: loads the "gameplay" scene and runs about 60 frames a second
// until Ctrl+C. Every key typed is a key press; the console shows what the game logs and the sounds
// that play.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    static int keys;

    public static void Main()
    {
        GameplayScene.Register();
        Host.LoadScene("gameplay");

        Thread keyboard = new Thread(() =>
        {
            while (true)
            {
                if (!Console.IsInputRedirected)
                {
                    Console.ReadKey(true);
                }
                else if (Console.In.Read() < 0)
                {
                    return;
                }
                Interlocked.Increment(ref keys);
            }
        });
        keyboard.IsBackground = true;
        keyboard.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            Thread.Sleep(16);
            if (Interlocked.Exchange(ref keys, 0) > 0)
            {
                Host.PressKey();
            }
            double now = clock.Elapsed.TotalSeconds;
            Host.Frame((float)(now - last));
            last = now;
        }
    }
}
