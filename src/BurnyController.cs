/*
 * Drives the hero's weapons and attacks through the Animator's integer "Weapon" parameter. That
 * parameter is the single record of the current weapon: 0 hand, 1 hoe, 2 fork, 3 dynamite, 4
 * flamethrower. Start picks the initial weapon and shows its model, and number keys switch it
 * later. Update starts an attack on input and finishes it once the Animator's "Attacking" bool
 * reads false. Melee damage lands at the end of the swing, while the flamethrower keeps emitting
 * moving flame colliders from FixedUpdate until the attack ends.
 */
using UnityEngine;

public class BurnyController : MonoBehaviour {
    public GameObject handLeft;
    public GameObject handRight;
    public AudioClip punchSound;
    public GameObject bearHandLeft;
    public GameObject bearHandRight;
    public GameObject hoe;
    public AudioClip hoeSound;
    public GameObject fork;
    public AudioClip forkSound;
    public GameObject dynamite;
    public GameObject dynamiteParticle;
    public GameObject flamethrower;
    public GameObject flames;
    public GameObject flameCollider;
    public AudioClip flameSound;
    public AudioClip[] jumpSounds;
    public AudioClip[] hurtSounds;
    protected Animator animator;

    /// <summary>
    /// True from the attack input until Update sees the Animator's "Attacking" bool go false; it
    /// gates both new attacks and flame spawning.
    /// </summary>
    private bool attacking;
    /// <summary>
    /// Time.timeSinceLevelLoad of the last flame collider spawn, used to space spawns 0.2 seconds
    /// apart.
    /// </summary>
    private float lastFlameSpawn;


    private void Start() {
        animator = GetComponent<Animator>();
        // Pools for the objects that Spawn and RecycleAll use later: 10 flame colliders and 5
        // thrown dynamite sticks.
        flameCollider.CreatePool(10);
        dynamiteParticle.CreatePool(5);

        if (LevelSelector.selectedWeapon != -1)
            animator.SetInteger("Weapon", LevelSelector.selectedWeapon);

        // GameInfo.weapon is applied after LevelSelector.selectedWeapon, so when both are set
        // GameInfo wins. Weapon.Name values are mapped onto the same 0 to 4 indices that
        // ActivateWeapon and the attack code switch on.
        if (GameInfo.weapon != Weapon.Name.None) {
            int weapon = 0;
            if (GameInfo.weapon == Weapon.Name.Hand) weapon = 0;
            if (GameInfo.weapon == Weapon.Name.Hoe) weapon = 1;
            if (GameInfo.weapon == Weapon.Name.Fork) weapon = 2;
            if (GameInfo.weapon == Weapon.Name.Dynamite) weapon = 3;
            if (GameInfo.weapon == Weapon.Name.Flamethrower) weapon = 4;
            animator.SetInteger("Weapon", weapon);
        }
        // Runs after the parameter is set, because ActivateWeapon reads the weapon back from the
        // Animator.
        ActivateWeapon();

        if (jumpSounds != null && jumpSounds.Length > 0) {
            SoundPool.instance.heroJump = jumpSounds;
        }
        if (hurtSounds != null && hurtSounds.Length > 0) {
            SoundPool.instance.heroHurt = hurtSounds;
        }
    }
    
    
    /// <summary>
    /// Shows both bare hands and hides every other weapon model. ActivateWeapon then enables the
    /// one model that is needed.
    /// </summary>
    private void SetDefaultState () {
        handLeft.SetActive(true);
        handRight.SetActive(true);
        bearHandLeft.SetActive(false);
        bearHandRight.SetActive(false);
        hoe.SetActive(false);
        fork.SetActive(false);
        dynamite.SetActive(false);
        flamethrower.SetActive(false);
        flames.SetActive(false);
    }

    private void ActivateWeapon () {
        // Any value outside 1 to 4, including 0, leaves only the bare hands visible. For the
        // flamethrower the flames stay hidden until an attack starts.
        int weapon = animator.GetInteger("Weapon");
        SetDefaultState();
        switch (weapon) {
            case 1:
                Debug.Log("Weapon Hoe");
                hoe.SetActive(true);
                break;
            case 2:
                Debug.Log("Weapon Fork");
                fork.SetActive(true);
                break;
            case 3:
                Debug.Log("Weapon Dynamite");
                dynamite.SetActive(true);
                break;
            case 4:
                Debug.Log("Weapon Flamethrower");
                flamethrower.SetActive(true);
                flames.SetActive(false);
                break;
            default:
                Debug.Log("No Weapon");
                break;
        }
    }

    private void HurtEnemies () {
        // Damage is 1 for the hoe, 2 for the fork and 0.5 for anything else, which covers bare
        // hands.
        int weapon = animator.GetInteger("Weapon");
        float hitPoints = 0.5f;
        if (weapon == 1) hitPoints = 1f;
        else if (weapon == 2) hitPoints = 2f;

        Collider2D collider = GetComponent<Collider2D>();
        // Probes a 0.3-radius circle just right of the hero's collider. With the hero at x 3 and a
        // half-width of 0.5, the centre is at x 3.7. Only colliders on the Enemy layer that are
        // also tagged "Enemy" take damage.
        Vector2 point = new Vector2(transform.position.x + collider.bounds.extents.x + 0.2f, transform.position.y);
        Collider2D[] colliders = Physics2D.OverlapCircleAll(point, 0.3f, 1 << LayerMask.NameToLayer("Enemy"));
        foreach (Collider2D c in colliders) {
            if (c.tag == "Enemy") {
                EnemyController enemy = c.GetComponent<EnemyController>();
                enemy.DecreaseHitPoints(hitPoints);
            }
        }
    }

    /// <summary>
    /// Throws a pooled dynamite stick from the held model's position, rotated 146 degrees, with
    /// velocity (12, 6) and spin. The held model is then hidden until ShowDynamite enables it
    /// again.
    /// </summary>
    public void SpawnDynamite () {
        Vector3 offset = new Vector3(0.08f, -0.14f, 0);
        Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, 146));
        GameObject particle = dynamiteParticle.Spawn(dynamite.transform.position + offset, rotation);
        particle.GetComponent<Rigidbody2D>().velocity = new Vector2(12, 6);
        particle.GetComponent<Rigidbody2D>().AddTorque(2000);
        dynamite.SetActive(false);
    }

    public void ShowDynamite () {
        dynamite.SetActive(true);
    }

    private void SpawnFlameCollider() {
        // Each flame collider travels right at 11 units per second. All of them are recycled
        // together when the attack ends.
        GameObject collider = flameCollider.Spawn(flames.transform.position);
        collider.GetComponent<Rigidbody2D>().velocity = new Vector2(11, 0);
        lastFlameSpawn = Time.timeSinceLevelLoad;
    }

    private void FixedUpdate () {
        // While a flamethrower attack lasts, a new collider is spawned once more than 0.2 seconds
        // have passed. A spawn at 1.0 means the next one comes after 1.2.
        if (attacking && animator.GetInteger("Weapon") == 4) {
            if (Time.timeSinceLevelLoad > lastFlameSpawn + 0.2f) {
                SpawnFlameCollider();
            }
        }
    }
    
    private void Update() {
        // Ends an attack once the Animator clears "Attacking". Layer 1 weight drops back to 0,
        // flames stop, and hand, hoe or fork damage is dealt only now, at the end of the swing.
        // Dynamite and flamethrower deal no direct damage here.
        if (attacking && !animator.GetBool("Attacking")) {
            animator.SetLayerWeight(1, 0);
            attacking = false;

            int weapon = animator.GetInteger("Weapon");
            if (weapon == 4) {
                flames.SetActive(false);
                flameCollider.RecycleAll();
            }
            if (weapon != 3 && weapon != 4) HurtEnemies();
        }

        // A click counts only during play, in the right half of the screen and below the top 15%.
        // The Return key is accepted whatever GameInfo.inGame says.
        bool isMouseDown = GameInfo.inGame && Input.GetMouseButtonDown(0) && Input.mousePosition.x > 0.5f * Screen.width && Input.mousePosition.y < 0.85f * Screen.height;
        if(!attacking && (Input.GetKeyDown(KeyCode.Return) || isMouseDown)) {
            // Layer 1 is weighted fully in so the attack animation plays.
            animator.SetLayerWeight(1, 1);
            animator.SetTrigger("StartAttack");
            animator.SetTrigger("Attacking");
            attacking = true;

            int weapon = animator.GetInteger("Weapon");
            // The flamethrower spawns its first collider at once and stamps lastFlameSpawn, so
            // FixedUpdate waits 0.2 seconds before the next one.
            if (weapon == 4) {
                flames.SetActive(true);
                SpawnFlameCollider();
                if (flameSound) SoundPool.instance.PlayClip(null, flameSound);
            }
            if (weapon == 0 && punchSound) {
                SoundPool.instance.PlayClip(null, punchSound);
            }
            if (weapon == 1 && hoeSound) {
                SoundPool.instance.PlayClip(null, hoeSound);
            }
            if (weapon == 2 && forkSound) {
                SoundPool.instance.PlayClip(null, forkSound);
            }
        }

        // Number keys switch weapon at any time, even during an attack, and redraw the models
        // straight away.
        if (Input.GetKeyDown(KeyCode.Alpha0)) {
            animator.SetInteger("Weapon", 0);
            ActivateWeapon();
        }
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            animator.SetInteger("Weapon", 1);
            ActivateWeapon();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2)) {
           animator.SetInteger("Weapon", 2);
           ActivateWeapon();
        }
        if (Input.GetKeyDown(KeyCode.Alpha3)) {
           animator.SetInteger("Weapon", 3);
           ActivateWeapon();
        }
        if (Input.GetKeyDown(KeyCode.Alpha4)) {
           animator.SetInteger("Weapon", 4);
           ActivateWeapon();
        }
    }
}
