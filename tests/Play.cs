using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

/// <summary>Starts the example's story with its options and runs it, keeping the trace.</summary>
public static class Play
{
    public static StringWriter Out;

    public static Story Start(params string[] args)
    {
        Out = new StringWriter();
        Host.Output = Out;
        return new Story(Options.Parse(args));
    }

    /// <summary>Runs the story (the user included) until the condition holds, with no script error.</summary>
    public static void Until(this Story s, Func<bool> condition, float seconds = 400)
    {
        float end = Time.time + seconds;
        while (!condition())
        {
            Assert.True(Time.time < end && !Host.QuitCalled, "stalled:\n" + Tail());
            s.Step();
        }
        Assert.True(Host.Errors == 0, Tail());
    }

    /// <summary>Runs the frames alone, with no user.</summary>
    public static void Frames(Func<bool> condition, float seconds = 60) =>
        Assert.True(Host.RunUntil(condition, seconds), "stalled:\n" + Tail());

    public static string Tail() => string.Join("\n", Out.ToString().Split('\n').TakeLast(25));

    public static bool Has(string text) => Out.ToString().Contains(text);

    /// <summary>The dialogue lines played, in order.</summary>
    public static string[] Lines(string by = "") =>
        Regex.Matches(Out.ToString(), by + @"\S* plays (\d\d)\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

    public static string[] Range(int from, int to) => Enumerable.Range(from, to - from + 1).Select(i => i.ToString("00")).ToArray();
}
