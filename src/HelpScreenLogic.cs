/*
 * Shows the help screen; OK and Back both return to the main screen.
 */
using UnityEngine;

public class HelpScreenLogic : MonoBehaviour
{
    ScreenManager screenManager;

    public UIButton buttonOK;

    public void OnOKClicked()
    {
        OnBackClicked();
    }

    public void OnBackClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.mainScreenLogic.Show();
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
        Player.GA.LogScreen("Help Screen");
    }

    void Awake()
    {
        screenManager = GetComponentInParent<ScreenManager>();
    }
}
