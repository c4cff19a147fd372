/*
 * Shows the hero selection screen with the menu bar hidden; Back returns to the main screen.
 */
using UnityEngine;

public class HeroScreenLogic : MonoBehaviour
{
    ScreenManager screenManager;

    public UIHeroSelector[] heroSelectors;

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
        screenManager.infoBarLogic.Hide();
        Player.GA.LogScreen("Hero Screen");
    }

    void Awake()
    {
        screenManager = GetComponentInParent<ScreenManager>();
    }
}
