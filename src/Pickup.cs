using UnityEngine;

/// <summary>
/// A coin or a heart laid by WorldGenerator; the hero takes it by touching it.
/// </summary>
public class Pickup : MonoBehaviour
{
    public bool heart;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "Player")
            return;
        if (heart)
            GameInfo.PickHeart();
        else
            GameInfo.PickCoin();
        gameObject.Recycle();
    }
}
