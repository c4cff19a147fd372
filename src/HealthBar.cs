using UnityEngine;

/// <summary>
/// A pooled bar above an enemy; its width is the enemy's share of health left.
/// </summary>
public class HealthBar : MonoBehaviour
{
    GameObject target;
    float offset;

    public void ShowHealth(GameObject target, float fraction, float offset)
    {
        this.target = target;
        this.offset = offset;
        transform.localScale = new Vector3(fraction, 1, 1);
        gameObject.SetActive(true);
        Update();
    }

    void Update()
    {
        if (target)
            transform.position = target.transform.position + new Vector3(0, offset, 0);
    }
}
