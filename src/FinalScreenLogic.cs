/*
 * Shows the closing screen with Next held disabled for four seconds of unscaled time. Next
 * restarts time, loads the menu scene and opens the world list.
 */
using UnityEngine;

public class FinalScreenLogic : MonoBehaviour
{
    ScreenManager screenManager;

    public UIButton buttonNext;

    float enableTime;

    public void OnNextClicked()
    {
        GUISoundPool.instance.PlayClick();
        Time.timeScale = 1;
        screenManager.gameInfoBarLogic.Hide();
        Hide();
        Application.LoadLevel("GUI");
        screenManager.worldScreenLogic.Show();
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    void OnDisable()
    {
        buttonNext.isEnabled = true;
    }

    public void Show()
    {
        buttonNext.isEnabled = false;
        enableTime = Time.unscaledTime + 4f;
        Player.GA.LogScreen("Final Screen");
        NGUITools.SetActive(gameObject, true);
        screenManager.gameInfoBarLogic.Show(false);
    }

    void Awake()
    {
        screenManager = GetComponentInParent<ScreenManager>();
    }

    void Update()
    {
        // Unscaled time keeps counting while Time.timeScale is 0, so the delay ends even when the
        // game is stopped.
        if (!buttonNext.isEnabled && Time.unscaledTime >= enableTime)
            buttonNext.isEnabled = true;
    }
}
