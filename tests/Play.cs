using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scenes are one engine's state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>Clears PlayerPrefs, saves the given ints, builds the scene as the player does and runs its first second.</summary>
    public static T Scene<T>(Func<T> build, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        var script = build();
        Scenes.Run();
        return script;
    }

    /// <summary>What the action wrote: the analytics and ad lines of the SDK.</summary>
    public static string Output(Action action)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }
}
