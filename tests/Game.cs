using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game through the player, as a user starts it, and reads what the user would see.</summary>
static class Game
{
    public const string Parts = "UI Root/UI/PartsList/Buttons/";
    public const string Menu = "UI Root/SettingList/Buttons/";
    public const string Grid = "UI Root/UI/List/Grid/";
    public const string Body = "Character Root/Character/";
    public const string Accessory = Body + "07.Accessory/Accessory(Clone)";

    /// <summary>What the game logged since the last boot.</summary>
    public static StringWriter Log;

    public static string SaveFile { get { return Path.Combine(Application.persistentDataPath, INI.s_CoordiSave); } }

    /// <summary>A fresh game in English with an empty save folder; settings run before the first scene.</summary>
    public static void Boot(Action settings = null, bool toGame = true)
    {
        Program.Boot(() =>
        {
            Setup();
            if (settings != null) settings();
        });
        if (toGame) Do("click TitleScene/BG", "wait 1");
    }

    /// <summary>A fresh engine and log, with nothing booted.</summary>
    public static void Fresh()
    {
        Engine.Reset();
        Setup();
    }

    static void Setup()
    {
        Log = new StringWriter();
        Console.SetOut(Log);
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.systemLanguage = SystemLanguage.English;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    /// <summary>Writes saved outfits by name, each with top 1 + its index, as the game writes them.</summary>
    public static void Saved(params string[] names)
    {
        File.WriteAllLines(SaveFile, new[] { "int", "ID", "-" }.Concat(names.Select((n, i) => i + "," + n + ",0,1," + (i % 6 + 1) + ",1,1,1,,0,6")));
    }

    public static GameObject Find(string path) { return GameObject.Find(path); }
    public static T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }
    public static string Sprite(string path) { return Get<UISprite>(path).spriteName; }
    public static string Text(string path) { return Get<UILabel>(path).text; }
    public static bool Exists(string rootName) { return Engine.Roots.Any(r => r.name == rootName); }

    public static string[] Children(string path)
    {
        Transform t = Find(path).transform;
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name).ToArray();
    }

    public static BannerView Banner
    {
        get { return (BannerView)typeof(AdsManager).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainSystem.GameManager.GetComponent<AdsManager>()); }
    }
}
