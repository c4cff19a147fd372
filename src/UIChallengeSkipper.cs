using UnityEngine;

/// <summary>
/// One challenge of the selected level, by its place in the challenge popup: its text and whether
/// it is done. Its button skips it for its reward in coins.
/// </summary>
public class UIChallengeSkipper : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public UILabel labelText;
    public UILabel labelPrice;
    public UIWidget checkMark;
    public UIButton button;

    float enableTime;

    Challenge challenge
    {
        get { return player.selectedWorld.selectedLevel.challenges[index]; }
    }

    int index
    {
        get { return System.Array.IndexOf(screenManager.challengePopup.challengeSkippers, this); }
    }

    public void OnSkipClicked()
    {
        var ch = challenge;
        if (player.coins < ch.reward)
            return;
        GUISoundPool.instance.PlayBuy();
        player.coins -= ch.reward;
        player.SaveChallengeCompletion(ch, index);
        if (player.CheckLevelCompletion(false))
            screenManager.challengePopup.LevelCompleted();
    }

    /// <summary>
    /// Unscaled time, as the popup's own buttons, since the game is paused under it.
    /// </summary>
    public void DisableButton(float seconds)
    {
        enableTime = Time.unscaledTime + seconds;
        button.isEnabled = false;
    }

    void Awake()
    {
        player = GetComponentInParent<Player>();
        screenManager = GetComponentInParent<ScreenManager>();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        var ch = challenge;
        var done = ch.previously_completed || ch.completed >= ch.total;
        labelText.text = ch.text;
        labelPrice.text = ch.reward.ToString();
        checkMark.gameObject.SetActive(done);
        button.isEnabled = !done && Time.unscaledTime >= enableTime;
    }
}
