// A plain stand-in for the Unity engine's scene loading; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The host's builder for each scene; in the engine, scenes are assets.
    public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

    /// <summary>
    /// At the end of the frame, destroys all but the kept objects and builds the scene.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        if (Builders.ContainsKey(sceneName))
        {
            Engine.PendingScene = sceneName;
        }
        else
        {
            Debug.LogError($"Scene '{sceneName}' couldn't be loaded: no such scene");
        }
    }
}
