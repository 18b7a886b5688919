/*
 * Runs a panel that swaps one augmentation on a saved artifact for a newly rolled one. initalize
 * clears both selections, lists the artifact's current augmentations, rolls candidate
 * augmentations of types not already present, lists those candidates, and rebinds the replace
 * button. Clicking a row in either list stores that row's attribute type as an int and redraws
 * only that list, so its check mark moves. Update shows the replace button only while both an old
 * and a new type are chosen. Confirming deducts a cost, applies TrioCraft, replaces the chosen old
 * augmentation with a tier-4 augmentation of the chosen new type, and refreshes the surrounding
 * screens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class TrioCraftReAugController : MonoBehaviour
{
    public GameObject oldAttributesContainer, newAttributesContainer;
    public GameObject augRowPrefab;
    public GameObject ReplaceBtn;
    public CraftingManager CraftingManager;
    public ScreenManager ScreenManager;
    public Assets.FantasyInventory.Scripts.Interface.Inventory Inventory;
    public GameObject AugmentNewAttributesContent;

    /// <summary>
    /// -1 means nothing is selected; otherwise the field holds an AttriubteType cast to int, and
    /// rows are matched by type, not by position.
    /// </summary>
    int selectedOldAttributeType = -1, selectedNewAttributeType = -1;

    /// <summary>
    /// Filled by rollNewAugAttributes, which clears it first, and read by displayRolledAttributes
    /// on every redraw.
    /// </summary>
    List<ArtifactAttribute> newAugArtifactAttributes = new List<ArtifactAttribute>();


    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the button follows both selections whichever one is set last.
        ReplaceBtn.gameObject.SetActive(selectedOldAttributeType != -1 && selectedNewAttributeType != -1);
    }

    public void initalize(ArtifactSaveInfo saveInfo, ArtifactAttribute baseAttribute, int highestFloor) {
        // Reset before drawing so no check mark carries over from an earlier opening of the panel.
        selectedNewAttributeType = -1;
        selectedOldAttributeType = -1;
        displayCurrentAttributes(saveInfo);
        rollNewAugAttributes(saveInfo);
        displayRolledAttributes(saveInfo);


        // Clearing first stops repeated initalize calls from stacking handlers, which would run
        // the replacement once per stacked handler on a single click.
        ReplaceBtn.transform.GetComponent<Button>().onClick.RemoveAllListeners();
        ReplaceBtn.transform.GetComponent<Button>().onClick.AddListener(() => { confirmReplace(saveInfo, baseAttribute, highestFloor); AudioManager.PlayOneShotAudio("ARMORY_AUGMENT"); });
    }

    void confirmReplace(ArtifactSaveInfo saveInfo, ArtifactAttribute baseAttribute, int highestFloor) {

        // The cost is checked for tier 4 against the inventory's selected item id, not saveInfo's.
        // On a shortfall the method returns at once and nothing else changes.
        bool enough = AttributesManager.checkAndDeductTrioCraftReqByAttrType(baseAttribute, 4, Inventory.SelectedItemObj.ArtifactSaveInfo.savedArtifactId);
        if(!enough) {
            return;
        }


        baseAttribute.TrioCraft(baseAttribute, ArtifactDataController.ADM.getArtifactByKey(saveInfo.ArtifactKey), saveInfo, highestFloor);

        // The old augmentation is identified only by the stored type from the left-hand selection.
        AttributesManager.ATRM.removeAugmentationAttribute(saveInfo.savedArtifactId, (ArtifactAttribute.AttriubteType)selectedOldAttributeType);

        ArtifactSaveAttribute newAugAttribute = new ArtifactSaveAttribute();
        newAugAttribute.attributeType = (ArtifactAttribute.AttriubteType)selectedNewAttributeType;
        newAugAttribute.addedType = ArtifactAttribute.AddedType.AUGMENTATION;
        newAugAttribute.tier = 4;
        // Random.Range with int arguments excludes the upper bound, so quality is 1 through 10. It
        // is rolled again here rather than copied from the candidate row shown.
        newAugAttribute.quality = Random.Range(1, 11);

        List<ArtifactSaveAttribute> savedArtifactAttributes = new List<ArtifactSaveAttribute>() { newAugAttribute };

        AttributesManager.ATRM.addAllAugAttributes(saveInfo.savedArtifactId, savedArtifactAttributes);

        // The modal is hidden, then item info and inventory are rebuilt so the changed attributes
        // appear.
        ScreenManager.hideAllModal();
        // reselect
        Inventory.ItemInfo.Initialize(Inventory.SelectedItemObj, Inventory.SelectedItemObj.Params, false, false, true, false);
        CraftingManager.refreshInventory();
        // Maps the slot type to a view: ARMOR to Orra, WEAPON to Mevor, and any other slot to Edwin.
        CraftingManager.showTrioView(Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ARMOR ? OtherGameDataController.DarkAltarType.Orra : Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON ? OtherGameDataController.DarkAltarType.Mevor : OtherGameDataController.DarkAltarType.Edwin);
    }


    public void displayCurrentAttributes(ArtifactSaveInfo saveInfo) {
        #region Currentattributes

        //reset if anything 
        foreach (Transform child in oldAttributesContainer.transform) {
            // Only children whose name contains "AugReplaceRow" are removed, so other children of
            // the container stay.
            if (child.name.Contains("AugReplaceRow"))
                GameObject.Destroy(child.gameObject);
        }

        Vector3 pos = Vector3.zero;
        // The first row sits at y -80 and each later row 70 lower: -80, -150, -220.
        pos.y -= 80;
        int count = 0;

        foreach (ArtifactSaveAttribute currentAugAttribute in saveInfo.getAugs())
        {
            GameObject attri = GameObject.Instantiate(augRowPrefab, pos, Quaternion.identity);
            attri.transform.position = pos;

            // With worldPositionStays false, pos ends up as the row's local offset inside the
            // container.
            attri.transform.SetParent(oldAttributesContainer.transform, false);

            //new attribute
            string newAttriTxt = string.Empty;

            // Rows are checked by type, so every row sharing the selected type shows as checked.
            bool isSelected = selectedOldAttributeType != -1 && (int)currentAugAttribute.attributeType == selectedOldAttributeType;


            newAttriTxt += AttributesManager.ATRM.getTextByAttribute(AttributesManager.ATRM.getBaseAttributByType(currentAugAttribute.attributeType), currentAugAttribute.quality, false, currentAugAttribute.tier, true, false, currentAugAttribute);

            attri.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = newAttriTxt;
            attri.transform.Find("Selected").Find("Checked").gameObject.SetActive(isSelected);

            attri.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
            // The foreach variable is captured per iteration, so each button selects its own row's
            // attribute.
            attri.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => { selectOldAttributeType(currentAugAttribute, saveInfo); });
            pos.y -= 70;
            count++;
        }

        #endregion 
    }

    void selectOldAttributeType(ArtifactSaveAttribute currentAugAttribute, ArtifactSaveInfo saveInfo) {
        selectedOldAttributeType = (int)currentAugAttribute.attributeType;
        displayCurrentAttributes(saveInfo);
    }

    void rollNewAugAttributes(ArtifactSaveInfo saveInfo) {
        newAugArtifactAttributes.Clear();

        List<System.Enum> excludedAttributes = new List<System.Enum>();

        // Types the artifact already has go into the exclusion list, so no candidate repeats a
        // current augmentation.
        List<ArtifactAttribute> currentAugs = AttributesManager.ATRM.getAugmentationAttributesBySaveInfo(saveInfo);

        foreach(ArtifactAttribute currentAug in currentAugs) {
            excludedAttributes.Add(currentAug.attributeType);
        }


        List<ArtifactAttribute> allAugs = AttributesManager.ATRM.getPossibleAugmentation();
        allAugs = allAugs.Where(attribute => excludedAttributes.Contains(attribute.attributeType) == false).ToList();
        foreach (var attribute in allAugs)
        {
            // Cloning keeps the tier, quality and addedType changes off the entries returned by
            // getPossibleAugmentation.
            ArtifactAttribute newArtifactAttribute = PlayerDataController.DeepClone(attribute);
            newArtifactAttribute.tier = 4;
            newArtifactAttribute.quality = Random.Range(1, 11);
            newArtifactAttribute.addedType = ArtifactAttribute.AddedType.AUGMENTATION;
            
            excludedAttributes.Add(newArtifactAttribute.attributeType);

            newAugArtifactAttributes.Add(newArtifactAttribute);
        }
    }


    public void displayRolledAttributes(ArtifactSaveInfo saveInfo) {
        #region newattributes
        //reset if anything 
        foreach (Transform child in AugmentNewAttributesContent.transform) {
            if (child.name.Contains("AugReplaceRow"))
                GameObject.Destroy(child.gameObject);
        }

        Vector3 pos = Vector3.zero;
        // Candidate rows start at y -30, unlike the -80 used for current rows.
        pos.y -= 30;
        int count = 0;
        foreach (ArtifactAttribute newAugAttribute in newAugArtifactAttributes)
        {
            GameObject attri = GameObject.Instantiate(augRowPrefab, pos, Quaternion.identity);
            attri.transform.position = pos;

            attri.transform.SetParent(AugmentNewAttributesContent.transform, false);


            //new attribute
            string newAttriTxt = string.Empty;


            bool isSelected = selectedNewAttributeType != -1 && (int)newAugAttribute.attributeType == selectedNewAttributeType;

            // This copy is captured by the row's button; selecting the row reads only its
            // attributeType.
            ArtifactSaveAttribute newAugSaveAttribute = new ArtifactSaveAttribute();
            newAugSaveAttribute.attributeType = newAugAttribute.attributeType;
            newAugSaveAttribute.addedType = newAugAttribute.addedType;
            newAugSaveAttribute.tier = newAugAttribute.tier;
            newAugSaveAttribute.quality = newAugAttribute.quality;

            newAttriTxt += AttributesManager.ATRM.getTextByAttribute(AttributesManager.ATRM.getBaseAttributByType(newAugAttribute.attributeType), newAugAttribute.quality, true, newAugAttribute.tier, true, false);

            attri.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = newAttriTxt;
            attri.transform.Find("Selected").Find("Checked").gameObject.SetActive(isSelected);

            attri.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
            attri.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => { selectNewAttributeType(newAugSaveAttribute, saveInfo); });
            pos.y -= 70;
            count++;
        }

        // The content height is rows times 70, for example 5 candidates give 350, so the scroll
        // area fits every row. With no candidates it is 0.
        int padding = count * 70;
        RectTransform contentTransform = AugmentNewAttributesContent.GetComponent(typeof(RectTransform)) as RectTransform;
        contentTransform.sizeDelta = new Vector2(contentTransform.sizeDelta.x, padding);

        #endregion
    }

    void selectNewAttributeType(ArtifactSaveAttribute currentAugAttribute, ArtifactSaveInfo saveInfo) {
        selectedNewAttributeType = (int)currentAugAttribute.attributeType;
        // Only the candidate list is redrawn, and it reuses the same rolled values, because no new
        // roll happens here.
        displayRolledAttributes(saveInfo);
    }

}
