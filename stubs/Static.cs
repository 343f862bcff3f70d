// Stand-in for the Unity engine, no part of the game: time, input, screen, application and log.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// Game time: every frame is deltaTime long, and realtimeSinceStartup counts the frames run.
public static class Time {
    /// <summary>
    /// This is fixed, unlike Unity, where deltaTime varies per frame.
    /// </summary>
    public const float deltaTime = 0.02f;
    public static float realtimeSinceStartup { get; internal set; }
    public static int frameCount { get; internal set; }
}

public static class Input {
    // The KeyCode and button names ("Fire1", "Fire2") that the host holds down.
    public static readonly HashSet<string> held = new HashSet<string>();
    public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
    /// <summary>
    /// Unknown names give false here, whereas Unity throws.
    /// </summary>
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
}

public enum KeyCode { A, D, W, S, Alpha1, Alpha2, LeftArrow, RightArrow, UpArrow, DownArrow, Escape, KeypadEnter, Return }

public static class Screen {
    public static bool showCursor = true;
    public static int width = 800, height = 600;
}

// There are no other levels: LoadLevel ends the running scene and keeps the level's name for the host.
public static class Application {
    public static bool quitRequested { get; internal set; }
    public static string loadedLevelName { get; internal set; }
    public static void Quit() => quitRequested = true;
    public static void LoadLevel(string name) {
        Engine.Clear();
        loadedLevelName = name;
    }
}

public static class Debug {
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
}

public class SerializeField : Attribute { }
