using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the game's static lists, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scene that the example builds, from empty shared lists, and plays it by the
/// example's commands.
/// </summary>
static class Play
{
    public static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
    public static readonly string Other = Path.Combine(AppContext.BaseDirectory, "Data");

    public static void Reset()
    {
        Engine.Reset();
        Document.documents.Clear();
        Category.categories.Clear();
        ZoneGenerator._instance = null;
    }

    public static Game Start(string folder)
    {
        Reset();
        var game = new Game(folder);
        game.Start();
        return game;
    }

    /// <summary>
    /// From the start screen through the chapter to the chosen mode's first document.
    /// </summary>
    public static Game ToMode(string modeButton, string folder = null)
    {
        Game game = Start(folder ?? Shipped);
        game.Do("click PlayButton", "wait 1", "click IntroClose", "wait 1", "click Chapter1", "wait 1", "click IntroClose", "wait 1", "click " + modeButton, "click");
        return game;
    }

    /// <summary>
    /// What the last command printed, then the screen.
    /// </summary>
    public static string Do(this Game game, params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
            output = game.Run(command);
        return output;
    }

    /// <summary>
    /// The colours of the shown grid parts, in order.
    /// </summary>
    public static string[] Grid(string screen)
    {
        return screen.Split('\n').Where(x => x.StartsWith("GridPart(Clone): ")).Select(x => x.Split(' ')[2].TrimEnd(',')).ToArray();
    }
}
