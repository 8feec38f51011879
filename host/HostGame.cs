// The host: does Unity's part for the game and no more. It builds the boot scene in code, runs the player
// loop and carries out the typed commands of README.md (click, key, type, wait, screen, open, add).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class HostGame
{
    public const float FrameTime = 0.05f;
    // The program runs its frames in real time, as Unity does, so answers from the network come in while it waits;
    // the tests run them at once.
    public bool realTime;

    public void Boot()
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIControl>();
        GameObject common = new GameObject("Common");
        common.transform.parent = root.transform;
        new GameObject("GameManager").AddComponent<GameManager>();
        PlayerLoop.Frame(FrameTime);
    }

    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
        {
            PlayerLoop.Frame(FrameTime);
            if (realTime)
            {
                System.Threading.Thread.Sleep((int)(FrameTime * 1000));
            }
        }
    }

    public void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "click":
                GameObject clicked = Node(rest);
                UIEventListener listener = clicked.GetComponent<UIEventListener>();
                if (listener == null || listener.onClick == null)
                {
                    throw new ArgumentException("nothing listens to clicks on " + rest);
                }
                listener.onClick(clicked);
                PlayerLoop.Frame(FrameTime);
                break;
            case "key":
                Input.Press(Key(rest));
                PlayerLoop.Frame(FrameTime);
                break;
            case "type":
                int cut = rest.Length;
                while (cut > 0 && GameObject.Find(rest.Substring(0, cut)) == null)
                {
                    cut = rest.LastIndexOf(' ', cut - 1);
                }
                Node(rest.Substring(0, Math.Max(cut, 0))).GetComponent<UIInput>().value = cut < rest.Length ? rest.Substring(cut + 1) : string.Empty;
                PlayerLoop.Frame(FrameTime);
                break;
            case "wait":
                Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "screen":
                foreach (string shown in Screen())
                {
                    Console.WriteLine(shown);
                }
                break;
            case "open":
                Open(rest);
                PlayerLoop.Frame(FrameTime);
                break;
            case "add":
                Add(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                PlayerLoop.Frame(FrameTime);
                break;
            default:
                throw new ArgumentException("unknown command " + command);
        }
    }

    /// <summary>
    /// A node by its path from a root; paths may hold spaces ("UI Root/Common/..."), so "type" takes the longest
    /// leading part of its words that names a node.
    /// </summary>
    public GameObject Node(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            throw new ArgumentException("no active node " + path);
        }
        return go;
    }

    public string Label(string path)
    {
        return Node(path).GetComponent<UILabel>().text;
    }

    public List<string> Screen()
    {
        List<string> shown = new List<string>();
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            shown.Add(PathOf(label.transform) + ": " + label.text);
        }
        return shown;
    }

    public static string PathOf(Transform t)
    {
        string path = t.name;
        while (t.parent != null)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }

    static KeyCode Key(string name)
    {
        switch (name)
        {
            case "Up": return KeyCode.UpArrow;
            case "Down": return KeyCode.DownArrow;
            case "Left": return KeyCode.LeftArrow;
            case "Right": return KeyCode.RightArrow;
            case "Enter": return KeyCode.Return;
        }
        throw new ArgumentException("no key " + name);
    }

    static Type TypeNamed(string name)
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.Name == name && type.Namespace == null)
                {
                    return type;
                }
            }
        }
        throw new ArgumentException("no type " + name);
    }

    /// <summary>
    /// What the game's other screens do to open one of these panels: Init where it has one, Show(true) (then the
    /// chapters' stars for MatchPanel), and the panel goes on the remote's stack.
    /// </summary>
    void Open(string name)
    {
        Type type = TypeNamed(name);
        PanelBase panel = (PanelBase)type.GetMethod("GetInstance").Invoke(null, null);
        MethodInfo init = type.GetMethod("Init", Type.EmptyTypes);
        if (init != null)
        {
            init.Invoke(panel, null);
        }
        panel.Show(true);
        if (panel is MatchPanel)
        {
            ((MatchPanel)panel).refreshBigLvBtn();
        }
        UIControl.GetInstance().AddPanelUITV(panel.transform.gameObject);
    }

    /// <summary>
    /// A new GameObject with the named components and their public fields, as a scene would hold it.
    /// </summary>
    void Add(string[] words)
    {
        GameObject go = new GameObject(words[0]);
        List<Component> added = new List<Component>();
        foreach (string word in words)
        {
            int eq = word.IndexOf('=');
            if (eq < 0)
            {
                added.Add(go.AddComponent(TypeNamed(word)));
                continue;
            }
            string field = word.Substring(0, eq);
            string value = word.Substring(eq + 1);
            foreach (Component component in added)
            {
                FieldInfo info = component.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
                if (info != null)
                {
                    info.SetValue(component, Convert.ChangeType(value, info.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
