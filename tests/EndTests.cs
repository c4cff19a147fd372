/*
 * End-of-level tests seed preference keys through Play.StartLevel, drive the game with Session.Run
 * steps, and check the text that Session.Shown and Session.Output give back. They cover the finish
 * popup and where its buttons lead, failing and restarting, pausing, the worlds, hero and final
 * screens after a ninth level, and progress kept across Session.Restart. Done builds the three
 * per-level keys that these tests use to start a level whose challenges are already met.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests
{
    static readonly string[] AllDone = { "-0=1", "-1=1", "-2=1" };

    /// <summary>
    /// Each AllDone suffix goes after the given level key, and extra strings follow unchanged;
    /// Done("BurnyPiglet-Prison-2") gives "BurnyPiglet-Prison-2-0=1", "BurnyPiglet-Prison-2-1=1"
    /// and "BurnyPiglet-Prison-2-2=1", the keys passed with level 3.
    /// </summary>
    static string[] Done(string level, params string[] more)
    {
        return AllDone.Select(i => level + i).Concat(more).ToArray();
    }

    [Fact]
    public void MeetingTheChallengesShowsTheFinishPopupAndNextOpensTheNextLevel()
    {
        // Level 1 uses index 0 in its keys; challenges 0 and 2 are seeded, so only "-0-1" is
        // missing, and the test expects it to be 1 once the 100 coins below are picked.
        var player = Play.StartLevel("BurnyPiglet", "Prison", 1, "coins=2000", "BurnyPiglet-Prison-0-0=1", "BurnyPiglet-Prison-0-2=1");
        // Coins are added through GameInfo directly, not by running into them.
        for (var i = 0; i < 100; i++) GameInfo.PickCoin();
        Session.Run("wait 0.1");
        Assert.False(GameInfo.inGame);
        Assert.Equal(0f, Time.timeScale);
        var shown = Session.Shown();
        Assert.Contains("[FinishPopup]\n  labelPoints: 300\n  labelCoins: 100", shown);
        Assert.Contains("<widgetUnlockedWeapon>\n    labelName: Hoe\n  [Next] disabled", shown);
        Assert.Contains("<star1>\n  [Levels]", shown);
        Assert.Equal(300, player.total_score);
        Assert.Contains("Report score 300 on leaderboard", Session.Output);
        Assert.Equal(1, PlayerPrefs.GetInt("BurnyPiglet-Prison-0"));
        Assert.Equal(1, PlayerPrefs.GetInt("BurnyPiglet-Prison-0-1"));
        // Next is clicked both before and after a 2-second wait; only the state after the last
        // click is checked, which is the GUI scene showing level 2's challenges with time running
        // at 1 again.
        Session.Run("click Next", "wait 2", "click Next");
        Assert.Equal("GUI", Application.loadedLevelName);
        Assert.Contains("labelTitle: Level #2 Challenges", Session.Shown());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FinishPopupRestartsAndReturnsToTheLevels()
    {
        // All three of level 3's keys are set, so the popup is expected right after the start.
        Play.StartLevel("BurnyPiglet", "Prison", 3, Done("BurnyPiglet-Prison-2"));
        Assert.Contains("[FinishPopup]", Session.Shown());
        Session.Run("click Restart", "wait 0.5");
        Assert.True(GameInfo.inGame);
        Assert.Equal("Prison", Application.loadedLevelName);
        var shown = Session.Shown();
        Assert.DoesNotContain("[FinishPopup]", shown);
        Assert.Contains("challengeLabel1: Kill 2 Nurses (0/2)", shown);
        // The level is started again to reach the popup a second time, this time for the Levels
        // button.
        Play.StartLevel("BurnyPiglet", "Prison", 3, Done("BurnyPiglet-Prison-2"));
        Session.Run("click Levels");
        Assert.StartsWith("[LevelScreen]", Session.Shown());
    }

    [Fact]
    public void AfterTheNinthLevelNextOpensTheWorldsOrTheHeroesWhenTheHeroIsDone()
    {
        Play.StartLevel("BurnyPiglet", "Prison", 9, Done("BurnyPiglet-Prison-8"));
        Assert.Contains("<widgetUnlockedWorld>\n    labelName: Graveyard", Session.Shown());
        // The wait of 2.1 before Next matches the delay the first test gives before it clicks Next
        // a second time.
        Session.Run("wait 2.1", "click Next");
        // Graveyard is listed before Prison, and Temple stays disabled because none of its levels
        // are seeded.
        Assert.StartsWith("[WorldScreen]\n  [Graveyard]\n  [Prison]\n  [Temple] disabled", Session.Shown());

        // The Temple key set by Done, together with the level 9 ("-8") keys of Prison and
        // Graveyard, is what is expected to bring the Bunny Bell unlock.
        Play.StartLevel("BurnyPiglet", "Temple", 9, Done("BurnyPiglet-Temple-8", "BurnyPiglet-Prison-8=1", "BurnyPiglet-Graveyard-8=1"));
        Assert.Contains("<widgetUnlockedHero>\n    labelName: Bunny Bell", Session.Shown());
        Session.Run("wait 2.1", "click Next");
        Assert.StartsWith("[HeroScreen]\n  [BurnyPiglet]\n  [BunnyBell]\n  [PeterPadington] disabled", Session.Shown());
    }

    [Fact]
    public void TheGamesLastLevelEndsOnTheFinalScreen()
    {
        Play.StartLevel("PeterPadington", "ForestOfUndead", 9, Done("PeterPadington-ForestOfUndead-8", "BunnyBell-CityOfEvil-8=1", "PeterPadington-Laboratory-8=1"));
        Assert.Contains("[FinalScreen]\n  [Next] disabled", Session.Shown());
        // Next is shown disabled at first, and after 3 more seconds a click still leaves the final
        // screen. Only after a further 1.1 seconds does a click reach the world screen.
        Session.Run("wait 3", "click Next");
        Assert.Contains("[FinalScreen]", Session.Shown());
        Session.Run("wait 1.1", "click Next");
        Assert.StartsWith("[WorldScreen]\n  [ForestOfUndead]", Session.Shown());
    }

    [Fact]
    public void FallingIntoAPitFailsTheLevelAndRestartRunsItAgain()
    {
        Play.StartLevel("BurnyPiglet", "Prison", 1);
        // The condition is always false, so the test relies on the hero falling and the level
        // failing within this limit of 30.
        Play.Until(() => false, 30, true, false);
        Assert.Equal(0, GameInfo.playerHP);
        // A hero that is gone converts to false through Unity's object-to-bool check.
        Assert.False(Play.Hero);
        var shown = Session.Shown();
        Assert.Contains("labelHeader: Failed", shown);
        Assert.Contains("[Restart] disabled\n    [Home] disabled", shown);
        // Backspace on the failed popup is expected to leave the text exactly as it was and the
        // game stopped.
        Session.Run("key Backspace", "wait 0.5");
        Assert.False(GameInfo.inGame);
        Assert.Equal(shown, Session.Shown());
        // After 3 more seconds Restart works, and it is expected to restore 3 HP and a hero.
        Session.Run("wait 3", "click Restart");
        Assert.True(GameInfo.inGame);
        Assert.Equal(3, GameInfo.playerHP);
        Assert.True(Play.Hero);
        Play.Until(() => false, 30, true, false);
        // After a second failure the route goes through the shop and back to a fresh start of
        // level 1. Backspace then pauses with Resume, Restart and Home all enabled, since no
        // "disabled" is expected on them.
        Session.Run("click Shop", "click Skills", "click Back", "click Level1", "click Start", "key Backspace");
        Assert.Contains("[Resume]\n    [Restart]\n    [Home]\n", Session.Shown());
    }

    [Fact]
    public void FailedRunOffersShopHomeAndSkippingToCompletion()
    {
        // Coins start at 1000 and are expected at 100 after the three skips below.
        var player = Play.StartLevel("BurnyPiglet", "Prison", 1, "coins=1000");
        Session.Run("wait 0.5");
        Play.EnemyAt(1.2f);
        Session.Run("wait 4");
        Assert.Contains("labelHeader: Failed", Session.Shown());
        Session.Run("wait 3", "click Shop", "click Back", "wait 3", "click Home");
        Assert.StartsWith("[LevelScreen]", Session.Shown());
        Assert.Equal("GUI", Application.loadedLevelName);

        Session.Run("click Level1", "click Start", "wait 0.5");
        Play.EnemyAt(1.2f);
        // After the first two skips the Prison scene is still loaded, and only the third skip
        // returns to the GUI with level 1 completed.
        Session.Run("wait 7", "click Skip1", "click Skip2");
        Assert.Equal("Prison", Application.loadedLevelName);
        Session.Run("click Skip3");
        Assert.Equal(100, player.coins);
        Assert.Equal("GUI", Application.loadedLevelName);
        Assert.StartsWith("[LevelScreen]", Session.Shown());
        Assert.True(player.selectedWorld.levels[0].completed);
    }

    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        Play.StartLevel("BurnyPiglet", "Prison", 1);
        Session.Run("wait 0.5", "click Pause");
        Assert.Contains("labelHeader: Paused", Session.Shown());
        // The hero's x is taken while paused, and it must stay unchanged through a 1-second wait.
        var x = Play.Hero.transform.position.x;
        Session.Run("wait 1");
        Assert.Equal(x, Play.Hero.transform.position.x);
        Session.Run("click Music");
        Assert.False(MusicPool.musicEnabled);
        Assert.Contains("music: off (Prison music)", Session.Output);
        Assert.Equal("off", Object.FindObjectOfType<ScreenManager>().mainScreenLogic.buttonMusic.label.text);
        // The first Backspace resumes, so the hero moves on, and the next one pauses again.
        Session.Run("key Backspace", "wait 0.2");
        Assert.True(GameInfo.inGame);
        Assert.True(Play.Hero.transform.position.x > x);
        Session.Run("key Backspace");
        Assert.False(GameInfo.inGame);
        // "suspend" right after Resume is expected to bring the Paused popup back.
        Session.Run("click Resume", "suspend");
        Assert.Contains("labelHeader: Paused", Session.Shown());
        Session.Run("click Restart");
        Assert.True(GameInfo.inGame);
        Session.Run("key Backspace", "click Home", "click Level1");
        var menu = Session.Shown();
        // On the menu, two Backspaces are expected to change nothing, and no game bar is shown.
        Session.Run("key Backspace", "key Backspace");
        Assert.Equal(menu, Session.Shown());
        Assert.DoesNotContain("[GameInfoBar]", menu);
    }

    [Fact]
    public void ProgressStaysAfterARestart()
    {
        Play.StartLevel("BurnyPiglet", "Temple", 9, Done("BurnyPiglet-Temple-8", "BurnyPiglet-Prison-8=1", "BurnyPiglet-Graveyard-8=1"));
        // The state rebuilt by Session.Restart is expected to keep the Temple level 9 completion
        // (index 8) and Bunny Bell unlocked, so Temple is no longer disabled.
        var player = Session.Restart();
        Assert.True(player.heroes[Hero.Name.BurnyPiglet].worlds[World.Name.Temple].levels[8].completed);
        Assert.False(player.IsHeroLocked(Hero.Name.BunnyBell));
        Session.Run("click Play", "click BurnyPiglet");
        Assert.StartsWith("[WorldScreen]\n  [Graveyard]\n  [Prison]\n  [Temple]\n", Session.Shown());
    }
}
