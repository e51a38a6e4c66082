// The start: does the engine's part. It loads the scene stand-in, runs its frames and passes the user's
// actions, one line of standard input each, followed by a frame (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string v = args[i + 1];
            switch (args[i])
            {
                case "--platform": Application.platform = Enum.Parse<RuntimePlatform>(v, true); break;
                case "--lang": Application.systemLanguage = Enum.Parse<SystemLanguage>(v, true); break;
                case "--screen": Screen.width = int.Parse(v.Split('x')[0]); Screen.height = int.Parse(v.Split('x')[1]); break;
                case "--data": Application.persistentDataPath = v; break;
                case "--location": Host(("location " + v.Replace(',', ' ')).Split(' ')); break;
            }
        }
        MainScene.Load();
        Engine.Frame();
        for (string line; (line = Console.ReadLine()) != null; Engine.Frame())
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Console.WriteLine("> " + line);
            if (!Host(w)) Call(w);
        }
    }

    static bool Host(string[] w)
    {
        switch (w[0])
        {
            case "open": MainScene.Open(w[1]); break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "show": Show(w[1]); break;
            case "lang": Application.systemLanguage = Enum.Parse<SystemLanguage>(w[1], true); break;
            case "screen": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); break;
            case "location":
                if (w[1] == "allow" || w[1] == "deny") Input.location.isEnabledByUser = w[1] == "allow";
                else Input.location.SetFix(float.Parse(w[1]), float.Parse(w[2]));
                break;
            default: return false;
        }
        return true;
    }

    static void Call(string[] w)
    {
        GameObject go = GameObject.Find(w[0]);
        if (!go) { Console.WriteLine("no object " + w[0]); return; }
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == w[1] && x.GetParameters().Length == w.Length - 2);
            if (m == null) continue;
            object[] a = m.GetParameters().Select((p, i) => Convert.ChangeType(w[i + 2], p.ParameterType)).ToArray();
            try { m.Invoke(c, a); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            return;
        }
        Console.WriteLine("no method " + w[1] + " on " + w[0]);
    }

    static void Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go) { Console.WriteLine(name + ": not shown"); return; }
        Transform t = go.transform;
        string s = $"{name}: position {t.position} angle {t.localEulerAngles.z:F2} scale {t.localScale}";
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer r) s += $" sprite {r.sprite?.name} color {r.color}";
        if (go.GetComponent<Image>() is Image i) s += $" sprite {i.sprite?.name} color {i.color}";
        if (go.GetComponent<CanvasGroup>() is CanvasGroup g) s += $" alpha {g.alpha} interactable {g.interactable}";
        if (go.GetComponent<Text>() is Text x) s += $" text {x.text}";
        Console.WriteLine(s);
    }
}
