// Stand-in for the NGUI toolkit's widgets the game's screens use (no registry serves NGUI): widgets
// hold their text and colour, and a click on an active, enabled button calls the handlers that the
// scene wired, with UIButton.current set, after an OnClick message to its object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UI2DSprite : UIWidget
{
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public bool isEnabled = true;
    public List<Action> onClick = new List<Action>();

    public bool Click()
    {
        if (!gameObject.activeInHierarchy || !isEnabled) return false;
        current = this;
        SendMessage("OnClick");
        foreach (var handler in onClick.ToArray()) handler();
        current = null;
        return true;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
