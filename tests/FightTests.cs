/*
 * Combat tests spawn enemies with Play.EnemyAt and drive weapons and time with Session.Run. They
 * then judge the results by each enemy's active flag, its health bar, its velocity and scale, and
 * the sound and weapon lines in Session.Output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>
    /// An enemy counts as hurt when it is inactive, as after a fatal hit, or when its health bar is
    /// shown with an x scale below the full 1.
    /// </summary>
    static bool Hurt(EnemyController enemy)
    {
        return !enemy.gameObject.activeSelf || (enemy.healthBar.gameObject.activeSelf && enemy.healthBar.transform.localScale.x < 1);
    }

    /// <summary>
    /// For weapons 0 to 4 the test presses Alpha0 to Alpha4 and then Return; expected[weapon] must
    /// show up in the output. Each enemy is recycled afterwards so that the next weapon meets a
    /// fresh one, and the seeded Temple key is the same one that unlocks Bunny Bell in EndTests.
    /// </summary>
    static void EachWeaponHurtsAnEnemyAhead(string hero, params string[] expected)
    {
        Play.StartLevel(hero, "Prison", 1, "BurnyPiglet-Temple-8=1");
        Session.Run("wait 0.5");
        for (var weapon = 0; weapon < 5; weapon++)
        {
            var enemy = Play.EnemyAt();
            Session.Run("key Alpha" + weapon, "key Return", "wait 1.2");
            Assert.True(Hurt(enemy), hero + " weapon " + weapon);
            Assert.Contains(expected[weapon], Session.Output);
            enemy.gameObject.Recycle();
        }
    }

    [Fact]
    public void BurnyPigletsWeaponsHurt()
    {
        EachWeaponHurtsAnEnemyAhead("BurnyPiglet", "No Weapon", "Weapon Hoe", "Weapon Fork", "Weapon Dynamite", "Weapon Flamethrower");
        Assert.Contains("sound: punchSound", Session.Output);
        Assert.Contains("sound: forkSound", Session.Output);
        Assert.Contains("sound: flameSound", Session.Output);
    }

    [Fact]
    public void DynamiteExplodesAndPushesTheEnemiesAround()
    {
        Play.StartLevel("BurnyPiglet", "Prison", 1);
        Session.Run("wait 0.5", "key Alpha3");
        var near = Play.EnemyAt(3f);
        // The two enemies stand 3 and 5 away, and the farther one must be pushed toward positive
        // x.
        var far = Play.EnemyAt(5f);
        Session.Run("key Return", "wait 1");
        Assert.Contains(Host.Roots, r => r.activeSelf && r.name == "Explosion(Clone)");
        Assert.True(Hurt(near) && Hurt(far));
        Assert.True(far.rigidbody2D.velocity.x > 0);
        // The hero's dynamite object is expected to be active again one second after the throw.
        Assert.True(Play.Hero.GetComponent<BurnyController>().dynamite.activeSelf);
    }

    [Fact]
    public void BunnyBellsWeaponsHurtAndPeterFightsWithHisHands()
    {
        EachWeaponHurtsAnEnemyAhead("BunnyBell", "No Weapon", "Weapon Spray", "Weapon Baseball", "Weapon Crossbow", "Weapon Revolver");
        Assert.Contains("sound: fireSound", Session.Output);
        // Peter's Knife is marked InUse, yet the test expects "No Weapon" and an Animator Weapon
        // value of 0.
        Play.StartLevel("PeterPadington", "Prison", 1, "BunnyBell-CityOfEvil-8=1", "PeterPadington-Knife=InUse", "PeterPadington-Hand=Purchased");
        Assert.Contains("No Weapon", Session.Output);
        Assert.Equal(0, Play.Hero.GetComponent<Animator>().GetInteger("Weapon"));
    }

    [Fact]
    public void EnemiesStrikeTheHeroTheyBlockAndDieWithACountedKill()
    {
        var player = Play.StartLevel("BurnyPiglet", "Prison", 1);
        Session.Run("wait 0.5");
        var enemy = Play.EnemyAt();
        // Within 1.5 seconds the enemy must block, take HP below 3 and leave the third heart shown
        // empty.
        Session.Run("wait 1.5");
        Assert.True(enemy.blocked);
        Assert.True(GameInfo.playerHP < 3);
        Assert.Equal(GameInfo.playerHP, player.health);
        Assert.Contains("sound: hurtSounds", Session.Output);
        Assert.Contains("<heart3 empty>", Session.Shown());
        Play.Until(() => !enemy.gameObject.activeSelf, 5);
        Session.Run("wait 0.1");
        Assert.Contains("sound: enemy death", Session.Output);
        Assert.Contains("Kill 2 Doctors (1/2)", Session.Shown());
        Assert.Contains(Host.Roots, r => r.activeSelf && r.name == "BloodSplatter(Clone)");
        // The health bar is expected to be gone after the death, which is false under Unity's
        // object-to-bool check.
        Assert.False(enemy.healthBar);
    }

    [Fact]
    public void EnemiesTurnAtEachOtherTheirBoundsAndWalls()
    {
        Play.StartLevel("BurnyPiglet", "Prison", 1);
        Session.Run("wait 0.5");
        // The hero is halted and every other enemy is recycled, so only the enemies placed below
        // can meet each other.
        GameInfo.inGame = false;
        Play.Hero.rigidbody2D.velocity = new Vector2();
        foreach (var other in Host.Roots.Where(r => r.tag == "Enemy")) other.Recycle();
        var hero = Play.Hero.transform.position;
        var floor = Host.Roots.First(r => r.activeSelf && r.name == "Floor(Clone)" && r.transform.position.x > hero.x + 3).GetComponent<BoxCollider2D>().bounds;
        // The hero's x is subtracted because EnemyAt takes an offset from the hero. The two
        // enemies land 0.45 to either side of the floor piece's center, 0.9 apart.
        var left = Play.EnemyAt(floor.center.x - 0.45f - hero.x);
        var right = Play.EnemyAt(floor.center.x + 0.45f - hero.x);
        // Both enemies are set 0.01 above the floor's top.
        left.transform.position = new Vector3(left.transform.position.x, floor.max.y + 0.01f, 0);
        right.transform.position = new Vector3(right.transform.position.x, floor.max.y + 0.01f, 0);
        Session.Run("wait 0.1");
        left.velocity = new Vector2(1, 0);
        right.velocity = new Vector2(-1, 0);
        Session.Run("wait 0.3");
        // After walking toward each other for 0.3 seconds they must have turned around, and the
        // sign of each one's x scale shows the way it faces.
        Assert.True(left.velocity.x < 0 && right.velocity.x > 0);
        Assert.True(left.transform.localScale.x > 0 && right.transform.localScale.x < 0);
        var x = right.transform.position.x;
        // With rightBound only 0.1 ahead, the right enemy must turn back and stay between x and x
        // + 0.2.
        right.rightBound = x + 0.1f;
        Session.Run("wait 0.2");
        Assert.True(right.velocity.x < 0);
        Assert.InRange(right.transform.position.x, x, x + 0.2f);

        var wall = Host.Roots.First(r => r.activeSelf && r.name == "Wall(Clone)" && r.transform.position.x > hero.x + 2).GetComponent<BoxCollider2D>().bounds;
        // This enemy is placed 0.45 right of the wall's right edge and must move away from the
        // wall, staying beyond max.x + 0.4.
        var beside = Play.EnemyAt(wall.max.x + 0.45f - hero.x);
        beside.transform.position = new Vector3(beside.transform.position.x, wall.min.y + 0.01f, 0);
        Session.Run("wait 0.3");
        Assert.True(beside.velocity.x > 0);
        Assert.True(beside.transform.position.x > wall.max.x + 0.4f);
    }

    [Fact]
    public void SoundsMusicAndStatsFollowTheirSwitches()
    {
        Play.StartLevel("BurnyPiglet", "Prison", 1, "sound=0", "music=0");
        Assert.Contains("gui: 0.0\n", Session.Shown());
        // Pausing and resuming with sound and music off must not put NaN in the shown text.
        Session.Run("click Pause", "wait 1", "click Resume", "wait 0.5");
        Assert.DoesNotContain("NaN", Session.Shown());
        Play.Until(() => false, 3);
        // No output line starts with "sound: " while sound is off.
        Assert.DoesNotContain(Host.output, l => l.StartsWith("sound: "));
        Assert.DoesNotContain("music: on", Session.Output);
        var shown = Session.Shown();
        Assert.Contains("gui: 30.0", shown);
        Assert.Contains(" spawned", shown);
        Assert.Contains(" gen", shown);
        // Without the off switches, the same level must start its music and play the coin sound.
        Play.StartLevel("BurnyPiglet", "Prison", 1);
        Play.Until(() => false, 3);
        Assert.Contains("music: on (Prison music)", Session.Output);
        Assert.Contains("sound: coin", Session.Output);
    }
}
