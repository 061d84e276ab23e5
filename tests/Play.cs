using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's scenes and commands, from a fresh run.</summary>
static class Play
{
    static readonly StringWriter log = new StringWriter();

    static Play()
    {
        Program.Register();
        Console.SetOut(log);
    }

    /// <summary>The scene built from the example's builder, with fresh saved data, not yet started.</summary>
    public static void Build(string scene, params (string key, int value)[] saved)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        gameplay.Isdead = gameplay.playerdead = enterINDen.denEntrance = false;
        AudioListener.volume = Time.timeScale = 1;
        log.GetStringBuilder().Clear();
    }

    /// <summary>The scene built and its first frame run.</summary>
    public static void Open(string scene, params (string key, int value)[] saved)
    {
        Build(scene, saved);
        Engine.Frame();
    }

    public static void Do(params string[] lines) => Array.ForEach(lines, Program.Run);
    public static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();
    public static bool Shown(string name) => Obj(name).activeInHierarchy;
    public static string Text(string name) => Get<Text>(name).text;
    public static int Coins => SIS.DBManager.GetFunds("coins");
    public static string Log => log.ToString();
}
