/*
 * Tracks one level run in static fields, so other level scripts can call its static methods
 * without a reference. Awake copies the hero, weapon, difficulty and health from the persistent
 * Player and starts the run. Update refreshes challenge progress each frame. Finish or EndGame
 * stop the run by freezing time and showing a screen. The static methods reach the live object
 * through instance, so they work only after a GameInfo's Awake.
 */
using UnityEngine;

/// <summary>
/// The run of one level: it starts from the persistent Player on load, follows the challenges
/// while in game, and ends the level when they are met, at a fall or when HP runs out. Its state
/// is static so the level's other scripts can read it.
/// </summary>
public class GameInfo : MonoBehaviour
{
    public static bool inGame;
    public static Hero.Name hero = Hero.Name.None;
    public static Weapon.Name weapon = Weapon.Name.None;
    public static float difficulty;
    public static int playerHP;

    static GameInfo instance;

    Player player;
    ScreenManager screenManager;
    Level level;
    bool rerun;
    int coins;
    Transform heroTransform;
    float startX;

    public static void EndGame()
    {
        inGame = false;
        // Time.timeScale 0 freezes everything that runs on scaled time until something sets it
        // back.
        Time.timeScale = 0;
        playerHP = 0;
        instance.player.health = 0;
        instance.screenManager.challengePopup.Show();
    }

    public static void DecreasePlayerHP()
    {
        // Each hit takes one HP; the hit that brings HP to 0 or below ends the game.
        playerHP--;
        instance.player.health = playerHP;
        if (playerHP <= 0)
            EndGame();
    }

    /// <summary>
    /// The kind of a pooled enemy is the name of the prefab it was copied from.
    /// </summary>
    public static void RegisterKill(EnemyController enemy)
    {
        // A copy named X(Clone) parses as X; a name that is not an Enemy.Name value makes
        // Enum.Parse throw.
        var name = (Enemy.Name)System.Enum.Parse(typeof(Enemy.Name), enemy.gameObject.name.Replace("(Clone)", ""));
        foreach (var ch in instance.level.challenges)
        {
            // Every matching kill challenge advances, so two challenges for the same enemy both
            // count the kill.
            if (ch.type == Challenge.Type.Kill && ch.enemy == name)
                ch.completed++;
        }
    }

    public static void PickCoin()
    {
        instance.player.coins++;
        instance.coins++;
        foreach (var ch in instance.level.challenges)
        {
            if (ch.type == Challenge.Type.Coins)
                ch.completed++;
        }
        instance.screenManager.gameInfoBarLogic.ShowTooltip(1);
    }

    public static void PickHeart()
    {
        // A heart heals one HP, capped at the hero's Health skill: at 3 of 3, it stays 3.
        playerHP = System.Math.Min(playerHP + 1, instance.player.selectedHero.skills[Hero.Skill.Health]);
        instance.player.health = playerHP;
    }

    void Awake()
    {
        instance = this;
        player = FindObjectOfType<Player>();
        screenManager = player.GetComponent<ScreenManager>();
        level = player.selectedWorld.selectedLevel;
        hero = player.selectedHero.name;
        weapon = player.selectedHero.selectedWeapon.name;
        difficulty = level.difficulty;
        playerHP = player.selectedHero.skills[Hero.Skill.Health];
        player.health = playerHP;
        player.ClearChallengeCompletion();
        // A level already completed is a rerun, and in a rerun previously completed challenges no
        // longer show as done.
        rerun = level.completed;
        inGame = true;
        screenManager.gameInfoBarLogic.Show(true);
    }

    void Update()
    {
        if (!inGame)
            return;

        if (heroTransform == null)
        {
            // The hero is looked up once, on the first in-game Update; if FindWithTag gives null,
            // .transform throws.
            heroTransform = GameObject.FindWithTag("Player").transform;
            startX = heroTransform.position.x;
        }

        for (var i = 0; i < level.challenges.Count; i++)
        {
            var ch = level.challenges[i];
            if (ch.type == Challenge.Type.Distance)
                ch.completed = (int)(heroTransform.position.x - startX);
            // In a first run, a challenge met on an earlier try shows as done even if it is not
            // met now; the shown count is capped at the total.
            var done = ch.completed >= ch.total || (!rerun && ch.previously_completed);
            screenManager.gameInfoBarLogic.SetChallenge(i, string.Format("{0} ({1}/{2})", ch.text, Mathf.Min(ch.completed, ch.total), ch.total), done);
        }

        if (player.CheckLevelCompletion(rerun))
            Finish();
    }

    void Finish()
    {
        inGame = false;
        Time.timeScale = 0;
        // Stars and points count only challenges met in this run. Two of three met, with rewards
        // 10 and 20, give 2 stars and 30 points.
        var stars = 0;
        var points = 0;
        foreach (var ch in level.challenges)
        {
            if (ch.completed >= ch.total)
            {
                stars++;
                points += ch.reward;
            }
        }
        player.total_score += points;
        player.ReportScore(player.total_score);
        if (player.IsFinalLevelOfGame())
            screenManager.finalScreenLogic.Show();
        else
            screenManager.finishPopup.Show(points, coins, stars);
    }
}
