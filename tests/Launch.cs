using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as a new process would: the engine stand-in reset, the game's own
/// statics (singletons, events, counters) set back to their first values, then the start's scenes.
/// </summary>
public static class Launch
{
    static readonly string[] standIns = { "UnityEngine", "VoxelBusters", "GoogleMobileAds", "AudienceNetwork", "AdColony",
        "GameAnalyticsSDK", "Sirenix", "ControlFreak2", "UnityStandardAssets" };
    static List<(FieldInfo field, object value)> firstValues;

    /// <summary>The saved-data folder of the current test.</summary>
    public static string DataPath { get; private set; }

    /// <summary>A first launch, with nothing saved; the splash screen is loaded.</summary>
    public static void Fresh()
    {
        if (DataPath != null)
            Directory.Delete(DataPath, true);
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Restart();
    }

    /// <summary>The game closed and started again, its saved data kept.</summary>
    public static void Restart()
    {
        firstValues ??= typeof(GameManager).Assembly.GetTypes()
            .Where(t => !t.ContainsGenericParameters && !standIns.Any(n => (t.Namespace ?? "").StartsWith(n)))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, f.GetValue(null))).ToList();
        foreach (var (field, value) in firstValues)
            field.SetValue(null, value);
        Host.Start(DataPath);
    }

    /// <summary>Runs the start's typed commands and returns what it printed.</summary>
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
                Host.Execute(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>A fresh launch taken past the splash screen to the main menu.</summary>
    public static string ToMainMenu()
    {
        Fresh();
        return Run("wait 4");
    }

    /// <summary>From the main menu through level and player selection into level 1, its brief still open.</summary>
    public static readonly string[] MenusToLevel1 =
        { "tap ConsentAccept", "tap PlayLevels", "wait 2", "tap Next", "wait 3", "tap InterstitialDismiss", "tap Play", "wait 6" };

    /// <summary>A fresh launch played through the menus into level 1, its brief closed.</summary>
    public static string ToLevel1()
    {
        return ToMainMenu() + Run(MenusToLevel1) + Run("tap HideBrief");
    }
}
