/*
 * Replaces UnityEngine.Debug for code in the global namespace, such as the Debug.Log calls in
 * BurnyController. Global-namespace types are found before types imported by using directives, so
 * those calls resolve here. Log, LogError and LogWarning prefix each message with the current UTC
 * time. The other members forward unchanged.
 */
using System;
using UnityEngine;

public class Debug
{
    private static string getTimestamp() {
        // Formats the time as hours, minutes, seconds and milliseconds, followed by ": ", so the
        // message text follows the stamp directly.
        return System.DateTime.UtcNow.ToString ("HH:mm:ss.fff: ");
    }

    public static void Log(object obj, UnityEngine.Object context = null) {
        // The message is forwarded with a context object only when one is given. Otherwise the
        // call without a context is used.
        if (context == null) {
            UnityEngine.Debug.Log(getTimestamp() + obj);
        } else {
            UnityEngine.Debug.Log(getTimestamp() + obj, context);
        }
    }

    public static void LogError(object obj, UnityEngine.Object context = null) {
        if (context == null) {
            UnityEngine.Debug.LogError(getTimestamp() + obj);
        } else {
            UnityEngine.Debug.LogError(getTimestamp() + obj, context);
        }
    }

    public static void LogWarning(object obj, UnityEngine.Object context = null) {
        if (context == null) {
            UnityEngine.Debug.LogWarning(getTimestamp() + obj);
        } else {
            UnityEngine.Debug.LogWarning(getTimestamp() + obj, context);
        }
    }

    public static void LogException(Exception exception, UnityEngine.Object context = null) {
        UnityEngine.Debug.LogException(exception, context);
    }

    public static bool developerConsoleVisible {
        get { return UnityEngine.Debug.developerConsoleVisible; }
        set { UnityEngine.Debug.developerConsoleVisible = value; }
    }

    public static bool isDebugBuild {
        get { return UnityEngine.Debug.isDebugBuild; }
    }

    /// <summary>
    /// Color is taken as nullable because a struct cannot be a constant default. A null color falls
    /// back to white.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color? color = null, float duration = 0, bool depthTest = true) {
        Color actualColor = color ?? Color.white;
        UnityEngine.Debug.DrawLine(start, end, actualColor, duration, depthTest);
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color? color = null, float duration = 0, bool depthTest = true) {
        Color actualColor = color ?? Color.white;
        UnityEngine.Debug.DrawRay(start, dir, actualColor, duration, depthTest);
    }

    public static void Break() {
        UnityEngine.Debug.Break();
    }

    public static void DebugBreak() {
        UnityEngine.Debug.DebugBreak();
    }

    public static void ClearDeveloperConsole() {
        UnityEngine.Debug.ClearDeveloperConsole();
    }
}
