// Does the engine's part for the game: opens its scene, then takes the player's input as typed
// commands, one a line, on standard input, and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Open();
        Console.WriteLine("Commands: press, release, over, out, drag, key, keyup, wait, send, pause, resume, screen, mic, show, quit");
        string line;
        // ReadLine gives null at the end of input, which ends the loop just as quit does; each
        // other line goes through Commands.Run, frames included.
        while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
    }
}

public static class Commands
{
    /// <summary>
    /// With this option, a send that finds no handler on the object is not reported as an error, so
    /// a command can target any object.
    /// </summary>
    const SendMessageOptions Quiet = SendMessageOptions.DontRequireReceiver;

    /// <summary>Runs one command and at least one frame; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame.
        if (w.Length == 0) return true;
        // The number of frames to run after the command; wait and key raise it.
        int frames = 1;
        // A name may hold spaces ("UI Root"): it runs to the end of the line, or to the last word
        // for drag and send.
        string name = string.Join(" ", w.Skip(1)), allButLast = string.Join(" ", w.Skip(1).Take(w.Length - 2));
        try
        {
            switch (w[0])
            {
                // OnPress gets true for press and false for release.
                case "press": case "release": Find(name).SendMessage("OnPress", w[0] == "press", Quiet); break;
                case "over": Find(name).SendMessage("OnDragOver", null, Quiet); break;
                case "out": Find(name).SendMessage("OnDragOut", null, Quiet); break;
                // For "drag VolumeSlider 50" the words are drag, VolumeSlider and 50: the object
                // is allButLast, VolumeSlider, and the delta is (50, 0), horizontal only.
                case "drag": Find(allButLast).SendMessage("OnDrag", new Vector2(Number(w[w.Length - 1]), 0), Quiet); break;
                // A key is read by Update, and what it starts shows in the next frame's FixedUpdate.
                case "key": Engine.KeyDown(Key(w[1])); frames = 2; break;
                case "keyup": Engine.KeyUp(Key(w[1])); frames = 2; break;
                // Seconds become frames of 1/60 s, rounded: wait 0.5 runs 30 frames, and wait 0 or
                // less still runs one.
                case "wait": frames = Math.Max(1, (int)Math.Round(Number(w[1]) * 60)); break;
                // The last word is the method name, sent with no argument and with the default
                // options rather than Quiet.
                case "send": Find(allButLast).SendMessage(w[w.Length - 1]); break;
                case "pause":
                    // Focus goes before pause here and after it on resume; a running
                    // CustomResourcesManager turns these into ApplicationInactiveEvent then
                    // PauseEvent, and into ResumeEvent.
                    Engine.Broadcast("OnApplicationFocus", false);
                    Engine.Broadcast("OnApplicationPause", true);
                    break;
                case "resume":
                    Engine.Broadcast("OnApplicationPause", false);
                    Engine.Broadcast("OnApplicationFocus", true);
                    break;
                // A running CustomResourcesManager sees a changed orientation in its next Update
                // and raises OrientationChangeEvent.
                case "screen": SetScreen(int.Parse(w[1]), int.Parse(w[2])); break;
                case "mic": Microphone.Plug(w[1]); break;
                case "show": Show(Find(name)); break;
                // Quits at once, running no frame.
                case "quit": return false;
                // An unknown command runs no frame.
                default: Console.WriteLine("unknown command: " + w[0]); return true;
            }
        }
        catch (Exception e)
        {
            // Any failure, such as a missing object, a bad number or a missing word, is printed,
            // and the line runs no frame.
            Console.WriteLine(w[0] + ": " + e.Message);
            return true;
        }
        // Stops early once the game sets Engine.Quit during a frame.
        for (int i = 0; i < frames && !Engine.Quit; i++) Engine.Frame();
        return !Engine.Quit;
    }

    /// <summary>An object by name or path a/b/c; NAME#N is the N-th object of that name, from 0.</summary>
    public static GameObject Find(string path)
    {
        // Only the first segment is matched against all objects; each later segment is a child
        // name under the one before it.
        string[] parts = path.Split('/');
        string first = parts[0];
        int n = 0, hash = first.LastIndexOf('#');
        // hash > 0 needs a name before the mark, so a leading # stays part of the name; for
        // "12Keys_key#1", n is 1 and first is 12Keys_key.
        if (hash > 0)
        {
            n = int.Parse(first.Substring(hash + 1));
            first = first.Substring(0, hash);
        }
        // Objects lists in creation order, so #0 is the first one made; with fewer than n+1
        // matches, t is null.
        Transform t = Engine.Objects.Where(g => g.name == first).Skip(n).FirstOrDefault()?.transform;
        for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
        // Run catches this and prints it.
        if (t == null) throw new ArgumentException("no object " + path);
        return t.gameObject;
    }

    /// <summary>
    /// With the invariant culture, a point is the decimal mark whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    /// <summary>
    /// Case is ignored, so "space" gives KeyCode.Space.
    /// </summary>
    static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

    static void SetScreen(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        // A square screen counts as portrait: 640x640 gives Portrait, 960x640 gives LandscapeLeft.
        Screen.orientation = height >= width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
        // Keeps the background at the screen's size, as Scene.Build sets it at the start.
        UIWidget bg = Find("BG_texture").GetComponent<UIWidget>();
        bg.width = width;
        bg.height = height;
    }

    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + " at " + g.transform.localPosition + " scale " + g.transform.localScale + (g.activeInHierarchy ? "" : " (inactive)"));
        foreach (Component c in g.GetComponents<Component>())
        {
            // The Transform is skipped; its position and scale are already on the first line.
            if (c is Transform) continue;
            Console.WriteLine("  " + c.GetType().Name);
            // Walks from the component's own type toward its base, stopping before MonoBehaviour
            // or Component, so a UITexture shows the members of UITexture, UIWidget and UIRect;
            // DeclaredOnly prints each member once, under the type that declares it.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (p.CanRead) Console.WriteLine("    " + p.Name + " = " + Format(p.GetValue(c)));
            }
        }
    }

    static string Format(object v)
    {
        // Unity objects print by name; the comparison uses UnityEngine.Object's ==, so a destroyed
        // object prints as null.
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        // Arrays print element by element through Format, as in [0, 5].
        if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]";
        // Floats get at most three decimals: 0.8 prints 0.8, and one third prints 0.333.
        if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        return v == null ? "null" : v.ToString();
    }
}
