using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and Global are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches and drives the game through the example's Host, and reads what it shows.</summary>
static class Play
{
    public static string PrefsFile;

    /// <summary>A fresh launch at scene, with the given prefs ("Key=1" lines).</summary>
    public static void Launch(string scene, params string[] prefs)
    {
        PrefsFile = Path.Combine(Path.GetTempPath(), $"playerprefs-{Environment.ProcessId}.txt");
        File.WriteAllLines(PrefsFile, prefs);
        Host.Launch(scene, PrefsFile);
    }

    public static GameCtr StartRun(int seed, params string[] spawners) => StartRunWith(new string[0], seed, spawners);

    /// <summary>Game scene, guide already seen, then `start` with only the named spawners on.</summary>
    public static GameCtr StartRunWith(string[] prefs, int seed, params string[] spawners)
    {
        Launch("Game", prefs.Append("OpenUserGuide=1").ToArray());
        Host.Run("seed " + seed);
        Host.Wait(0.1f);
        GameCtr game = Manager;
        game.BeetleCommonEnable = spawners.Contains("BeetleCommon");
        game.BeetleHornEnable = spawners.Contains("BeetleHorn");
        game.GrasshopperEnable = spawners.Contains("Grasshopper");
        game.SpiderEnable = spawners.Contains("Spider");
        game.TreeSnakeEnable = spawners.Contains("TreeSnake");
        Assert.True(Host.Click("CanvasHome/start"));
        return game;
    }

    public static GameObject Find(string path) => GameObject.Find(path);

    public static GameCtr Manager => Find("CanvasManager/manager").GetComponent<GameCtr>();

    public static Vector3 PlayerAt => Find("CanvasPlayer/player").transform.position;

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;

    public static string Sprite(string path) => Find(path).GetComponent<UnityEngine.UI.Image>().sprite.name;

    public static bool Playing(GameObject target, string clip) =>
        target.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);

    /// <summary>The creatures of a kind on Canvas, oldest first.</summary>
    public static GameObject[] Creatures(string kind) => Find("Canvas").transform.Cast<Transform>()
        .Select(t => t.gameObject).Where(g => g.name == kind + "(Clone)").ToArray();

    /// <summary>Runs frames until the condition holds, at most the given seconds; false if it never did.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        Host.Wait(seconds, condition);
        return condition();
    }

    /// <summary>The first creature of a kind, once it is there.</summary>
    public static GameObject First(string kind, float seconds = 40)
    {
        Assert.True(Until(() => Creatures(kind).Length > 0, seconds), kind + " never came");
        return Creatures(kind)[0];
    }

    public static int LaneOf(GameObject creature) => Enumerable.Range(0, 6)
        .OrderBy(i => Math.Abs(Global.XPosArr[i] - creature.transform.position.x)).First();

    /// <summary>Swipes left or right until the player stands in the lane, or is dead.</summary>
    public static void ToLane(int lane)
    {
        for (int tries = 0; Player.CurrentIndex != lane && !Global.IsPlayerDead && tries < 6; tries++)
        {
            Host.Swipe(lane < Player.CurrentIndex ? "left" : "right");
            Host.Wait(0.16f);
        }
    }

    /// <summary>Goes to the first creature's lane and comes down on it; returns the creature.</summary>
    public static GameObject Stomp(string kind)
    {
        GameObject creature = First(kind);
        ToLane(LaneOf(creature));
        int score = Global.score;
        Host.Swipe("down", 1.5f, () => Global.score > score || Global.IsPlayerDead);
        return creature;
    }

    /// <summary>Goes to the lane of the newest creature of a kind until one touches the player.</summary>
    public static void Die(string kind)
    {
        Assert.True(Until(() =>
        {
            GameObject[] creatures = Creatures(kind);
            if (creatures.Length > 0 && !Global.IsPlayerDead)
            {
                ToLane(LaneOf(creatures.Last()));
            }
            return Global.IsPlayerDead;
        }, 30), "the player never died");
    }

    /// <summary>A run that stomps a common beetle (2 points), dies, and shows the ending.</summary>
    public static GameCtr EndRun(params string[] prefs)
    {
        GameCtr game = StartRunWith(prefs, 2, "BeetleCommon");
        Stomp("BeetleCommon");
        Die("BeetleCommon");
        Assert.True(Until(() => Find("CanvasEnding") != null, 1));
        return game;
    }
}
