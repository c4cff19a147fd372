using UnityEngine;

/// <summary>
/// An arrow or bullet; an enemy it enters takes this damage and recycles it.
/// </summary>
public class Projectile : MonoBehaviour
{
    public float damage = 1f;
}
