/*
 * Runs the title screen: play, help, leaderboard and link buttons, and the music and sound
 * toggles. Start restores both toggles from the PlayerPrefs keys "music" and "sound", which
 * default to on. The toggle handlers flip the shared flags in MusicPool, SoundPool and
 * GUISoundPool and save them under the same keys.
 */
using UnityEngine;
using System;

public class MainScreenLogic : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public UIToggleButton buttonMusic;
    public UIToggleButton buttonSound;
    GameObject guiMusic;

    public void OnPlayClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.heroScreenLogic.Show();
    }

    public void OnLeaderboardClicked()
    {
        if (Social.localUser.authenticated)
        {
            player.ShowLeaderboard();
        }
        else
        {
            // authenticate and then show the leaderboard
            Social.localUser.Authenticate((bool success) =>
            {
                // If sign-in fails, nothing is shown and no error is reported.
                if (success)
                {
                    player.ShowLeaderboard();
                }
                return;
            });  
        }

    }

    public void OnFacebookClicked()
    {
        Application.OpenURL("https://www.facebook.com/pages/ExampleGame/000000000000000");
    }

    public void OnTwitterClicked()
    {
        Application.OpenURL("https://www.facebook.com/pages/ExampleGame/000000000000000");
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
        screenManager.infoBarLogic.Hide();
        Player.GA.LogScreen("Main Screen");
    }

    public void OnMusicClicked()
    {
        GUISoundPool.instance.PlayClick();

        MusicPool.musicEnabled = !MusicPool.musicEnabled;
        // Starts or stops the menu music object at once; the saved 1 or 0 is what GUISoundPool
        // reads in Awake.
        GUISoundPool.SetMusicStatus(MusicPool.musicEnabled);
        PlayerPrefs.SetInt("music", Convert.ToInt32(MusicPool.musicEnabled));
    }

    public void OnSoundClicked()
    {
        GUISoundPool.instance.PlayClick();

        SoundPool.soundsEnabled = !SoundPool.soundsEnabled;
        // Both pools take one value so game and menu sounds switch together.
        GUISoundPool.soundsEnabled = SoundPool.soundsEnabled;
        PlayerPrefs.SetInt("sound", Convert.ToInt32(SoundPool.soundsEnabled));
    }

    public void OnInfoClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.helpScreenLogic.Show();
    }

    void Awake()
    {
        player = GetComponentInParent<Player>();
        screenManager = GetComponentInParent<ScreenManager>();
    }

    void Start()
    {
        // A missing key reads as 1, so the first launch starts with music and sound on.
        var music = PlayerPrefs.GetInt("music", 1) != 0;
        var sound = PlayerPrefs.GetInt("sound", 1) != 0;

        buttonMusic.SetPressed(music);
        MusicPool.musicEnabled = music;
        buttonSound.SetPressed(sound);
        SoundPool.soundsEnabled = sound;
        GUISoundPool.soundsEnabled = sound;
    }
}
