using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MovementTests
{
    [Fact]
    public void FeetStopJustShortOfAnObstacle()
    {
        Engine.Reset();
        Transform walker = null;
        SceneManager.Builders["Walk"] = () =>
        {
            var level = new GameObject("Level").AddComponent<MovableLevel>();
            var rock = new GameObject("Rock");
            rock.transform.SetParent(level.transform);
            rock.transform.position = new Vector3(6, 1, 0);
            rock.AddComponent<BoxCollider2D>().size = new Vector3(1, 3, 1);
            var mover = new GameObject("Walker").AddComponent<KeyboardController>().GetComponent<CharacterMover>();
            var feet = new GameObject("Feet");
            feet.transform.SetParent(mover.transform);
            mover.FeetCollider = feet.AddComponent<BoxCollider2D>();
            walker = mover.transform;
            walker.position = new Vector3(3, 1, 0);
        };
        SceneManager.LoadScene("Walk");
        Engine.Run(Engine.Step);
        Input.Axes["Horizontal"] = 1;
        Engine.Run(1.0f);

        // Free until the feet, a tenth of a unit and a step ahead, would touch the rock at 5.5.
        Assert.InRange(walker.position.x, 4.6f, 4.8f);
        Assert.Equal(1, walker.position.y);
    }

    [Fact]
    public void SpriteDepthFollowsHeight()
    {
        Game.Load("PlayScene");
        Engine.Run(0.5f);

        var edibles = Object.FindObjectsOfType<Edible>();
        Assert.NotEmpty(edibles);
        Assert.All(edibles, e => Assert.Equal(e.transform.position.y, e.transform.position.z, 0.001f));
    }
}
