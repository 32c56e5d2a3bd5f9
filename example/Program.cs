// The host: the scene table, the frame loop, and typed commands as the device's input and screen.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void RegisterScenes()
    {
        Engine.RegisterScene("Login", () => new GameObject("GameManager").AddComponent<GameManager>());
    }

    public static void Main()
    {
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
        AndroidDevice.Install();
        Run(Console.In, Console.Out);
    }

    /// <summary>Loads "Login" and runs frames, taking one command at a time, until quit or the input ends.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        RegisterScenes();
        Engine.LoadScene("Login");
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
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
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
            case "type" when target != null && target.GetComponent<UIInput>() != null:
                target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
                return;
        }
        output.WriteLine(target == null && words.Length > 1 ? "no object " + words[1] : "commands: click PATH [METHOD], type PATH TEXT, screen, quit");
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
