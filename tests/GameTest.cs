using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens the game's scene as the example does, with PlayerPrefs cleared, and drives it
/// with the example's commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Scene.Open();
    }

    /// <summary>Runs the commands and returns what the game printed.</summary>
    protected static string Run(params string[] commands)
    {
        return Capture(() => { foreach (string c in commands) Commands.Run(c); });
    }

    protected static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static T Get<T>(string name) where T : Component { return Commands.Find(name).GetComponent<T>(); }
    protected static float Alpha(string name) { return Get<UIWidget>(name).alpha; }

    /// <summary>A 22050 Hz WAV file: silence, then a tone of the amplitude, for the microphone.</summary>
    protected static string Wav(double amplitude, double seconds, double silence = 0)
    {
        string path = Path.Combine(Path.GetTempPath(), "tone_" + amplitude + "_" + seconds + "_" + silence + ".wav");
        int quiet = (int)(22050 * silence), n = quiet + (int)(22050 * seconds);
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF"u8);
            w.Write(36 + 2 * n);
            w.Write("WAVEfmt "u8);
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(22050);
            w.Write(44100);
            w.Write((short)2);
            w.Write((short)16);
            w.Write("data"u8);
            w.Write(2 * n);
            for (int i = 0; i < n; i++) w.Write((short)(i < quiet ? 0 : amplitude * 32767 * Math.Sin((i - quiet) * 0.1)));
        }
        return path;
    }
}
