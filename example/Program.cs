// The start: builds the scene, runs it at about 30 frames a second for the seconds given, and
// reads standard input as the pointer and the keyboard. Each line is the path of an object to
// click (see GameScene.Find), "hold X" and "release X" for a key (by its KeyCode name) or the
// pointer held down on the object at path X, or "screen" to print the texts on screen. Lines are
// taken at most one every 0.15 seconds from 0.15 seconds on, as a hand clicks.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    static string heldPath;

    public static void Main(string[] args)
    {
        double seconds = args.Length > 0 ? double.Parse(args[0]) : 20;
        var lines = new ConcurrentQueue<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line.Trim());
            }
        });
        reader.IsBackground = true;
        reader.Start();

        GameObject scene = GameScene.Build();
        scene.SetActive(true);

        Stopwatch clock = Stopwatch.StartNew();
        double nextLine = 0.15;
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            double frameStart = clock.Elapsed.TotalSeconds;
            EngineHost.RunFrame();
            string command;
            if (frameStart >= nextLine && lines.TryDequeue(out command))
            {
                nextLine = frameStart + 0.15;
                Run(scene, command);
            }
            int rest = (int)((frameStart + 1.0 / 30 - clock.Elapsed.TotalSeconds) * 1000);
            if (rest > 0)
            {
                Thread.Sleep(rest);
            }
        }

        EngineHost.ApplicationFocus(false);
        PrintScreen();
    }

    static void Run(GameObject scene, string command)
    {
        if (command.Length == 0)
        {
            return;
        }
        if (command == "screen")
        {
            PrintScreen();
            return;
        }
        bool hold = command.StartsWith("hold ");
        if (hold || command.StartsWith("release "))
        {
            Hold(scene, command.Substring(command.IndexOf(' ') + 1), hold);
            return;
        }
        GameObject target = GameScene.Find(scene, command);
        if (target == null)
        {
            Console.WriteLine("> no object at " + command);
            return;
        }
        Console.WriteLine("> click " + command);
        EngineHost.Click(target);
    }

    static void Hold(GameObject scene, string name, bool hold)
    {
        KeyCode key;
        if (Enum.TryParse(name, out key))
        {
            if (hold)
            {
                Input.heldKeys.Add(key);
            }
            else
            {
                Input.heldKeys.Remove(key);
            }
        }
        else if (hold && EngineHost.Press(GameScene.Find(scene, name), Vector2.zero))
        {
            heldPath = name;
        }
        else if (!hold && name == heldPath)
        {
            heldPath = null;
            EngineHost.Release();
        }
        else
        {
            Console.WriteLine("> nothing to " + (hold ? "hold" : "release") + " at " + name);
            return;
        }
        Console.WriteLine("> " + (hold ? "hold " : "release ") + name);
    }

    static void PrintScreen()
    {
        Console.WriteLine("--- screen ---");
        foreach (string text in EngineHost.TextsOnScreen())
        {
            Console.WriteLine(text.Replace("\n", " / "));
        }
        Console.WriteLine("--------------");
    }
}
