using System;
using System.IO;
using System.Linq;
using com.xstargame.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test afresh (no objects, empty PlayerPrefs, the given SDK states, a seeded Random) and
/// plays it as the start program does.
/// </summary>
static class Game
{
    public static void Start(string states = "", int seed = 1, Action prefs = null)
    {
        StandIn.Reset();
        UnityEngine.Debug.lines.Clear();
        U3dPlugin.calls.Clear();
        U3dPlugin.events.Clear();
        U3dPlugin.statesPath = Path.GetTempFileName();
        // States come as "key=value" pairs joined by semicolons, and each pair is written as its
        // own line.
        File.WriteAllText(U3dPlugin.statesPath, states.Replace(";", "\n"));
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.Load(null);
        // Runs after the in-memory reset and before Program.Start, so the values it sets are the
        // ones the start reads.
        prefs?.Invoke();
        Program.Start();
    }

    public static void Click(string name) { Assert.True(Program.Click(name), "click " + name); }
    public static void Wait(float seconds) { StandIn.Run(seconds); }
    public static GameObject Find(string name) { return StandIn.objects.First(g => g.name == name); }
    public static bool Shown(string name) { return StandIn.objects.Any(g => g.name == name && g.activeInHierarchy); }
    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    public static string Sprite(string name) { return Find(name).GetComponent<Image>().overrideSprite.name; }
    public static T Get<T>() { return StandIn.objects.Select(g => g.GetComponent<T>()).First(c => c != null); }
    public static int Sent(string type) { return U3dPlugin.events.Count(e => e[0] == type); }
    public static bool Logged(string line) { return UnityEngine.Debug.lines.Any(l => l.Contains(line)); }
}
