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
    static int scene;
    static Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    static readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();
    static readonly Dictionary<string, string> views = new Dictionary<string, string>();

    public static void Main()
    {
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

    // Each object shown (+) or hidden (-), each text on show whose words changed, and where the
    // cameras look from.
    static void Show()
    {
        bool fresh = SceneManager.GetActiveScene().handle != scene;
        if (fresh)
        {
            scene = SceneManager.GetActiveScene().handle;
            shown.Clear();
            texts.Clear();
            views.Clear();
            Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        }
        var now = new Dictionary<GameObject, bool>();
        foreach (GameObject o in PlayerLoop.Objects)
        {
            now[o] = o.activeSelf;
            Transform up = o.transform.parent;
            bool changed = shown.TryGetValue(o, out bool was) ? was != o.activeSelf : o.activeSelf && (up == null || shown.ContainsKey(up.gameObject));
            if (!fresh && changed) Console.WriteLine((o.activeSelf ? "+" : "-") + o.name);
        }
        foreach (GameObject o in shown.Keys)
            if (!now.ContainsKey(o) && o.transform.parent is null) Console.WriteLine("-" + o.name);
        shown = now;
        foreach (GameObject o in PlayerLoop.Objects)
        {
            Text text = o.GetComponent<Text>();
            if (text == null) continue;
            string words = o.activeInHierarchy ? text.text : null;
            if (words != null && (!texts.TryGetValue(text, out string old) || old != words)) Console.WriteLine(o.name + ": " + words);
            texts[text] = words;
        }
        foreach (string view in new[] { "Main Camera", "Player_Rot" })
        {
            GameObject camera = GameObject.Find(view);
            string pose = camera == null ? null : camera.transform.position + " turned " + camera.transform.eulerAngles;
            if (pose != null && (!views.TryGetValue(view, out string old) || old != pose)) Console.WriteLine(view + " at " + pose);
            views[view] = pose;
        }
    }
}
