using UnityEngine;

/// <summary>
/// A world button of the world screen.
/// </summary>
public class UIWorld : MonoBehaviour
{
    public new World.Name name;
}
