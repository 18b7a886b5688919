/*
 * Switches between two atlas panels, item and rune, with one tab button each. The selected tab is
 * tinted white and the other grey. Each time the object is enabled it shows the tutorial modal if
 * the player has not yet seen it, then opens the item panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class AtlasViewUIManager : MonoBehaviour
{
    public ScreenManager ScreenManager;
    public GameObject ItemAtlasBtn;
    public GameObject ItemAtlasView;
    public GameObject RuneAtlasBtn;
    public GameObject RuneAtlasView;

    /// <summary>
    /// Full white marks the active tab; the dark grey below marks the inactive one.
    /// </summary>
    Color32 BtnSelectedColor = new Color32(255, 255, 255, 255);
    Color32 BtnUnSelectedColor = new Color32(81, 81, 81, 255);

    void OnEnable()
    {
        if(!PlayerDataController.PDM.currentPlayerData.hasSeenAtlasInfoTUT){
            ScreenManager.showTutAtlasModal();
        }
        showItemAtlasView();
    }

    /// <summary>
    /// Both show methods call this first, so exactly one panel ends up active and exactly one
    /// button highlighted.
    /// </summary>
    public void hideAllViews(){
        ItemAtlasView.SetActive(false);
        RuneAtlasView.SetActive(false);
        ItemAtlasBtn.GetComponent<Image>().color = BtnUnSelectedColor;
        RuneAtlasBtn.GetComponent<Image>().color = BtnUnSelectedColor;
    }

    public void showItemAtlasView(){
        hideAllViews();
        ItemAtlasView.SetActive(true);
        ItemAtlasBtn.GetComponent<Image>().color = BtnSelectedColor;
    }

    public void showRuneAtlasView(){
        hideAllViews();
        RuneAtlasView.SetActive(true);
        RuneAtlasBtn.GetComponent<Image>().color = BtnSelectedColor;
    }
}
