using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: a fresh launch at a scene, the frame loop, and the touch screen played from typed
/// commands (wait, click, swipe, state, seed).
/// </summary>
public static class Host
{
    static string prefsFile;

    /// <summary>The game's static fields as the first launch found them, before any script ran.</summary>
    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>
    /// A fresh launch, as a new process: the engine emptied, the game's static fields back to their
    /// initial values, prefs read from prefsPath (none when it is null or missing), then the scene.
    /// </summary>
    public static void Launch(string scene = "Loading", string prefsPath = null)
    {
        Engine.Reset();
        initialStatics ??= typeof(Global).Assembly.GetTypes()
            .Where(t => !t.Name.Contains('<'))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral)
            .ToDictionary(f => f, f => f.GetValue(null) is Array array ? array.Clone() : f.GetValue(null));
        foreach (KeyValuePair<FieldInfo, object> initial in initialStatics)
        {
            initial.Key.SetValue(null, initial.Value is Array array ? array.Clone() : initial.Value);
        }
        prefsFile = prefsPath;
        if (prefsPath != null && File.Exists(prefsPath))
        {
            foreach (string[] pref in File.ReadAllLines(prefsPath).Select(l => l.Split('=')).Where(p => p.Length == 2))
            {
                PlayerPrefs.values[pref[0]] = int.Parse(pref[1]);
            }
        }
        Scenes.Register();
        Engine.Load(scene);
    }

    /// <summary>Writes the prefs back, so they hold at the next launch.</summary>
    public static void Quit()
    {
        if (prefsFile != null)
        {
            File.WriteAllLines(prefsFile, PlayerPrefs.values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Runs one command line; '#' starts a comment.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait" when words.Length == 2:
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "swipe" when words.Length >= 2:
                Swipe(words[1], words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0);
                break;
            case "state":
                Console.Write(State());
                break;
            case "seed" when words.Length == 2:
                UnityEngine.Random.InitState(int.Parse(words[1]));
                break;
            default:
                Console.WriteLine("error: unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>Runs the seconds' frames, or fewer if until holds first.</summary>
    public static void Wait(float seconds, Func<bool> until = null)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.Step) && until?.Invoke() != true; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Press on the active object at path, one frame, release and click, one frame.</summary>
    public static bool Click(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target == null)
        {
            Console.WriteLine($"error: no active object at {path}");
            return false;
        }
        Vector3 position = target.transform.position;
        Engine.Press(target, new Vector2(position.x + 540, position.y + 960));
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
        return true;
    }

    /// <summary>
    /// Press on the touch surface at the screen's centre, drag 120 px that way with a 10 px drift
    /// across it over 4 frames, hold for the given seconds (or until until holds), release.
    /// </summary>
    public static bool Swipe(string direction, float hold = 0, Func<bool> until = null)
    {
        var directions = new Dictionary<string, Vector2>
        {
            ["up"] = new Vector2(0, 1),
            ["down"] = new Vector2(0, -1),
            ["left"] = new Vector2(-1, 0),
            ["right"] = new Vector2(1, 0),
        };
        GameObject surface = GameObject.Find("CanvasManager/manager");
        if (!directions.TryGetValue(direction, out Vector2 way) || surface == null)
        {
            Console.WriteLine($"error: cannot swipe {direction} here");
            return false;
        }
        Engine.Press(surface, new Vector2(540, 960));
        for (int step = 1; step <= 4; step++)
        {
            Engine.Drag(new Vector2(540 + way.x * 30 * step + way.y * 2.5f * step, 960 + way.y * 30 * step + way.x * 2.5f * step));
            Engine.Frame();
        }
        Wait(hold, until);
        Engine.Release();
        return true;
    }

    /// <summary>Time, scene, then each active object: path, position, sprite, text, playing clips.</summary>
    public static string State()
    {
        var state = new StringBuilder($"time {Time.time:0.00} scene {Engine.SceneName}\n");
        foreach (GameObject root in Engine.Roots.Where(r => r.activeInHierarchy))
        {
            Describe(root, root.name, state);
        }
        return state.ToString();
    }

    static void Describe(GameObject target, string path, StringBuilder state)
    {
        state.Append(path + " " + target.transform.position);
        Image image = target.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            state.Append(" sprite " + image.sprite.name);
        }
        Text text = target.GetComponent<Text>();
        if (text != null)
        {
            state.Append($" text \"{text.text}\"");
        }
        foreach (AudioSource source in target.GetComponents<AudioSource>().Where(s => s.isPlaying))
        {
            state.Append(" playing " + source.clip?.name);
        }
        state.Append('\n');
        foreach (Transform child in target.transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Describe(child.gameObject, path + "/" + child.name, state);
            }
        }
    }
}
