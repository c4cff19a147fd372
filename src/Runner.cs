using UnityEngine;

/// <summary>
/// Runs the hero right at a steady speed while in game, and jumps from the ground on Space or a
/// tap on the left half of the screen below its top 15%.
/// </summary>
public class Runner : MonoBehaviour
{
    public float speed = 8f;
    public float jumpSpeed = 13f;

    void FixedUpdate()
    {
        if (GameInfo.inGame)
            rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
    }

    void Update()
    {
        bool screenTap = GameInfo.inGame && Input.GetMouseButtonDown(0) && Input.mousePosition.x <= 0.5f * Screen.width && Input.mousePosition.y < 0.85f * Screen.height;
        bool grounded = rigidbody2D.velocity.y == 0;
        if (GameInfo.inGame && grounded && (Input.GetKeyDown(KeyCode.Space) || screenTap))
        {
            rigidbody2D.velocity = new Vector2(speed, jumpSpeed);
            SoundPool.instance.PlayClip(SoundPool.instance.heroJump);
        }
    }
}
