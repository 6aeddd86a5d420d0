using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scenes, loads "Menu" and plays typed commands a frame each,
/// printing what changed on screen.
/// </summary>
public static class Program
{
    const string Usage = "Commands: Object name: Method [argument] | Object name: SetActive true|false | Slider name: value N | wait N | key NAME | drag X Y | offline | online";
    static readonly string[] Views = { "Main Camera", "Player_Rot" };
    static int scene;
    static bool silent;
    static Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    static readonly Dictionary<(GameObject, string), string> lines = new Dictionary<(GameObject, string), string>();

    public static void Main(string[] args)
    {
        Debug.isDebugBuild = args.Contains("--development");
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        PlayerLoop.Frame();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            if (Command(line.Trim())) Show();
            else Console.WriteLine(Usage);
        }
    }

    static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out frames)) { }
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key)) Input.heldKeys.Add(key);
        else if (words[0] == "drag" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            Input.axes["Mouse X"] = x;
            Input.axes["Mouse Y"] = y;
        }
        else if (line == "offline") Application.internetReachability = NetworkReachability.NotReachable;
        else if (line == "online") Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        else if (line.IndexOf(':') > 0) Press(line.Substring(0, line.IndexOf(':')).Trim(), line.Substring(line.IndexOf(':') + 1).Trim().Split(' ', 2));
        else return false;
        for (int i = 0; i < frames; i++) PlayerLoop.Frame();
        return true;
    }

    // A button press or a click on an object shown on screen.
    static void Press(string name, string[] call)
    {
        object argument = call.Length < 2 ? null : int.TryParse(call[1], out int number) ? number : call[1];
        // A button can show or hide any object, and a slider can be dragged, as the scene wires them.
        GameObject target = call[0] == "SetActive" ? PlayerLoop.Objects.FirstOrDefault(o => o.name == name) : GameObject.Find(name);
        if (target == null) Console.WriteLine("Nothing named " + name + " is on show");
        else if (call[0] == "SetActive" && bool.TryParse(argument as string, out bool show)) target.SetActive(show);
        else if (call[0] == "value" && argument is int value && target.GetComponent<Slider>() is Slider slider) slider.value = value;
        else target.SendMessage(call[0], argument);
    }

    // Each object shown (+) or hidden (-), with where a top-level one stands; then, for each
    // object on show, what changed: where it stands, its words, its sprite, colour or material,
    // and whether the sound is on.
    static void Show()
    {
        bool fresh = SceneManager.GetActiveScene().handle != scene;
        if (fresh)
        {
            scene = SceneManager.GetActiveScene().handle;
            shown.Clear();
            lines.Clear();
            Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        }
        var now = new Dictionary<GameObject, bool>();
        foreach (GameObject o in PlayerLoop.Objects)
        {
            now[o] = o.activeSelf;
            Transform up = o.transform.parent;
            bool changed = fresh ? o.activeInHierarchy : shown.TryGetValue(o, out bool was) ? was != o.activeSelf : o.activeSelf && (up == null || shown.ContainsKey(up.gameObject));
            if (!changed) continue;
            Console.WriteLine((o.activeSelf ? "+" : "-") + (Place(o) ?? o.name));
            lines[(o, "at")] = o.activeInHierarchy ? Place(o) : null;
        }
        foreach (GameObject o in shown.Keys)
            if (!now.ContainsKey(o) && o.transform.parent is null) Console.WriteLine("-" + Place(o));
        shown = now;
        foreach (GameObject o in PlayerLoop.Objects)
        {
            Line(o, "at", Place(o));
            Text text = o.GetComponent<Text>();
            if (text != null) Line(o, "text", o.name + ": " + text.text);
            Image image = o.GetComponent<Image>();
            Renderer renderer = o.GetComponent<Renderer>();
            Material material = renderer == null ? null : renderer.material;
            if (image != null && image.sprite != null) Line(o, "shows", o.name + " shows " + image.sprite.name);
            if (material != null) Line(o, "shows", o.name + " shows " + material.name);
            // An untinted image is white.
            Color c = image == null ? new Color(1, 1, 1) : image.color;
            Line(o, "colour", c.r == 1 && c.g == 1 && c.b == 1 ? null : o.name + " colour " + new Vector3(c.r, c.g, c.b));
        }
        if (AudioListener.pause != silent) Console.WriteLine((silent = AudioListener.pause) ? "sound off" : "sound on");
    }

    // Where a top-level object stands, and where a camera looks from; null for any other object.
    static string Place(GameObject o)
    {
        bool view = Views.Contains(o.name);
        if (o.transform.parent is not null && !view) return null;
        return o.name + " at " + o.transform.position + (view ? " turned " + o.transform.eulerAngles : "");
    }

    // Prints a line about an object on show when it differs from the last one printed about it.
    static void Line(GameObject o, string about, string line)
    {
        line = o.activeInHierarchy ? line : null;
        if (line != null && (!lines.TryGetValue((o, about), out string old) || old != line)) Console.WriteLine(line);
        lines[(o, about)] = line;
    }
}
