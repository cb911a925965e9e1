// The host's side of the stand-in engine (not the engine's own API): it steps frames, registers
// the builders of scenes, makes prefabs, presses keys, clicks and touches, and resets everything
// between runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Engine
{
    /// <summary>Errors logged by the game or raised inside its scripts.</summary>
    public static readonly List<string> Errors = new List<string>();

    /// <summary>Addresses that the game opened, in order.</summary>
    public static readonly List<string> OpenedURLs = new List<string>();

    /// <summary>The keyboard that the game opened last.</summary>
    public static TouchScreenKeyboard Keyboard { get { return TouchScreenKeyboard.last; } }

    /// <summary>One frame of the given length.</summary>
    public static void Step(float seconds = 0.02f) { World.Step(seconds); }

    /// <summary>Frames for a span of game time.</summary>
    public static void Run(float seconds, float frame = 0.02f)
    {
        for (int frames = (int)Math.Ceiling(seconds / frame - 1e-4); frames > 0; frames--) World.Step(frame);
    }

    /// <summary>Objects made inside get Awake once the build is done, as a scene's objects do.</summary>
    public static void Build(Action build) { World.Build(build); }

    /// <summary>What the named scene holds, made whenever it loads.</summary>
    public static void AddScene(string name, Action build) { World.builders[name] = build; }

    /// <summary>A game object kept out of the scene; children parented to it are prefab too.</summary>
    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        World.MakePrefab(prefab);
        return prefab;
    }

    public static void PressKey(KeyCode key) { Input.keys.Add(key); }

    public static void Click(Vector2 screenPosition)
    {
        Input.mousePosition = screenPosition;
        Input.mouseDown = true;
    }

    public static void Touch(Vector2 screenPosition)
    {
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = screenPosition });
    }

    /// <summary>Quits the game and clears everything but the files it saved.</summary>
    public static void Reset()
    {
        World.Reset();
        Errors.Clear();
        OpenedURLs.Clear();
        TouchScreenKeyboard.last = null;
        FacebookManager.Reset();
        AppStore.Reset();
        Screen.width = 1024;
        Screen.height = 768;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.deviceOrientation = DeviceOrientation.Unknown;
        Application.platform = RuntimePlatform.LinuxPlayer;
    }
}
