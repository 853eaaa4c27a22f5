/*
 * Drives the play scene, and one scene built by hand, through the engine's frame loop, checking
 * movement by keyboard axis and mouse button, how edibles wander, foot collision and sprite depth.
 * Each test begins from Game.Load or Engine.Reset, because the engine's state is static. It then
 * sets fake input through Input.Axes or Input.MouseButtons and advances simulated time with
 * Engine.Run before reading transforms. The expectations rely on input staying set across Run
 * calls until a test changes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MovementTests
{
    [Fact]
    public void HeldRightMovesTheLevelLeftUntilTheRockAndTurnsThePlayer()
    {
        Game.Load("PlayScene");
        Transform level = Object.FindObjectOfType<MovableLevel>().transform;
        Transform player = GameObject.FindWithTag("Player").transform;
        // Holding right moves the level and not the player, so the level's x goes negative.
        Input.Axes["Horizontal"] = 1;
        Engine.Run(1.0f);
        // MaxSpeed 6 for a second, less the step still to be spent.
        Assert.Equal(-6.0f, level.position.x, 0.15f);
        Engine.Run(1.0f);
        // The rock at 8 stops the player a little short of it.
        Assert.InRange(level.position.x, -7.5f, -7.2f);
        // A positive x scale is the facing while moving right, and reversing the axis must flip
        // its sign within a tenth of a second.
        Assert.True(player.localScale.x > 0);
        Input.Axes["Horizontal"] = -1;
        Engine.Run(0.1f);

        Assert.True(player.localScale.x < 0);
        // Every animator under the player, inactive ones included, must have been given a
        // move_speed float, except those tagged Mouth, which must not have one.
        Assert.All(player.GetComponentsInChildren<Animator>(true), a => Assert.Equal(!a.CompareTag("Mouth"), a.Floats.ContainsKey("move_speed")));
    }

    [Fact]
    public void MouseButtonMovesThePlayerTowardsThePoint()
    {
        Game.Load("PlayScene");
        Transform level = Object.FindObjectOfType<MovableLevel>().transform;
        Engine.Run(0.5f);
        // With no input for half a second, the level stays exactly at the origin.
        Assert.Equal(Vector3.zero, level.position);
        Input.MouseButtons.Add(0);
        // Half a second at speed 6 covers 3 units, so the level should rise by about 3 while x
        // stays exactly 0.
        Input.mousePosition = new Vector3(0, -3, 0);
        Engine.Run(0.5f);

        // The level moves up as the player walks down at MaxSpeed.
        Assert.Equal(3.0f, level.position.y, 0.15f);
        Assert.Equal(0.0f, level.position.x);
    }

    [Fact]
    public void EdiblesWalkAboutOneUnitASecond()
    {
        Game.Load("PlayScene");
        Object.FindObjectOfType<Eater>().enabled = false;
        Engine.Run(0.1f);
        Transform edible = Object.FindObjectOfType<Edible>().transform;
        float walked = 0;
        // Fifty single steps are expected to make about one unit, so 50 steps are taken as one
        // second.
        for (int i = 0; i < 50; i++)
        {
            Vector3 before = edible.position;
            Engine.Run(Engine.Step);
            // Only x and y count, because z follows height and would add to the distance.
            walked += new Vector3(edible.position.x - before.x, edible.position.y - before.y, 0).magnitude;
        }
        Assert.Equal(1.0f, walked, 0.05f);
    }

    [Fact]
    public void FeetStopJustShortOfAnObstacle()
    {
        Engine.Reset();
        Transform walker = null;
        // This scene is built by hand after Engine.Reset alone, and its builder fills walker when
        // the first frame ends.
        SceneManager.Builders["Walk"] = () =>
        {
            var level = new GameObject("Level").AddComponent<MovableLevel>();
            var rock = new GameObject("Rock");
            rock.transform.SetParent(level.transform);
            rock.transform.position = new Vector3(6, 1, 0);
            // The rock's box spans x from 5.5 to 6.5 and y from -0.5 to 2.5, so a walker at y 1 is
            // in its row.
            rock.AddComponent<BoxCollider2D>().size = new Vector3(1, 3, 1);
            // The test relies on adding KeyboardController also putting a CharacterMover on the
            // same object, which GetComponent then returns.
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
        // Horizontal input alone must leave y at exactly 1.
        Assert.Equal(1, walker.position.y);
        // Not held in the rock: the way back is free.
        Input.Axes["Horizontal"] = -1;
        Engine.Run(0.5f);
        // About 2.8 units back in half a second is close to full speed, so nothing holds the
        // walker against the rock.
        Assert.InRange(walker.position.x, 1.8f, 2.0f);
    }

    [Fact]
    public void SpriteDepthFollowsHeight()
    {
        Game.Load("PlayScene");
        Engine.Run(0.5f);

        var edibles = Object.FindObjectsOfType<Edible>();
        Assert.NotEmpty(edibles);
        // After half a second of frames, each edible's z must equal its y within 0.001.
        Assert.All(edibles, e => Assert.Equal(e.transform.position.y, e.transform.position.z, 0.001f));
    }
}
