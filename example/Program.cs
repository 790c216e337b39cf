// The start: plays the host. `dotnet run --project example [-- SCENE]` loads SCENE (default Logo), prints
// the game's log lines as they come and turns commands read from stdin into frames and input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.OnLog = Console.WriteLine;
        Scenes.Register();
        Host.LoadScene(args.Length > 0 ? args[0] : "Logo");
        string line;
        while ((line = Console.ReadLine()) != null && Play.Command(line)) { }
    }
}

// The typed commands, one a line; tests drive the same ones.
public static class Play
{
    public static Action<string> Out = Console.WriteLine;

    static int Frames(float seconds) => Math.Max(1, (int)Math.Ceiling(seconds / 0.02f - 1e-4f));

    static void Run(float seconds)
    {
        for (int n = Frames(seconds); n > 0; n--) Host.Step();
    }

    // NAME's point on the screen: a GUITexture's rect centre, else its box centre seen by UiCamera.
    public static Vector3? ScreenPoint(GameObject go)
    {
        if (go.GetComponent(typeof(GUITexture)) is GUITexture g)
        {
            Vector3 p = go.transform.position;
            Rect r = g.pixelInset;
            return new Vector3(p.x * Screen.width + r.x + r.width / 2f, p.y * Screen.height + r.y + r.height / 2f, 0f);
        }
        GameObject ui = GameObject.Find("UiCamera");
        if (ui == null) return null;
        return ((Camera)ui.GetComponent(typeof(Camera))).WorldToScreenPoint(go.transform.position);
    }

    static bool Point(string name, out Vector3 p)
    {
        p = default;
        GameObject go = Scenes.Find(name);
        Vector3? s = go == null ? null : ScreenPoint(go);
        if (go == null) Out("no object " + name);
        else if (s == null) Out("no UiCamera to see " + name);
        else p = s.Value;
        return s != null;
    }

    public static void Wait(float seconds) => Run(seconds);

    // Mouse pressed over NAME for one frame, released the next.
    public static bool Tap(string name)
    {
        if (!Point(name, out Vector3 p)) return false;
        Host.SetMouse(p, true);
        Host.Step();
        Host.SetMouse(p, false);
        Host.Step();
        return true;
    }

    // A touch that begins on NAME, stays for the given seconds, then ends.
    public static bool Touch(string name, float seconds = 0f)
    {
        if (!Point(name, out Vector3 p)) return false;
        int n = Frames(seconds);
        for (int i = 0; i < n; i++)
        {
            Host.Touch(p, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
            Host.Step();
        }
        Host.Touch(p, TouchPhase.Ended);
        Host.Step();
        return true;
    }

    // Held for the given seconds, then released; the release frame runs too (key-up).
    public static bool Key(string name, float seconds = 0f)
    {
        if (name.Length == 1 && char.IsDigit(name[0])) name = "Alpha" + name;
        if (!Enum.TryParse(name, true, out KeyCode key) || char.IsDigit(name[0])) { Out("no key " + name); return false; }
        Host.SetKey(key, true);
        Run(seconds);
        Host.SetKey(key, false);
        Host.Step();
        return true;
    }

    public static void Axis(string name, float value, float seconds = 0f)
    {
        Host.SetAxis(name, value);
        Run(seconds);
        Host.SetAxis(name, 0f);
    }

    // One line: name, active state, text (TextMesh or GUIText) and position.
    public static string Show(string name)
    {
        GameObject go = Scenes.Find(name);
        if (go == null) return "no object " + name;
        string text = (go.GetComponent(typeof(TextMesh)) as TextMesh)?.text ?? (go.GetComponent(typeof(GUIText)) as GUIText)?.text;
        return name + " active=" + go.activeInHierarchy + (text == null ? "" : " text=\"" + text + "\"") + " pos=" + go.transform.position;
    }

    static float Num(string[] w, int i, float def) =>
        w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : def;

    // Runs one command line; false on quit.
    public static bool Command(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "wait": Run(Num(w, 1, 0f)); break;
                case "tap": Tap(w[1]); break;
                case "touch": Touch(w[1], Num(w, 2, 0f)); break;
                case "key": Key(w[1], Num(w, 2, 0f)); break;
                case "axis": Axis(w[1], Num(w, 2, 0f), Num(w, 3, 0f)); break;
                case "show": Out(Show(w[1])); break;
                default: Out("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Out("bad command: " + line);
        }
        return true;
    }
}
