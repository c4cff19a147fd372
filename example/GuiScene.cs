/*
 * Builds the menu scene under one root object named GUI: the persistent scripts, the menu sounds
 * and music, then each screen in turn. Each screen script is added and filled by Build.Fill, then
 * given extra buttons and item lists. Every screen is stored on the matching ScreenManager field.
 * Order matters: a screen is filled before the lines that reparent its children, because those
 * lines read the placeholders Fill made.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The "GUI" scene: one root, kept across loads, with Player, ScreenManager and GUISoundPool, the
/// menu music, and every screen with its widgets. Only the main screen starts shown.
/// </summary>
public static class GuiScene
{
    /// <summary>
    /// Each hero gets Hand plus the four enum values starting at its first weapon. For BurnyPiglet
    /// that is Hoe and the three values after it. Heroes other than BurnyPiglet and BunnyBell start
    /// at Knife, so each hero's four weapons must sit together, in order, in the enum.
    /// </summary>
    public static Weapon.Name[] Weapons(Hero.Name hero)
    {
        var first = hero == Hero.Name.BurnyPiglet ? Weapon.Name.Hoe : hero == Hero.Name.BunnyBell ? Weapon.Name.Spray : Weapon.Name.Knife;
        return new[] { Weapon.Name.Hand }.Concat(Enumerable.Range((int)first, 4).Select(i => (Weapon.Name)i)).ToArray();
    }

    /// <summary>
    /// Fill runs as soon as the script is added, so any field the loader assigns afterwards
    /// replaces Fill's placeholder.
    /// </summary>
    static T AddScreen<T>(Transform root, string name, bool active = false) where T : MonoBehaviour
    {
        var screen = Build.Add<T>(root, name, active);
        Build.Fill(screen);
        return screen;
    }

    public static void Load()
    {
        var root = new GameObject("GUI");
        var player = root.AddComponent<Player>();
        player.googleAnalytics = root.AddComponent<GoogleAnalyticsV4>();
        var manager = root.AddComponent<ScreenManager>();
        var sounds = root.AddComponent<GUISoundPool>();
        sounds.clickSounds = Build.Clips("click");
        sounds.buySounds = Build.Clips("buy");
        sounds.cashSounds = Build.Clips("cash");
        var music = Build.Add<AudioSource>(root.transform, "GUIMusic");
        music.gameObject.tag = "GUIMusic";
        music.clip = new AudioClip("menu music");

        manager.mainScreenLogic = AddScreen<MainScreenLogic>(root.transform, "MainScreen", true);
        Build.Buttons(manager.mainScreenLogic, "Play", "Info", "Facebook", "Twitter", "Leaderboard");
        manager.helpScreenLogic = AddScreen<HelpScreenLogic>(root.transform, "HelpScreen");
        Build.Buttons(manager.helpScreenLogic, "Back");

        manager.heroScreenLogic = AddScreen<HeroScreenLogic>(root.transform, "HeroScreen");
        // Fill leaves arrays of widgets null, so the selectors are made here. Skip(1) drops the
        // enum's lowest value, and each other hero gets a button named after it.
        manager.heroScreenLogic.heroSelectors = Enum.GetValues(typeof(Hero.Name)).Cast<Hero.Name>().Skip(1).Select(hero =>
        {
            var button = Build.Add<UIButton>(manager.heroScreenLogic.transform, hero.ToString());
            var selector = button.gameObject.AddComponent<UIHeroSelector>();
            selector.hero = hero;
            selector.button = button;
            // The click goes to the selector, not the screen, so it is added directly rather than
            // through Wire.
            button.onClick.Add(selector.OnHeroClicked);
            return selector;
        }).ToArray();
        Build.Buttons(manager.heroScreenLogic, "Back");

        manager.worldScreenLogic = AddScreen<WorldScreenLogic>(root.transform, "WorldScreen");
        manager.worldScreenLogic.worldButtons = Enum.GetValues(typeof(World.Name)).Cast<World.Name>().Skip(1).Select(world =>
        {
            // All world buttons share OnWorldClicked; the UIWorld added next records which world
            // the button stands for.
            var button = Build.Button(manager.worldScreenLogic.transform, world.ToString(), manager.worldScreenLogic.OnWorldClicked);
            var uiWorld = button.gameObject.AddComponent<UIWorld>();
            uiWorld.name = world;
            return uiWorld;
        }).ToArray();
        Build.Buttons(manager.worldScreenLogic, "Back");

        manager.levelScreenLogic = AddScreen<LevelScreenLogic>(root.transform, "LevelScreen");
        // Nine buttons, Level1 to Level9, all calling OnLevelClicked.
        manager.levelScreenLogic.levelButtons = Enumerable.Range(1, 9).Select(i => Build.Button(manager.levelScreenLogic.transform, "Level" + i, manager.levelScreenLogic.OnLevelClicked)).ToArray();
        Build.Buttons(manager.levelScreenLogic, "Back", "Shop");

        manager.shopScreenLogic = AddScreen<ShopScreenLogic>(root.transform, "ShopScreen");
        foreach (var hero in Enum.GetValues(typeof(Hero.Name)).Cast<Hero.Name>().Skip(1))
        {
            // Each hero's weapons sit under an inactive group, such as BurnyPigletWeapons, with
            // five buttons: Hand and the hero's four weapons.
            var group = Build.Child(manager.shopScreenLogic.transform, hero + "Weapons", false);
            foreach (var weapon in Weapons(hero))
            {
                var button = Build.Add<UIButton>(group.transform, weapon.ToString());
                var uiWeapon = button.gameObject.AddComponent<UIWeapon>();
                uiWeapon.hero = hero;
                uiWeapon.weapon = weapon;
                button.onClick.Add(uiWeapon.OnWeaponClicked);
                // The placeholders for each UIWeapon's empty fields become children of its button.
                Build.Fill(uiWeapon);
            }
        }
        Build.Buttons(manager.shopScreenLogic, "Back", "Skills");
        manager.skillScreenLogic = AddScreen<SkillScreenLogic>(root.transform, "SkillScreen");
        Build.Buttons(manager.skillScreenLogic, "Back", "Shop");

        manager.infoBarLogic = AddScreen<InfoBarLogic>(root.transform, "InfoBar");
        var bar = manager.gameInfoBarLogic = AddScreen<GameInfoBarLogic>(root.transform, "GameInfoBar");
        // This relies on Fill having made both children: the coin label is moved under the coin
        // tooltip.
        bar.labelCoinTooltip.transform.parent = bar.coinTooltip.transform;
        bar.hearts = Build.Children<UIMaskedSprite>(bar.transform, "heart", 5);

        var popup = manager.challengePopup = AddScreen<ChallengePopupLogic>(root.transform, "ChallengePopup");
        // Fill made these three buttons from the buttonResume, buttonRestart and buttonHome
        // fields; they move into the left panel, next to the Music button added below.
        foreach (var button in new[] { popup.buttonResume, popup.buttonRestart, popup.buttonHome })
            button.transform.parent = popup.leftPanel.transform;
        // Music calls the popup script's OnMusicClicked or OnMusicClick.
        Build.Button(popup.leftPanel.transform, "Music", popup);
        // Three skippers, Skip1 to Skip3, each with its own click handler and filled fields.
        popup.challengeSkippers = Enumerable.Range(1, 3).Select(i =>
        {
            var button = Build.Add<UIButton>(popup.transform, "Skip" + i);
            var skipper = button.gameObject.AddComponent<UIChallengeSkipper>();
            skipper.button = button;
            button.onClick.Add(skipper.OnSkipClicked);
            Build.Fill(skipper);
            return skipper;
        }).ToArray();

        manager.finishPopup = AddScreen<FinishPopupLogic>(root.transform, "FinishPopup");
        manager.finishPopup.spriteStars = Build.Children<UI2DSprite>(manager.finishPopup.transform, "star", 3);
        Build.Buttons(manager.finishPopup, "Levels", "Restart");
        manager.finalScreenLogic = AddScreen<FinalScreenLogic>(root.transform, "FinalScreen");

        manager.buyPopup = AddScreen<BuyPopupLogic>(root.transform, "BuyPopup");
        manager.buyPopup.buttonPacks = Enumerable.Range(1, 5).Select(i => Build.Button(manager.buyPopup.transform, "Pack" + i, manager.buyPopup.OnPackClicked)).ToArray();
        manager.buyPopup.labelPacks = Build.Children<UILabel>(manager.buyPopup.transform, "labelPack", 5);
        Build.Buttons(manager.buyPopup, "Close");
    }
}
