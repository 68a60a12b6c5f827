// The host plays Unity's part: it loads a scene, pumps frames and turns typed commands into taps,
// touches and waits.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// The pointer position sent with every frame. It keeps its value between commands, so scroll
    /// and the plain frames after tap, pick and wait use wherever the last touch or drag ended.
    /// </summary>
    static Vector3 mouse;

    static void Main(string[] args)
    {
        // Saves go under the second argument, or else a data folder in the working directory, made
        // absolute. The first argument names the start scene, which is Home by default.
        Application.persistentDataPath = Path.GetFullPath(args.Length > 1 ? args[1] : "data");
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Home");
        Frame(false);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // The raw text after the command word, so a path keeps its inner spaces: "tap
            // Canvas/My Button" gives Canvas/My Button.
            string rest = line.Trim().Substring(words[0].Length).Trim();
            // A word that is not a number becomes 0 instead of failing, so "touch 10 x" touches
            // (10, 0).
            float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
            switch (words[0])
            {
                case "list":
                    foreach (GameObject g in All().Where(g => g.activeInHierarchy && g.GetComponent<Button>() != null)) Console.WriteLine(PathOf(g));
                    break;
                case "tap": Tap(rest); break;
                // Each guard needs exactly that many numbers; any other count falls through to
                // default and prints the usage.
                case "touch" when n.Length == 2:
                    mouse = new Vector3(n[0], n[1]);
                    // One frame held down and one released at the same point make a single press.
                    Frame(true);
                    Frame(false);
                    break;
                case "drag" when n.Length == 4:
                    // Eleven held frames at even steps, both ends included: 0 0 to 100 50 passes
                    // (0,0), (10,5) and so on up to (100,50). The release frame then follows at
                    // the end point.
                    for (int i = 0; i <= 10; i++)
                    {
                        mouse = new Vector3(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
                        Frame(true);
                    }
                    Frame(false);
                    break;
                case "scroll" when n.Length == 1:
                    // The wheel delta goes with one frame, and then a plain frame follows.
                    Engine.Frame(mouse, false, n[0]);
                    Frame(false);
                    break;
                case "pick" when n.Length == 3:
                    // Outside the drawing scenes no ColoringManager is found, so only the frame
                    // runs.
                    UnityEngine.Object.FindObjectOfType<ColoringManager>()?.changeColor(new Color(n[0], n[1], n[2]));
                    Frame(false);
                    break;
                case "wait" when n.Length == 1:
                    // Frames are counted from the frame time: 1.5 seconds at a deltaTime of 0.02
                    // rounds to 75 frames. Zero or a negative time runs none.
                    for (int i = 0; i < Mathf.RoundToInt(n[0] / Time.deltaTime); i++) Frame(false);
                    break;
                case "show": Show(rest); break;
                case "quit": return;
                default: Console.WriteLine("commands: list, tap PATH, touch X Y, drag X1 Y1 X2 Y2, scroll D, pick R G B, wait S, show PATH, quit"); break;
            }
        }
    }

    static void Frame(bool down) => Engine.Frame(mouse, down, 0);

    /// <summary>
    /// Every object in the active scene, with each parent listed before its children and root order
    /// kept.
    /// </summary>
    static GameObject[] All() => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree).ToArray();

    static GameObject[] Tree(GameObject g) => new[] { g }.Concat(Children(g).SelectMany(Tree)).ToArray();

    static GameObject[] Children(GameObject g) => Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject).ToArray();

    // A step is a name, or #N for child N where siblings share a name.
    static string PathOf(GameObject g)
    {
        // The #N index counts all siblings, not only same-named ones: under children A, B, A the
        // second A is #2 and B stays B. Find reads paths back the same way.
        Transform parent = g.transform.parent;
        GameObject[] siblings = parent == null ? SceneManager.GetActiveScene().GetRootGameObjects() : Children(parent.gameObject);
        string step = siblings.Count(s => s.name == g.name) > 1 ? "#" + Array.IndexOf(siblings, g) : g.name;
        return parent == null ? step : PathOf(parent.gameObject) + "/" + step;
    }

    static GameObject Find(string path)
    {
        GameObject[] level = SceneManager.GetActiveScene().GetRootGameObjects();
        GameObject found = null;
        foreach (string step in path.Split('/'))
        {
            // A #N step picks child N and gives null past the end. Any other step takes the first
            // child of that name, so a name shared by siblings reaches the later ones only as #N.
            // A name that looks like #N is read as an index.
            found = step.StartsWith("#") && int.TryParse(step.Substring(1), out int i) ? level.ElementAtOrDefault(i) : level.FirstOrDefault(g => g.name == step);
            if (found == null) { Console.WriteLine("no object: " + path); return null; }
            level = Children(found);
        }
        return found;
    }

    static void Tap(string path)
    {
        GameObject g = Find(path);
        if (g == null) return;
        Button button = g.GetComponent<Button>();
        // The checks run in this order, and only the first failing reason is printed.
        string refused = button == null ? "not a button" : !g.activeInHierarchy ? "inactive" : !button.enabled ? "disabled" : !button.interactable ? "not interactable" : null;
        if (refused != null) { Console.WriteLine("refused: " + path + " is " + refused); return; }
        // The button becomes the selected object before its listeners run, so a listener that asks
        // which button was used finds this one.
        EventSystem.current.SetSelectedGameObject(g);
        // A listener's exception goes to Engine.Report instead of ending the command loop, and the
        // follow-up frame still runs.
        try { button.onClick.Invoke(); }
        catch (Exception e) { Engine.Report(e); }
        Frame(false);
    }

    static void Show(string path)
    {
        GameObject g = Find(path);
        if (g == null) return;
        Console.WriteLine(PathOf(g) + ": active " + g.activeSelf + ", in hierarchy " + g.activeInHierarchy + ", tag " + g.tag
            + ", scale " + g.transform.localScale + ", children [" + string.Join(", ", Children(g).Select(c => c.name)) + "]");
        // GetFields gives only public fields, static ones included; each value is formatted
        // through Text.
        foreach (Component c in g.GetComponents<Component>())
            Console.WriteLine("  " + c.GetType().Name + ": " + (c is Behaviour b ? "enabled=" + b.enabled + ", " : "")
                + string.Join(", ", c.GetType().GetFields().Select(f => f.Name + "=" + Text(f.GetValue(c)))));
    }

    /// <summary>
    /// Destroyed Unity objects test false and print null. Strings are quoted, and dictionaries and
    /// lists are printed item by item through this same method.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Text(d[k]))) + "}",
        IList list => "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]",
        _ => value.ToString(),
    };
}
