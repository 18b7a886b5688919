using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Interface;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = System.Random;


/// <summary>
/// Ascension screen controller. The shown code clears the augment choice, resets the view to weapon
/// selection, and fades back to the main menu.
/// </summary>
public class AscendManager : MonoBehaviour
{
    // selected attribute
    private ArtifactAttribute selectedAttribute;

    // button selected sprite
    public Sprite BtnSelectedBkg;

    // button deselected sprite
    public Sprite BtnUnSelectedBkg;

    // left augment button
    public Button AugmentLeftBtn;

    // left augment attribute
    private ArtifactAttribute LeftAttribute;

    // middle augment button
    public Button AugmentMidBtn;

    // middle augment attribute
    private ArtifactAttribute MidAttribute;

    // right augment button
    public Button AugmentRightBtn;

    // right augment attribute
    private ArtifactAttribute RightAttribute;

    // error reporting field
    public Text ErrorText;

    // select equipment text button
    public GameObject SelectWeaponBtn;

    // Bag Container
    public GameObject BagContainer;

    // select equipment text
    public GameObject SelectEquipmentText;

    // Equipment container
    public GameObject EquipmentContainer;

    // Sort by time button
    public GameObject SortByTimeBtn;

    // Sort by rarity button
    public GameObject SortByRarityBtn;

    // Sort by ilvl button
    public GameObject SortByILevelBtn;

    // Augmentation container
    public GameObject AugmentationContainer;

    // Augment button
    public GameObject AugmentBtn;

    // inventory of the player
    public Inventory inventory;

    /// <summary>
    /// Clears only the chosen attribute and the three button sprites; LeftAttribute, MidAttribute
    /// and RightAttribute keep their values.
    /// </summary>
    public void removeAllAugmentation()
    {
        selectedAttribute = null;
        AugmentLeftBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
        AugmentMidBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
        AugmentRightBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
    }

    public void selectItem()
    {
        // safety check selected item valid
        if (inventory.SelectedItemObj == null || inventory.SelectedItemObj.ArtifactSaveInfo == null)
        {
            return;
        }
    }

    /// <summary>
    /// The inventory selection is cleared before UpdateView, so the screen always opens in the
    /// weapon-select state with no item chosen.
    /// </summary>
    public void Start()
    {
        ErrorText.gameObject.SetActive(false);
        inventory.SelectedItemObj = null;
        UpdateView();
    }

    /// <summary>
    /// Shows only the select button; the augmentation panel and augment button stay hidden until
    /// something enables them.
    /// </summary>
    public void UpdateView()
    {
        SelectWeaponBtn.SetActive(true);
        AugmentationContainer.SetActive(false);
        AugmentBtn.SetActive(false);
    }

    public void back()
    {
        StartCoroutine(fadeAndChangeScene("0_menu"));
    }

    /// <summary>
    /// Fades out, loads the scene in the background, then switches to it. A Fading component must
    /// sit on this same GameObject.
    /// </summary>
    IEnumerator fadeAndChangeScene(string scene)
    {
        // BeginFade returns the fade duration; waiting for it lets the fade finish before the
        // scene changes.
        float fadeTime = GetComponent<Fading>().BeginFade(1, false);
        yield return new WaitForSeconds(fadeTime);
        AsyncOperation AO = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
        // Holds activation so the new scene cannot replace this one part-way through loading.
        AO.allowSceneActivation = false;
        Debug.Log("Loading Scene");
        // With activation held, Unity stops progress at 0.9, so this loop ends once loading is
        // done. Waiting for 1.0 would loop forever.
        while (AO.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }

        Debug.Log("Finished Loading");
        // Releasing activation is what actually swaps in the loaded scene.
        AO.allowSceneActivation = true;
    }
}
