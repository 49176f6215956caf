// Stand-in of the device's screen and touch: the host reads text commands between frames (show, press, click,
// hold, drag, type, key, wait, quit) and prints what the active widgets show.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class TextScreen
{
    /// <summary>
    /// Runs the commands of the input, one frame after each, until quit, Application.Quit or the end of the input.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!Execute(line, output))
            {
                return;
            }
            EngineHost.Step();
            if (Application.HasQuit)
            {
                return;
            }
        }
    }

    /// <summary>
    /// One command; false on quit.
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        string arg = words.Length > 1 ? words[1] : null;
        GameObject go = null;
        if (arg != null && words[0] != "show" && words[0] != "key" && words[0] != "wait")
        {
            go = Find(arg);
            if (go == null)
            {
                output.WriteLine("no active object " + arg);
                return true;
            }
        }
        switch (words[0])
        {
            case "show":
                Show(arg, output);
                break;
            case "press":
                go.SendMessage(words.Length > 2 ? words[2] : "OnClick", go, SendMessageOptions.DontRequireReceiver);
                break;
            case "click":
            case "hold":
                if (!UICamera.Click(go, words[0] == "hold" && words.Length > 2 ? float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture) : 0f))
                {
                    output.WriteLine("the tap reaches nothing at " + arg);
                }
                break;
            case "drag":
                string[] by = (words.Length > 2 ? words[2] : "0 0").Split(' ');
                System.Globalization.CultureInfo number = System.Globalization.CultureInfo.InvariantCulture;
                if (!UICamera.Drag(go, new Vector2(float.Parse(by[0], number), float.Parse(by[1], number))))
                {
                    output.WriteLine("the drag reaches nothing at " + arg);
                }
                break;
            case "type":
                if (!UICamera.Type(go, words.Length > 2 ? words[2] : string.Empty))
                {
                    output.WriteLine("the typing reaches nothing at " + arg);
                }
                break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key))
                {
                    output.WriteLine("no key " + arg);
                    break;
                }
                Input.PressKey(key);
                break;
            case "wait":
                EngineHost.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("commands: show [PATH], press PATH FUNCTION, click PATH, hold PATH SECONDS, drag PATH DX DY, type PATH TEXT, key NAME, wait SECONDS, quit");
                break;
        }
        return true;
    }

    /// <summary>
    /// The active object at PATH (from a root), else the first active one whose path ends with "/PATH".
    /// A name in PATH may end in #N: the Nth object there (copies of a list's item share one name).
    /// </summary>
    public static GameObject Find(string path)
    {
        return Find(Active(), path);
    }

    static GameObject Find(List<GameObject> objects, string path)
    {
        System.Text.RegularExpressions.Match nth = System.Text.RegularExpressions.Regex.Match(path, "^(.+?)#([0-9]+)(/.*)?$");
        if (nth.Success)
        {
            int count = int.Parse(nth.Groups[2].Value);
            foreach (GameObject go in objects)
            {
                string p = Path(go);
                if ((p == nth.Groups[1].Value || p.EndsWith("/" + nth.Groups[1].Value)) && --count == 0)
                {
                    if (nth.Groups[3].Value.Length == 0)
                    {
                        return go;
                    }
                    List<GameObject> under = new List<GameObject>();
                    Collect(go.transform, under);
                    return Find(under, p + nth.Groups[3].Value);
                }
            }
            return null;
        }
        foreach (GameObject go in objects)
        {
            if (Path(go) == path)
            {
                return go;
            }
        }
        foreach (GameObject go in objects)
        {
            if (Path(go).EndsWith("/" + path))
            {
                return go;
            }
        }
        return null;
    }

    static void Show(string path, TextWriter output)
    {
        foreach (GameObject go in Active())
        {
            string p = Path(go);
            if (path != null && p != path && !p.StartsWith(path + "/") && !p.Contains("/" + path + "/") && !p.EndsWith("/" + path))
            {
                continue;
            }
            // a panel faded out draws nothing
            UIPanel panel = NGUITools.FindInParents<UIPanel>(go);
            if (panel != null && panel.alpha == 0f)
            {
                continue;
            }
            List<string> shown = new List<string>();
            UIInput input = go.GetComponent<UIInput>();
            if (input != null)
            {
                shown.Add("input \"" + input.text + "\"");
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && input == null)
            {
                shown.Add("label \"" + label.text + "\"");
            }
            UICheckbox checkbox = go.GetComponent<UICheckbox>();
            if (checkbox != null)
            {
                shown.Add(checkbox.isChecked ? "checked" : "unchecked");
            }
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
            {
                shown.Add("sprite " + sprite.spriteName);
            }
            if (go.GetComponent<UIButtonMessage>() != null || go.GetComponent<Collider>() != null)
            {
                UIButton button = go.GetComponent<UIButton>();
                UIImageButton imageButton = go.GetComponent<UIImageButton>();
                shown.Add((button != null && !button.isEnabled) || (imageButton != null && !imageButton.isEnabled) ? "button (disabled)" : "button");
            }
            if (shown.Count > 0)
            {
                output.WriteLine(p + "  " + string.Join(", ", shown.ToArray()));
            }
        }
    }

    static List<GameObject> Active()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (GameObject root in EngineHost.Roots())
        {
            Collect(root.transform, list);
        }
        return list;
    }

    static void Collect(Transform t, List<GameObject> list)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        list.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            Collect(t.GetChild(i), list);
        }
    }

    static string Path(GameObject go)
    {
        Transform t = go.transform;
        string path = t.name;
        while (t.parent != null)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }
}
