/*
 * Shows a box or circle warning sprite and scales the object to match: rectX by rectY for the box,
 * or radius times a fixed factor on both axes for the circle.
 */
using UnityEngine;

public class WarningBox : MonoBehaviour
{
    public bool isSphere = false;
    public SpriteRenderer spriteRenderer;
    public Sprite warningBoxSprite;
    public Sprite warningCircleSprite;
    public float radius = 1f;

    public float rectX = 1f;
    public float rectY = 1f;

    void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// Runs on enable; call it again after changing the fields.
    /// </summary>
    public void Refresh()
    {
        if (!isSphere)
        {
            spriteRenderer.sprite = warningBoxSprite;
            transform.localScale = new Vector3(rectX, rectY, 0);
        }
        else
        {
            spriteRenderer.sprite = warningCircleSprite;
            transform.localScale = new Vector3(radius * 1.3245033f, radius * 1.3245033f, 0);
        }
    }
}
