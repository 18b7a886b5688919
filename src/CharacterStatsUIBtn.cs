/*
 * Greys a sprite button unless it is selected, re-checked every frame, and adds an outline effect
 * while the mouse hovers over it.
 */
using UnityEngine;

public class CharacterStatsUIBtn : MonoBehaviour
{

    public SpriteRenderer spriteRenderer;
    public bool isSelected;

    private void Update() {
        if(isSelected){
            spriteRenderer.color = OtherGameDataController.WhiteColor;
        } else {
            spriteRenderer.color = new Color32(60, 60, 60, 255);
        }
    }

    private void OnEnable() {

    }

    void OnMouseEnter()
    {
        // A new outline component is added on each enter; exit destroys one found outline.
        _2dxFX_Outline outline = spriteRenderer.gameObject.AddComponent<_2dxFX_Outline>();
        outline._OutLineSpread = 0.016f;
    }

    void OnMouseExit()
    {
        _2dxFX_Outline outline = spriteRenderer.gameObject.GetComponent<_2dxFX_Outline>();
        if(outline != null){
            Destroy(outline);
        }
    }

}
