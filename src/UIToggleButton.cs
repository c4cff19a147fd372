using UnityEngine;

/// <summary>
/// A button with an on and an off look; each click flips it.
/// </summary>
public class UIToggleButton : MonoBehaviour
{
    public UILabel label;

    bool pressed;

    public void SetPressed(bool state)
    {
        pressed = state;
        label.text = pressed ? "on" : "off";
    }

    void OnClick()
    {
        SetPressed(!pressed);
    }
}
