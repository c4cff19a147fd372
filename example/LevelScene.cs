/*
 * Builds a playable level scene for one world in code: the scene objects, the camera with a
 * WorldGenerator child, and every prefab the generator uses, with colliders, bodies and blank
 * placeholder art. Enemy prefabs come from the kill challenges ChallengeList gives the world. Hero
 * prefabs get weapon objects, projectile prefabs and attack clips whose events drive the attacks.
 * An optional seed fixes Unity's random sequence before anything is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A level scene, one per world: GameInfo, the sound and music pools, the camera with the world
/// generator, and the prefabs it lays, with blank placeholder art and clips. The hero prefabs carry
/// their weapons, projectiles and attack clips.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// When set, Load seeds UnityEngine.Random first, so the generator's random choices repeat from
    /// run to run; null leaves the seed alone.
    /// </summary>
    public static int? seed;

    /// <summary>The world's enemies as ChallengeList's rows name them.</summary>
    public static Enemy.Name[] Enemies(World.Name name)
    {
        // A throwaway World is filled as for BurnyPiglet only to read its challenges. Distinct
        // gives each enemy kind one prefab even when several kill challenges name it. A world with
        // no kill challenges gives an empty array.
        var world = new World(name);
        ChallengeList.Fill(world, Hero.Name.BurnyPiglet);
        return world.levels.SelectMany(l => l.challenges).Where(c => c.type == Challenge.Type.Kill).Select(c => c.enemy).Distinct().ToArray();
    }

    public static void Load(World.Name world)
    {
        if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
        new GameObject("GameInfo").AddComponent<GameInfo>();
        var sounds = new GameObject("SoundPool").AddComponent<SoundPool>();
        sounds.heroJump = Build.Clips("jump");
        sounds.heroHurt = Build.Clips("hero hurt");
        sounds.enemyAttack = Build.Clips("enemy attack");
        sounds.enemyHurt = Build.Clips("enemy hurt");
        sounds.enemyDeath = Build.Clips("enemy death");
        sounds.coinPickup = Build.Clips("coin");
        new GameObject("Music").AddComponent<MusicPool>().audio.clip = new AudioClip(world + " music");
        new GameObject("FPSCounter").AddComponent<FPSCounter>().showStats = true;

        var camera = new GameObject("Camera").AddComponent<FollowerCamera>();
        // The camera starts 4 units left of the generator (-14 against -10) and 2.5 up. Its z of
        // -10 puts it in front of objects at z 0.
        camera.transform.position = new Vector3(-14, 2.5f, -10);
        var generator = Build.Add<WorldGenerator>(camera.transform, "WorldGenerator");
        // position is in world space, so the generator sits at x -10 even though it is a child of
        // the camera.
        generator.transform.position = new Vector3(-10, 0, 0);
        generator.spawnHero = true;
        generator.showStats = true;
        generator.camera = camera;
        generator.burny = HeroPrefab<BurnyController>("BurnyPiglet");
        generator.bunny = HeroPrefab<BunnyController>("BunnyBell");
        // PeterPadington also uses BunnyController, so it gets the crossbow and revolver set up in
        // HeroPrefab.
        generator.peter = HeroPrefab<BunnyController>("PeterPadington");

        var floor = Build.Prefab("Floor");
        floor.AddComponent<SpriteRenderer>();
        // Floors and walls get solid boxes centred on the object: 2.4 by 0.48 for floors, 1.2 by
        // 0.76 for walls.
        Build.Box(floor, 2.4f, 0.48f);
        generator.floors = new[] { floor };
        var wall = Build.Prefab("Wall");
        wall.AddComponent<SpriteRenderer>();
        Build.Box(wall, 1.2f, 0.76f);
        generator.walls = new[] { wall };
        generator.coin = PickupPrefab("Coin", false);
        generator.heart = PickupPrefab("Heart", true);
        generator.enemies = Enemies(world).Select(EnemyPrefab).ToArray();
        generator.healthBar = Build.Prefab("HealthBar");
        generator.healthBar.AddComponent<HealthBar>();
        generator.bloodDrops = Build.Prefab("BloodDrops").AddComponent<ParticleEmitter>();
        generator.bloodSplatter = Build.Prefab("BloodSplatter").AddComponent<ParticleEmitter>();
        generator.explosion = Build.Prefab("Explosion");

        var pit = new GameObject("Pit");
        pit.transform.position = new Vector3(0, -15, 0);
        // The pit is a trigger box 1,000,000 wide and 2 high at y -15, with a Destroyer marked
        // bottom.
        Build.Box(pit, 1000000, 2, 0, true);
        pit.AddComponent<Destroyer>().bottom = true;
    }

    static GameObject PickupPrefab(string name, bool heart)
    {
        // Each pickup's tag equals its name, Coin or Heart, and its box is a trigger.
        var prefab = Build.Prefab(name, name);
        Build.Box(prefab, 0.48f, 0.48f, 0, true);
        prefab.AddComponent<Pickup>().heart = heart;
        return prefab;
    }

    static GameObject EnemyPrefab(Enemy.Name name)
    {
        // The prefab is named after its enum value, which GameInfo.RegisterKill parses back from a
        // copy's name.
        var prefab = Build.Prefab(name.ToString(), "Enemy", LayerMask.NameToLayer("Enemy"));
        // The box is 1.2 tall with its centre raised 0.6, so its bottom edge is at the object's
        // origin (0.6 - 1.2 / 2 = 0).
        Build.Box(prefab, 0.8f, 1.2f, 0.6f);
        Build.Body(prefab, 1);
        prefab.AddComponent<Animator>();
        prefab.AddComponent<EnemyController>();
        return prefab;
    }

    static GameObject ProjectilePrefab(string name, string tag, float gravityScale)
    {
        var prefab = Build.Prefab(name, tag);
        Build.Box(prefab, 0.3f, 0.3f, 0, true);
        Build.Body(prefab, gravityScale);
        return prefab;
    }

    static AnimationClip Clip(float length, params object[] events)
    {
        var clip = new AnimationClip { length = length };
        // The arguments alternate function name and time. Clip(0.6f, "SpawnDynamite", 0.2f,
        // "ShowDynamite", 0.5f) gives events at 0.2 s and 0.5 s in a 0.6 s clip. With an odd
        // count, the last item is dropped. Each time must be a float, because unboxing an int or
        // double as float throws.
        clip.events = Enumerable.Range(0, events.Length / 2).Select(i => new AnimationEvent { functionName = (string)events[2 * i], time = (float)events[2 * i + 1] }).ToArray();
        return clip;
    }

    static GameObject HeroPrefab<T>(string name) where T : MonoBehaviour
    {
        // The Player tag is how GameInfo.Update finds the hero.
        var hero = Build.Prefab(name, "Player", LayerMask.NameToLayer("Player"));
        Build.Box(hero, 0.8f, 1.2f, 0.6f);
        Build.Body(hero, 2);
        var animator = hero.AddComponent<Animator>();
        var controller = hero.AddComponent<T>();
        hero.AddComponent<Runner>();
        // T must be BurnyController or BunnyController; any other type reaches the else branch
        // with bunny null.
        var burny = controller as BurnyController;
        var bunny = controller as BunnyController;
        if (burny != null)
        {
            burny.dynamite = Build.Child(hero.transform, "dynamite");
            burny.dynamite.transform.localPosition = new Vector3(0.3f, 1f, 0);
            burny.flames = Build.Child(hero.transform, "flames");
            burny.flames.transform.localPosition = new Vector3(0.7f, 0.6f, 0);
            burny.dynamiteParticle = ProjectilePrefab("Dynamite", "Untagged", 1);
            burny.dynamiteParticle.AddComponent<Dynamite>();
            burny.flameCollider = ProjectilePrefab("FlameCollider", "Flames", 0);
            // Keys are values of the Animator's Weapon integer. On StartAttack, the stub Animator
            // plays the clip under the current Weapon value, and a value with no entry gets a
            // blank clip.
            animator.attackClips = new Dictionary<int, AnimationClip>
            {
                { 0, Clip(0.4f) }, { 1, Clip(0.5f) }, { 2, Clip(0.5f) },
                { 3, Clip(0.6f, "SpawnDynamite", 0.2f, "ShowDynamite", 0.5f) }, { 4, Clip(1f) }
            };
        }
        else
        {
            bunny.crossbow = Build.Child(hero.transform, "crossbow");
            bunny.crossbow.transform.localPosition = new Vector3(0.4f, 0.6f, 0);
            bunny.revolver = Build.Child(hero.transform, "revolver");
            bunny.revolver.transform.localPosition = new Vector3(0.6f, 0.6f, 0);
            // Arrows and bullets are Projectile-tagged triggers with no gravity; a bullet deals
            // 1.5 damage against the arrow's 1.
            bunny.arrow = ProjectilePrefab("Arrow", "Projectile", 0);
            bunny.arrow.AddComponent<Projectile>().damage = 1f;
            bunny.bullet = ProjectilePrefab("Bullet", "Projectile", 0);
            bunny.bullet.AddComponent<Projectile>().damage = 1.5f;
            animator.attackClips = new Dictionary<int, AnimationClip>
            {
                { 0, Clip(0.4f) }, { 1, Clip(0.8f, "StartSpray", 0.1f, "StopSpray", 0.6f) }, { 2, Clip(0.5f) },
                { 3, Clip(0.5f, "SpawnArrow", 0.2f) }, { 4, Clip(0.4f, "SpawnBullet", 0.1f) }
            };
        }
        // Fill runs after the weapon objects are set, so only the fields still null get
        // placeholders.
        Build.Fill(controller);

        var zone = Build.Child(hero.transform, "Destroyer");
        zone.transform.localPosition = new Vector3(-8, 0, 0);
        // The zone sits 8 units behind the hero. Its trigger is 1 wide and 12 tall with its centre
        // 6 up, so it spans 0 to 12 above its origin. FollowPlayer gets the same offset (-8, 0,
        // 0).
        Build.Box(zone, 1, 12, 6, true);
        zone.AddComponent<Destroyer>();
        zone.AddComponent<FollowPlayer>().offset = zone.transform.localPosition;
        return hero;
    }
}
