using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts every test from a new game: no objects, the game's singletons dropped, PlayerPrefs and the
/// server stand-in on new files in a temporary folder.
/// </summary>
public static class TestHost
{
    public static string Folder;

    public static void Fresh()
    {
        PlayerLoop.Reset();
        ObjMsgCenter.instance.UnRegisteAll();
        // the message center stays (managers keep it in static fields); its observers go
        foreach (Type type in typeof(GameController).Assembly.GetTypes())
            if (type != typeof(ObjMsgCenter)) DropSingletons(type);
        DropSingletons(typeof(GameServer.Server));
        FacebookUnityPlugin.Logout();
        Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        PlayerPrefs.path = Path.Combine(Folder, "prefs.json");
        GameServer.Server.DataPath = Path.Combine(Folder, "server.json");
    }

    /// <summary>A new program start on the same PlayerPrefs and server files (no scene loaded yet).</summary>
    public static void Restart()
    {
        string prefs = PlayerPrefs.path, server = GameServer.Server.DataPath;
        Fresh();
        PlayerPrefs.path = prefs;
        GameServer.Server.DataPath = server;
    }

    /// <summary>A new game, started as the host starts it: the first scene loaded.</summary>
    public static void StartGame()
    {
        Fresh();
        Host.Program.Start();
    }

    /// <summary>Runs a host command, as a line of standard input.</summary>
    public static string Run(string line)
    {
        return Host.Program.Execute(line);
    }

    /// <summary>A pointer click on the object at PATH that something handles, then a frame, so a screen it
    /// opens starts.</summary>
    public static void Click(string path)
    {
        string said = Run("click " + path);
        Assert.StartsWith("clicked ", said);
        Assert.DoesNotContain("nothing handles", said);
        Run("frames 1");
    }

    // a static field holding an instance of its own class is a singleton: drop it
    static void DropSingletons(Type type)
    {
        if (type.ContainsGenericParameters) return;
        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (!field.IsLiteral && !field.IsInitOnly && field.FieldType == type)
                field.SetValue(null, null);
    }
}
