// Does the Unity player's part for the game's scenes. It loads the main menu, then reads commands from
// standard input, one a line, until input ends or the game quits (see README.md).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game's scenes from text commands. Main registers the scenes, loads build index 0,
/// then passes each line of standard input to Run until input ends or Host.QuitCalled is set, and
/// saves PlayerPrefs at the end. Run splits a line into words and dispatches it: it runs frames,
/// presses or lets go of keys, calls a parameterless method on an object, sets an object's text, or
/// prints the tree of active objects. Unknown commands, keys, objects and methods are reported on
/// the given writer.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene(0);
        string line;
        while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Run(line, Console.Out);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// frames N, press KEY, release KEY, click OBJECT METHOD, type OBJECT TEXT, show.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        // With a count of 3 the last word keeps the rest of the line, so "type Name hello world"
        // gives "type", "Name" and "hello world", and doubled spaces yield no empty words.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "frames" && words.Length == 2 && int.TryParse(words[1], out int count))
        {
            // Stops early once the game quits, so no frames run after Application.Quit; a count of
            // zero or less runs none.
            for (int i = 0; i < count && !Host.QuitCalled; i++)
            {
                Host.Frame();
            }
        }
        else if ((command == "press" || command == "release") && words.Length == 2)
        {
            // Parses case-sensitively against KeyCode member names, such as "RightArrow" or
            // "Space".
            if (!Enum.TryParse(words[1], out KeyCode key))
            {
                output.WriteLine("unknown key: " + words[1]);
            }
            else if (command == "press")
            {
                Host.Press(key);
            }
            else
            {
                Host.Release(key);
            }
        }
        else if ((command == "click" && words.Length == 3) || command == "type" && words.Length >= 2)
        {
            // Takes the first match in creation order, inactive objects included; prefabs were
            // removed from this list, so they are never matched.
            GameObject target = Host.Objects.FirstOrDefault(obj => obj.name == words[1]);
            TMP_Text text = target?.GetComponent<TMP_Text>();
            if (target == null)
            {
                output.WriteLine("unknown object: " + words[1]);
            }
            else if (command == "click")
            {
                Click(target, words[2], output);
            }
            else if (text != null)
            {
                text.text = words.Length == 3 ? words[2] : "";
            }
            else
            {
                output.WriteLine("no text on " + words[1]);
            }
        }
        else if (command == "show" && words.Length == 1)
        {
            Show(null, "", output);
        }
        else
        {
            output.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>
    /// What a UI Button's On Click does: a public method with no parameters on a behaviour of the object.
    /// </summary>
    private static void Click(GameObject target, string methodName, TextWriter output)
    {
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            // Finds only public methods with no parameters, and the first behaviour in component
            // order that has one wins.
            MethodInfo method = behaviour.GetType().GetMethod(methodName, Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(behaviour, null);
                return;
            }
        }
        output.WriteLine("unknown method: " + target.name + " has no " + methodName);
    }

    /// <summary>
    /// Each active object under the parent, with its position, turn, scale, text and colour.
    /// </summary>
    private static void Show(Transform parent, string indent, TextWriter output)
    {
        // A null parent starts at the root objects; inactive objects are skipped along with their
        // whole subtree.
        foreach (GameObject obj in Host.Objects.Where(obj => obj.transform.parent == parent && obj.activeSelf).ToArray())
        {
            Transform transform = obj.transform;
            // UI objects report their anchored position, others their world position.
            Vector2 position = transform is RectTransform rect ? rect.anchoredPosition : (Vector2)transform.position;
            string line = indent + obj.name + " (" + position.x.ToString("0.00") + ", " + position.y.ToString("0.00") + ")";
            float turn = transform.rotation.eulerAngles.z;
            line += turn != 0f ? " turned " + turn.ToString("0.0") : "";
            Vector3 scale = transform.localScale;
            line += scale.x != 1f || scale.y != 1f ? " scale (" + scale.x + ", " + scale.y + ")" : "";
            TMP_Text text = obj.GetComponent<TMP_Text>();
            line += text != null ? " \"" + text.text + "\" " + Hex(text.color) : "";
            line += obj.GetComponent<Image>() != null ? " " + Hex(obj.GetComponent<Image>().color) : "";
            output.WriteLine(line);
            Show(transform, indent + "  ", output);
        }
    }

    private static string Hex(Color color)
    {
        float[] channels = { color.r, color.g, color.b };
        // Alpha is dropped. For example, r = 1, g = 0.5, b = 0 gives 255, 128 (127.5 rounded) and
        // 0, which prints as "#FF8000".
        return "#" + string.Concat(channels.Select(channel => ((int)Math.Round(channel * 255f)).ToString("X2")));
    }
}
