/*
 * A thrown dynamite stick. It explodes on touching anything other than the player or a coin, or
 * after moving range units right of where it was enabled. It then damages and pushes back enemies
 * within hurtRadius and recycles itself.
 */
using UnityEngine;

public class Dynamite : MonoBehaviour {
    public AudioClip boomSound;
    public float boomVolume;
    public float damage = 1f;
    public float range = 15f;
    public float hurtRadius = 6f;
    public float explosionForce = 100f;

    private float initialXPos;


    void OnEnable() {
        // Recorded on every enable, so a reused stick measures its distance from its latest spawn
        // point.
        initialXPos = transform.position.x;
    }

    void Update() {
        if (transform.position.x > initialXPos + range) {
            Explode();
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player" || other.tag == "Coin") {
            return;
        }
        Explode();
    }

    public void Explode() {
        // Only colliders on the Enemy layer with a Rigidbody2D tagged "Enemy" are hurt. Each one
        // is pushed directly away from the blast at explosionForce. An enemy 3 units to the right
        // receives (100, 0, 0).
        Collider2D[] objectsHit = Physics2D.OverlapCircleAll(transform.position, hurtRadius, 1 << LayerMask.NameToLayer("Enemy"));
        foreach (Collider2D hitObject in objectsHit) {
            Rigidbody2D rgb = hitObject.rigidbody2D;
            if (rgb != null) {
                if (rgb.tag == "Enemy") {
                    EnemyController enemy = rgb.gameObject.GetComponent<EnemyController>();
                    enemy.DecreaseHitPoints(damage);
                    Vector3 forceDir = rgb.transform.position - transform.position;
                    Vector3 force = forceDir.normalized * explosionForce;
                    enemy.ApplyForce(force);
                }
            }
        }
        if (boomSound) {
            SoundPool.instance.PlayClip(null, boomSound, boomVolume);
        }
        WorldGenerator.instance.SpawnExplosion(transform.position);
        gameObject.Recycle();
    }
}
