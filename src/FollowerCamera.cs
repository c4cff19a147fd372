/*
 * Camera that smoothly follows the target horizontally at xOffset and steps its height to queued
 * level changes, during play only.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowerCamera : MonoBehaviour {
    public Transform target;
    public float xOffset = 6f;
    public float yOffset = 2.5f;
    public float yChangeLookAhead = 1.5f;
    public float zPos = -10;
    public float yPos;
    public float yMin;
    public float xSmoothTime = 0.1f;
    public float ySmoothTime = 0.2f;

    /// <summary>
    /// Queued (x, y) changes. Only the first entry is checked, so they must be added in increasing
    /// x.
    /// </summary>
    private List<Vector2> levelChanges = new List<Vector2>();
    private float xSpeed;
    private float ySpeed;

    public void AddLevelChange(float x, float y) {
        levelChanges.Add(new Vector2(x, y));
    }

    void Update() {
        if (!GameInfo.inGame) return;
        
        float xPos = Mathf.SmoothDamp(transform.position.x, target.position.x + xOffset, ref xSpeed, xSmoothTime);

        if (levelChanges.Count > 0) {
            // A change applies once the target is within yChangeLookAhead of its x. For a change
            // at (20, 3), it applies from target x 18.5, giving yPos 5.5, never below yMin. At
            // most one change is consumed per frame.
            if (target.position.x + yChangeLookAhead >= levelChanges[0].x) {
                yPos = levelChanges[0].y + yOffset;
                if (yPos < yMin)
                    yPos = yMin;
                levelChanges.RemoveAt(0);
            }
        }

        float yPosition = Mathf.SmoothDamp(transform.position.y, yPos, ref ySpeed, ySmoothTime);

        transform.position = new Vector3(xPos, yPosition, zPos);
    }
}
