/*
 * Drives the level challenge panel, which has two forms: a pre-level screen with Start, Shop and
 * Back, and an in-level popup headed Paused or Failed. Show picks the form and records it in
 * lastInGameState. For a failed run, Show also locks Resume, Restart and Home until enableTime,
 * which Update checks against unscaled time each frame. The handlers hide the panel and hand
 * control to other screens through ScreenManager; the in-level ones set Time.timeScale back to 1
 * before changing scene.
 */
using UnityEngine;

public class ChallengePopupLogic : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public UIButton buttonBack;
    public UIButton buttonShop;
    public UI2DSprite background;
    public UI2DSprite inGameBackground;
    public UIWidget selectedHero;
    public UI2DSprite leftPanel;
    public UIButton buttonResume;
    public UIButton buttonRestart;
    public UIButton buttonHome;
    public UILabel labelHeader;
    public UILabel labelTitle;
    public UIButton buttonStart;
    public UIChallengeSkipper[] challengeSkippers;

    /// <summary>
    /// Unscaled time at which the failed-state lock ends; 0 means no lock is pending.
    /// </summary>
    float enableTime;

    /// <summary>
    /// The form last shown: true for the in-level popup, false for the pre-level screen;
    /// ShowCurrentState and LevelCompleted reuse it.
    /// </summary>
    bool lastInGameState;

    public void OnResumeClicked()
    {
        GUISoundPool.instance.PlayClick();
        screenManager.gameInfoBarLogic.Show(true);
        // Undoes GameInfoBarLogic.Pause, which stopped time and cleared GameInfo.inGame.
        Time.timeScale = 1;
        GameInfo.inGame = true;
        Hide();
    }

    public void OnStartClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.levelScreenLogic.Hide();
        screenManager.infoBarLogic.Hide();

        // The scene is loaded by the selected world's name, so each world's scene must be named
        // after it.
        var nextWorldName = player.selectedWorld.name.ToString();
        Debug.Log("Loading: " + nextWorldName);
        Application.LoadLevel(nextWorldName);
    }

    public void OnShopClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.shopScreenLogic.Show(ShopScreenLogic.Referrer.Challenge);
    }

    public void OnRestartClicked()
    {
        GUISoundPool.instance.PlayClick();
        // Time is restarted first because the popup is reached with time stopped, and timeScale
        // carries over into the reloaded scene.
        Time.timeScale = 1;
        Hide();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void OnMusicClicked()
    {
        screenManager.mainScreenLogic.OnMusicClicked();
        screenManager.mainScreenLogic.buttonMusic.SetPressed(MusicPool.musicEnabled);
    }

    public void OnHomeClicked()
    {
        GUISoundPool.instance.PlayClick();
        Time.timeScale = 1;
        screenManager.gameInfoBarLogic.Hide();
        Hide();
        Application.LoadLevel("GUI");
        screenManager.levelScreenLogic.Show();
    }

    public void LevelCompleted()
    {
        // From inside a level the full return to the menu scene with time restarted is needed;
        // from the pre-level screen only this panel is swapped for the level list.
        if (lastInGameState)
        {
            Time.timeScale = 1;
            screenManager.gameInfoBarLogic.Hide();
            Hide();
            Application.LoadLevel("GUI");
            screenManager.levelScreenLogic.Show();
        }
        else
        {
            Hide();
            screenManager.levelScreenLogic.Show();
        }
    }

    public void OnBackClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.levelScreenLogic.Show();
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void ShowCurrentState()
    {
        Show(lastInGameState);
    }

    public void Show(bool inGame = true)
    {
        lastInGameState = inGame;
        // The lock is cleared and the buttons enabled, so a popup shown after a failed one that
        // closed within its three seconds is not left locked; only the failed state sets a new one.
        enableTime = 0;
        buttonResume.isEnabled = true;
        buttonRestart.isEnabled = true;
        buttonHome.isEnabled = true;

        if (inGame)
        {
            background.gameObject.SetActive(false);
            inGameBackground.gameObject.SetActive(true);
            buttonBack.gameObject.SetActive(false);
            leftPanel.gameObject.SetActive(true);
            selectedHero.gameObject.SetActive(false);

            // Health above zero means the player paused; zero or less means the run failed.
            var completed = GameInfo.playerHP > 0;

            labelHeader.text = completed ? "Paused" : "Failed";

            if (!completed)
            {
                // disable buttons for 3 seconds to enforce reading the challenges
                foreach(var skipper in challengeSkippers)
                    skipper.DisableButton(3f);

                buttonResume.isEnabled = false;
                buttonRestart.isEnabled = false;
                buttonHome.isEnabled = false;
                // Unscaled time keeps running while Time.timeScale is 0. Example: failing at 20 s
                // locks the buttons until 23 s.
                enableTime = Time.unscaledTime + 3f;
            }

            // ehh, this is so hard-coded
            buttonResume.gameObject.SetActive(completed);
            // A pause offers Resume and hides Shop; a failure shows Shop in its place.
            buttonShop.gameObject.SetActive(!completed);
            buttonRestart.gameObject.SetActive(true);
            buttonStart.gameObject.SetActive(false);
        }
        else
        {
            background.gameObject.SetActive(true);
            inGameBackground.gameObject.SetActive(false);
            buttonBack.gameObject.SetActive(true);
            leftPanel.gameObject.SetActive(false);
            selectedHero.gameObject.SetActive(true);
            buttonResume.gameObject.SetActive(false);
            buttonRestart.gameObject.SetActive(false);
            buttonStart.gameObject.SetActive(true);
            buttonShop.gameObject.SetActive(true);
        }

        NGUITools.SetActive(gameObject, true);
        if (inGame)
        {
            // Without play mode the game bar hides its pause button and challenge labels behind
            // the popup.
            screenManager.gameInfoBarLogic.Show(false);
            screenManager.infoBarLogic.Hide();
            Player.GA.LogScreen("Challenge Popup");
        }
        else
        {
            screenManager.infoBarLogic.Show();
            Player.GA.LogScreen("Challenge Screen");
        }
    }

    void Awake()
    {
        player = GetComponentInParent<Player>();
        screenManager = GetComponentInParent<ScreenManager>();
    }

    void OnEnable()
    {
        // The stored number is shown plus one, so 0 reads as "Level #1 Challenges"; activating the
        // panel in Show runs this each time.
        var levelNumber = player.selectedWorld.selectedLevel.number + 1;
        labelTitle.text = string.Format("Level #{0} Challenges", levelNumber);
    }

    void Update()
    {
        // enableTime is not cleared here, so after the lock ends the buttons are re-enabled every
        // frame until Show resets it.
        if(enableTime > 0 && Time.unscaledTime >= enableTime)
        {
            buttonResume.isEnabled = true;
            buttonRestart.isEnabled = true;
            buttonHome.isEnabled = true;
        }

        // Backspace resumes only while the Resume button is shown, as on the Paused popup.
        if (buttonResume.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Backspace))
        {
            OnResumeClicked();
        }
    }
}
