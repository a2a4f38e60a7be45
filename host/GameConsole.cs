// The console: the player's screen and touch. Boots the engine stand-in and runs the commands of DESIGN.md:
// frames N, wait SECONDS, click PATH, type PATH TEXT, hold BUTTON SECONDS, axis NAME VALUE, drag X1 X2, show [PATH], scene,
// pause and resume (the app sent to the background and back), quit; sleep SECONDS: real time passes with no frame (the game's
// own timer thread, GameMainThread's, ticks in real seconds); and drop PATH TARGET: NGUI's drag and drop, the object
// at PATH pressed, dragged a few frames, then released over TARGET (UICamera.hoveredObject), as UIDragDropItem needs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class GameConsole
{
    /// <summary>Frames run after each command (half a second), so what it started, a server answer too, can show.</summary>
    public const int FramesAfterCommand = 15;
    static GameConsole instance;

    /// <summary>Boots once: settings (data folder, server address), then scene Start.</summary>
    public static GameConsole Start()
    {
        if (instance != null) return instance;
        var assets = Environment.GetEnvironmentVariable("GAME_ASSETS") ?? FindAssets();
        Engine.Boot(typeof(GameConfig).Assembly, assets);
        // The game's server: the one the setting names, else the stand-in on loopback.
        GameConfig.HTTP_URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL")
            ?? GameServerHost.Start(Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "server-data"));
        UnityEngine.SceneManagement.SceneManager.LoadScene("Start");
        instance = new GameConsole();
        Engine.Frames(FramesAfterCommand);
        return instance;
    }

    static string FindAssets()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            var candidate = Path.Combine(dir.FullName, "src", "Assets");
            if (Directory.Exists(candidate)) return candidate;
        }
        throw new DirectoryNotFoundException("src/Assets not found; set GAME_ASSETS");
    }

    /// <summary>Runs one command; false on quit.</summary>
    public bool Execute(string line)
    {
        var parts = line.Trim().Split(new[] { ' ' }, 2);
        var cmd = parts[0];
        var rest = parts.Length > 1 ? parts[1].Trim() : "";
        try
        {
            switch (cmd)
            {
                case "": case "#": return true;
                case "frames": Engine.Frames(int.Parse(rest)); return true;
                case "wait": Engine.Seconds(Float(rest)); return true;
                case "sleep": System.Threading.Thread.Sleep((int)(Float(rest) * 1000)); return true;
                case "scene": Console.WriteLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); return true;
                case "show": Console.Write(Show(rest)); return true;
                case "click": Click(rest); break;
                case "type": Type(rest); break;
                case "hold": Hold(rest); return true;
                case "axis": Axis(rest); break;
                case "drag": Drag(rest); return true;
                case "drop": Drop(rest); return true;
                case "pause": Engine.ApplicationPause(true); break;
                case "resume": Engine.ApplicationPause(false); break;
                case "quit": return false;
                default:
                    if (cmd.StartsWith("#")) return true;
                    Console.WriteLine("unknown command: " + cmd);
                    return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
            return true;
        }
        Engine.Frames(FramesAfterCommand);
        return true;
    }

    public void Quit() { Engine.ApplicationQuit(); GameServerHost.Stop(); }

    static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An active object by its path from a scene root; the console never makes objects.</summary>
    public static GameObject Find(string path)
    {
        var names = path.Trim('/').Split('/');
        foreach (var root in Engine.Roots())
        {
            if (root.name != names[0] || !root.activeInHierarchy) continue;
            var found = Walk(root.transform, names, 1);
            if (found != null) return found.gameObject;
        }
        return null;
    }

    static Transform Walk(Transform t, string[] names, int i)
    {
        if (i == names.Length) return t;
        // "Name#N": the Nth active child of that name (rows of a list share one name)
        string name = names[i]; int nth = 0, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
        for (int c = 0; c < t.childCount; c++)
        {
            var child = t.GetChild(c);
            if (child.name != name || !child.gameObject.activeInHierarchy) continue;
            if (nth > 1) { nth--; continue; }
            var found = Walk(child, names, i + 1);
            if (found != null || nth == 1) return found;
        }
        return null;
    }

    static GameObject Need(string path)
    {
        var go = Find(path);
        if (go == null) throw new ArgumentException("no active object " + path);
        return go;
    }

    /// <summary>Press and release as a touch would, through NGUI's messages. A placeholder button without a listener
    /// first gets what its prefab would give it: a Btn whose bin is the nearest ancestor holding a ButtonInterface.</summary>
    static void Click(string path)
    {
        var go = Need(path);
        if (go.GetComponents<UIEventListener>().Length == 0 && go.GetComponents<ButtonInterface>().Length == 0)
        {
            var owner = go.transform.parent == null ? null : go.transform.parent.GetComponentInParent<ButtonInterface>();
            if (owner != null && Engine.IsPlaceholder(go))
            {
                Engine.AddPrefabComponent<Btn>(go, btn => btn.bin = owner.gameObject);
            }
        }
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Paths may hold spaces: the path is the longest leading part that names an active object.</summary>
    static void Type(string rest)
    {
        int sp = rest.Length;
        while (sp > 0 && (sp == rest.Length || rest[sp] != ' ' || Find(rest.Substring(0, sp)) == null)) sp--;
        var path = sp > 0 ? rest.Substring(0, sp) : rest;
        var text = sp > 0 && sp < rest.Length ? rest.Substring(sp + 1) : "";
        var input = Need(path).GetComponents<UIInput>().FirstOrDefault();
        if (input == null) throw new ArgumentException(path + " has no UIInput");
        input.value = text;
    }

    static void Hold(string rest)
    {
        var p = rest.Split(' ');
        ETCBase.ETCInput.SetButton(p[0], true);
        Input.Set(p[0], true);
        Engine.Seconds(Float(p[1]));
        ETCBase.ETCInput.SetButton(p[0], false);
        Input.Set(p[0], false);
        Engine.Frames(FramesAfterCommand);
    }

    static void Axis(string rest)
    {
        var p = rest.Split(' ');
        ETCBase.ETCInput.SetAxis(p[0], Float(p[1]));
        Input.SetAxis(p[0], Float(p[1]));
    }

    /// <summary>A swipe: the finger (mouse button 0) goes down at x X1, moves to X2 over half a second, comes up.</summary>
    static void Drag(string rest)
    {
        var p = rest.Split(' ');
        float from = Float(p[0]), to = Float(p[1]);
        int steps = Mathf.CeilToInt(0.5f / Engine.Step);
        Input.SetMousePosition(new Vector3(from, 0f, 0f));
        Input.Set("mouse0", true);
        for (int i = 1; i <= steps; i++)
        {
            Engine.Frames(1);
            Input.SetMousePosition(new Vector3(from + (to - from) * i / steps, 0f, 0f));
        }
        Engine.Frames(1);
        Input.Set("mouse0", false);
        Engine.Frames(FramesAfterCommand);
    }

    /// <summary>Drag and drop through NGUI's messages: press on PATH, drag it a few frames, release with TARGET hovered.
    /// Both paths may hold spaces: the split is the space where both name active objects.</summary>
    static void Drop(string rest)
    {
        GameObject go = null, target = null;
        for (int sp = rest.IndexOf(' '); sp > 0 && target == null; sp = rest.IndexOf(' ', sp + 1))
        {
            go = Find(rest.Substring(0, sp));
            target = go == null ? null : Find(rest.Substring(sp + 1));
        }
        if (target == null) throw new ArgumentException("no active objects in " + rest);
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < 5; i++)
        {
            go.SendMessage("OnDrag", new Vector2(0f, 20f), SendMessageOptions.DontRequireReceiver);
            Engine.Frames(1);
        }
        UICamera.hoveredObject = target;
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        UICamera.hoveredObject = null;
        Engine.Frames(FramesAfterCommand);
    }

    /// <summary>The active objects under PATH (all scene roots when empty), each with where it is (when moved) and what it shows.</summary>
    public static string Show(string path)
    {
        var sb = new StringBuilder();
        if (string.IsNullOrEmpty(path)) foreach (var root in Engine.Roots()) Describe(root.transform, 0, sb);
        else Describe(Need(path).transform, 0, sb);
        return sb.ToString();
    }

    static void Describe(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(t.name);
        if (t.localPosition != Vector3.zero) sb.Append(" @(").Append(t.localPosition.x.ToString("0.#", CultureInfo.InvariantCulture)).Append(", ").Append(t.localPosition.y.ToString("0.#", CultureInfo.InvariantCulture)).Append(')');
        foreach (var label in t.GetComponents<UILabel>()) if (label.enabled) sb.Append(" [").Append(label.text).Append(']');
        foreach (var sprite in t.GetComponents<UISprite>()) if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" <").Append(sprite.spriteName).Append('>');
        foreach (var text in t.GetComponents<UnityEngine.UI.Text>()) if (text.enabled) sb.Append(" [").Append(text.text).Append(']');
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), depth + 1, sb);
    }
}
