using System;
using System.IO;
using System.Reflection;
using UnityEngine;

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

    // a static field holding an instance of its own class is a singleton: drop it
    static void DropSingletons(Type type)
    {
        if (type.ContainsGenericParameters) return;
        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (!field.IsLiteral && !field.IsInitOnly && field.FieldType == type)
                field.SetValue(null, null);
    }
}
