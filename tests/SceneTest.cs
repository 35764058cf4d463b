using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts one of the example's scenes with no coins and nothing bought, gives it typed commands as a
// user would, and reads the scene's objects and what it printed.
public abstract class SceneTest
{
    readonly StringWriter printed = new StringWriter();

    static SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
    }

    protected SceneTest(string scene)
    {
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        Program.Start(scene);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    // Active objects only, as the scripts find them: null for one that is hidden or gone.
    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string Sprite(string name)
    {
        return Find(name).GetComponent<SpriteRenderer>().sprite.name;
    }

    protected static string Counter
    {
        get { return Find("Coins").GetComponent<TextMesh>().text; }
    }

    protected static int Children(string name)
    {
        return Find(name).transform.childCount;
    }

    protected int Printed(string line)
    {
        return Regex.Matches(printed.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }
}
