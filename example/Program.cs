// The example host: plays the scene and takes typed input in place of the touch screen, the
// physics engine's contacts and the editor. One command a line from standard input:
//   click PATH                  tap the Button at PATH (active and interactable), then one frame
//   call PATH METHOD [ARG]      the LevelCreator's inspector: SendMessage(METHOD, ARG as int, float,
//                               a Resources asset or a string; none: null), then one frame
//   hit PATH                    the ball touched PATH: trigger or collision messages to both, then one frame
//   drag X Y                    pointer held at screen point (X, Y) for one frame; a press begins
//                               with the first of consecutive drags and ends at the next frame
//   touch began|moved|ended X Y a touch at screen point (X, Y) for one frame
//   key NAME                    a key (KeyCode name) held for one frame
//   wait SECONDS                run the frames of that much game time
//   screen                      print what the screen shows
//   # comment, blank lines      ignored
// PATH: see Scene.cs ("Canvas/Menu/Play"; "Name[n]" picks the n-th active child of that name).
// `parts [JPEG]` instead runs the parts nothing in the game calls (Parts.cs) and ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "parts")
        {
            Parts.run(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "screenshot.jpg"));
            return;
        }
        Scene.start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Commands.run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }
}

public static class Commands
{
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public static void run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        Console.WriteLine("> " + line);
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a[0])
        {
            case "click": click(a[1]); break;
            case "call": call(a[1], a[2], a.Length > 3 ? string.Join(" ", a, 3, a.Length - 3) : null); break;
            case "hit": hit(a[1]); break;
            case "drag":
                Input.SetMouse(new Vector3(num(a[1]), num(a[2]), 0), true);
                frame();
                break;
            case "touch":
                Input.SetTouch(Enum.Parse<TouchPhase>(a[1], true), new Vector2(num(a[2]), num(a[3])));
                frame();
                break;
            case "key":
                Input.SetKey(Enum.Parse<KeyCode>(a[1], true));
                frame();
                break;
            case "wait": settle(() => Host.Run(num(a[1]))); break;
            case "screen": screen(); break;
            default: Console.WriteLine("unknown command: " + a[0]); break;
        }
    }

    static void click(string path)
    {
        GameObject go = find(path);
        Button button = go ? go.GetComponent<Button>() : null;
        if (!go) Console.WriteLine("no active object at " + path);
        else if (!button) Console.WriteLine(path + " is not a button");
        else if (!button.enabled || !button.interactable) Console.WriteLine(path + " is disabled");
        else
        {
            button.onClick.Invoke();
            frame();
        }
    }

    static void call(string path, string method, string arg)
    {
        GameObject go = find(path);
        if (!go)
        {
            Console.WriteLine("no active object at " + path);
            return;
        }
        // Only what the editor's inspector drives: never the store's handlers.
        if (!go.GetComponent<LevelCreator>())
        {
            Console.WriteLine("call reaches only the LevelCreator");
            return;
        }
        if (arg == null) go.SendMessage(method, null);
        else if (int.TryParse(arg, NumberStyles.Integer, inv, out int i)) go.SendMessage(method, i);
        else if (float.TryParse(arg, NumberStyles.Float, inv, out float f)) go.SendMessage(method, f);
        else if (Resources.Load(arg)) go.SendMessage(method, Resources.Load(arg));
        else go.SendMessage(method, arg);
        frame();
    }

    /// <summary>The physics engine's report that the ball touched the object at path.</summary>
    static void hit(string path)
    {
        GameObject go = find(path);
        Ball ball = Object.FindObjectOfType<Ball>();
        Collider2D other = go ? go.GetComponent<Collider2D>() : null;
        if (!go) Console.WriteLine("no active object at " + path);
        else if (!ball) Console.WriteLine("no ball in the scene");
        else if (!other) Console.WriteLine(path + " has no collider");
        else
        {
            Collider2D own = ball.GetComponent<Collider2D>();
            if (own.isTrigger || other.isTrigger)
            {
                go.SendMessage("OnTriggerEnter2D", own);
                ball.gameObject.SendMessage("OnTriggerEnter2D", other);
            }
            else
            {
                go.SendMessage("OnCollisionEnter2D", new Collision2D(own));
                ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
            }
            frame();
        }
    }

    static void frame()
    {
        settle(Host.Frame);
    }

    /// <summary>
    /// Runs frames; when they loaded the scene (Application.LoadLevel), one more, so the new
    /// scene's Starts have run before the next input, as in Unity.
    /// </summary>
    static void settle(Action run)
    {
        GameObject canvas = GameObject.Find("Canvas");
        run();
        if (GameObject.Find("Canvas") != canvas) Host.Frame();
    }

    /// <summary>
    /// The active object at a slash path from an active root; "Name[n]" is the n-th active child
    /// named Name (from 1).
    /// </summary>
    public static GameObject find(string path)
    {
        string[] parts = path.Split('/');
        GameObject go = GameObject.Find(parts[0]);
        for (int i = 1; i < parts.Length && go; i++)
        {
            string name = parts[i];
            int n = 1;
            int bracket = name.IndexOf('[');
            if (bracket > 0 && name.EndsWith("]"))
            {
                n = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2), inv);
                name = name.Substring(0, bracket);
            }
            GameObject next = null;
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf && child.name == name && --n == 0)
                {
                    next = child.gameObject;
                    break;
                }
            }
            go = next;
        }
        return go;
    }

    /// <summary>
    /// Prints the active UI under the Canvas (buttons with their state and label, texts, images),
    /// then the world objects that draw under every other root of the scene, with world and screen
    /// positions.
    /// </summary>
    static void screen()
    {
        Console.WriteLine("screen " + Screen.width + "x" + Screen.height + ":");
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas) printUi(canvas.transform, "Canvas");
        foreach (GameObject go in Host.GetRootGameObjects())
        {
            if (go.activeSelf && go != canvas) printWorld(go.transform, go.name);
        }
    }

    static void printUi(Transform t, string path)
    {
        Button button = t.GetComponent<Button>();
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        if (button)
        {
            Console.WriteLine("  " + path + (button.interactable && button.enabled ? " [enabled]" : " [disabled]") + label(t));
            return;
        }
        if (text && text.enabled) Console.WriteLine("  " + path + " \"" + text.text + "\"");
        else if (image && image.enabled) Console.WriteLine("  " + path + " (image " + hex(image.color) + ")");
        foreach ((Transform child, string childPath) in activeChildren(t, path)) printUi(child, childPath);
    }

    /// <summary>A button's texts in quotes and its enabled images' names in brackets.</summary>
    static string label(Transform t)
    {
        string s = "";
        foreach ((Transform child, string _) in activeChildren(t, ""))
        {
            Text text = child.GetComponent<Text>();
            Image image = child.GetComponent<Image>();
            if (text && text.enabled) s += " \"" + text.text + "\"";
            else if (image && image.enabled) s += " (" + child.name + ")";
            s += label(child);
        }
        return s;
    }

    static void printWorld(Transform t, string path)
    {
        Renderer renderer = t.GetComponent<Renderer>();
        if (renderer && renderer.enabled)
        {
            Vector3 p = t.position;
            Vector3 s = Camera.main.WorldToScreenPoint(p);
            TextMesh mesh = t.GetComponent<TextMesh>();
            Console.WriteLine(string.Format(inv, "  {0} world ({1:0.##}, {2:0.##}) screen ({3:0}, {4:0}){5}", path, p.x, p.y, s.x, s.y, mesh ? " \"" + mesh.text + "\"" : ""));
        }
        foreach ((Transform child, string childPath) in activeChildren(t, path)) printWorld(child, childPath);
    }

    /// <summary>Active children with their paths; a repeated name gets "[n]" (as find takes it).</summary>
    static List<(Transform, string)> activeChildren(Transform t, string path)
    {
        List<Transform> all = new List<Transform>();
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf) all.Add(child);
        }
        List<(Transform, string)> list = new List<(Transform, string)>();
        foreach (Transform child in all)
        {
            List<Transform> same = all.FindAll(c => c.name == child.name);
            list.Add((child, path + "/" + child.name + (same.Count > 1 ? "[" + (same.IndexOf(child) + 1) + "]" : "")));
        }
        return list;
    }

    static string hex(Color c)
    {
        return ((int)(c.r * 255)).ToString("X2") + ((int)(c.g * 255)).ToString("X2") + ((int)(c.b * 255)).ToString("X2");
    }

    static float num(string s)
    {
        return float.Parse(s, inv);
    }
}
