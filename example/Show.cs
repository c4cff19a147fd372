/*
 * Writes, through Host.Write, a text picture of what the player would see: each active screen
 * under the ScreenManager with its visible buttons, labels and widgets. When a level is loaded, it
 * also writes the camera position, the GUI labels and the nearby root objects from left to right.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// What the player sees: the shown screens with their labels and buttons, and in a level the GUI
/// labels and the objects in the camera's view.
/// </summary>
public static class Show
{
    public static void Print()
    {
        var gui = Object.FindObjectOfType<ScreenManager>();
        // A screen is an active child that carries a script, so the GUIMusic object, whose
        // AudioSource is not a MonoBehaviour, is skipped.
        foreach (var screen in gui.transform.Children.Where(t => t.gameObject.activeSelf && t.GetComponent<MonoBehaviour>() != null))
        {
            Host.Write("[" + screen.name + "]");
            foreach (var child in screen.Children) Describe(child, "  ");
        }
        var camera = Object.FindObjectOfType<FollowerCamera>();
        // Without a FollowerCamera only the menus are printed.
        if (camera == null) return;
        Host.Write("level " + Application.loadedLevelName + ", camera at " + camera.transform.position);
        foreach (var label in Host.GuiLabels) Host.Write("  gui: " + label);
        var view = camera.transform.position;
        // The view is a box 20 wide and 12 tall around the camera. With the camera at x -4, an
        // object at x 5 is 9 away and is listed.
        foreach (var go in Host.Roots.Where(r => r.activeSelf && Mathf.Abs(r.transform.position.x - view.x) < 10 && Mathf.Abs(r.transform.position.y - view.y) < 6).OrderBy(r => r.transform.position.x))
        {
            // Only objects with a sprite, a collider or a health bar are listed.
            if (go == camera.gameObject || go.GetComponent<SpriteRenderer>() == null && go.GetComponent<Collider2D>() == null && go.GetComponent<HealthBar>() == null) continue;
            var scale = go.transform.localScale.x;
            // A health bar prints its x scale as a truncated percent, so 0.755 gives 75%. For
            // other objects, a negative x scale prints as facing right.
            Host.Write("  " + go.name + " at " + go.transform.position + (go.GetComponent<HealthBar>() != null ? " health " + (int)(scale * 100) + "%" : scale < 0 ? " facing right" : ""));
        }
    }

    static void Describe(Transform t, string indent)
    {
        // An inactive object hides its whole subtree.
        if (!t.gameObject.activeSelf) return;
        var button = t.GetComponent<UIButton>();
        var label = t.GetComponent<UILabel>();
        var heart = t.GetComponent<UIMaskedSprite>();
        // A button wins over a label, and a label over another script. An object with none of
        // these prints no line, but its children are still visited.
        if (button != null) Host.Write(indent + "[" + t.name + "]" + (button.isEnabled ? "" : " disabled"));
        else if (label != null) Host.Write(indent + t.name + ": " + label.text);
        else if (t.GetComponent<MonoBehaviour>() != null) Host.Write(indent + "<" + t.name + (heart != null && heart.isMasked ? " empty" : "") + ">");
        foreach (var child in t.Children) Describe(child, indent + "  ");
    }
}
