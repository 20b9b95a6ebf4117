// The player's side of the start (not part of the game): finds the objects named in a command, hands them the clicks,
// pointer and keys, lets game time pass and prints the visible texts that changed, as "[ObjectName] text".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    public bool quit;
    private readonly TextWriter output;
    private readonly Dictionary<TMP_Text, string> shown = new Dictionary<TMP_Text, string>(ReferenceEqualityComparer.Instance);

    public Player(TextWriter output)
    {
        this.output = output;
    }

    // Runs one command line, then a frame so that what it started shows.
    public void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string argument = words.Length > 1 ? words[1] : "";
        try
        {
            Command(words[0], argument);
        }
        catch (Exception exception) when (exception is ArgumentException || exception is FormatException)
        {
            output.WriteLine(exception.Message);
        }
    }

    private void Command(string command, string argument)
    {
        switch (command)
        {
            case "click": Click(Find(argument)); break;
            case "hover": Hover(Find(argument)); break;
            case "leave": Leave(Find(argument)); break;
            case "type": Type(argument); break;
            case "key": Input.Press(Enum.Parse<KeyCode>(argument)); break;
            case "wait": Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture)); return;
            case "screen": Screen(); return;
            case "quit": quit = true; return;
            default: throw new ArgumentException("unknown command: " + command);
        }
        // A few frames, so that what the command started has settled: a scene loaded at the end of the first
        // frame starts in the second, and some scripts update their texts a frame or two later.
        for (int frame = 0; frame < 5; frame++)
        {
            Engine.Frame();
        }
        PrintChanges();
        quit |= Application.quitRequested;
    }

    // The active object with that name, or that path of names ("Parent/Child"); "#N" picks the Nth of the same name.
    // Only the scene loaded last and the objects kept across loads are in reach: an open scene covers those beneath.
    public static GameObject Find(string path)
    {
        string[] numbered = path.Split('#');
        int skip = numbered.Length > 1 ? int.Parse(numbered[1]) - 1 : 0;
        string[] names = numbered[0].Split('/');
        int[] reach = { SceneManager.loaded[^1], SceneManager.DontDestroyOnLoadIndex };
        foreach (GameObject gameObject in Engine.Objects.Where(o => o.activeInHierarchy && o.name == names[^1]
            && reach.Contains(o.transform.root.gameObject.scene)))
        {
            Transform parent = gameObject.transform.parent;
            int i = names.Length - 2;
            while (i >= 0 && parent != null)
            {
                if (parent.name == names[i]) i--;
                parent = parent.parent;
            }
            if (i < 0 && skip-- == 0) return gameObject;
        }
        throw new ArgumentException("no active object named " + path);
    }

    private static void Send<T>(GameObject target, Action<T> send)
    {
        foreach (T handler in target.GetComponents<T>()) Handle(() => send(handler));
    }

    // Hands an event to a script as Unity's event system does: an exception is printed to the console and the game
    // goes on.
    private static void Handle(Action handler)
    {
        try { handler(); }
        catch (Exception exception) { Debug.LogException(exception); }
    }

    private static void Click(GameObject target)
    {
        Input.mousePosition = target.transform.position;
        Button button = target.GetComponent<Button>();
        if (button != null) Handle(button.onClick.Invoke);
        Send<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData()));
    }

    private static void Hover(GameObject target)
    {
        Input.mousePosition = target.transform.position;
        Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(new PointerEventData()));
    }

    // The pointer moves off the object, away from everything.
    private static void Leave(GameObject target)
    {
        Input.mousePosition = new Vector3(-10000, -10000);
        Send<IPointerExitHandler>(target, h => h.OnPointerExit(new PointerEventData()));
    }

    // Types the text into the input field and confirms it.
    private static void Type(string argument)
    {
        string[] words = argument.Split(' ', 2);
        InputField field = Find(words[0]).GetComponent<InputField>();
        Handle(() => field.EndEdit(words.Length > 1 ? words[1] : ""));
    }

    private void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / Time.fixedDeltaTime); frames > 0 && !Application.quitRequested; frames--)
        {
            Engine.Frame();
            PrintChanges();
        }
        quit |= Application.quitRequested;
    }

    private static IEnumerable<TMP_Text> VisibleTexts()
    {
        return Engine.Objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<TMP_Text>())
            .Where(t => t.enabled && !string.IsNullOrEmpty(t.text));
    }

    private void Screen()
    {
        foreach (TMP_Text text in VisibleTexts())
        {
            Print(text);
        }
    }

    // The text as the screen shows it: rich text tags are not shown.
    private void Print(TMP_Text text)
    {
        output.WriteLine("[" + text.name + "] " + Regex.Replace(text.text, "<[^>]*>", "").Replace("\r", ""));
    }

    // Prints the visible texts that are new or changed since the last look.
    private void PrintChanges()
    {
        List<TMP_Text> visible = VisibleTexts().ToList();
        foreach (TMP_Text text in visible)
        {
            if (!shown.TryGetValue(text, out string before) || before != text.text)
            {
                Print(text);
            }
        }
        shown.Clear();
        foreach (TMP_Text text in visible) shown[text] = text.text;
    }
}
