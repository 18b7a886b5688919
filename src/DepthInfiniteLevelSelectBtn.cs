/*
 * Renders one Infinite Corridor tier button from its save. It shows the shifted tier label (tier 3
 * as "Tier 1"), a chaos crystal while chaos is active, a star once completed, and the selected or
 * plain background chosen by isSelected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class DepthInfiniteLevelSelectBtn : MonoBehaviour
{
    public DepthSaveInfo saveInfo;
    public Image Background;
    public TextMeshProUGUI LevelText;
    public GameObject ChaosCrystal;
    public GameObject CompletedStar;
    public bool isSelected;

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        // saveInfo is still null when OnEnable fires during instantiation; the creator assigns it
        // and calls Refresh afterward.
        if (saveInfo == null)
        {
            return;
        }
        
        LevelText.text = string.Format("Tier {0}", saveInfo.tier - 2);
        ChaosCrystal.SetActive(saveInfo.currentChaosTier > 0);
        CompletedStar.SetActive(saveInfo.numOfCompletion > 0);
        Background.sprite = isSelected ? OtherGameDataController.GDM.BtnSelectedBkg : OtherGameDataController.GDM.BtnUnSelectedBkg;
    }
}
