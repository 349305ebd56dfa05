// Starts the game in this process as the start command does (a new launch: fresh statics, the
// start's scene set-ups, scene 0) and plays it with the start's typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly StringWriter output = new StringWriter();
    internal static string Data;
    static Dictionary<FieldInfo, object> initial;

    /// <summary>Output printed since the last launch.</summary>
    internal static string Output => output.ToString();

    /// <summary>A new launch of the program; a fresh player unless the data folder of a former launch is given.</summary>
    internal static void Launch(string data = null, int seed = 1, bool loadScene0 = true)
    {
        Data = data ?? Directory.CreateTempSubdirectory("squid").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
        Environment.SetEnvironmentVariable("PING_ADDRESS", "127.0.0.1");
        // The game's statics as their initializers set them, read at the first launch: invoking a
        // type initializer again does not run it again.
        initial ??= typeof(Preloader).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (f, value) in initial) f.SetValue(null, value);
        Engine.Reset();
        output.GetStringBuilder().Clear();
        Engine.Out = output;
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        if (loadScene0) Engine.Load(0);
    }

    /// <summary>Runs the typed commands and returns what they printed.</summary>
    internal static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string c in commands) Program.Command(c);
        return output.ToString().Substring(from);
    }

    internal static int Pref(string key) => PlayerPrefs.GetInt(key);
}
