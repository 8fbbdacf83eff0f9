// Drives the game as the example does: its scenes, its click/wait commands, PlayerPrefs in a temporary file.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lets a test run the game through its own buttons and read back what is shown. Start prepares
/// each run, ToGame builds on it to reach one level's GameScene, and the query helpers look objects
/// up by name. All state here is static and shared, which is why the assembly turns off parallel
/// tests.
/// </summary>
static class Play
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "zhubaba-tests.prefs.json");
    public static StringWriter Out;

    // 一次新的运行：存档可保留（keepPrefs），静态状态如同新进程
    public static void Start(bool keepPrefs = false)
    {
        // File.Delete does nothing when the file is missing, so the first run needs no existence
        // check.
        if (!keepPrefs) File.Delete(prefs);
        // The flag is non-public, so it is reached by reflection; if it is renamed, GetField
        // returns null and SetValue throws.
        typeof(LaunchCounter).GetField("isStarted", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Advertisement.SetReadyForTest(false);
        // Seed 1 makes random choices repeat from run to run.
        UnityEngine.Random.InitState(1);
        Out = new StringWriter();
        Console.SetOut(Out);
        Game.Start(prefs);
    }

    public static void Click(string name) => Assert.True(Game.Click(name), "no button " + name);
    public static void Wait(float seconds) => Game.Wait(seconds);
    public static string Scene => EngineLoop.sceneName;
    public static GameObject Find(string name) => GameObject.Find(name);
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static string Sprite(string name) => Get<Image>(name).sprite?.name;
    public static Color Color(string name) => Get<Image>(name).color;

    // 从 StartScene 走到某一关的 GameScene（之前的关卡算作已过）
    public static void ToGame(int level, int coins = 0, bool skill = false)
    {
        Start();
        // Saved levels are zero-based and buttons one-based: level 2 marks levels 0 and 1 won and
        // then clicks Level3.
        for (int i = 0; i < level; i++) PlayerData.SetLevelWon(i);
        PlayerData.SetCoinNum(coins);
        if (skill) { PlayerData.SetSkillUnlock(0); PlayerData.SetSkillUnlock(1); }
        Click("StartButton");
        Click("Level" + (level + 1));
        Click("SkipButton");
        Wait(0.1f);
        Click("GoButton");
        Wait(0.1f);
        Assert.Equal("GameScene", Scene);
    }

    /// <summary>
    /// Only root objects that are active themselves count, so children and deactivated copies are
    /// left out.
    /// </summary>
    public static int Count(string name) =>
        System.Linq.Enumerable.Count(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects(), g => g.name == name && g.activeSelf);

    public static void NoErrors() => Assert.Empty(EngineLoop.errors);
}
