/*
 * Acts as the host that Program drives. Start registers the scenes, installs a scene-loaded hook
 * and shows the first frame of a scene. Run splits a line into words, and Do turns them into key
 * or mouse input, waits, collisions, slider values or a script method call, then advances frames.
 * After the frames run, Print compares a snapshot of every object's visible state with the last
 * one and writes only the differences. Capture collects everything written to Console during one
 * call into the returned string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: takes one input line, runs a frame and returns what changed, one
/// "name = value" line each, with what the game printed.
/// </summary>
public static class Shell
{
    /// <summary>
    /// The frame length is 1/60 of a second. For example, "wait 1" becomes Math.Round(1 / (1/60f))
    /// = 60 frames.
    /// </summary>
    const float frameTime = 1 / 60f;
    /// <summary>
    /// Holds the state the next Print compares against. It is replaced after every Print and on
    /// every scene load.
    /// </summary>
    static Dictionary<string, string> last = new Dictionary<string, string>();
    /// <summary>
    /// Set by the load hook so that Do's loop runs at least one more frame after a scene loads.
    /// </summary>
    static bool loaded;

    public static string Start(string scene = "MainMenu")
    {
        Scenes.Register();
        // Engine.Load calls this hook after building the scene but before OnEnable runs. Taking
        // the baseline here means the next Print lists only what changed since the scene was
        // built, not every object.
        Engine.sceneLoaded = name =>
        {
            Console.WriteLine("scene " + name);
            last = Snapshot();
            loaded = true;
        };
        return Capture(() =>
        {
            Engine.Load(scene);
            Engine.Frame(frameTime);
            Print();
        });
    }

    public static string Run(string line)
    {
        return Capture(() =>
        {
            // Only input errors are turned into "not understood". For example, a missing word
            // gives IndexOutOfRangeException, "wait x" gives FormatException, an unknown key name
            // gives ArgumentException, and a wrong argument count gives
            // TargetParameterCountException, which Engine.Call does not catch. Any other exception
            // still propagates.
            try
            {
                Do(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is TargetParameterCountException)
            {
                Console.WriteLine("not understood: " + line);
            }
        });
    }

    /// <summary>
    /// Returns the first object with that name in creation order, hidden ones included, or null if
    /// none matches.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(g => g.name == name);
    }

    /// <summary>
    /// Console.Out is restored in the finally block, so a throwing action does not leave output
    /// redirected.
    /// </summary>
    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static void Do(string[] words)
    {
        if (words.Length == 0) return;
        // Commands that do not change this value run one frame. "wait 0" rounds to 0 frames, which
        // runs nothing unless a scene has just loaded.
        int frames = 1;
        if (words[0] == "key") Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
        else if (words[0] == "mouse")
        {
            Engine.SetAxis("Mouse X", Number(words[1]));
            Engine.SetAxis("Mouse Y", Number(words[2]));
        }
        else if (words[0] == "wait") frames = (int)Math.Round(Number(words[1]) / frameTime);
        else if (words[0] == "hit" || words[0] == "slider")
        {
            GameObject target = Find(words[1]);
            // A refused hit or slider command returns before any frame or Print, so nothing else
            // is output.
            if (target == null || !target.activeInHierarchy)
            {
                Console.WriteLine("no shown object named " + words[1]);
                return;
            }
            // The third word becomes both the name and the tag of the object the target collides
            // with.
            if (words[0] == "hit") Engine.Collide(target, words[2]);
            else target.GetComponent<Slider>().value = Number(words[2]);
        }
        else if (!Click(words)) return;
        // A scene that loads in the last frame runs its first frame too, as the player sees it.
        for (int i = 0; (i < frames || loaded) && !Engine.quit; i++)
        {
            // Clearing the flag before each frame means that a scene loading during this frame
            // sets it again and adds exactly one more frame.
            loaded = false;
            Engine.Frame(frameTime);
        }
        Print();
    }

    /// <summary>
    /// Returns false when nothing should run, and Do then skips the frames and the Print. A name
    /// with no matching object is not refused; it falls through to the method lookup, so script
    /// methods can be called without a button.
    /// </summary>
    static bool Click(string[] words)
    {
        string name = words[0];
        GameObject button = Find(name);
        if (button != null && !button.activeInHierarchy)
        {
            Console.WriteLine("refused: " + name + " is hidden");
            return false;
        }
        if (button != null && button.GetComponent<Button>() != null && !button.GetComponent<Button>().interactable)
        {
            Console.WriteLine("refused: " + name + " is not interactable");
            return false;
        }
        // Only methods declared by the script's own type count; inherited methods are ignored. The
        // first match in object order wins.
        MonoBehaviour script = Engine.objects.SelectMany(g => g.components.OfType<MonoBehaviour>())
            .FirstOrDefault(b => b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        if (script == null)
        {
            Console.WriteLine("unknown: " + name);
            return false;
        }
        // The remaining words are passed as int arguments. For example, "ChangeController 1" calls
        // ChangeController(1).
        Engine.Call(script, name, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
        return true;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static string Show(float value)
    {
        // "0.##" keeps at most two decimals and drops trailing zeros: 30 prints "30", 2.5 prints
        // "2.5" and 0.333 prints "0.33".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Keys are built from object names, so when two objects share a name, the one later in
    /// Engine.objects overwrites the earlier one.
    /// </summary>
    static Dictionary<string, string> Snapshot()
    {
        Dictionary<string, string> s = new Dictionary<string, string>();
        foreach (GameObject g in Engine.objects)
        {
            s[g.name + ".active"] = g.activeSelf.ToString();
            s[g.name + ".position"] = g.transform.position.ToString();
            s[g.name + ".angles"] = g.transform.localEulerAngles.ToString();
            foreach (Component c in g.components)
            {
                if (c is Text) s[g.name + ".text"] = ((Text)c).text;
                if (c is Slider) s[g.name + ".value"] = Show(((Slider)c).value);
                if (c is Button) s[g.name + ".interactable"] = ((Button)c).interactable.ToString();
                if (c is Image) s[g.name + ".sprite"] = Name(((Image)c).sprite);
                if (c is MeshRenderer) s[g.name + ".material"] = Name(((MeshRenderer)c).material);
                if (c is AudioSource) s[g.name + ".mute"] = ((AudioSource)c).mute.ToString();
                if (c is Light) s[g.name + ".intensity"] = Show(((Light)c).intensity);
            }
        }
        s["Time.timeScale"] = Show(Time.timeScale);
        s["RenderSettings.skybox"] = Name(RenderSettings.skybox);
        s["RenderSettings.ambientLight"] = RenderSettings.ambientLight.ToString();
        foreach (KeyValuePair<string, int> pref in PlayerPrefs.Entries())
        {
            s["PlayerPrefs." + pref.Key] = pref.Value.ToString();
        }
        return s;
    }

    static string Name(UnityEngine.Object asset)
    {
        // Uses Object's bool conversion, so a null or destroyed asset both show as "None".
        return asset ? asset.name : "None";
    }

    /// <summary>
    /// New or changed keys are printed with their value. Of the keys that disappeared, only a
    /// removed ".active" key, shown as "&lt;name&gt; destroyed", and removed PlayerPrefs keys are
    /// reported.
    /// </summary>
    static void Print()
    {
        Dictionary<string, string> now = Snapshot();
        foreach (KeyValuePair<string, string> entry in now)
        {
            string before;
            if (!last.TryGetValue(entry.Key, out before) || before != entry.Value) Console.WriteLine(entry.Key + " = " + entry.Value);
        }
        foreach (string key in last.Keys.Where(k => !now.ContainsKey(k)))
        {
            if (key.EndsWith(".active")) Console.WriteLine(key.Substring(0, key.Length - ".active".Length) + " destroyed");
            else if (key.StartsWith("PlayerPrefs.")) Console.WriteLine(key + " deleted");
        }
        last = now;
    }
}
