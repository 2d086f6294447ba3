// Stand-in for the Unity engine, which can't run here: the members that src/ calls, and the Engine
// through which the host in example/ builds scenes, runs frames and hands on input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public class Object
{
    public string name;

    /// <summary>
    /// This removes a GameObject at once, while Unity destroys it after the current frame's
    /// updates; a Component passed here is ignored, while Unity removes that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.live.Remove(obj as GameObject);

    public static void DontDestroyOnLoad(Object target) => Engine.kept.Add((GameObject)target);

    /// <summary>
    /// Position, rotation and parent are ignored here, while Unity places the clone with them;
    /// components are copied field by field, so arrays stay shared with the original, while Unity
    /// gives the clone its own copies.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        var copy = new GameObject(original.name + "(Clone)", original.components.Select(c => (Component)c.MemberwiseClone()).ToArray());
        Engine.Send(copy, "Awake");
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly Component[] components;
    public readonly Transform transform = new();

    public GameObject(string name, params Component[] components)
    {
        this.name = name;
        this.components = components;
        Array.ForEach(components, c => c.gameObject = this);
        Engine.live.Add(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.live.Find(g => g.name == name);
}

// Nothing is drawn, so positions are not kept.
public class Transform
{
}

public struct Vector3
{
    /// <summary>
    /// The coordinates are thrown away, while Unity keeps them in x, y and z.
    /// </summary>
    public Vector3(float x, float y, float z)
    {
    }
}

public struct Quaternion
{
    public static readonly Quaternion identity;
}

public class Component : Object
{
    public GameObject gameObject;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(string methodName)
    {
        var steps = Engine.Steps((IEnumerator)GetType().GetMethod(methodName, Engine.members).Invoke(this, null)).GetEnumerator();
        steps.MoveNext();
        Engine.coroutines.Add((this, steps));
    }
}

public class AudioSource : Component
{
    /// <summary>
    /// This prints the object's name, while Unity plays the clip.
    /// </summary>
    public void Play() => Console.WriteLine("plays " + gameObject.name);
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

// A blank placeholder for the art: only its name.
public class Sprite : Object
{
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    public static float timeScale = 1f;
    public static float deltaTime => Engine.step * timeScale;
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

// In PlayerPrefs.txt, a "key=value" line each.
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";

    static string[] Lines() => File.Exists(file) ? File.ReadAllLines(file) : new string[0];

    public static int GetInt(string key, int defaultValue) => Lines().FirstOrDefault(l => l.StartsWith(key + "=")) is string line ? int.Parse(line.Substring(key.Length + 1)) : defaultValue;

    public static void SetInt(string key, int value) => File.WriteAllLines(file, Lines().Where(l => !l.StartsWith(key + "=")).Append(key + "=" + value));
}

public static class Engine
{
    public const float step = 0.02f;
    public const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static readonly Dictionary<string, Action> scenes = new();
    public static readonly List<GameObject> live = new();
    internal static readonly HashSet<GameObject> kept = new();
    static readonly HashSet<MonoBehaviour> started = new();
    internal static readonly List<(MonoBehaviour owner, IEnumerator steps)> coroutines = new();
    public static string scene, next;
    public static bool quit;

    // A frame: a scene asked for loads, new scripts Start, a click, every Update, then coroutines.
    public static void Frame(GameObject clicked = null)
    {
        if (next != null)
        {
            scene = next;
            next = null;
            live.RemoveAll(g => !kept.Contains(g));
            int loaded = live.Count;
            scenes[scene]();
            live.Skip(loaded).ToList().ForEach(g => Send(g, "Awake"));
        }
        var scripts = Scripts().ToList();
        foreach (var b in scripts.Where(started.Add).ToList())
        {
            Call(b, "Start");
        }
        if (clicked != null)
        {
            Send(clicked, "OnMouseDown");
        }
        foreach (var b in scripts)
        {
            if (live.Contains(b.gameObject))
            {
                Call(b, "Update");
            }
        }
        coroutines.RemoveAll(c => !live.Contains(c.owner.gameObject) || !c.steps.MoveNext());
    }

    public static bool Press(string method)
    {
        var b = Scripts().FirstOrDefault(s => s.GetType().GetMethod(method)?.DeclaringType == s.GetType());
        if (b != null)
        {
            Call(b, method);
        }
        return b != null;
    }

    // A coroutine's frames: it goes on once a yielded WaitForSeconds has passed in scaled time.
    internal static IEnumerable<bool> Steps(IEnumerator body)
    {
        while (body.MoveNext())
        {
            for (float wait = ((WaitForSeconds)body.Current).seconds; wait > 1e-4f; wait -= Time.deltaTime)
            {
                yield return true;
            }
        }
    }

    static IEnumerable<MonoBehaviour> Scripts() => live.SelectMany(g => g.components.OfType<MonoBehaviour>());

    internal static void Send(GameObject g, string message) => g.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message));

    static void Call(MonoBehaviour b, string message) => b.GetType().GetMethod(message, members)?.Invoke(b, null);
}
