// The host: the scene table, the frame loop, and typed commands as the device's input and screen.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    // The hosts the loader asks for the expansion file's URL; the device's network leads them to the servers stand-in
    static readonly string[] LoaderHosts = { "203.0.113.10", "203.0.113.11", "203.0.113.12", "203.0.113.13", "203.0.113.14",
        "login-a.example", "login-b.example", "login-c.example", "login-d.example", "test-d.example", "login-e.example", "login-f.example" };

    public static void RegisterScenes()
    {
        Engine.RegisterScene("Loader", Loader);
        Engine.RegisterScene("Login", () => new GameObject("GameManager").AddComponent<GameManager>());
        foreach (string host in LoaderHosts) WWW.hosts[host] = new Uri(Config.LoginServerURL).Authority;
    }

    /// <summary>The first scene: the expansion file check with its download buttons, and the object the permission answers go to.</summary>
    static void Loader()
    {
        var loader = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/DownloadObbExample"))).GetComponent<DownloadObbExample>();
        loader.channel = AccountControl.Channel;
        loader.isShowDownloadBtn = true;
        new GameObject("CheckPermission").AddComponent<CheckPermission>();
    }

    /// <summary>The argument, if any, is the build's channel (a ChannelType name).</summary>
    public static void Main(string[] args)
    {
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
        AndroidDevice.Install();
        if (args.Length > 0) AccountControl.Channel = Enum.Parse<ChannelType>(args[0]);
        Run(Console.In, Console.Out);
    }

    /// <summary>Loads the loader and runs frames, taking one command at a time, until quit or the input ends.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        RegisterScenes();
        Engine.LoadScene("Loader");
        var commands = new BlockingCollection<string>();
        new Thread(() => { string line; while ((line = input.ReadLine()) != null) commands.Add(line); commands.CompleteAdding(); }) { IsBackground = true }.Start();
        while (!Application.isQuitting)
        {
            Engine.Frame();
            if (commands.TryTake(out string command, (int)(Engine.frameSeconds * 1000)))
                Execute(command.Trim(), output);
            else if (commands.IsCompleted)
                break;
        }
    }

    static void Execute(string command, TextWriter output)
    {
        string[] words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0])
        {
            case "quit": Application.Quit(); return;
            case "screen":
                foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy))
                    output.WriteLine(PathOf(label.transform) + ": " + label.text);
                foreach (UIInput field in UnityEngine.Object.FindObjectsOfType<UIInput>().Where(i => i.gameObject.activeInHierarchy))
                    output.WriteLine(PathOf(field.transform) + " [" + field.value + "]");
                return;
            case "click" when target != null:
                target.SendMessage(words.Length > 2 ? words[2] : "OnClick", SendMessageOptions.DontRequireReceiver);
                return;
            // what the main scene's buttons open: a panel through PanelManager, another screen under
            // GameManager, made ready and shown as PanelManager does a panel
            case "open" when GameManager.GetInstance() != null && Resources.Load(words[1]) is GameObject prefab:
                if (prefab.GetComponent<BasePanel>() != null) { PanelManager.GetInstance().ShowPanel(words[1]); return; }
                var screen = (GameObject)UnityEngine.Object.Instantiate(prefab);
                screen.transform.parent = GameManager.GetInstance().transform;
                foreach (string step in new[] { "Init", "Show", "Refresh" }) screen.SendMessage(step, SendMessageOptions.DontRequireReceiver);
                return;
            // the battle scene's stand-in: ends the battle the server started, won with STARS stars, or lost
            case "battle" when GameManager.GetInstance()?.GetPlayer()?.GetHandler(HandlerType.GUANKA) is GuankaController { CurrentMapInfo: GuankaMapInfo stage }:
                if (words.Length > 1 && byte.TryParse(words[1], out byte stars)) GuankaAction.GetInstance().GuankaEnd((short)stage.id, stars, 1);
                else GuankaAction.GetInstance().ApplyGuankaFail((short)stage.id);
                return;
            case "type" when target != null && target.GetComponent<UIInput>() != null:
                target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
                return;
            case "type" when target != null && target.GetComponent<UIPopupList>() != null:   // choosing the popup's entry
                target.GetComponent<UIPopupList>().value = words.Length > 2 ? words[2] : string.Empty;
                return;
        }
        output.WriteLine(target == null && words.Length > 1 ? "no object " + words[1] : "commands: click PATH [METHOD], type PATH TEXT, open PATH, battle STARS|lost, screen, quit");
    }

    /// <summary>Finds the object at a path whose step NAME[N] is the Nth child of that name (the first without [N]).</summary>
    static GameObject Find(string path)
    {
        string[] steps = path.Split('/');
        GameObject found = GameObject.Find(steps[0]);
        foreach (string step in steps.Skip(1))
        {
            if (found == null) return null;
            int open = step.EndsWith("]") ? step.LastIndexOf('[') : -1;
            string name = open < 0 ? step : step.Substring(0, open);
            int n = open < 0 ? 1 : int.Parse(step.Substring(open + 1, step.Length - open - 2));
            found = found.transform.Cast<Transform>().Where(c => c.name == name).ElementAtOrDefault(n - 1)?.gameObject;
        }
        return found != null && found.activeInHierarchy ? found : null;
    }

    static string PathOf(Transform t)
    {
        if (t.parent == null) return t.name;
        int n = t.parent.Cast<Transform>().TakeWhile(c => c != t).Count(c => c.name == t.name) + 1;
        return PathOf(t.parent) + "/" + t.name + (n > 1 ? "[" + n + "]" : "");
    }
}
