using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chaos mark shown in a battle or a depth whose chaos tier is above zero. While it is shown it
/// keeps one tooltip in ToolTipController, over the mark, listing its chaos attributes; the tooltip
/// is rebuilt when another attribute list is handed in and removed when the mark is hidden.
/// </summary>
public class ChaosLevelIndicator : MonoBehaviour
{
    public GUIController ToolTipController;
    public List<MonsterModSaveAttribute> attributes = new List<MonsterModSaveAttribute>();

    private Icon chaosTooltip;
    private List<MonsterModSaveAttribute> shownAttributes;

    void OnEnable()
    {
        setUpChaosToolTip();
    }

    void OnDisable()
    {
        removeChaosToolTip();
    }

    void Update()
    {
        if (shownAttributes != attributes)
        {
            setUpChaosToolTip();
        }
    }

    private void setUpChaosToolTip()
    {
        removeChaosToolTip();
        shownAttributes = attributes;
        if (ToolTipController == null || attributes == null)
        {
            return;
        }

        RectTransform chaosRect = GetComponent<RectTransform>();
        Vector3 pos = UtilsManager.UTILM.ScreenToGUIPoint(Camera.main.WorldToScreenPoint(transform.position));
        float width = chaosRect != null ? chaosRect.rect.width : 0f;
        float height = chaosRect != null ? chaosRect.rect.height : 0f;

        chaosTooltip = new Icon(IconType.GameObject, null, null, new Rect(pos.x - width / 2, pos.y - height / 2, width, height),
            "Chaotic Level", null, 0f);
        // Same lines as the chaos tooltip of the level screen: a spacer, one line per attribute,
        // another spacer, then the fixed bonus lines.
        List<string> chaosText = new List<string>();
        chaosText.Add("[s]");
        foreach (MonsterModSaveAttribute chaosAttribute in attributes)
        {
            chaosText.Add(string.Format("[s]{0}", MonsterModManager.MMC.getAttributeDescByType(chaosAttribute, chaosAttribute.quality, true)));
        }
        chaosText.Add("[s]");
        chaosText.Add("[s]Experience gained increased");
        chaosText.Add("[s]Drop chance increased");
        chaosTooltip.icon_descOverride = chaosText;

        ToolTipController.icons.Add(chaosTooltip);
    }

    private void removeChaosToolTip()
    {
        if (chaosTooltip != null && ToolTipController != null)
        {
            ToolTipController.icons.Remove(chaosTooltip);
        }
        chaosTooltip = null;
    }
}
