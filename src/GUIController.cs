using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tooltip controller of a screen. Screens register an Icon for each hover area (its rect in
/// GUI coordinates: x to the right, y down from the top of the screen) and remove it when the area
/// goes. Each frame the topmost (last added) icon under the pointer is shown in the tooltip
/// panel: its title and its description lines, without their style tags ("[s]", "[2]" ...).
/// Disabling the controller hides the tooltip and stops it.
/// </summary>
public class GUIController : MonoBehaviour
{
    public List<Icon> icons = new List<Icon>();

    public GameObject TooltipPanel;
    public Text TooltipTitle;
    public Text TooltipDescription;

    private static readonly Regex styleTag = new Regex(@"\[(s|\d+)\]");

    void Update()
    {
        Vector2 pointer = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        Icon hovered = null;
        for (int i = icons.Count - 1; i >= 0; i--)
        {
            if (icons[i] != null && icons[i].icon_rect.Contains(pointer))
            {
                hovered = icons[i];
                break;
            }
        }

        if (hovered == null)
        {
            TooltipPanel.SetActive(false);
            return;
        }

        TooltipTitle.text = hovered.icon_name;
        TooltipDescription.text = getDescription(hovered);
        TooltipPanel.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        TooltipPanel.SetActive(true);
    }

    void OnDisable()
    {
        TooltipPanel.SetActive(false);
    }

    private static string getDescription(Icon icon)
    {
        List<string> lines = new List<string>();
        if (icon.icon_descOverride != null)
        {
            lines.AddRange(icon.icon_descOverride);
        }
        if (icon.icon_addtionalDescription != null)
        {
            lines.AddRange(icon.icon_addtionalDescription);
        }
        for (int i = 0; i < lines.Count; i++)
        {
            lines[i] = styleTag.Replace(lines[i], string.Empty);
        }
        return string.Join("\n", lines).Trim('\n');
    }
}
