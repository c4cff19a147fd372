/*
 * Tests the player model that holds heroes, worlds, levels, challenges and weapons, and how it
 * writes them to PlayerPrefs. Each test starts a session, either fresh or from a temp preference
 * file, then calls the player's methods and checks both the in-memory state and the saved keys.
 * Levels are saved under hero-world-level and challenges under hero-world-level-challenge, with
 * indices starting at 0; weapons are saved under hero-weapon with the state name as text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void NewInstallHasEveryWorldOfEveryHeroAsChallengeListListsIt()
    {
        var player = Session.Start();
        // A fresh install starts with 200 coins.
        Assert.Equal(200, player.coins);
        foreach (var hero in player.heroes.Values)
        {
            Assert.Equal(3, hero.worlds.Count);
            foreach (var world in hero.worlds.Values)
            {
                var listed = new World(world.name);
                // Every world must hold the same challenge texts, in the same order, that
                // ChallengeList.Fill gives for that world and hero.
                ChallengeList.Fill(listed, hero.name);
                Assert.Equal(9, world.levels.Count);
                Assert.Equal(listed.levels.SelectMany(l => l.challenges).Select(c => c.text), world.levels.SelectMany(l => l.challenges).Select(c => c.text));
                Assert.All(world.levels, l => Assert.False(l.completed));
            }
        }
        // BurnyPiglet's worlds keep this order, and the bare Hand is the weapon in use.
        Assert.Equal(new[] { World.Name.Prison, World.Name.Graveyard, World.Name.Temple }, player.heroes[Hero.Name.BurnyPiglet].worlds.Keys);
        Assert.Equal(Weapon.Name.Hand, player.selectedHero.selectedWeapon.name);
    }

    [Fact]
    public void SavedProgressIsReadBack()
    {
        var prefs = Path.GetTempFileName();
        File.WriteAllLines(prefs, new[] { "coins=1234", "total_score=50", "BunnyBell-Prison-3=1", "BunnyBell-Prison-3-1=1", "BurnyPiglet-Fork=InUse", "BurnyPiglet-Hand=Purchased" });
        var player = Session.Start(prefs);
        // Level index 3 is saved as completed; index 2 has no entry and stays open.
        var level = player.heroes[Hero.Name.BunnyBell].worlds[World.Name.Prison].levels[3];
        Assert.Equal(1234, player.coins);
        Assert.Equal(50, player.total_score);
        Assert.True(level.completed);
        // Only challenge 1 of level 3 has a saved entry, so only it counts as done before.
        Assert.Equal(new[] { false, true, false }, level.challenges.Select(c => c.previously_completed));
        Assert.False(player.heroes[Hero.Name.BunnyBell].worlds[World.Name.Prison].levels[2].completed);
        // A weapon saved as InUse becomes the selected weapon even though Hand is also saved.
        Assert.Equal(Weapon.Name.Fork, player.heroes[Hero.Name.BurnyPiglet].selectedWeapon.name);
    }

    [Fact]
    public void NormalRunCountsEarlierChallengesAndSavesTheLevel()
    {
        var player = Session.Start();
        var level = player.selectedWorld.selectedLevel;
        // Challenge 0 counts as done before and challenge 1 reaches its total in this run, but
        // challenge 2 is still open, so the level is not complete.
        level.challenges[0].previously_completed = true;
        level.challenges[1].completed = level.challenges[1].total;
        Assert.False(player.CheckLevelCompletion(false));
        // Only the challenge finished in this run is saved; the earlier one and the level stay at
        // 0.
        Assert.Equal(1, PlayerPrefs.GetInt("BurnyPiglet-Prison-0-1"));
        Assert.Equal(0, PlayerPrefs.GetInt("BurnyPiglet-Prison-0-0"));
        Assert.Equal(0, PlayerPrefs.GetInt("BurnyPiglet-Prison-0"));
        // Going 5 past the total still counts, which completes the level and saves both it and
        // challenge 2.
        level.challenges[2].completed = level.challenges[2].total + 5;
        Assert.True(player.CheckLevelCompletion(false));
        Assert.True(level.completed);
        Assert.Equal(1, PlayerPrefs.GetInt("BurnyPiglet-Prison-0"));
        Assert.Equal(1, PlayerPrefs.GetInt("BurnyPiglet-Prison-0-2"));
    }

    [Fact]
    public void RerunNeedsEveryChallengeAgainAndNeverUndoesTheLevel()
    {
        var prefs = Path.GetTempFileName();
        File.WriteAllLines(prefs, new[] { "BurnyPiglet-Prison-0=1", "BurnyPiglet-Prison-0-0=1", "BurnyPiglet-Prison-0-1=1", "BurnyPiglet-Prison-0-2=1" });
        var player = Session.Start(prefs);
        var level = player.selectedWorld.selectedLevel;
        // On a rerun, earlier completions do not count, so with no progress the check fails, yet
        // the level stays completed.
        Assert.False(player.CheckLevelCompletion(true));
        Assert.True(level.completed);
        foreach (var ch in level.challenges) ch.completed = ch.total;
        Assert.True(player.CheckLevelCompletion(true));
        // Clearing resets the counts of this run to 0 but keeps what was done before.
        player.ClearChallengeCompletion();
        Assert.All(level.challenges, c => Assert.Equal(0, c.completed));
        Assert.All(level.challenges, c => Assert.True(c.previously_completed));
    }

    [Fact]
    public void WeaponStatesSelectionAndBestAffordable()
    {
        var player = Session.Start();
        var hero = player.selectedHero;
        // With the starting 200 coins no weapon is affordable; with 4500 the Fork at 4000 is the
        // best one.
        Assert.Equal(Weapon.Name.None, player.BestAffordableWeapon());
        player.coins = 4500;
        Assert.Equal(Weapon.Name.Fork, player.BestAffordableWeapon());
        player.ChangeWeaponState(hero.weapons[Weapon.Name.Hoe], Weapon.State.Purchased);
        // Selecting Hoe moves Hand from in use back to purchased, saves both states and logs an
        // analytics event.
        player.SelectWeapon(Weapon.Name.Hoe);
        Assert.Equal(Weapon.State.Purchased, hero.weapons[Weapon.Name.Hand].state);
        Assert.Equal(Weapon.State.InUse, hero.weapons[Weapon.Name.Hoe].state);
        Assert.Equal("InUse", PlayerPrefs.GetString("BurnyPiglet-Hoe"));
        Assert.Equal("Purchased", PlayerPrefs.GetString("BurnyPiglet-Hand"));
        Assert.Contains("analytics: event Selection / Weapon Selected / Hoe", Session.Output);
        player.coins = 1000;
        Assert.Equal(Weapon.Name.None, player.BestAffordableWeapon());
    }

    [Fact]
    public void LocksOrderOfWorldsAndHeroesAndFinalLevels()
    {
        var player = Session.Start();
        Assert.False(player.IsHeroLocked(Hero.Name.BurnyPiglet));
        Assert.True(player.IsHeroLocked(Hero.Name.BunnyBell));
        Assert.True(player.IsWorldLocked(World.Name.Graveyard));
        // Completing Prison's last level (index 8) unlocks Graveyard, which then comes next.
        player.selectedWorld.levels[8].completed = true;
        Assert.False(player.IsWorldLocked(World.Name.Graveyard));
        Assert.Equal(World.Name.Graveyard, player.NextWorld());
        // Completing Temple's last level unlocks BunnyBell, while PeterPadington stays locked.
        player.selectedHero.worlds[World.Name.Temple].levels[8].completed = true;
        Assert.False(player.IsHeroLocked(Hero.Name.BunnyBell));
        Assert.True(player.IsHeroLocked(Hero.Name.PeterPadington));
        Assert.Equal(Hero.Name.BunnyBell, player.NextHero().name);

        player.SelectWorld(World.Name.Temple);
        // From Temple, the next world is expected to be Prison, and level 9 there is the hero's
        // final level but not the game's.
        player.selectedWorld.SelectLevel(9);
        Assert.Equal(World.Name.Prison, player.NextWorld());
        Assert.True(player.IsFinalLevelForHero());
        Assert.False(player.IsFinalLevelOfGame());

        player.SelectHero(Hero.Name.PeterPadington);
        player.SelectWorld(World.Name.ForestOfUndead);
        player.selectedWorld.SelectLevel(9);
        // PeterPadington's ForestOfUndead level 9 has no next world and ends the game, so NextHero
        // stays on PeterPadington; level 8 there is not final.
        Assert.Equal(World.Name.None, player.NextWorld());
        Assert.True(player.IsFinalLevelOfGame());
        Assert.False(player.IsFinalLevelForHero());
        Assert.Equal(Hero.Name.PeterPadington, player.NextHero().name);
        player.selectedWorld.SelectLevel(8);
        Assert.False(player.IsFinalLevelOfGame());
    }
}
