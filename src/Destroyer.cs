/*
 * Trigger zone that ends the game when the player enters it and recycles whatever else passes
 * through, counting enemy kills only when bottom is set.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
    public bool bottom;

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player") {
            GameInfo.EndGame();
        } else if(other.tag == "Enemy") {
            EnemyController enemy = other.gameObject.GetComponent<EnemyController>();
            enemy.RecycleHealthBar();
            if (bottom) GameInfo.RegisterKill(enemy);
        }
        // Runs for every tag, not just Player and Enemy.
        other.gameObject.Recycle();
    }
}
