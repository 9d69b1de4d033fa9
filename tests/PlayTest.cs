using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the example's main menu, with no keys held and nothing saved.
public abstract class PlayTest
{
    static PlayTest()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "platformer-tests", "PlayerPrefs.json");
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Console.SetError(TextWriter.Null);
    }

    protected PlayTest()
    {
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
        {
            Host.Release(key);
        }
        Host.QuitCalled = false;
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Host.LoadScene(0);
        Play("frames 1");
    }

    // The example's commands, separated by semicolons.
    protected static void Play(string commands)
    {
        foreach (string command in commands.Split("; "))
        {
            Program.Run(command, Console.Out);
        }
    }

    // A scene object by name, active or not.
    protected static GameObject Obj(string name) => Host.Objects.FirstOrDefault(obj => obj.name == name);

    protected static bool Shown(string name) => Obj(name).activeSelf;

    protected static string Text(string name) => Text(Obj(name));

    protected static string Text(GameObject obj) => obj.GetComponent<TMP_Text>().text;

    protected static Vector3 Position(string name) => Obj(name).transform.position;

    // A part of a row of the high-score table, rows counted from 0.
    protected static GameObject Row(int row, string part) =>
        Host.Objects.Where(obj => obj.name == "HighScoreEntryTemplate(Clone)").ElementAt(row).transform.Find(part).gameObject;

    // Runs right from the start, jumps the Obstacle and stops on the finish button.
    protected static void RunToFinish()
    {
        Play("press RightArrow; frames 26; press Space; frames 30; release Space; frames 50; release RightArrow");
    }
}
