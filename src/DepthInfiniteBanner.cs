/*
 * Each time it is enabled, shows the player's highest completed Infinite Corridor tier as a banner
 * number and tooltip, and hides itself when no such tier exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class DepthInfiniteBanner : MonoBehaviour
{
    public TextMeshProUGUI TierText;

    private void OnEnable()
    {
        int maxTier = 0;
        foreach (DepthSaveInfo saveInfo in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
        {
            // Only completed saves from tier 3 upward count, since the Infinite Corridor tiers
            // start at 3.
            if (saveInfo.tier > maxTier && saveInfo.numOfCompletion > 0 && saveInfo.tier >= 3)
            {
                maxTier = saveInfo.tier;
            }
        }

        if (maxTier == 0)
        {
            gameObject.SetActive(false);
        }

        // Display numbering starts at 1 for tier 3, so a best tier of 5 is shown as 3.
        maxTier -= 2; // Offset tier

        GetComponent<HoverTooltip>().tooltipText = string.Format(
            "<color=#FF911F>Infinite Banner</color> - Your highest tier of Infinite Corridor is {0}", maxTier);
        TierText.text = string.Format("{0}", maxTier);
    }
}
