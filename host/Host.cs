// The host program: plays the engine's part. It loads the scenes, runs frames, takes typed taps
// from standard input and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static void Main()
    {
        PlayerPrefs.Open("playerprefs.txt");
        Console.Write(Boot("Splash"));
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Do(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>Throws everything away and loads the named scene.</summary>
    public static string Boot(string scene)
    {
        Scenes.Register();
        Engine.Reset();
        SceneManager.LoadScene(scene);
        Engine.Frame(); // loads the scene
        Engine.Frame(); // starts it
        return Screen();
    }

    /// <summary>Carries out one command, runs a frame and returns the screen.</summary>
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var rest = string.Join(" ", words.Skip(1));
        var shown = new StringBuilder();
        switch (words[0])
        {
            // A scene loaded on the way is shown once it has started.
            case "wait":
                for (int i = (int)Math.Round(double.Parse(rest, CultureInfo.InvariantCulture) * 30); i > 0; i--)
                {
                    var scene = SceneManager.GetActiveScene().name;
                    Engine.Frame();
                    if (scene != SceneManager.GetActiveScene().name && --i > 0) { Engine.Frame(); shown.Append(Screen()); }
                }
                break;
            case "select": EventSystem.current.SetSelectedGameObject(Find(rest)); break;
            case "touch": case "leave": Contact(rest, words[0] == "touch"); break;
            default: Find(words[0]).SendMessage(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null); break;
        }
        Engine.Frame();
        return shown + Screen();
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    // The two names may hold spaces: the first split at which both are active objects is taken.
    static void Contact(string names, bool meet)
    {
        for (int i = names.IndexOf(' '); i > 0; i = names.IndexOf(' ', i + 1))
        {
            var a = GameObject.Find(names[..i]);
            var b = GameObject.Find(names[(i + 1)..]);
            if (!a || !b) continue;
            Tell(a, b, meet);
            Tell(b, a, meet);
            return;
        }
        throw new ArgumentException("no two active objects in " + names);
    }

    static void Tell(GameObject to, GameObject other, bool meet)
    {
        var mine = to.GetComponent<Collider>();
        var theirs = other.GetComponent<Collider>();
        if (mine.isTrigger || theirs.isTrigger)
            to.SendMessage(meet ? "OnTriggerEnter" : "OnTriggerExit", theirs, SendMessageOptions.DontRequireReceiver);
        else
            to.SendMessage(meet ? "OnCollisionEnter" : "OnCollisionExit", new Collision { collider = theirs }, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The active scene's name, then each active object under its Canvas.</summary>
    public static string Screen()
    {
        var text = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
        var canvas = GameObject.Find("Canvas");
        if (canvas) Print(canvas.transform, "", text);
        return text.ToString();
    }

    static void Print(Transform parent, string indent, StringBuilder text)
    {
        foreach (var t in Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(t => t.gameObject.activeSelf))
        {
            text.Append(indent + t.gameObject.name);
            if (t.GetComponent<Text>() is Text label) text.Append(": " + label.text);
            if (t.GetComponent<Slider>() is Slider bar) text.Append(" = " + bar.value.ToString(CultureInfo.InvariantCulture));
            if (t.GetComponent<Button>() is Button button) text.Append(button.interactable ? " [button]" : " [button, off]");
            text.Append('\n');
            Print(t, indent + "  ", text);
        }
    }
}
