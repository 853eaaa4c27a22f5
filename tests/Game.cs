using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a new game in a scene that example/ builds, as its host does.
/// </summary>
static class Game
{
    public static void Load(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // The scene is built at the end of the first frame.
        Engine.Run(Engine.Step);
    }
}
