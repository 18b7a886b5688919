/*
 * Shows a tooltip while the mouse is over this object, plain text for Text and item details for
 * Item, and clears tooltips on exit or when the object is disabled. Setting disableHoverInfo skips
 * all of this.
 */
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class HoverTooltip : MonoBehaviour
{
    [SerializeField]
    public HoverTooltipType type;

    public string tooltipText = string.Empty;
    
    public bool isHovered;

    public Item item;

    public bool disableHoverInfo;

    private void OnDisable()
    {
        if (disableHoverInfo) return;
        TooltipUIManager.clearAllTooltip();
    }

    void OnMouseEnter(){
        isHovered = true;
        if (disableHoverInfo) return;
        if (type == HoverTooltipType.Text)
        {
            TooltipUIManager.displayTextTooltip(gameObject.GetComponent<RectTransform>(), tooltipText);
        }

        if (type == HoverTooltipType.Item)
        {
            // GetInt returns 0 for a missing preference, so item tooltips are on by default;
            // masked items never show one.
            if (PlayerPrefs.GetInt(OtherGameDataController.DISABLE_ARTIFACT_HOVER_TOOLTIP) != 1)
            {
                if (item.isMasked) return;
                TooltipUIManager.displayItemTooltip(gameObject.GetComponent<RectTransform>(), item);
            }
        }

    }

    void OnMouseExit(){
        if (disableHoverInfo) return;
        isHovered = false;
        // hide message
        TooltipUIManager.clearAllTooltip();
    }

    public enum HoverTooltipType
    {
        Text,
        Item,
        /// <summary>
        /// IconText has no branch in OnMouseEnter, so hovering such an object shows nothing here.
        /// </summary>
        IconText
        
    }
}
