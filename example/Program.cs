// The host: does the engine's part on the stand-in of stubs/. It builds the two scenes in code and
// turns typed commands into frames, clicks and button presses.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A console driver around Engine: it stands in for the Unity runtime by building each scene in
/// code and turning every typed line into frames, a click or a direct method call.
/// </summary>
public static class Program
{
    /// <summary>
    /// Prints the screen once after loading and again after each command, and stops at the end of
    /// input or once Engine.quit is set, as Application.Quit does.
    /// </summary>
    public static void Main()
    {
        Load();
        Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Registering both builders comes first, because the frame after LoadScene looks the name up
    /// in Engine.scenes; that one frame then builds Game and gives its scripts Awake and Start.
    /// </summary>
    public static void Load()
    {
        Engine.scenes["Game"] = Game;
        Engine.scenes["End Screen"] = EndScreen;
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Splitting into at most two parts keeps spaces in the argument, so "click Final Score"
        // finds that object; words.Last() is the command itself when no argument is given.
        var words = line.Trim().Split(' ', 2);
        if (words[0] == "wait" && double.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // Each frame lasts Engine.step, so "wait 1.5" runs 75 frames; anything under 0.01
            // seconds, or negative, rounds to no frame at all.
            for (int i = (int)Math.Round(seconds / Engine.step); i > 0; i--)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "click" && GameObject.Find(words.Last()) is GameObject clicked)
        {
            Engine.Frame(clicked);
        }
        else if (words[0] != "press" || !Engine.Press(words.Last()))
        {
            Console.WriteLine("commands: wait SECONDS, click NAME, press METHOD");
        }
    }

    /// <summary>
    /// The scene name comes first in brackets, then for each live object in creation order its
    /// enabled text and its sprite as "name sprite", giving for example "[Game]\nPlay".
    /// </summary>
    public static string Screen() => string.Join("\n", Engine.live.SelectMany(g => new[]
    {
        g.GetComponent<Text>() is Text text && text.enabled ? text.text : null,
        g.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite ? g.name + " " + sprite.name : null
    }).Where(l => l != null).Prepend("[" + Engine.scene + "]"));

    // Sets serialized fields, private ones too, as the scene loader does.
    static T Set<T>(T script, params object[] fields)
    {
        // The arguments come in name and value pairs; Engine.members also reaches non-public
        // instance fields, and a misspelled name makes GetField return null, so SetValue throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], Engine.members).SetValue(script, fields[i + 1]);
        }
        return script;
    }

    static Text Label(string name) => new GameObject(name, new Text()).GetComponent<Text>();

    static void Game()
    {
        new GameObject("Music", new bgmManager());
        new GameObject("appleNoise", new AudioSource());
        new GameObject("wormNoise", new AudioSource());
        new GameObject("chewNoise", new AudioSource());
        Text score = Label("Score"), time = Label("Time"), label = Label("Play");
        label.text = "Play";
        var green = new Sprite { name = "green" };
        var apple = new GameObject("Apple", new SpriteRenderer { sprite = green },
            Set(new Apple_Scoring(), "stateTimes", new[] { 2, 5 }, "appleImages", new[] { green, new Sprite { name = "red" } }, "scoring", new[] { 1, 2 }));
        var worm = new GameObject("Worm", new SpriteRenderer { sprite = new Sprite { name = "worm" } },
            Set(new worm_scoring(), "stateTime", 3f, "scoring", -2));
        // Once taken out of Engine.live, the two templates get no Awake, Start or Update and are
        // never shown, yet ScoreManager still holds them to clone.
        Engine.live.Remove(apple);
        Engine.live.Remove(worm);
        new GameObject("ScoreManager", Set(new ScoreManager(), "scoreText", score, "timeText", time, "buttonText", label, "appleTemplate", apple, "wormTemplate", worm));
    }

    static void EndScreen()
    {
        new GameObject("Canvas", new scoreTally { finalScore = Label("Final Score"), highScore = Label("High Score") }, new sceneLoader { nextLevel = "Game" });
    }
}
