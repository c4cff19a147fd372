using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// A player's hands in a level: starts a level from the menus, and runs the game jumping at the
/// edge of the ground and attacking an enemy just ahead.
/// </summary>
public static class Play
{
    public static Player StartLevel(string hero, string world, int level, params string[] prefs)
    {
        var file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs);
        var player = Session.Start(file);
        LevelScene.seed = 3;
        Session.Run("click Play", "click " + hero, "click " + world, "click Level" + level, "click Start");
        return player;
    }

    public static GameObject Hero
    {
        get { return GameObject.FindWithTag("Player"); }
    }

    static BoxCollider2D[] Ground
    {
        get { return Host.Roots.Where(r => r.activeSelf && r.rigidbody2D == null).Select(r => r.GetComponent<BoxCollider2D>()).Where(c => c != null && !c.isTrigger).ToArray(); }
    }

    public static bool OverGap
    {
        get { var x = Hero.transform.position.x; return !Ground.Any(c => c.bounds.min.x <= x && c.bounds.max.x >= x); }
    }

    static bool AtEdge(Vector3 hero)
    {
        return !Ground.Any(c => c.bounds.min.x <= hero.x + 1.2f && c.bounds.max.x >= hero.x + 1.2f && c.bounds.max.y <= hero.y + 0.05f && c.bounds.max.y >= hero.y - 1f);
    }

    public static GameObject EnemyAhead(float reach)
    {
        var hero = Hero.transform.position;
        return Host.Roots.FirstOrDefault(r => r.activeSelf && r.tag == "Enemy" && r.transform.position.x > hero.x && r.transform.position.x < hero.x + reach && Mathf.Abs(r.transform.position.y - hero.y) < 1);
    }

    /// <summary>Plays until done is true, the run ends or the time is up.</summary>
    public static bool Until(Func<bool> done, float seconds, bool fight = true, bool jump = true)
    {
        for (var t = 0f; t < seconds && GameInfo.inGame; t += Program.FrameTime)
        {
            if (jump && AtEdge(Hero.transform.position)) Host.PressKey(KeyCode.Space);
            if (fight && EnemyAhead(1.5f) != null) Host.PressKey(KeyCode.Return);
            Host.Step(Program.FrameTime);
            if (done()) return true;
        }
        return done();
    }

    /// <summary>An enemy of the level placed on the ground just ahead of the hero.</summary>
    public static EnemyController EnemyAt(float distance = 1.2f)
    {
        var hero = Hero.transform.position;
        var enemy = WorldGenerator.instance.enemies[0].Spawn(new Vector3(hero.x + distance, hero.y + 0.01f, 0)).GetComponent<EnemyController>();
        enemy.leftBound = -1000;
        enemy.rightBound = 1000;
        enemy.healthBar = WorldGenerator.instance.healthBar.Spawn(hero).GetComponent<HealthBar>();
        enemy.healthBar.gameObject.SetActive(false);
        return enemy;
    }
}
