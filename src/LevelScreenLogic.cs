using UnityEngine;

/// <summary>
/// Level list of the selected world; its Shop visit returns here through Referrer.Level.
/// </summary>
public class LevelScreenLogic : MonoBehaviour
{
    ScreenManager screenManager;

    public void OnBackClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.worldScreenLogic.Show();
    }

    public void OnShopClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.shopScreenLogic.Show(ShopScreenLogic.Referrer.Level);
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
        screenManager.infoBarLogic.Show();
        Player.GA.LogScreen("Level Screen");
    }

    void Awake()
    {
        screenManager = GetComponentInParent<ScreenManager>();
    }
}
