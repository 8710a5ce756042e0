using System;
using System.IO;
using System.Reflection.Emit;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, from a new process state, and drives it as a player.
/// </summary>
public static class TestGame
{
    static string _prefsFolder;

    /// <summary>A new process with an empty save: no objects, no prefs, fresh game statics.</summary>
    public static void fresh()
    {
        _prefsFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        newProcess();
    }

    /// <summary>A new process on the same save folder (what a restart of the app sees).</summary>
    public static void newProcess()
    {
        Host.Reset();
        Application.persistentDataPath = _prefsFolder;
        AdNetworkStandIn.reset();
        // Static initializers run once per real process; a new game process runs them again.
        runStaticInitializer(typeof(Persistence));
        runStaticInitializer(typeof(APP));
        typeof(Translator.Translator).GetField("_translator", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>The runtime runs a type's static constructor once; a direct call runs it again.</summary>
    static void runStaticInitializer(Type type)
    {
        var method = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        method.Invoke(null, null);
    }

    /// <summary>fresh() then the example's start: scene built, loaded, playing, one frame run.</summary>
    public static void start()
    {
        fresh();
        Scene.start();
    }

    public static GameObject find(string path)
    {
        return Commands.find(path);
    }

    public static T get<T>(string path) where T : Component
    {
        GameObject go = find(path);
        Assert.True(go, "no active object at " + path);
        return go.GetComponent<T>();
    }

    /// <summary>A tap, as the host gives it: only on an active, interactable button.</summary>
    public static void click(string path)
    {
        Button button = get<Button>(path);
        Assert.True(button.interactable, path + " is disabled");
        Commands.run("click " + path);
    }

    public static string text(string path)
    {
        return get<Text>(path).text;
    }

    public static bool shown(string path)
    {
        return find(path);
    }

    public static void hit(string path)
    {
        Commands.run("hit " + path);
    }

    /// <summary>A press that begins at the first screen point and is held through the others, a frame each, then released.</summary>
    public static void press(params Vector3[] points)
    {
        foreach (Vector3 point in points)
        {
            Input.SetMouse(point, true);
            Host.Frame();
        }
        Host.Frame();
    }

    public static void wait(float seconds)
    {
        Host.Run(seconds);
    }

    /// <summary>Menu -> worlds -> world -> level button n (1-based on the first page).</summary>
    public static void openLevel(string world, int n)
    {
        click("Canvas/Menu/Play");
        click("Canvas/Worlds/" + world);
        click("Canvas/Levels/Pages/Page(Clone)/Level(Clone)[" + n + "]");
    }

    public static string levelPath(int id)
    {
        return "SandBox/Level/level_" + id + "(Clone)";
    }

    /// <summary>Plays the loaded level, collects stars stars and touches the flag, then lets the report come up.</summary>
    public static void complete(int id, int stars)
    {
        click("Canvas/HUD/Action");
        for (int i = 1; i <= stars; i++)
        {
            hit(levelPath(id) + "/Esencials/Stars/Star" + i);
        }
        hit(levelPath(id) + "/Esencials/Flag");
        wait(4);
    }
}
