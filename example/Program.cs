// The start: does the engine's part for the game's scripts. It loads a scene built in Scenes.cs, reads
// an input script, a line per action "FRAME ACTION ARGS", runs the frames up to its last line, and
// prints the scene at each "print" and at the end.
// Usage: dotnet run --project example -- [scene] [seed] < script
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static int Frame;

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Play", args.Length > 1 ? int.Parse(args[1]) : 0);
        Run(Console.In.ReadToEnd().Split('\n'), Console.Out);
    }

    public static void Start(string scene, int seed)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Scenes["Play"] = Scenes.Play;
        Engine.Scenes["Spineboy"] = Scenes.Spineboy;
        UnityEngine.Random.InitState(seed);
        Time.timeScale = 1f;
        Application.HasQuit = false;
        Frame = 0;
        Engine.Load(scene);
    }

    public static void Run(string[] lines, TextWriter output)
    {
        var actions = lines.Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(words => words.Length > 1).ToArray();
        int last = actions.Select(words => int.Parse(words[0])).DefaultIfEmpty(0).Max();
        bool printed = false;
        while (Frame < last && !Application.HasQuit)
        {
            Frame++;
            var now = actions.Where(words => int.Parse(words[0]) == Frame).ToArray();
            foreach (var words in now.Where(words => words[1] != "print"))
                Act(words.Skip(1).ToArray());
            Engine.Step();
            printed = now.Any(words => words[1] == "print");
            if (printed) Print(output);
        }
        if (Application.HasQuit) output.WriteLine("quit");
        if (!printed) Print(output);
    }

    /// <summary>One input action: press X Y, release X Y, key NAME, touch N, axis NAME VALUE, button NAME down|up, send OBJECT METHOD.</summary>
    public static void Act(params string[] words)
    {
        switch (words[0])
        {
            case "press":
            case "release":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f);
                Input.MouseDown |= words[0] == "press";
                Input.MouseUp |= words[0] == "release";
                break;
            case "key": Input.KeysDown.Add(Enum.Parse<KeyCode>(words[1])); break;
            case "touch": Input.touchCount = int.Parse(words[1]); break;
            case "axis": Input.Axes[words[1]] = float.Parse(words[2]); break;
            case "button":
                if (words[2] == "down")
                {
                    Input.Buttons.Add(words[1]);
                    Input.ButtonsDown.Add(words[1]);
                }
                else Input.Buttons.Remove(words[1]);
                break;
            case "send": GameObject.Find(words[1]).SendMessage(words[2]); break;
            default: throw new ArgumentException("unknown action " + words[0]);
        }
    }

    /// <summary>Each active object with what it shows, then the time scale and the saved prefs.</summary>
    public static void Print(TextWriter output)
    {
        output.WriteLine($"frame {Frame}, scene {Engine.LoadedScene}, timeScale {Time.timeScale}, PlayerPrefs {string.Join(" ", PlayerPrefs.Saved.Select(p => p.Key + "=" + p.Value))}");
        foreach (var obj in Engine.Objects.Where(o => o.activeSelf))
        {
            string line = $"  {obj.name} ({obj.transform.position.x:0.##}, {obj.transform.position.y:0.##})";
            if (obj.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
            if (obj.GetComponent<SkeletonAnimation>()?.state?.Tracks.GetValueOrDefault(0) is { } track)
                line += " animation " + string.Join(" then ", track.Select(entry => entry.Animation));
            if (obj.GetComponent<AudioSource>() is AudioSource sound) line += $" played {sound.Played}";
            if (obj.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) line += $" alpha {sprite.color.a}";
            if (obj.GetComponent<MeshRenderer>() is MeshRenderer mesh) line += $" renderQueue {mesh.material.renderQueue}";
            if (obj.GetComponent<Button>() is Button button) line += button.enabled ? " button on" : " button off";
            if (obj.GetComponent<BoxCollider2D>() is BoxCollider2D box) line += box.enabled ? " collider on" : " collider off";
            output.WriteLine(line);
        }
    }
}
