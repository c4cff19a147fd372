/*
 * Keeps this object at the Player-tagged object's position plus a fixed offset, updated every
 * frame.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
    public Vector3 offset;
    private Transform player;

    void Awake() {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update() {
        transform.position = player.position + offset;
    }
}
