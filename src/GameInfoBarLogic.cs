/*
 * Runs the bar shown during and around a level. It mirrors the player's coins, score and hearts,
 * shows challenge texts, flashes a coin tooltip and pauses the game. Show sets play mode, which
 * shows either the pause button and challenge labels or the pay button and points. Show also
 * resets the cached values so Update redraws everything. Pausing stops time, clears
 * GameInfo.inGame and opens the challenge popup in its in-level form.
 */
using UnityEngine;

public class GameInfoBarLogic : MonoBehaviour
{
    public UIButton buttonPause;
    public UIButton buttonPay;
    public UIButton buttonRejuice;
    public UILabel labelCoins;
    public UILabel labelPoints;
    public UILabel textPoints;
    public UIWidget energyIndicator;
    public UI2DSprite spriteCurrentEnergy;
    public UI2DSprite spriteMaximumEnergy;
    public Sprite[] batteryLevels;
    public UIMaskedSprite[] hearts;
    public UILabel challengeLabel1;
    public UILabel challengeLabel2;
    public UILabel challengeLabel3;
    public UIWidget coinTooltip;
    public UILabel labelCoinTooltip;

    Player player;
    ScreenManager screenManager;

    /// <summary>
    /// Set by Show; it also gates the Backspace pause in Update.
    /// </summary>
    bool isPlayMode;

    /// <summary>
    /// Last values drawn; a label or the hearts are rewritten only when the live value differs.
    /// </summary>
    int _prevCoins = -1;
    int _prevPoints = -1;
    int _prevHearts = -1;

    void OnDisable()
    {
        // Drops any pending HideTooltip call when the bar goes away.
        CancelInvoke();
    }

    void Pause()
    {
        Time.timeScale = 0;
        GameInfo.inGame = false;
        screenManager.challengePopup.Show();
    }

    void OnApplicationPause(bool pause)
    {
        // Only going to the background while a level runs opens the popup; from the menus nothing
        // happens.
        if (pause && GameInfo.inGame)
        {
            Pause();
        }
    }

    public void OnPauseClicked()
    {
        GUISoundPool.instance.PlayClick();
        Pause();
    }

    public void OnPayClick()
    {
        screenManager.buyPopup.Show();
    }

    public void OnRejuiceClick()
    {
        GUISoundPool.instance.PlayClick();
        // Refills the selected hero's energy to the value of its Energy skill.
        player.selectedHero.energy = player.selectedHero.skills[Hero.Skill.Energy];
    }

    public void SetChallenge(int i, string text, bool done)
    {
        UILabel w;
        switch (i)
        {
        case 0:
            w = challengeLabel1;
            break;
        case 1:
            w = challengeLabel2;
            break;
        case 2:
            w = challengeLabel3;
            break;
        default:
            // Indexes other than 0, 1 and 2 are ignored.
            return;
        }
        w.text = text;
        // Finished challenges turn green; others stay white.
        w.color = done ? Color.green : Color.white;
    }

    public void SetChallenge2(string text)
    {
        challengeLabel2.text = text;
    }

    public void SetChallenge3(string text)
    {
        challengeLabel3.text = text;
    }

    public void ShowTooltip(int coins)
    {
        coinTooltip.gameObject.SetActive(true);
        labelCoinTooltip.text = string.Format("+{0}", coins);
        SoundPool.instance.PlayCoinPickup();
        // A new coin within 0.7 s cancels the earlier Invoke, so the tooltip stays 0.7 s after it.
        CancelInvoke("HideTooltip");
        Invoke("HideTooltip", 0.7f);
    }

    public void HideTooltip()
    {
        coinTooltip.gameObject.SetActive(false);
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show(bool playMode = false)
    {
        isPlayMode = playMode;
        NGUITools.SetActive(gameObject, true);
        buttonPause.gameObject.SetActive(isPlayMode);
        buttonPay.gameObject.SetActive(!isPlayMode);
        challengeLabel1.gameObject.SetActive(isPlayMode);
        challengeLabel2.gameObject.SetActive(isPlayMode);
        challengeLabel3.gameObject.SetActive(isPlayMode);
        labelPoints.gameObject.SetActive(!isPlayMode);
        textPoints.gameObject.SetActive(!isPlayMode);
        coinTooltip.gameObject.SetActive(false);

        // -1 makes the next Update rewrite coins, points and hearts even if their values match
        // what was drawn before.
        _prevCoins = -1;
        _prevPoints = -1;
        _prevHearts = -1;
    }

    void Awake()
    {
        player = GetComponentInParent<Player> ();
        screenManager = GetComponentInParent<ScreenManager> ();
    }

    void Update()
    {
        if (isPlayMode && Input.GetKeyDown(KeyCode.Backspace))
        {
            OnPauseClicked();
        }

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

        // update hearts
        var maxHeath = player.selectedHero.skills[Hero.Skill.Health];
        var health = player.health;
        if (health != _prevHearts)
        {
            for (var i = 0; i < hearts.Length; i++)
            {
                hearts [i].gameObject.SetActive(i < maxHeath);
                hearts [i].isMasked = i >= health;
            }
            _prevHearts = health;
        }
    }
}
