using UnityEngine;

/// <summary>
/// A notice of the finish popup that shows what was unlocked by its name, and hides when nothing
/// was.
/// </summary>
public class UIUnlocked : MonoBehaviour
{
    public UILabel labelName;

    protected void SetUnlocked(string text)
    {
        gameObject.SetActive(text != null);
        labelName.text = text ?? "";
    }
}
