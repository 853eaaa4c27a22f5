using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WalkTests
{
    [Fact]
    public void HeldHorizontalInputMovesRightByMaxSpeedTimesTime()
    {
        Engine.Reset();
        Transform walker = null;
        SceneManager.Builders["Walk"] = () =>
        {
            new GameObject("Level").AddComponent<MovableLevel>();
            walker = new GameObject("Walker").AddComponent<KeyboardController>().transform;
            walker.position = new Vector3(3, 2, 0);
        };
        SceneManager.LoadScene("Walk");
        Engine.Run(Engine.Step);
        Input.Axes["Horizontal"] = 1;
        Engine.Run(1.0f);

        // Input read in one frame's Update is spent in the next frame's FixedUpdate.
        Assert.Equal(3 + 6.0f, walker.position.x, 0.13f);
        Assert.Equal(2, walker.position.y);
    }
}
