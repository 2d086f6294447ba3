/*
 * These tests play the game through Program.Command and Program.Screen, just as a typed session
 * would. They check the screen text, the static ScoreManager.score, the live objects and the
 * "plays" lines that sounds print. Engine's lists, its kept objects and the score are static and
 * carry over from one test to the next, so each test starts by loading a scene, and that load
 * clears every object that is not kept. Waits are given in game seconds, and each frame is 0.02
 * seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A test a job, through the host; one class, as the engine's state is shared.
public class GameTests
{
    static string Screen => Program.Screen();

    static int Count(string name) => Engine.live.Count(g => g.name == name);

    static void Run(params string[] commands) => Array.ForEach(commands, Program.Command);

    /// <summary>
    /// Steps one frame at a time, up to 200 frames or 4 seconds, until a cloned worm is live, and
    /// returns null if none appears.
    /// </summary>
    static GameObject NextWorm()
    {
        for (int i = 0; i < 200 && Count("Worm(Clone)") == 0; i++)
        {
            Run("wait 0.02");
        }
        return GameObject.Find("Worm(Clone)");
    }

    /// <summary>
    /// Loading Game resets the round before the score is set; the 0.1 second wait gives the frames
    /// needed to load End Screen and start its scripts.
    /// </summary>
    static void EndScreen(int score)
    {
        Program.Load();
        ScoreManager.score = score;
        SceneManager.LoadScene("End Screen");
        Run("wait 0.1");
    }

    [Fact]
    public void RoundStartsPausedAndPauseFreezesIt()
    {
        Program.Load();
        Run("wait 2");
        Assert.Equal("[Game]\nPlay", Screen);
        Run("press Resume", "wait 1.5");
        Assert.Contains("Score: 0\nTime: 598", Screen);
        Run("press Pause", "wait 2");
        Assert.Equal("[Game]\nResume\nApple(Clone) green", Screen);
    }

    [Fact]
    public void ApplesRipenScoreByStageAndGo()
    {
        var output = new StringWriter();
        // Console output is captured so the line printed by the stubbed AudioSource can be
        // checked.
        Console.SetOut(output);
        Program.Load();
        Run("press Resume", "wait 1.1", "click Apple(Clone)");
        Assert.Equal(1, ScoreManager.score);
        Assert.Contains("plays appleNoise", output.ToString());
        Run("wait 3");
        Assert.Contains("Apple(Clone) red", Screen);
        Run("click Apple(Clone)");
        Assert.Equal(3, ScoreManager.score);
        Run("wait 6.4");
        Assert.Equal(5, Count("Apple(Clone)"));
    }

    [Fact]
    public void WormsTakePointsUnlessClicked()
    {
        Program.Load();
        Run("press Resume", "wait 5");
        Assert.Equal(0, Count("Worm(Clone)"));
        NextWorm();
        Run("click Worm(Clone)");
        Assert.Equal(0, Count("Worm(Clone)"));
        Assert.Equal(0, ScoreManager.score);
        var worm = NextWorm();
        Run("wait 3.1");
        Assert.DoesNotContain(worm, Engine.live);
        Assert.Equal(-2, ScoreManager.score);
    }

    [Fact]
    public void RoundEndLoadsTheEndScreen()
    {
        Program.Load();
        Run("press Resume", "wait 602");
        Assert.StartsWith("[End Screen]\nYour final score is: " + ScoreManager.score, Screen);
    }

    [Fact]
    public void EndScreenSavesOnlyAHigherScore()
    {
        // The high score is seeded at 3, so the first end screen (score 5) beats it and the second
        // (score 4) must leave 5 in place.
        PlayerPrefs.SetInt("highScore", 3);
        EndScreen(5);
        Assert.Contains("Your final score is: 5\nHigh Score: 5", Screen);
        EndScreen(4);
        Assert.Contains("Your final score is: 4\nHigh Score: 5", Screen);
    }

    [Fact]
    public void SceneButtonsStartANewRoundFromZeroAndQuit()
    {
        EndScreen(7);
        Run("press QuitGame");
        Assert.True(Engine.quit);
        Run("press moveScene", "wait 0.1", "press Resume");
        Assert.StartsWith("[Game]\nScore: 0", Screen);
    }

    [Fact]
    public void OneMusicObjectCarriesAcrossScenes()
    {
        EndScreen(0);
        // Engine.kept outlasts scene loads and tests, and every load of Game builds another Music
        // object next to any kept one, so a count of one means only one of them remains.
        Assert.Equal(1, Count("Music"));
        Run("press moveScene", "wait 0.1");
        Assert.Equal(1, Count("Music"));
    }
}
