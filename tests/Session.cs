using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the example program inside the test: each start is a new process as far as the game's
/// static state goes, with PlayerPrefs in a file of the test's own.
/// </summary>
public static class Session
{
    static Dictionary<FieldInfo, object> initial;

    /// <summary>
    /// Puts every static field of the game, the stand-ins and the example back to the value it had
    /// when the process started, with empty collections in place of the ones that were filled.
    /// </summary>
    static void Reset()
    {
        if (initial == null)
        {
            initial = new[] { typeof(Player), typeof(Host), typeof(Program) }.SelectMany(t => t.Assembly.GetTypes())
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (var pair in initial)
        {
            var value = pair.Value;
            pair.Key.SetValue(null, value is ICollection && !(value is System.Array) ? System.Activator.CreateInstance(value.GetType()) : value);
        }
    }

    public static Player Start(string prefs = null)
    {
        Reset();
        Host.echo = false;
        PlayerPrefs.path = prefs ?? Path.GetTempFileName();
        Program.Start();
        return Object.FindObjectOfType<Player>();
    }

    /// <summary>Quits the program and starts it again on the same PlayerPrefs.</summary>
    public static Player Restart()
    {
        Program.Run("quit");
        PlayerPrefs.Save();
        return Start(PlayerPrefs.path);
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    public static string Output
    {
        get { return string.Join("\n", Host.output); }
    }

    public static string Shown()
    {
        var before = Host.output.Count;
        Program.Run("show");
        return string.Join("\n", Host.output.Skip(before));
    }
}
