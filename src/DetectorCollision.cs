/*
 * Returns every 2D collider a ray meets within length, and can draw that ray for debugging.
 */
using UnityEngine;

public class DetectorCollision : MonoBehaviour
{
    public RaycastHit2D[] DetectedCollision(Vector2 origin, Vector2 direction, float length)
    {
        return Physics2D.RaycastAll(origin, direction, length);
    }

    public void DrawRay(Vector2 origin, Vector2 direction, float length)
    {
        Debug.DrawRay(origin, direction * length);
    }
}
