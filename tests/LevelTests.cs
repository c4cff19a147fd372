/*
 * Level tests start Prison levels through Play.StartLevel and check the hero, its weapon, the
 * challenge labels and the world generated ahead. They also cover floors recycled behind, the
 * camera's lead, gaps, coins, hearts, the coin tooltip's timing and jump input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelStartsWithTheHeroItsWeaponAndTheWorldAheadAndRecyclesWhatIsPassed()
    {
        Play.StartLevel("BurnyPiglet", "Prison", 1, "BurnyPiglet-Hoe=InUse", "BurnyPiglet-Hand=Purchased");
        Assert.Contains("Weapon Hoe", Session.Output);
        Assert.Equal("BurnyPiglet(Clone)", Play.Hero.name);
        Assert.True(Play.Hero.GetComponent<BurnyController>().hoe.activeSelf);
        var shown = Session.Shown();
        Assert.Contains("challengeLabel1: Kill 2 Doctors (0/2)\n  challengeLabel2: Collect 100 coins (0/100)\n  challengeLabel3: Run 200 meters (0/200)", shown);
        Assert.Contains("<heart3>", shown);
        Assert.DoesNotContain("heart4", shown);
        Session.Run("wait 0.5");
        // The floor piece under the hero lies within 1.2 in x, and it is expected to be gone or
        // moved after 6 more units of running.
        var under = Host.Roots.First(r => r.activeSelf && r.name == "Floor(Clone)" && Mathf.Abs(r.transform.position.x - Play.Hero.transform.position.x) < 1.2f);
        var underX = under.transform.position.x;
        Play.Until(() => false, 6, true, false);
        var hero = Play.Hero.transform.position;
        Assert.True(hero.x > 10);
        // The camera must lead the hero by between 4 and 7.
        Assert.InRange(Object.FindObjectOfType<FollowerCamera>().transform.position.x - hero.x, 4, 7);
        Assert.True(Host.Roots.Where(r => r.activeSelf && r.name == "Floor(Clone)").Max(r => r.transform.position.x) > hero.x + 10);
        Assert.False(under.activeSelf && under.transform.position.x == underX);
        // The distance label shows (int)(hero.x + 6); a hero at x 14.3 gives "(20".
        Assert.Contains("challengeLabel3: Run " + 200 + " meters (" + (int)(hero.x + 6), Session.Shown());
    }

    [Fact]
    public void HeroRunsJumpsGapsAndPicksUpCoinsAndHearts()
    {
        var player = Play.StartLevel("BurnyPiglet", "Prison", 4);
        Assert.Equal(4f, GameInfo.difficulty);
        var gaps = 0;
        // The gap count only adds up, so the condition needs at least one gap seen and x past 80
        // within 20.
        Play.Until(() => (gaps += Play.OverGap ? 1 : 0) > 0 && Play.Hero.transform.position.x > 80, 20);
        Assert.True(GameInfo.inGame);
        Assert.True(gaps > 0);
        Assert.Contains("sound: jumpSounds", Session.Output);
        Assert.True(player.coins > 200);
        Assert.Contains("sound: coin", Session.Output);
        // Progress reads coins - 200, so 237 coins gives "(37/300)".
        Assert.Contains("Collect 300 coins (" + (player.coins - 200) + "/300)", Session.Shown());
        var bar = Object.FindObjectOfType<GameInfoBarLogic>();
        Assert.True(Play.Until(() => bar.coinTooltip.gameObject.activeSelf, 10));
        Assert.Contains("<coinTooltip>\n    labelCoinTooltip: +1", Session.Shown());
        Session.Run("wait 0.4");
        WorldGenerator.instance.coin.Spawn(Play.Hero.transform.position);
        // A coin picked 0.4 seconds after the tooltip appeared keeps it shown at 1.0 seconds, and
        // it must be hidden by 1.2.
        Session.Run("wait 0.6");
        Assert.True(bar.coinTooltip.gameObject.activeSelf);
        Session.Run("wait 0.2");
        Assert.False(bar.coinTooltip.gameObject.activeSelf);

        GameInfo.DecreasePlayerHP();
        var hero = Play.Hero.transform.position;
        WorldGenerator.instance.heart.Spawn(hero + new Vector3(0, 0.5f, 0));
        WorldGenerator.instance.heart.Spawn(hero + new Vector3(0.2f, 0.5f, 0));
        Session.Run("wait 0.1");
        // One hit followed by two hearts must leave HP at 3, not above it.
        Assert.Equal(3, GameInfo.playerHP);
        Assert.Equal(3, player.health);
        Host.PressKey(KeyCode.Space);
        Host.Tap(100, 300);
        Session.Run("wait 0.1");
        // Space and a tap are both sent, and the hero is then expected to be moving up.
        Assert.True(Play.Hero.rigidbody2D.velocity.y > 0);
    }
}
