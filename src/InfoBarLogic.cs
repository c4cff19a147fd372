/*
 * Keeps the menu bar's coin and score labels in step with the player, rewriting each only when its
 * value changes. Pay opens the buy popup, and rejuice refills the selected hero's energy to its
 * Energy skill value.
 */
using UnityEngine;

public class InfoBarLogic : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public UIButton buttonPay;
    public UIButton buttonRejuice;
    public UILabel labelCoins;
    public UILabel labelPoints;
    public UI2DSprite spriteCurrentEnergy;
    public UI2DSprite spriteMaximumEnergy;
    public Sprite[] batteryLevels;

    int _prevCoins = -1;
    int _prevPoints = -1;

    public void OnPayClick()
    {
        screenManager.buyPopup.Show();
    }

    public void OnRejuiceClick()
    {
        GUISoundPool.instance.PlayClick();
        player.selectedHero.energy = player.selectedHero.skills[Hero.Skill.Energy];
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
        buttonPay.gameObject.SetActive(true);
        // -1 forces both labels to be rewritten on the first Update after showing.
        _prevCoins = -1;
        _prevPoints = -1;
    }

    void Awake()
    {
        player = GetComponentInParent<Player> ();
        screenManager = GetComponentInParent<ScreenManager> ();
    }

    void Update()
    {
        // update coins
        var coins = player.coins;
        if (coins != _prevCoins)
        {
            labelCoins.text = coins.ToString ();
            _prevCoins = coins;
        }

        // update points
        if (player.total_score != _prevPoints)
        {
            labelPoints.text = player.total_score.ToString ();
            _prevPoints = player.total_score;
        }
    }
}
