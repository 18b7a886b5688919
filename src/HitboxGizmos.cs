/*
 * Draws the 2D box and circle colliders on this object as red gizmos in the Scene view while it is
 * selected. Each collider that is present gets an outline and a faded fill.
 */
using UnityEngine;

public class HitboxGizmos : MonoBehaviour
{
    private void OnDrawGizmosSelected()
    {
        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
        CircleCollider2D circleCollider = GetComponent<CircleCollider2D>();
        if (boxCollider != null)
        {
            DrawBoxCollider(Color.red, boxCollider);
        }

        if (circleCollider != null)
        {
            DrawCircleCollider(Color.red, circleCollider);
        }
    }

    private void DrawBoxCollider(Color gizmoColor, BoxCollider2D boxCollider, float alphaForInsides = 0.3f)
    {

        Color c = gizmoColor;
        // The matrix puts the origin at the collider's world-space center, with the object's
        // rotation and scale, so drawing at zero with the collider's local size lines up.
        Gizmos.matrix = Matrix4x4.TRS(transform.TransformPoint(boxCollider.offset), transform.rotation, transform.lossyScale);

        Gizmos.color = c;
        Gizmos.DrawWireCube(Vector3.zero, boxCollider.size);

        // Fill alpha is the outline alpha times alphaForInsides, so red at alpha 1 becomes 0.3.
        c.a *= alphaForInsides;
        Gizmos.color = c;
        Gizmos.DrawCube(Vector3.zero, boxCollider.size);
    }

    private void DrawCircleCollider(Color gizmoColor, CircleCollider2D boxCollider, float alphaForInsides = 0.3f)
    {

        Color c = gizmoColor;
        Gizmos.matrix = Matrix4x4.TRS(transform.TransformPoint(boxCollider.offset), transform.rotation, transform.lossyScale);

        Gizmos.color = c;
        Gizmos.DrawWireSphere(Vector3.zero, boxCollider.radius);

        c.a *= alphaForInsides;
        Gizmos.color = c;
        Gizmos.DrawSphere(Vector3.zero, boxCollider.radius);
    }
}
