/*
 * Lists the levels of the selected world. A level button selects its level and opens the challenge
 * panel in its pre-level form; Back and Shop go to the world list and the shop.
 */
using UnityEngine;

public class LevelScreenLogic : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public UIButton[] levelButtons;

    public void OnLevelClicked()
    {
        GUISoundPool.instance.PlayClick();
        // The place of the clicked button gives the 1-based level number.
        var number = System.Array.IndexOf(levelButtons, UIButton.current) + 1;
        // If the clicked button is not in the array, IndexOf gives -1 and the number becomes 0.
        // Example: the third button gives 3.
        Debug.Log("Level clicked: " + number);
        player.selectedWorld.SelectLevel(number);
        screenManager.challengePopup.Show(false);
    }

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
        player = GetComponentInParent<Player>();
        screenManager = GetComponentInParent<ScreenManager>();
    }
}
