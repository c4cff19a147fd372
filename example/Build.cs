/*
 * Builds scene objects in code the way the editor would lay them out. Child and Add make named
 * objects under a parent. Button and Wire find a click handler on a script by name through
 * reflection. Fill walks a script's public fields and gives each empty one a placeholder. Fill and
 * Widget call each other, so a widget made for a field gets its own empty fields filled in turn.
 * The other helpers set up colliders, bodies, prefabs and numbered children for the scene loaders.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What Unity's editor does for a scene: objects under parents, and the inspector fields of
/// widgets, weapon objects and clips filled with blank placeholders named after the field.
/// </summary>
public static class Build
{
    public static GameObject Child(Transform parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    /// <summary>A button that calls On{name}Clicked or On{name}Click of the handler's script.</summary>
    public static UIButton Button(Transform parent, string name, MonoBehaviour handler)
    {
        var button = Add<UIButton>(parent, name);
        Wire(button, handler, name);
        return button;
    }

    public static UIButton Button(Transform parent, string name, Action handler)
    {
        var button = Add<UIButton>(parent, name);
        button.onClick.Add(handler);
        return button;
    }

    public static void Buttons(MonoBehaviour screen, params string[] names)
    {
        // Each name is wired to the screen script itself, so these extra buttons call that
        // screen's own handlers.
        foreach (var name in names) Button(screen.transform, name, screen);
    }

    static void Wire(UIButton button, MonoBehaviour handler, string name)
    {
        var type = handler.GetType();
        // On{name}Clicked is tried first, so if both exist only that one is wired.
        // GetMethod(string) sees only public methods, and it throws if the name is overloaded. If
        // neither name matches, the button gets no listener and clicking it does nothing.
        var method = type.GetMethod("On" + name + "Clicked") ?? type.GetMethod("On" + name + "Click");
        // The handler is invoked with no arguments, so it must take none; one with parameters
        // fails when clicked, not when wired.
        if (method != null) button.onClick.Add(() => method.Invoke(handler, null));
    }

    /// <summary>
    /// Fills the empty public fields: clips with blank clips, objects and widgets with children named
    /// after the field; a field named buttonX gets a button "X" wired to the script's handler.
    /// </summary>
    public static void Fill(MonoBehaviour script)
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Only null fields are filled, so a field set by the script's initializer, or any
            // value-type field, is never touched. Field types not matched below, arrays of widgets
            // included, stay null.
            if (field.GetValue(script) != null) continue;
            var type = field.FieldType;
            if (type == typeof(AudioClip))
                field.SetValue(script, new AudioClip(field.Name));
            else if (type == typeof(AudioClip[]))
                field.SetValue(script, new[] { new AudioClip(field.Name) });
            else if (type == typeof(GameObject))
                field.SetValue(script, Child(script.transform, field.Name));
            else if (type == typeof(UIButton) || typeof(UIWidget).IsAssignableFrom(type) || type == typeof(UIToggleButton) || typeof(UIUnlocked).IsAssignableFrom(type))
                field.SetValue(script, Widget(script, field.Name, type));
        }
    }

    static Component Widget(MonoBehaviour script, string fieldName, Type type)
    {
        // A field named buttonPlay makes a child named Play, wired to OnPlayClicked or
        // OnPlayClick. If the field's type is not UIButton, a separate UIButton is added to the
        // same child first, so that widget is clickable as well.
        var isButton = fieldName.StartsWith("button");
        var name = isButton ? fieldName.Substring("button".Length) : fieldName;
        var go = Child(script.transform, name);
        if (isButton && type != typeof(UIButton)) Wire(go.AddComponent<UIButton>(), script, name);
        var widget = go.AddComponent(type);
        if (type == typeof(UIButton)) Wire((UIButton)widget, script, name);
        // A widget script's own empty fields are filled the same way, under the widget's object.
        if (widget is MonoBehaviour) Fill((MonoBehaviour)widget);
        return widget;
    }

    public static AudioClip[] Clips(string name)
    {
        return new[] { new AudioClip(name) };
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, float centerY = 0, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.center = new Vector2(0, centerY);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// With no arguments, the tag is Unity's untagged tag and the layer is 0.
    /// </summary>
    public static GameObject Prefab(string name, string tag = "Untagged", int layer = 0)
    {
        var go = Host.MarkPrefab(new GameObject(name));
        go.tag = tag;
        go.layer = layer;
        return go;
    }

    public static Rigidbody2D Body(GameObject go, float gravityScale)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    public static T[] Children<T>(Transform parent, string prefix, int count) where T : Component
    {
        // Names count from 1: prefix heart with count 5 gives heart1 to heart5, in that order.
        return Enumerable.Range(1, count).Select(i => Add<T>(parent, prefix + i)).ToArray();
    }
}
