/*
 * A walking enemy that patrols between leftBound and rightBound and reverses at obstacles or other
 * enemies. When it touches the player it becomes blocked and runs an attack loop. StartAttack
 * schedules HurtPlayer attackLength seconds later, and HurtPlayer deals damage and calls
 * StartAttack again. Taking damage interrupts the loop for hurtLength via RestartAttack. The loop
 * ends when the player moves behind or away. The object is pooled, so OnEnable resets its state on
 * each reuse.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {
    public AudioClip attackSound;
    public float attackVolume;
    public AudioClip hurtSound;
    public float hurtVolume;
    public AudioClip deathSound;
    public float deathVolume;
    private GameObject player;
    public HealthBar healthBar;
    public float multiplier = 1f;
    public bool blocked;

    private float hitPoints = 2f;
    private float maxHitPoints = 2f;
    public float leftBound = -1000;
    public float rightBound = 1000;
    public Vector2 velocity = new Vector2(-1, 0);
    private bool facingLeft = true;
    private bool attacking;
    private bool hurt;
    private float attackLength = 0.7f;
    private float hurtLength = 0.5f;
    private float lastHit = -10f;
    private float lastForceApplied = -10f;
    private float xRadius;
    private Vector2 center;
    private Animator anim;
    private float healthBarOffset = 1.2f;

    private void Awake() {
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animator>();
        float xScale = Mathf.Abs(transform.localScale.x);
        float yScale = Mathf.Abs(transform.localScale.y);

        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
        // Collider measurements are scaled by the object's scale. With a scale of 2, a size of (1,
        // 1.5) and a center of (0, 0.25), xRadius is 1 and healthBarOffset is 2 * (0.25 + 0.75) +
        // 0.3 = 2.3.
        xRadius = xScale * 0.5f * boxCollider.size.x;
        center = new Vector2(xScale * boxCollider.center.x, yScale * boxCollider.center.y);
        healthBarOffset = yScale * (boxCollider.center.y + 0.5f * boxCollider.size.y) + 0.3f;
    }

    private void Start() {
        // Health grows with multiplier and difficulty. A multiplier of 1.5 at difficulty 5 gives 3
        // + 1 = 4.
        maxHitPoints = 2f * multiplier + GameInfo.difficulty * 0.2f;
        hitPoints = maxHitPoints;
    }
    
    private void OnEnable() {
        // Restores the state of a reused enemy: full health, walking left, not blocked. On the
        // first enable this runs before Start, so Start then overwrites hitPoints with the
        // computed maximum.
        hitPoints = maxHitPoints;
        blocked = false;
        attacking = false;
        hurt = false;
        lastHit = -10;
        lastForceApplied = -10f;
        if (!facingLeft) Flip();
        if (velocity.x > 0) velocity = -velocity;
        anim.Play("walk");
    }

    private void OnDisable() {
        attacking = false;
        hurt = false;
        // Drops any pending HurtPlayer or RestartAttack call, so a recycled enemy does not attack
        // later.
        CancelInvoke();
    }

    public void RecycleHealthBar() {
        if (healthBar != null && ObjectPool.IsSpawned(healthBar.gameObject)) {
            healthBar.Recycle();
            healthBar = null;
        }
    }

    public void DecreaseHitPoints(float damage) {
        // lastHit also suppresses this enemy's next HurtPlayer strike for attackLength seconds.
        hitPoints -= damage;
        lastHit = Time.timeSinceLevelLoad;
        if (hitPoints <= 0) {
            GameInfo.RegisterKill(this);
            attacking = false;
            hurt = false;
            if (deathSound) {
                SoundPool.instance.PlayClip(null, deathSound, deathVolume);
            } else {
                SoundPool.instance.PlayEnemyDeath(null);
            }
            WorldGenerator.instance.SpawnBloodSplatter(transform.position, center);
            RecycleHealthBar();
            this.Recycle();
        } else {
            // The hurt sound is skipped while an interruption is already in progress, so repeated
            // flame hits do not stack sounds.
            if (!hurt) {
                if (hurtSound) {
                    SoundPool.instance.PlayClip(null, hurtSound, hurtVolume);
                } else {
                    SoundPool.instance.PlayEnemyHurt(null);
                }
            }
            WorldGenerator.instance.SpawnBloodDrops(transform.position, center);
            float percentage = hitPoints / maxHitPoints;
            if (healthBar != null) {
                healthBar.ShowHealth(gameObject, percentage, healthBarOffset);
            }
            // A hit during an attack plays idle and resumes the attack after hurtLength (0.5 s)
            // through RestartAttack.
            if (attacking && !hurt) {
                anim.Play("idle");
                Invoke("RestartAttack", hurtLength);
                hurt = true;
            }
        }
    }

    private void Flip() {
        facingLeft = !facingLeft;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    private void Update() {
        // While blocked, the enemy turns around if the player passes behind a left-facing enemy.
        // It drops the attack if the player moves more than xRadius + 0.6 to its right. In both
        // cases it walks again.
        if (blocked) {
            if (facingLeft) {
                if (player.transform.position.x > transform.position.x) {
                    blocked = false;
                    velocity = -velocity;
                    Flip();
                    attacking = false;
                    hurt = false;
                    anim.Play("walk");
                }
            }
            float attackDist = xRadius + 0.6f;
            if (attacking) {
                if (player.transform.position.x > transform.position.x + attackDist) {
                    blocked = false;
                    attacking = false;
                    hurt = false;
                    anim.Play("walk");
                }
            }
        }

        if (blocked) return;

        // Turns back only when still moving outward past a bound, so an enemy already heading back
        // is not flipped again.
        if (transform.position.x <= leftBound) {
            if (velocity.x < 0) {
                velocity = -velocity;
            }
        } else if (transform.position.x >= rightBound) {
            if (velocity.x > 0) velocity = -velocity;
        }
        
        if (velocity.x > 0 && facingLeft) Flip();
        else if (velocity.x < 0 && !facingLeft) Flip();
    }

    private void FixedUpdate() {
        float forceTime = 1f;
        // For 1 second after ApplyForce, velocity is left alone so the knockback can play out. A
        // blocked enemy stops horizontally but keeps its vertical speed.
        if (lastForceApplied + forceTime < Time.timeSinceLevelLoad) {
            if (blocked) {
                rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
            } else {
                rigidbody2D.velocity = new Vector2(velocity.x, rigidbody2D.velocity.y);
            }
        }
    }

    public void ApplyForce(Vector3 force) {
        lastForceApplied = Time.timeSinceLevelLoad;
        rigidbody2D.AddForce(force);
    }
    
    private void HurtPlayer () {
        if (!attacking) return;
        // If the enemy was hit within the last attackLength seconds, this strike and the next
        // StartAttack are both skipped.
        if (player && lastHit < Time.timeSinceLevelLoad - attackLength) {
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
            // The strike point is the front edge of the unscaled collider, mirrored when facing
            // right. A center of 0 and a size of 1 give -0.5, or +0.5 facing right. It is probed
            // with a 0.4 circle on the Player layer.
            float hurtXPosition = boxCollider.center.x - 0.5f*boxCollider.size.x;
            if (!facingLeft) hurtXPosition = -hurtXPosition;
            Vector2 point = new Vector2(transform.position.x + hurtXPosition, transform.position.y);
            Collider2D collider = Physics2D.OverlapCircle(point, 0.4f, 1 << LayerMask.NameToLayer("Player"));
            if (collider != null && collider.tag == "Player") {
                SoundPool.instance.PlayHeroHurt(null);
                GameInfo.DecreasePlayerHP();
                WorldGenerator.instance.SpawnBloodDrops(player.transform.position, new Vector2(0, 0));
            }
           // Schedules the next strike, so the loop repeats every attackLength while attacking.
           StartAttack();
        }
    }

    private void RestartAttack() {
        if (!attacking) return;
        anim.Play("attack");
        hurt = false;
        StartAttack();
    }

    private void StartAttack() {
        if (attackSound) {
            SoundPool.instance.PlayClip(null, attackSound, attackVolume);
        } else {
            SoundPool.instance.PlayEnemyAttack(null);
        }
        // HurtPlayer runs after the attack animation length, which gives the blow its wind-up
        // delay.
        Invoke("HurtPlayer", attackLength);
    }
    
    void OnCollisionEnter2D(Collision2D coll) {
        // Two enemies that collide both reverse.
        if (coll.gameObject.tag == "Enemy") {
            velocity = -velocity;
            Flip();
        } else if (coll.gameObject.tag == "Player") {
            blocked = true;
            if (!attacking) {
                // Face towards the player
                if (!facingLeft) {
                    if (player.transform.position.x < transform.position.x) {
                        velocity = -velocity;
                        Flip();
                    }
                }
                attacking = true;
                anim.Play("attack");
                StartAttack();
            }
        } else if (!blocked) {
            // Other obstacles reverse the enemy only when they lie beyond its half-width in its
            // direction of travel. This means ground beneath it does not count.
            bool goingLeft = coll.gameObject.transform.position.x < transform.position.x - xRadius;
            bool goingRight = coll.gameObject.transform.position.x > transform.position.x + xRadius;
            if (velocity.x < 0 && goingLeft) {
                velocity = -velocity;
                Flip();
            } else if (velocity.x > 0 && goingRight) {
                velocity = -velocity;
                Flip();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Flames") {
            // Each flame collider that enters deals a fixed 0.4.
            float damage = 0.4f;
            DecreaseHitPoints(damage);
        }

        if (other.tag == "Projectile") {
            float damage = other.GetComponent<Projectile>().damage;
            // The projectile is recycled before the damage is applied.
            other.gameObject.Recycle();
            DecreaseHitPoints(damage);
        }
    }
}
