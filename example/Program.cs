// The start: plays the Unity player's part for the game's scripts on the engine stand-in. It loads
// the scene of a build index, runs frames and hands the scripts the commands read from standard
// input, one a line; see the README for the list.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Run takes the reader and writer as parameters, so the same command loop can be fed from any
    /// text source instead of the console.
    /// </summary>
    public static void Main(string[] args)
    {
        Run(Console.In, Console.Out, args);
    }

    // args: [SCENE] [PREFS_FILE]. The PlayerPrefs are read from the file at start and saved to it at the end.
    public static void Run(TextReader input, TextWriter output, params string[] args)
    {
        Player.Reset();
        // The prefs path is the second argument; without it the prefs are neither read nor saved.
        string prefs = args.Length > 1 ? args[1] : null;
        // A path to a file that does not exist yet is accepted: nothing is read, and
        // File.CreateText makes the file at the end.
        if (prefs != null && File.Exists(prefs))
            using (StreamReader reader = File.OpenText(prefs)) PlayerPrefs.Read(reader);
        Player.BuildScene = Scenes.Build;
        // A scene argument that is not a number throws here, outside the try below, and ends the
        // run; with no argument index 0 is loaded.
        Player.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Player.Quitting && (line = input.ReadLine()) != null)
        {
            try
            {
                // Split(' ') keeps empty words, so "frames  3" with two spaces gives "frames", "",
                // "3", and int.Parse("") makes it a "cannot read" line.
                Command(line.Split(' '), output);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Only parsing and missing-word errors are caught: FormatException from numbers,
                // IndexOutOfRangeException from too few words and ArgumentException from an
                // unknown key name; anything else thrown ends the run.
                output.WriteLine("cannot read: " + line);
            }
        }
        if (prefs != null)
            using (StreamWriter writer = File.CreateText(prefs)) PlayerPrefs.Write(writer);
    }

    /// <summary>
    /// InvariantCulture makes "0.5" read the same under any locale, while "0,5" throws
    /// FormatException.
    /// </summary>
    private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    private static void Command(string[] words, TextWriter output)
    {
        switch (words[0])
        {
            case "frames":
                // The loop stops early once a frame sets Player.Quitting; a count of zero or less
                // runs no frame.
                for (int i = int.Parse(words[1]); i > 0 && !Player.Quitting; i--) Player.Frame();
                break;
            case "touch": Player.Touch(); break;
            case "key": Player.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            case "tilt": Player.Tilt(new Vector3(Number(words[1]), Number(words[2]), Number(words[3]))); break;
            case "click": Player.Click(Number(words[1]), Number(words[2])); break;
            // Joining the words after the two coordinates with single spaces restores the text
            // exactly, since Split left an empty word for each extra space; with only three words
            // the text is empty.
            case "type": Player.Type(Number(words[1]), Number(words[2]), string.Join(" ", words.Skip(3))); break;
            case "hit":
                GameObject a = Find(words[1]), b = Find(words[2]);
                if (a && b) Player.Hit(a, b);
                else output.WriteLine("no such object: " + (a ? words[2] : words[1]));
                break;
            case "print": Print(output); break;
            case "": break;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// Only the first live object with the name is returned, so a later object with the same name
    /// can't be addressed by hit.
    /// </summary>
    private static GameObject Find(string name) { return Player.Live().FirstOrDefault(o => o.name == name); }

    private static void Print(TextWriter output)
    {
        output.WriteLine("level " + Application.loadedLevel);
        foreach (string control in Player.Drawn)
            output.WriteLine("  " + control.Replace("\n", "\n    "));
        foreach (string sound in Player.Sounds)
            output.WriteLine("  sound " + sound);
        // Clearing after printing makes each print list only the sounds started since the previous
        // one.
        Player.Sounds.Clear();
        foreach (GameObject o in Player.Live())
        {
            string text = "  object " + o.name + " [" + o.tag + "] at " + o.transform.position + " turned " + o.transform.rotation.eulerAngles;
            if (o.rigidbody) text += " velocity " + o.rigidbody.velocity;
            if (o.collider && o.collider.isTrigger) text += " trigger";
            Renderer r = o.renderer;
            if (r && r.material) text += " colour " + r.material.color;
            if (r && !r.enabled) text += " hidden";
            SkinnedMeshRenderer skin = o.GetComponent<SkinnedMeshRenderer>();
            if (skin)
                text += string.Format(" skinned: {0} vertices, {1} triangles, {2} bones", skin.sharedMesh.vertices.Length, skin.sharedMesh.triangles.Length / 3, skin.bones.Length);
            output.WriteLine(text);
        }
        StringWriter prefs = new StringWriter();
        PlayerPrefs.Write(prefs);
        // Trim also removes a carriage return left by a \r\n line end, and blank lines are
        // skipped.
        foreach (string pref in prefs.ToString().Split('\n').Where(l => l.Trim() != ""))
            output.WriteLine("  pref " + pref.Trim());
    }
}
