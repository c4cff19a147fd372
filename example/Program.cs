using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: does what Unity's scenes and frame loop would. It loads "GUI", then reads one command
/// a line: click NAME, key KEYCODE, tap X Y, wait SECONDS, suspend, show, quit. The SEED
/// environment variable makes a level's layout repeatable.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 30;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        var seed = Environment.GetEnvironmentVariable("SEED");
        if (seed != null) LevelScene.seed = int.Parse(seed);
        Host.scenes["GUI"] = GuiScene.Load;
        foreach (var world in Enum.GetValues(typeof(World.Name)).Cast<World.Name>().Skip(1))
        {
            Host.scenes[world.ToString()] = () => LevelScene.Load(world);
        }
        Application.LoadLevel("GUI");
        Frame();
    }

    /// <summary>One frame, and the first frame of a scene that it loaded.</summary>
    static void Frame()
    {
        Host.Step(FrameTime);
        if (Host.loaded) Host.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        for (var t = 0f; t < seconds - FrameTime / 2; t += FrameTime) Host.Step(FrameTime);
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "click":
                var button = Host.Roots.SelectMany(r => r.GetComponentsInChildren<UIButton>()).LastOrDefault(b => b.name == words[1] && b.isEnabled);
                if (button == null) Host.Write("no enabled button " + words[1]);
                else button.Click();
                Frame();
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Frame();
                break;
            case "tap":
                Host.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Frame();
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "suspend":
                Host.SendApplicationPause(true);
                Frame();
                Host.SendApplicationPause(false);
                break;
            case "show":
                Show.Print();
                break;
            case "quit":
                return false;
            default:
                Host.Write("commands: click NAME, key KEYCODE, tap X Y, wait SECONDS, suspend, show, quit");
                break;
        }
        return true;
    }
}
