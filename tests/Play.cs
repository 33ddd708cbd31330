// Drives the game as the start command does: a new start at LevelList, then typed commands.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A new start of the game; the lines that it printed.</summary>
    public static List<string> Start() => Host.Start();

    /// <summary>Runs the commands; every line that they printed.</summary>
    public static List<string> Run(params string[] commands) => commands.SelectMany(Host.Execute).ToList();

    /// <summary>The "show" line of an object.</summary>
    public static string Show(string name) => Host.Execute("show " + name).Single();

    /// <summary>The world x of an active object.</summary>
    public static float X(string name) => Host.Find(name).transform.position.x;
}
