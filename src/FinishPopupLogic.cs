/*
 * Shows the level-complete result: the stars, points and coins passed to Show, plus widgets for
 * any hero, world or weapon it unlocks. Show keeps Next disabled for two seconds of unscaled time,
 * and Update then enables it. Next either opens the challenge panel for the following level or,
 * after the last one, the hero or world list. Levels and Restart either return to the menu scene
 * or reload the current scene.
 */
using UnityEngine;

public class FinishPopupLogic : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public UI2DSprite[] spriteStars;
    public UILabel labelPoints;
    public UILabel labelCoins;
    public UILabel labelBestScore;

    public UIUnlockedHero widgetUnlockedHero;
    public UIUnlockedWorld widgetUnlockedWorld;
    public UIUnlockedWeapon widgetUnlockedWeapon;

    public UIButton buttonNext;

    float enableTime;

    public void OnLevelsClicked()
    {
        GUISoundPool.instance.PlayClick();
        Time.timeScale = 1;
        screenManager.gameInfoBarLogic.Hide();
        Hide();
        Application.LoadLevel("GUI");
        screenManager.levelScreenLogic.Show();
    }

    public void OnRestartClicked()
    {
        GUISoundPool.instance.PlayClick();
        Time.timeScale = 1;
        Hide();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void OnNextClicked()
    {
        GUISoundPool.instance.PlayClick();

        var nextIndex = player.selectedWorld.selectedLevel.number + 1;

        // Stored numbers 0 to 7 give nextIndex 1 to 8 and open another level; a number of 8 or
        // more takes the else branch.
        if (nextIndex < 9)
        {
            // Example: a stored number of 3 gives nextIndex 4 and calls SelectLevel(5).
            player.selectedWorld.SelectLevel(nextIndex + 1);

            OnLevelsClicked();

            // OnLevelsClicked opened the level list, which is hidden again so only the challenge
            // panel for the new level shows.
            screenManager.levelScreenLogic.Hide();
            screenManager.challengePopup.Show(false);
        }
        else
        {
            OnLevelsClicked();
            
            screenManager.levelScreenLogic.Hide();

            if (player.IsFinalLevelForHero())
            {
                screenManager.heroScreenLogic.Show();
            }
            else
            {
                screenManager.worldScreenLogic.Show();
            }
        }
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    void OnDisable()
    {
        buttonNext.isEnabled = true;
        // Unlock widgets are hidden on close; OnEnable decides afresh which to show next time.
        widgetUnlockedHero.gameObject.SetActive(false);
        widgetUnlockedWorld.gameObject.SetActive(false);
        widgetUnlockedWeapon.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Hero unlockedHero = null;
        var unlockedWorld = World.Name.None;
        var nextIndex = player.selectedWorld.selectedLevel.number + 1;

        // Finishing the hero's final level unlocks the next hero; otherwise a nextIndex of 9
        // unlocks the next world. A weapon is offered in either case.
        if (player.IsFinalLevelForHero())
            unlockedHero = player.NextHero();
        else
        {
            if (nextIndex == 9)
                unlockedWorld = player.NextWorld();
        }

        var unlockedWeapon = player.BestAffordableWeapon();

        widgetUnlockedHero.SetUnlockedHero (unlockedHero);
        widgetUnlockedWorld.SetUnlockedWorld (unlockedWorld);
        widgetUnlockedWeapon.SetUnlockedWeapon (unlockedWeapon);
    }

    public void Show(int points, int coins, int stars)
    {
        // Only three sprites are covered: stars = 2 shows the first two and hides the third.
        for (var i = 0; i < 3; i++)
            if (i < stars)
                spriteStars[i].gameObject.SetActive (true);
            else
                spriteStars[i].gameObject.SetActive (false);

        labelPoints.text = points.ToString();
        labelCoins.text = coins.ToString();

        buttonNext.isEnabled = false;
        enableTime = Time.unscaledTime + 2f;
        NGUITools.SetActive(gameObject, true);
        screenManager.gameInfoBarLogic.Show(false);
    }

    void Awake()
    {
        player = GetComponentInParent<Player>();
        screenManager = GetComponentInParent<ScreenManager>();
    }

    void Update()
    {
        if (!buttonNext.isEnabled && Time.unscaledTime >= enableTime)
            buttonNext.isEnabled = true;
    }
}
