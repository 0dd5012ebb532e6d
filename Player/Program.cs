// The start of the game client on this machine. It does what the Unity player does on launch and
// no more: it creates the first scene (Ini) from the scene table and runs the frame loop at about
// 30 frames a second until Application.Quit or the end of standard input. It stands in for the
// touch screen and the display by reading one command a line:
//   click <path>          the NGUI click on the object at that path ("UIRoot/LoginPop/LoginBtn");
//                         "name[n]" in a path is the n-th (from 0) of same-named siblings, as dump prints them
//   type <path> <text>    sets the UIInput's value, then submits it (on a UIPopupList: chooses the item)
//   toggle <path>         clicks a UIToggle
//   drag <from> <to>      presses the first object, drags it onto the second and drops it there
//   key <KeyCode>         the key goes down for one frame (Escape: a device's Back key)
//   dump [path]           prints the active objects under the path (or the whole scene) that the
//                         screen shows (not scaled to nothing) with their labels' texts, sprite
//                         names and toggle/input values
//   wait <seconds>        lets the game run that long before the next command
//   quit                  Application.Quit
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;

static class Program
{
    static float waitUntil;

    static int Main()
    {
        BlockingCollection<string> commands = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Engine.LoadScene("Ini");
        while (!Engine.QuitRequested)
        {
            string command;
            if (Time.time >= waitUntil)
            {
                if (commands.TryTake(out command)) Execute(command.Trim());
                else if (commands.IsCompleted) break;
            }
            Engine.Frame();
            Thread.Sleep(33);
        }
        return 0;
    }

    static void Execute(string command)
    {
        if (command.Length == 0 || command.StartsWith("#")) return;
        string[] parts = command.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            case "click":
            case "toggle":
                GameObject target = Find(arg);
                if (target != null) UICamera.Click(target);
                break;
            case "drag":
                string[] ends = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                GameObject from = ends.Length == 2 ? Find(ends[0]) : null, to = from == null ? null : Find(ends[1]);
                if (to != null) UICamera.Drag(from, to);
                break;
            case "key":
                KeyCode key;
                if (Enum.TryParse(arg, out key)) Input.Press(key);
                else Console.WriteLine("unknown key: " + arg);
                break;
            case "type":
                int space = arg.IndexOf(' ');
                GameObject field = Find(space < 0 ? arg : arg.Substring(0, space));
                UIInput input = field == null ? null : Existing<UIInput>(field.transform);
                UIPopupList list = field == null ? null : Existing<UIPopupList>(field.transform);
                string typed = space < 0 ? string.Empty : arg.Substring(space + 1);
                if (list != null) list.value = typed;
                if (field != null && input == null && list == null) Console.WriteLine("no UIInput on " + arg);
                if (input == null) break;
                input.value = typed;
                input.Submit();
                break;
            case "dump":
                StringBuilder text = new StringBuilder();
                if (arg.Length == 0)
                {
                    foreach (GameObject root in Engine.Roots()) Dump(root.transform, root.name, 0, text);
                }
                else
                {
                    GameObject start = Find(arg);
                    if (start != null) Dump(start.transform, start.name, 0, text);
                }
                Console.Write(text.ToString());
                break;
            case "wait":
                float seconds;
                if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    waitUntil = Time.time + seconds;
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) Console.WriteLine("not found: " + path);
        return go;
    }

    /// <summary>GetComponent would add the component to a placeholder; this only looks.</summary>
    static T Existing<T>(Transform t) where T : Component
    {
        T[] found = t.GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>Prints t as name (its path step) and its active children; a holder prints as the object it holds. An object scaled to nothing, or a panel faded out, shows nothing.</summary>
    static void Dump(Transform t, string name, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeSelf || t.localScale == Vector3.zero || Existing<UIPanel>(t)?.alpha == 0) return;
        if (Engine.IsHolder(t.gameObject))
        {
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), name, depth, text);
            return;
        }
        text.Append(' ', depth * 2).Append(name);
        UILabel label = Existing<UILabel>(t);
        if (label != null) text.Append(" label=\"").Append(label.text).Append('"');
        UISprite sprite = Existing<UISprite>(t);
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(" sprite=").Append(sprite.spriteName);
        UIToggle toggle = Existing<UIToggle>(t);
        if (toggle != null) text.Append(" toggle=").Append(toggle.value);
        UIInput input = Existing<UIInput>(t);
        if (input != null) text.Append(" input=\"").Append(input.value).Append('"');
        text.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            int same = 0;
            for (int j = 0; j < i; j++) if (t.GetChild(j).name == t.GetChild(i).name) same++;
            Dump(t.GetChild(i), same == 0 ? t.GetChild(i).name : t.GetChild(i).name + "[" + same + "]", depth + 1, text);
        }
    }
}
