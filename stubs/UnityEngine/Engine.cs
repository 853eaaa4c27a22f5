// A plain stand-in for the Unity engine (its player loop, scenes, time, input and console), written
// from what the game's scripts call; not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// The player loop, which the host drives; the engine has no such class.
/// </summary>
public static class Engine
{
    public const float Step = 0.02f;
    public static readonly List<GameObject> Objects = new List<GameObject>();
    internal static readonly List<Component> Components = new List<Component>();
    internal static readonly List<GameObject> Doomed = new List<GameObject>();
    internal static int Building;
    internal static string PendingScene;
    internal static int Frames;
    internal static int LevelFrame;

    public static bool HasQuit { get; internal set; }

    /// <summary>
    /// Runs frames of Step game time each until that much time has passed or the game quits.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Step); i > 0 && !HasQuit; i--)
        {
            Send("Start");
            Send("FixedUpdate");
            Physics2D.SyncTransforms();
            Send("Update");
            for (int j = 0; j < Components.Count; j++)
            {
                (Components[j] as MonoBehaviour)?.Resume();
            }
            GUILayout.Labels.Clear();
            Send("OnGUI");
            Input.KeysDown.Clear();
            Frames++;
            Doomed.ForEach(Kill);
            Doomed.Clear();
            if (PendingScene != null)
            {
                Load();
            }
        }
    }

    /// <summary>
    /// Ends the game: every object goes, and time and input start over.
    /// </summary>
    public static void Reset()
    {
        Objects.ToList().ForEach(Kill);
        Doomed.Clear();
        PendingScene = null;
        Frames = LevelFrame = 0;
        HasQuit = false;
        Input.Axes.Clear();
        Input.MouseButtons.Clear();
        Input.KeysDown.Clear();
    }

    private static void Send(string message)
    {
        for (int i = 0; i < Components.Count; i++)
        {
            // Start runs once, before a behaviour's first update.
            if (Components[i] is MonoBehaviour b && b.enabled && b.gameObject.activeInHierarchy && b._started == (message != "Start"))
            {
                b._started = true;
                b.Send(message);
            }
        }
    }

    /// <summary>
    /// Calls Awake and then OnEnable, in creation order, on behaviours that have become active.
    /// </summary>
    internal static void Awaken()
    {
        for (int i = 0; i < Components.Count; i++)
        {
            if (Components[i] is MonoBehaviour b)
            {
                bool active = b.gameObject.activeInHierarchy;
                if (active && !b._awoken)
                {
                    b._awoken = true;
                    b.Send("Awake");
                }
                bool wasEnabled = b._onEnabled;
                b._onEnabled = active && b.enabled;
                if (b._onEnabled && !wasEnabled)
                {
                    b.Send("OnEnable");
                }
            }
        }
    }

    private static void Load()
    {
        string scene = PendingScene;
        PendingScene = null;
        Objects.Where(o => o.transform.parent == null && !o._kept).ToList().ForEach(Kill);
        LevelFrame = Frames;
        Building++;
        SceneManager.Builders[scene]();
        Building--;
        Awaken();
    }

    private static void Kill(GameObject go)
    {
        if (go._destroyed)
        {
            return;
        }
        go._destroyed = true;
        go.transform.Link(null);
        go.transform._children.ToList().ForEach(c => Kill(c.gameObject));
        Objects.Remove(go);
        foreach (var c in go._components)
        {
            c._destroyed = true;
            Components.Remove(c);
        }
    }
}

public static class Time
{
    public static float time => Engine.Frames * Engine.Step;

    public static float deltaTime => Engine.Step;

    public static float timeSinceLevelLoad => (Engine.Frames - Engine.LevelFrame) * Engine.Step;
}

/// <summary>
/// Input state, which the host sets.
/// </summary>
public static class Input
{
    public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
    public static readonly HashSet<int> MouseButtons = new HashSet<int>();
    // Keys pressed in this frame; cleared at its end.
    public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
    public static Vector3 mousePosition;

    public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0.0f;

    public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);

    public static bool GetMouseButton(int button) => MouseButtons.Contains(button);
}

public static class Random
{
    // One generator, so a seed gives a repeatable game.
    private static System.Random _generator = new System.Random();

    public static float value => (float)_generator.NextDouble();

    public static float Range(float min, float max) => min + value * (max - min);

    public static void InitState(int seed) => _generator = new System.Random(seed);
}

public static class Application
{
    public static void Quit() => Engine.HasQuit = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

    public static void LogError(object message) => Console.WriteLine("Error: " + message);

    public static void DrawRay(Vector3 start, Vector3 dir)
    {
    }
}

public static class Gizmos
{
    public static void DrawWireSphere(Vector3 center, float radius)
    {
    }
}

public static class GUILayout
{
    // The labels of the last OnGUI.
    public static readonly List<string> Labels = new List<string>();

    public static void Label(string text) => Labels.Add(text);
}
