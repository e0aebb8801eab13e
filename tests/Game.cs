using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Starts the example's scenes on fresh saved prefs and runs its typed commands.</summary>
public abstract class Game
{
    static Game() => Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "racing-tests"));

    protected Game()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AndroidJavaObject.Calls.Clear();
    }

    /// <summary>Saves the prefs, then starts the example on the menu.</summary>
    protected static void Start(params (string key, object value)[] prefs)
    {
        foreach (var (key, value) in prefs)
            if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
        Host.Start();
        Run("frames 1");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { foreach (var command in commands) Host.Command(command); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>From the menu, chooses the car and the map, and runs the map's first frame.</summary>
    protected static void Drive(int car = 0, int map = 0, params (string key, object value)[] prefs)
    {
        Start(prefs);
        Run("tap Menu.ClickStart", "frames 1");
        Run(Enumerable.Repeat("tap Selection.Click 1", car).ToArray());
        Run("tap Menu.ClickSelect", "frames 1");
        Run(Enumerable.Repeat("tap Selection.Click 1", map).ToArray());
        Run("tap Menu.ClickSelect", "frames 1");
    }

    /// <summary>Crashes into the obstacle and waits for the game-over screen.</summary>
    protected static void Crash() => Run("hit Obstacle 20", "frames 30");

    protected static GameObject Obj(string name) => GameObject.Find(name);
    protected static bool Active(string name) => Obj(name) != null;
    protected static string TextOf(string name) => Obj(name).GetComponent<Text>().text;
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
