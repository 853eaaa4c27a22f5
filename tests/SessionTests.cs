/*
 * Runs whole-game flows: intro to play, seeding from the qiskit_randoms file, console output
 * during load, the countdown, the K, timeout and Escape endings, and the restart from the end
 * scene. The tests reach the game only through Game.Load, fake input sets and Engine.Run. They
 * read results from the objects they find, from GUILayout.Labels and from console text. Tests that
 * replace shared state, the random file or Console.Out, restore it in finally blocks so that later
 * tests see the shipped state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SessionTests
{
    [Fact]
    public void IntroLeadsToPlaySceneWithPlayerSessionAndEdibles()
    {
        Game.Load("IntroScene");
        Engine.Run(0.04f);

        Assert.Null(Object.FindObjectOfType<CutsceneScripts>());
        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.NotNull(Object.FindObjectOfType<GameSession>());
        Assert.NotEmpty(Object.FindObjectsOfType<Edible>());
    }

    [Fact]
    public void QrngFileSeedsTheGameAndCountsFailedValues()
    {
        // The shipped file is kept and written back even if an assertion fails.
        string shipped = File.ReadAllText("qiskit_randoms");
        try
        {
            // The same file contents must give the same edible positions after a second, and
            // different contents must give different ones.
            string first = EdiblesAfterASecond("0.25\n0.5\n");
            Assert.Equal(first, EdiblesAfterASecond("0.25\n0.5\n"));
            Assert.NotEqual(first, EdiblesAfterASecond("0.75\nnot a number\n0.5\n"));
            // The last load read three lines, one of them not a number, and must report this in a
            // GUI label with these counts.
            Assert.Equal(3, QRNG.Instance.GetValues().Length);
            Assert.Contains("Some QRNG values failed, total values: 3, generated: 1", GUILayout.Labels);
        }
        finally
        {
            File.WriteAllText("qiskit_randoms", shipped);
        }
    }

    private static string EdiblesAfterASecond(string randoms)
    {
        File.WriteAllText("qiskit_randoms", randoms);
        Game.Load("PlayScene");
        Engine.Run(1.0f);
        // Joining the positions as text gives one comparable snapshot of where every edible stood.
        return string.Join(" ", Object.FindObjectsOfType<Edible>().Select(e => e.transform.position));
    }

    [Fact]
    public void QiskitLogsWhatPingPrintedForThisMachine()
    {
        // Console output is captured while the scene loads and put back even if loading throws.
        TextWriter stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Game.Load("PlayScene");
            Engine.Run(Engine.Step);
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.Contains("2 packets transmitted", log.ToString());
        Assert.Contains("127.0.0.1", log.ToString());
    }

    [Fact]
    public void TimerCountsDownAndKOrSixtySecondsEndTheGameAndEscapeQuits()
    {
        Game.Load("PlayScene");
        Engine.Run(1.5f);
        // Sixty less 1.5 is 58.5, shown as 58, so the fraction is dropped.
        Assert.Equal("58", Object.FindObjectOfType<GameSession>().Timer.text);
        Input.KeysDown.Add(KeyCode.K);
        Engine.Run(Engine.Step);
        Assert.NotNull(Object.FindObjectOfType<EndResult>());

        Game.Load("PlayScene");
        // At 59.9 seconds the game has not yet ended, and 0.2 seconds more passes sixty.
        Engine.Run(59.9f);
        Assert.Null(Object.FindObjectOfType<EndResult>());
        Engine.Run(0.2f);
        Assert.NotNull(Object.FindObjectOfType<EndResult>());

        Game.Load("PlayScene");
        Input.KeysDown.Add(KeyCode.Escape);
        Engine.Run(1.0f);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void EndSceneShowsThePlayersCreatureStillAndRestartPlaysAgain()
    {
        Game.Load("PlayScene");
        Engine.Run(0.5f);
        // The creature is taken before the game ends, so the test can check that this same object
        // is moved under EndResult.
        Skeleton creature = GameObject.FindWithTag("Player").transform.GetComponentInChildren<Skeleton>();
        Input.KeysDown.Add(KeyCode.K);
        Engine.Run(0.04f);

        var end = Object.FindObjectOfType<EndResult>();
        Assert.Same(end.transform, creature.transform.parent);
        // Every animator on it is disabled, so the creature stands still.
        Assert.All(creature.GetComponentsInChildren<Animator>(), a => Assert.False(a.enabled));
        Assert.Null(GameObject.FindWithTag("Player"));

        // Restarting goes through the cutscene first: one step shows CutsceneScripts, and the next
        // step brings back the player.
        end.RestartGame();
        Engine.Run(Engine.Step);
        Assert.NotNull(Object.FindObjectOfType<CutsceneScripts>());
        Engine.Run(Engine.Step);
        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.Null(Object.FindObjectOfType<EndResult>());
    }
}
