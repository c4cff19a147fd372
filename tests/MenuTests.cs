/*
 * Drives the menus end to end through text commands and checks what the screens show and what the
 * services log. StartWith writes preference lines as key=value into a temp file and starts a
 * session on it, so each test begins from a chosen saved state. Session.Run feeds clicks in order,
 * Session.Shown renders the current screen as an indented tree with disabled buttons marked, and
 * Session.Output and Host.output hold the logged lines. Restart keeps the saved preferences, which
 * lets a test check that settings survive.
 */
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static Player StartWith(params string[] prefs)
    {
        var file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs);
        return Session.Start(file);
    }

    [Fact]
    public void StartSetsUpServicesAndShowsTheMainScreenAsSaved()
    {
        // With music=0 saved, the music toggle must start off while sound keeps its default of on.
        StartWith("music=0");
        Assert.Contains("Player INIT", Session.Output);
        Assert.Contains("store: 5 coin packs", Session.Output);
        Assert.Contains("push: set up", Session.Output);
        Assert.Contains("Social API authenticated.", Session.Output);
        Assert.Contains("music: off (menu music)", Session.Output);
        var shown = Session.Shown();
        Assert.StartsWith("[MainScreen]", shown);
        Assert.Contains("[Music]\n    label: off\n  [Sound]\n    label: on", shown);
    }

    [Fact]
    public void MainScreenButtons()
    {
        Session.Start();
        // The Info popup closes through either OK or Back and returns to the main screen.
        Session.Run("click Info", "click OK");
        Assert.StartsWith("[MainScreen]", Session.Shown());
        Session.Run("click Info", "click Back", "click Facebook", "click Twitter", "click Leaderboard");
        Assert.StartsWith("[MainScreen]", Session.Shown());
        // The Facebook and Twitter clicks together are expected to log exactly two facebook.com
        // urls.
        Assert.Equal(2, Host.output.Count(l => l.StartsWith("url: https://www.facebook.com/")));
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 0", Session.Output);
        Session.Run("click Music", "click Sound");
        Assert.Contains("music: off (menu music)", Session.Output);
        // The Music and Sound toggles are saved, so after a restart both labels read off.
        Session.Restart();
        Assert.Contains("[Music]\n    label: off\n  [Sound]\n    label: off", Session.Shown());
        Session.Run("click Play");
        // With sound off, clicking Play must emit no click sound.
        Assert.DoesNotContain("sound: click", Session.Output);
        Assert.StartsWith("[HeroScreen]", Session.Shown());
    }

    [Fact]
    public void HeroAndWorldScreensOfferOnlyWhatIsOpen()
    {
        // A completed last level (index 8) of BurnyPiglet's Temple unlocks BunnyBell, and one of
        // BunnyBell's Prison opens DarkFestival; PeterPadington stays disabled.
        var player = StartWith("BurnyPiglet-Temple-8=1", "BunnyBell-Prison-8=1");
        Session.Run("click Play");
        var heroes = Session.Shown();
        Assert.Contains("[BurnyPiglet]\n  [BunnyBell]\n  [PeterPadington] disabled", heroes);
        Session.Run("click BunnyBell");
        Assert.Equal(Hero.Name.BunnyBell, player.selectedHero.name);
        var worlds = Session.Shown();
        // Only the chosen hero's worlds are listed, so BurnyPiglet's Graveyard is absent.
        Assert.Contains("[CityOfEvil] disabled\n  [DarkFestival]\n  [Prison]\n  [Back]", worlds);
        Assert.DoesNotContain("Graveyard", worlds);
        Session.Run("click DarkFestival");
        Assert.Contains("analytics: event Selection / World Selected / DarkFestival", Session.Output);
        Assert.StartsWith("[LevelScreen]", Session.Shown());
        // The first Back returns to the world list and the second to the heroes.
        Session.Run("click Back", "click Back");
        Assert.StartsWith("[HeroScreen]", Session.Shown());
        Session.Run("click Back");
        Assert.StartsWith("[MainScreen]", Session.Shown());
    }

    [Fact]
    public void ChallengeScreenSkipsForCoinsAndKeepsItsLayoutThroughTheShop()
    {
        var player = StartWith("coins=700");
        Session.Run("click Play", "click BurnyPiglet", "click Prison", "click Level9");
        var shown = Session.Shown();
        Assert.Contains("labelTitle: Level #9 Challenges", shown);
        Assert.Contains("[Skip1]\n    labelText: Kill 20 Spiders\n    labelPrice: 2700", shown);
        // Skipping costs 2700, more than the 700 held, so the click changes nothing.
        Session.Run("click Skip1");
        Assert.Equal(700, player.coins);
        // Level2 Skip3 costs 600: 700 - 600 = 100. The skip is saved under level index 1 and
        // challenge index 2, and its button is then disabled.
        Session.Run("click Back", "click Level2", "click Skip3");
        Assert.Equal(100, player.coins);
        Assert.Equal(1, PlayerPrefs.GetInt("BurnyPiglet-Prison-1-2"));
        Assert.Contains("[Skip3] disabled", Session.Shown());
        // Returning from the shop must bring the challenge popup back with its Back, Shop and
        // Start buttons.
        Session.Run("click Shop", "click Back");
        shown = Session.Shown();
        Assert.Contains("[ChallengePopup]\n  [Back]\n  [Shop]", shown);
        Assert.Contains("[Start]", shown);
        Session.Run("click Back");
        Assert.DoesNotContain("ChallengePopup", Session.Shown());
    }

    [Fact]
    public void ShopBuysWithCoinsAndTakesWeaponsIntoUse()
    {
        var player = StartWith("coins=2500");
        Session.Run("click Play", "click BurnyPiglet", "click Prison", "click Shop");
        var shown = Session.Shown();
        // Five weapon rows are shown, each with a state label.
        Assert.Equal(5, shown.Split('\n').Count(l => l.StartsWith("      labelState: ")));
        Assert.Contains("[Fork]\n      labelText: Fork\n      labelPrice: 4000\n      labelState: New", shown);
        // Fork costs 4000, more than the 2500 held, so nothing is bought.
        Session.Run("click Fork");
        Assert.Equal(2500, player.coins);
        // Hoe costs 2000: 2500 - 2000 = 500, and a buy sound plays.
        Session.Run("click Hoe");
        Assert.Equal(500, player.coins);
        Assert.Contains("sound: buy", Session.Output);
        // Clicking a weapon already owned takes it into use and saves that state.
        Session.Run("click Hoe");
        Assert.Contains("labelState: InUse", Session.Shown().Split("[Hoe]")[1]);
        Assert.Equal("InUse", PlayerPrefs.GetString("BurnyPiglet-Hoe"));
        // Back from the shop returns to the screen it was opened from, here the skill screen.
        Session.Run("click Skills", "click Shop", "click Back");
        Assert.StartsWith("[SkillScreen]", Session.Shown());
        Session.Run("click Back");
        Assert.StartsWith("[LevelScreen]", Session.Shown());
    }

    [Fact]
    public void InfoBarFollowsPlayerAndSellsCoinPacks()
    {
        var player = StartWith("coins=10");
        Session.Run("click Play", "click BurnyPiglet", "click Prison");
        player.total_score = 42;
        player.selectedHero.energy = 0;
        // Rejuice then Pay refills energy from 0 to 3, and the info bar still shows the 10 coins
        // and the score of 42 set above.
        Session.Run("click Rejuice", "click Pay");
        Assert.Equal(3, player.selectedHero.energy);
        var shown = Session.Shown();
        Assert.Contains("labelCoins: 10\n  labelPoints: 42", shown);
        Assert.Contains("labelPack5: Chest of Coins: 15000 coins for $7.99", shown);
        Session.Run("click Pack1");
        // While the market does not pay, a pack purchase credits nothing.
        Assert.Contains("market: handful_of_coins not paid, nothing credited", Session.Output);
        Assert.Equal(10, player.coins);
        StoreInventory.marketPays = true;
        // Pack1 credits 1000 coins once paid, 10 + 1000 = 1010, and the info bar shows the new
        // total.
        Session.Run("click Pack1", "click Close");
        Assert.Equal(1010, player.coins);
        Assert.Contains("sound: cash", Session.Output);
        Assert.Contains("labelCoins: 1010", Session.Shown());
    }
}
