/*
 * Shows the skill screen with the menu bar. Back returns to the level list. Shop opens the shop
 * marked as opened from here, so the shop's Back returns to this screen.
 */
using UnityEngine;

public class SkillScreenLogic : MonoBehaviour
{
    ScreenManager screenManager;

    public void OnBackClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.levelScreenLogic.Show();
    }

    public void OnShopClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.shopScreenLogic.Show(ShopScreenLogic.Referrer.Skill);
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
        screenManager.infoBarLogic.Show();
        Player.GA.LogScreen("Skill Screen");
    }


    void OnEnable()
    {
    }

    void Awake()
    {
        screenManager = GetComponentInParent<ScreenManager>();
    }
}
