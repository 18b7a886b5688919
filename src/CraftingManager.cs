/*
 * Runs the artifact crafting screen. Tab buttons switch between an overview, upgrade, augment,
 * mutate, trio-craft and cursed panel, and each panel reads the item currently selected in the
 * shared Inventory. The upgrade, augment, mutate and cursed panels are built as CraftingUpgradeRow
 * descriptors and rendered by refreshSubView. The trio panel instantiates its own prefab rows.
 * Most actions spend materials through MaterialDataController, then change the artifact save
 * record fetched by savedArtifactId from PlayerDataController. After that they call
 * Inventory.Refresh, re-select the item and rebuild the open panel, so costs, limits and enabled
 * states reflect the new data. Update shows or hides the crafting tabs every frame depending on
 * whether an artifact is selected, and refreshInventory fills the side bag with owned crafting
 * materials only.
 */
using System.Collections.Generic;
using Assets.FantasyInventory.Scripts.Enums;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using Assets.FantasyInventory.Scripts.Interface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Linq;
using static StackableMaterial;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CraftingManager : MonoBehaviour
{
    /// <summary>
    /// Highlight colours used only by the trio and cursed tab buttons; the other tabs are tinted
    /// with the private view colours further down. Being public static, they are readable without
    /// an instance.
    /// </summary>
    public static Color32 BtnSelectedColor = new Color32(73, 73, 73, 255);
    public static Color32 BtnUnSelectedColor = new Color32(255, 255, 255, 255);

    public ScreenManager ScreenManager;

    public Assets.FantasyInventory.Scripts.Data.Item selectedArtifactItem;
    /// <summary>
    /// Slot that mirrors the chosen artifact; initSelectedArtifactItem sets its frame colour, icon
    /// and click behaviour.
    /// </summary>
    public Image selectedArtifactItemFrame;
    public Image selectedArtifactItemIcon;
    public Button selectedArtifactItemButton;

    /// <summary>
    /// Written by initSelectedArtifactItem with the item shown in the slot; nothing in this class
    /// reads it back.
    /// </summary>
    public Assets.FantasyInventory.Scripts.Data.Item PreviouslySelectedItemObj;

    /// <summary>
    /// Side bag that receives the material list built by refreshInventory.
    /// </summary>
    public Assets.FantasyInventory.Scripts.Interface.Elements.ScrollInventory Bag;

    /// <summary>
    /// Tab buttons. Their Image colour marks the active tab, and Update hides every one except
    /// OverviewBtn when no artifact is selected.
    /// </summary>
    public GameObject OverviewBtn;
    public GameObject UpgradeBtn;
    public GameObject AugmentBtn;
    public GameObject MutateBtn;
    public GameObject TrioBtn;
    public GameObject CursedBtn;

    public GameObject Overview;
    /// <summary>
    /// Each child is named after a material key and has a "text" child; refreshOverview shows the
    /// amount of that material spent on the selected artifact.
    /// </summary>
    public GameObject MatsUsedContainer;

    public GameObject UpgradeView;
    public GameObject AugmentView;
    public GameObject MutateView;
    public GameObject TrioView;
    public GameObject CursedView;
    /// <summary>
    /// Parent for the cursed rows; the other panels render into their own "Viewport/Content" child
    /// instead.
    /// </summary>
    public GameObject CursedContentView;
    /// <summary>
    /// Buttons that open the possible-mutation and possible-augmentation modals; Update shows them
    /// only while an artifact is selected.
    /// </summary>
    public GameObject PossibleMutationBtn;
    public GameObject PossibleAugBtn;
    /// <summary>
    /// Prefab instantiated once per descriptor by refreshSubView; it must carry a
    /// CraftingUpgradeRow component.
    /// </summary>
    public GameObject UpgradeRowPrefab;

    public Assets.FantasyInventory.Scripts.Interface.Inventory Inventory;

    public Assets.FantasyInventory.Scripts.Interface.Elements.ItemInfo ItemInfo;

    /// <summary>
    /// Parts of the trio panel: name and description texts, the invalid-slot message, and the
    /// scroll view whose content receives rows built from TrioCraftingAttributeRowPrefab.
    /// </summary>
    public GameObject TrioCraftingContentViewContainer;
    public GameObject TrioCraftingInValidTypeText;
    public GameObject TrioCraftingAttributeScrollView;
    public GameObject TrioCraftingAttributeScrollViewContent;
    public GameObject TrioCraftingAttributeRowPrefab;
    public GameObject TrioCraftingCostPrefab;

    /// <summary>
    /// One head icon per trio boss; initTrioCraftingState turns on the one matching the selected
    /// artifact's slot type and turns off the other two.
    /// </summary>
    public GameObject OrraCraftingHeadIcon;
    public GameObject MevorCraftingHeadIcon;
    public GameObject EdwinCreaftingHeadIcon;

    /// <summary>
    /// Rebuilt from scratch by each refreshInventory call and handed to the bag by ref.
    /// </summary>
    private List<Assets.FantasyInventory.Scripts.Data.Item> currentInventory = new List<Assets.FantasyInventory.Scripts.Data.Item>();

    /// <summary>
    /// Orange tint for the active overview, upgrade, augment or mutate tab; white when inactive.
    /// </summary>
    private Color32 viewSelectedColor = new Color32(255, 162, 71, 255);
    private Color32 viewUnSelectedColor = new Color32(255, 255, 255, 255);

    /// <summary>
    /// Every time the screen opens, the trio button and the selected-artifact slot are prepared
    /// when an artifact is selected. The screen then lands on the overview tab and the bag is
    /// refilled from player data.
    /// </summary>
    void OnEnable()
    {
        if (Inventory.SelectedItemObj != null && Inventory.SelectedItemObj.isArtifact)
        {
            initTrioCraftingState();
            showOverView();
            initSelectedArtifactItem(Inventory.SelectedItemObj);
        }
        // Runs whether or not an artifact is selected, so the screen always opens with only the
        // overview panel active and its button tinted.
        hideAllViews();
        showOverView();
        refreshInventory();
    }

    void OnDisable()
    {
        // Leaving the crafting screen also closes the inventory view.
        Inventory.showInventoryView(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame so the tabs follow selection changes made elsewhere, for example
        // picking a material instead of an artifact. The cursed tab additionally needs the
        // player's hasSeenCursedTut flag.
        bool showCraftingOptions = Inventory.SelectedItemObj != null && Inventory.SelectedItemObj.isArtifact;
        bool seenCursedTut = PlayerDataController.PDM.currentPlayerData.hasSeenCursedTut;
        UpgradeBtn.SetActive(showCraftingOptions);
        AugmentBtn.SetActive(showCraftingOptions);
        MutateBtn.SetActive(showCraftingOptions);
        TrioBtn.SetActive(showCraftingOptions);
        PossibleAugBtn.SetActive(showCraftingOptions);
        PossibleMutationBtn.SetActive(showCraftingOptions);
        CursedBtn.SetActive(showCraftingOptions && seenCursedTut);
    }

    public void initSelectedArtifactItem(Assets.FantasyInventory.Scripts.Data.Item item)
    {
        // Artifacts get a rarity colour and their own icon. Anything else falls back to white and
        // the stackable material's icon.
        selectedArtifactItemFrame.color = item.isArtifact ? OtherGameDataController.getArtifactColorbyRarity(item.ArtifactObject.getRarity(item.ArtifactSaveInfo)) : OtherGameDataController.WhiteColor;
        selectedArtifactItemIcon.sprite = item.isArtifact ? item.ArtifactObject.getIcon(item.ArtifactSaveInfo) : item.StackableMaterial.Icon;
        // Old listeners are cleared first so repeated calls do not stack handlers; clicking the
        // slot re-selects the item captured here.
        selectedArtifactItemButton.onClick.RemoveAllListeners();
        selectedArtifactItemButton.onClick.AddListener(() =>
        {
            Inventory.SelectItem(item);
        });
        PreviouslySelectedItemObj = item;
    }

    public void refreshInventory()
    {
        // The list is cleared before filling, so each call reflects current ownership exactly.
        currentInventory.Clear();
        // Sorts the player's saved material list in place, so its stored order changes too. Keys
        // with no material definition go to the end. The rest are ordered by materialType, then by
        // Key within a type. Example: two materials of the same type keyed "B" and "A" end up as
        // A, B.
        PlayerDataController.PDM.currentPlayerData.stackableMaterials.Sort(delegate (MaterialSaveInfo x, MaterialSaveInfo y)
        {
            StackableMaterial obj1 = MaterialDataController.MATDM.getMaterialByKey(x.Key);
            StackableMaterial obj2 = MaterialDataController.MATDM.getMaterialByKey(y.Key);
            //null is greater means it will go last to display
            if (obj1 == null) return 1;
            if (obj2 == null) return -1;

            int val = obj1.materialType.CompareTo(obj2.materialType);
            if (val == 0)
            {
                val = obj1.Key.CompareTo(obj2.Key);
            }
            return val;
        });
        foreach (MaterialSaveInfo materialSaveInfo in PlayerDataController.PDM.currentPlayerData.stackableMaterials)
        {
            // Zero or negative owned counts are skipped, so spent-out materials vanish from the
            // bag.
            if (materialSaveInfo.owned <= 0) continue;
            var matItem = MaterialDataController.MATDM.getMaterialByKey(materialSaveInfo.Key);
            // Keys without a definition and materials of type OTHER are also left out.
            if (matItem == null || matItem.materialType == StackableMaterial.MaterialType.OTHER) continue;
            // Each remaining material becomes an Item with ItemId.Undefined, its owned count and
            // its material definition.
            var item = new Assets.FantasyInventory.Scripts.Data.Item(ItemId.Undefined, materialSaveInfo.owned, matItem);
            currentInventory.Add(item);
        }
        Bag.Initialize(ref currentInventory);
    }

    /// <summary>
    /// Resets every panel and every tab colour. All show* methods call this first, so only one
    /// panel is active at a time.
    /// </summary>
    public void hideAllViews()
    {
        Overview.SetActive(false);
        UpgradeView.SetActive(false);
        AugmentView.SetActive(false);
        MutateView.SetActive(false);
        TrioView.SetActive(false);
        CursedView.SetActive(false);

        OverviewBtn.GetComponent<Image>().color = viewUnSelectedColor;
        UpgradeBtn.GetComponent<Image>().color = viewUnSelectedColor;
        AugmentBtn.GetComponent<Image>().color = viewUnSelectedColor;
        MutateBtn.GetComponent<Image>().color = viewUnSelectedColor;
        // The trio and cursed buttons are reset with BtnUnSelectedColor, the others with
        // viewUnSelectedColor; both are opaque white as written.
        TrioBtn.GetComponent<Image>().color = BtnUnSelectedColor;
        CursedBtn.GetComponent<Image>().color = BtnUnSelectedColor;
    }

    /// <summary>
    /// Each show* method follows the same order: hide everything, activate its panel, tint its
    /// button, then build the panel's content.
    /// </summary>
    public void showOverView()
    {
        hideAllViews();
        Overview.SetActive(true);
        OverviewBtn.GetComponent<Image>().color = viewSelectedColor;
        refreshOverview();
    }
    public void refreshOverview()
    {
        // With no selection, or a non-artifact selection, the counters keep their last values.
        if (Inventory.SelectedItemObj == null || !Inventory.SelectedItemObj.isArtifact) return;
        foreach (Transform currChild in MatsUsedContainer.transform)
        {
            // The child's GameObject name is used as the material key. A non-zero amount is shown
            // with "n0" formatting, for example 12500 as "12,500" under an English culture. A zero
            // amount hides the child and resets its text.
            long matUsedNum = Inventory.SelectedItemObj.ArtifactSaveInfo.getMatAmountusedByKey(currChild.name);
            if (matUsedNum != 0)
            {
                currChild.gameObject.SetActive(true);
                currChild.Find("text").GetComponent<Text>().text = matUsedNum.ToString("n0");
            }
            else
            {
                currChild.gameObject.SetActive(false);
                currChild.Find("text").GetComponent<Text>().text = "0";
            }
        }
    }

    /// <summary>
    /// Expects an artifact to be selected, because SelectedItemObj and its save info are read
    /// without checks. The panel is rebuilt after every click, so limits and costs are recomputed
    /// from the updated save.
    /// </summary>
    public void showUpgradeView()
    {
        hideAllViews();
        UpgradeView.SetActive(true);
        UpgradeBtn.GetComponent<Image>().color = viewSelectedColor;

        // Once numOfUpgrade reaches MAXIMUM_ATTRIBUTE_UPGRADE_TIMES, the gold row shows the
        // maximum message and is marked invalid.
        var reachedMaxUpgrade = Inventory.SelectedItemObj.ArtifactSaveInfo.numOfUpgrade >= GlobalConfigManager.MAXIMUM_ATTRIBUTE_UPGRADE_TIMES;

        List<CraftingUpgradeRow> subViewUpgrades = new List<CraftingUpgradeRow>();

        //gold upgrade
        var upgradeOverallQualityRow = new CraftingUpgradeRow();
        upgradeOverallQualityRow.titleText = "Upgrade Overall Quality";
        upgradeOverallQualityRow.descText = reachedMaxUpgrade ? "Maximum upgrades reached" : "Upgrade the overall quality of the artifact";
        // The gold price comes from the artifact's save info and is listed under the "GOLD" key.
        var cost = OtherGameDataController.getBaseGoldUpgradeByArtifactSaveInfo(Inventory.SelectedItemObj.ArtifactSaveInfo);
        upgradeOverallQualityRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("GOLD", cost) };
        upgradeOverallQualityRow.isValid = !reachedMaxUpgrade;
        // The click runs Inventory.Upgrade and then rebuilds this panel, so the next price and the
        // maximum state are shown.
        upgradeOverallQualityRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            Inventory.Upgrade();
            showUpgradeView();
        });
        // Hovering the gold row sets ItemInfo.showUpgradeInfo, and leaving it clears the flag
        // again.
        upgradeOverallQualityRow.onMouseEnter.RemoveAllListeners();
        upgradeOverallQualityRow.onMouseEnter.AddListener(() =>
        {
            ItemInfo.showUpgradeInfo = true;
        });
        upgradeOverallQualityRow.onMouseExit.RemoveAllListeners();
        upgradeOverallQualityRow.onMouseExit.AddListener(() =>
        {
            ItemInfo.showUpgradeInfo = false;
        });

        //ore upgrade
        var upgradeRandomAttributeRow = new CraftingUpgradeRow();
        // Empty placeholder that satisfies useMaterialOnArtifact's ref parameter; no particular
        // attribute is passed with it.
        ArtifactSaveAttribute dummySaveAttribute = new ArtifactSaveAttribute();
        // The ore key depends on slot type: "O_TOUGH" for ARMOR, "O_SOURC" for ACCESSORY, and
        // "O_HOSTI" for every other slot, weapons included.
        StackableMaterial ore = MaterialDataController.MATDM.getMaterialByKey("O_HOSTI");
        if (Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ARMOR)
        {
            ore = MaterialDataController.MATDM.getMaterialByKey("O_TOUGH");
        }
        else if (Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ACCESSORY)
        {
            ore = MaterialDataController.MATDM.getMaterialByKey("O_SOURC");
        }
        // The save info decides whether ore can still be applied; when it cannot, the row is
        // invalid and shows the maximum message.
        var maxedOut = !Inventory.SelectedItemObj.ArtifactSaveInfo.canArtifactBeOreUpgraded();
        upgradeRandomAttributeRow.titleText = "Upgrade Random Attribute";
        upgradeRandomAttributeRow.descText = maxedOut ? "Maximum upgrades reached" : "Upgrade a random attribute of the artifact, some attributes are not upgradeable";
        // Ore count is computed for the artifact as a whole, with a null attribute.
        var matNeeded = ore.GetNumNeeded(ore, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo, null);
        upgradeRandomAttributeRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData(ore.Key, matNeeded) };
        upgradeRandomAttributeRow.isValid = !maxedOut;
        // Spends the ore through useMaterialOnArtifact, which returns early if the selection is
        // empty or too little is owned. The panel is then rebuilt, and the upgrade effect and
        // sound are played.
        upgradeRandomAttributeRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            useMaterialOnArtifact(ore.Key, ref dummySaveAttribute);
            showUpgradeView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_UPGRADE);
            AudioManager.PlayOneShotAudio("ARMORY_UPGRADE");
        });

        subViewUpgrades.Add(upgradeOverallQualityRow);
        subViewUpgrades.Add(upgradeRandomAttributeRow);
        // Both rows are rendered into the upgrade panel's Viewport/Content child, replacing any
        // earlier rows.
        refreshSubView(UpgradeView.transform.Find("Viewport").Find("Content").gameObject, subViewUpgrades);
    }

    public void showAugmentView()
    {
        hideAllViews();
        AugmentView.SetActive(true);
        AugmentBtn.GetComponent<Image>().color = viewSelectedColor;

        List<CraftingUpgradeRow> subViewUpgrades = new List<CraftingUpgradeRow>();

        var matDummy = new ArtifactSaveAttribute();

        // A non-zero augmentation count makes the three rows mutually exclusive: adding is allowed
        // only when there are none, while modifying and upgrading are allowed only when some
        // exist.
        var existingNumOfAug = AttributesManager.ATRM.getNumberofAugmentationBySaveInfo(Inventory.SelectedItemObj.ArtifactSaveInfo);
        bool hasAug = existingNumOfAug != 0;

        //add aug row
        var addAugRow = new CraftingUpgradeRow();
        addAugRow.titleText = "Add Augmentations";
        addAugRow.descText = hasAug ? "Artifact is already augmented" : "Add three random augmentations to the artifact";
        addAugRow.isValid = !hasAug;
        // The first augmentation is paid in gold, priced from both the artifact definition and its
        // save info.
        var cost = OtherGameDataController.getInitAugmentCostByArtifact(
            Inventory.SelectedItemObj.ArtifactObject,
            Inventory.SelectedItemObj.ArtifactSaveInfo);
        addAugRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("GOLD", cost) };
        addAugRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            // The artifact is augmented through Inventory.Augment(true), then the panel is rebuilt
            // so the add row turns invalid and the other two rows become valid.
            Inventory.Augment(true);
            showAugmentView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_AUGMENT);
            AudioManager.PlayOneShotAudio("ARMORY_AUGMENT");
        });

        //reroll aug row
        var reRollAugRow = new CraftingUpgradeRow();
        reRollAugRow.titleText = "Modify Augmentations";
        reRollAugRow.descText = hasAug ? "Reroll or lock the existing augmentations" : "Artifact has not been augmented";
        reRollAugRow.isValid = hasAug;
        var cost1 = OtherGameDataController.getREAugmentCostByArtifact(
            Inventory.SelectedItemObj.ArtifactObject,
            Inventory.SelectedItemObj.ArtifactSaveInfo);
        // The modify and upgrade rows list no materials; clicking them only opens the matching
        // ScreenManager modal.
        reRollAugRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData>() { };
        reRollAugRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            ScreenManager.showLockAugmentationModal();
        });

        //Upgrade aug row
        var upgradeAugRow = new CraftingUpgradeRow();
        upgradeAugRow.titleText = "Upgrade Augmentations";
        upgradeAugRow.descText = hasAug ? "Upgrade an existing augmentation" : "Artifact has not been augmented";
        upgradeAugRow.isValid = hasAug;
        upgradeAugRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData>() { };
        upgradeAugRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            ScreenManager.showUpgradeAugmentationModal();
        });

        subViewUpgrades.Add(addAugRow);
        subViewUpgrades.Add(reRollAugRow);
        subViewUpgrades.Add(upgradeAugRow);
        refreshSubView(AugmentView.transform.Find("Viewport").Find("Content").gameObject, subViewUpgrades);
    }

    public void showMutateView()
    {
        hideAllViews();
        MutateView.SetActive(true);
        MutateBtn.GetComponent<Image>().color = viewSelectedColor;

        List<CraftingUpgradeRow> subViewUpgrades = new List<CraftingUpgradeRow>();

        //gold mutate
        var mutateRow = new CraftingUpgradeRow();
        // Shared placeholder for both mutate actions, passed by ref to useMaterialOnArtifact.
        ArtifactSaveAttribute dummySaveAttribute = new ArtifactSaveAttribute();
        mutateRow.titleText = "Mutate";
        mutateRow.descText = "Mutates the artifact, making it stronger, or weaker";
        // The "MUTATION_CRYSTAL" count is worked out for the whole artifact. When spent,
        // useMaterialOnArtifact deducts it through PlayerDataController.addCrystal rather than
        // acquireMaterial.
        StackableMaterial mutationCrystal = MaterialDataController.MATDM.getMaterialByKey("MUTATION_CRYSTAL");
        var matNeeded = mutationCrystal.GetNumNeeded(mutationCrystal, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo, null);
        mutateRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("MUTATION_CRYSTAL", matNeeded) };
        mutateRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            useMaterialOnArtifact("MUTATION_CRYSTAL", ref dummySaveAttribute);
            showMutateView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_MUTATE);
            AudioManager.PlayOneShotAudio("ARMORY_MUTATE");
        });

        //mats mutate
        var cleanseRow = new CraftingUpgradeRow();
        // Cleansing needs at least one mutation; otherwise the row is invalid and explains why.
        var hasMut = AttributesManager.ATRM.getNumberofMutationBySaveInfo(Inventory.SelectedItemObj.ArtifactSaveInfo) != 0;
        cleanseRow.titleText = "Cleanse Mutations";
        cleanseRow.descText = !hasMut ? "Artifact does not have mutations" : "Cleanse all mutations on the artifact";
        StackableMaterial feather = MaterialDataController.MATDM.getMaterialByKey("FEATHER");
        cleanseRow.isValid = hasMut;
        // The same matNeeded variable is reused for the "FEATHER" count of the cleanse row.
        matNeeded = feather.GetNumNeeded(feather, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo, null);
        cleanseRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("FEATHER", matNeeded) };
        cleanseRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            // Spends feathers through useMaterialOnArtifact, rebuilds the panel, and plays the
            // cleanse sound with the augment visual effect.
            useMaterialOnArtifact("FEATHER", ref dummySaveAttribute);
            showMutateView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_AUGMENT);
            AudioManager.PlayOneShotAudio("ARMORY_CLEANSE");
        });

        subViewUpgrades.Add(mutateRow);
        subViewUpgrades.Add(cleanseRow);
        refreshSubView(MutateView.transform.Find("Viewport").Find("Content").gameObject, subViewUpgrades);
    }

    /// <summary>
    /// The boss type comes from the trio button listener set in initTrioCraftingState; the content
    /// is built for that type.
    /// </summary>
    public void showTrioView(OtherGameDataController.DarkAltarType type)
    {
        hideAllViews();
        TrioView.SetActive(true);
        TrioBtn.GetComponent<Image>().color = BtnSelectedColor;
        updateTrioCraftingContent(type);
    }

    /// <summary>
    /// Uses the same hide, show and tint order as the other tabs, with BtnSelectedColor.
    /// </summary>
    public void showCursedView()
    {
        hideAllViews();
        CursedView.SetActive(true);
        CursedBtn.GetComponent<Image>().color = BtnSelectedColor;
        updateCursedView();
    }

    private void updateCursedView()
    {
        // Refills the bag first so the CURSED_SOUL count in it is current. Like the other panels,
        // this expects an artifact to be selected.
        refreshInventory();
        List<CraftingUpgradeRow> subViewUpgrades = new List<CraftingUpgradeRow>();

        //cursed upgrades
        var canAddNoMoreSocket = Inventory.SelectedItemObj.ArtifactSaveInfo.sockets.Count >= GlobalConfigManager.MAXIMUM_SOCKETS;
        var key = Inventory.SelectedItemObj.ArtifactObject.Key;
        // Only these ten artifact keys allow the socket, tier-reroll and attribute-reroll rows.
        // The quality row below does not check this flag.
        bool canCurserNonUnique = key == "ROLLED_AMULET" ||
                                    key == "ROLLED_RING" ||
                                    key == "ROLLED_BODY_ARMOR" ||
                                    key == "ROLLED_HELM" ||
                                    key == "ROLLED_PANTS" ||
                                    key == "ROLLED_SHIELD" ||
                                    key == "ROLLED_AXE" ||
                                    key == "ROLLED_BOW" ||
                                    key == "ROLLED_STAFF" ||
                                    key == "ROLLED_SWORD";

        var addSocketRow = new CraftingUpgradeRow();
        addSocketRow.titleText = "Add a Jewel socket and remove a random attribute of a non Unique item";
        // Message priority: an ineligible item first, then the socket limit, otherwise the normal
        // description.
        addSocketRow.descText = !canCurserNonUnique ? "This option can not be used on this item" : (canAddNoMoreSocket ? "Maximum number of sockets reached" : "Add a Jewel socket to a non Unique item at the cost of a random attribute (upto a maximum of 3)");
        // Each cursed row lists one CURSED_SOUL. The click handlers remove it with
        // acquireMaterial("CURSED_SOUL", -1) after making their change, not through
        // useMaterialOnArtifact.
        addSocketRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("CURSED_SOUL",1) };
        addSocketRow.isValid = !canAddNoMoreSocket && canCurserNonUnique;
        addSocketRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            // Edits the save record returned for the selected artifact's savedArtifactId, not the
            // item wrapper held by Inventory.
            ArtifactSaveInfo artifactSaveInfo = PlayerDataController.PDM.getArtifactSaveInfoById(Inventory.SelectedItemObj.ArtifactSaveInfo.savedArtifactId);
            // The JEWEL socket is added even if the artifact has no base attribute to remove.
            artifactSaveInfo.sockets.Add(new Socket(StackableMaterial.MaterialType.JEWEL));

            // Attributes are split into those added by ROLL_BASE and all others, so only base
            // attributes are affected.
            var existingBaseAttr = artifactSaveInfo.SaveAttributes.Where(delegate (ArtifactSaveAttribute attr)
            {
                return attr.addedType == ArtifactAttribute.AddedType.ROLL_BASE;
            }).ToList();

            var existingNonBaseAttr = artifactSaveInfo.SaveAttributes.Where(delegate (ArtifactSaveAttribute attr)
            {
                return attr.addedType != ArtifactAttribute.AddedType.ROLL_BASE;
            }).ToList();

            // When there are base attributes, one is picked by an index from Random.Range(0,
            // Count), whose upper bound is exclusive, and removed. The list is then rebuilt with
            // base attributes first and the rest after. Example: [B1, N1, B2] with B1 removed
            // becomes [B2, N1].
            if (existingBaseAttr.Count > 0)
            {
                var randIdx = UnityEngine.Random.Range(0, existingBaseAttr.Count);
                existingBaseAttr.RemoveAt(randIdx);
                artifactSaveInfo.SaveAttributes = existingBaseAttr.Concat(existingNonBaseAttr).ToList();
            }

            MaterialDataController.MATDM.acquireMaterial("CURSED_SOUL",-1);
            // After saving, the inventory is refreshed, the same item is re-selected, and the
            // cursed panel is rebuilt so its limits reflect the new socket count.
            Inventory.Refresh();
            Inventory.SelectItem(Inventory.SelectedItemObj);
            showCursedView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_CURSED_UPGRADE);
            AudioManager.PlayOneShotAudio("ARMORY_CURSE_UPGRADE");
        });

        //cursed tier reroll upgrade
        var rerollTiersRow = new CraftingUpgradeRow();
        rerollTiersRow.titleText = "Reroll tier of all base attributes of a non Unique item";
        rerollTiersRow.descText = "Reroll tier of all base attributes of a non Unique item, the range is from 11 to 13";
        rerollTiersRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("CURSED_SOUL", 1) };
        rerollTiersRow.isValid = canCurserNonUnique;
        rerollTiersRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            ArtifactSaveInfo artifactSaveInfo = PlayerDataController.PDM.getArtifactSaveInfoById(Inventory.SelectedItemObj.ArtifactSaveInfo.savedArtifactId);

            // The same base and non-base split as the socket row; only base attributes get new
            // tiers.
            var existingBaseAttr = artifactSaveInfo.SaveAttributes.Where(delegate (ArtifactSaveAttribute attr)
            {
                return attr.addedType == ArtifactAttribute.AddedType.ROLL_BASE;
            }).ToList();

            var existingNonBaseAttr = artifactSaveInfo.SaveAttributes.Where(delegate (ArtifactSaveAttribute attr)
            {
                return attr.addedType != ArtifactAttribute.AddedType.ROLL_BASE;
            }).ToList();

            foreach (var attr in existingBaseAttr)
            {
                // Integer Random.Range excludes its upper bound, so each base attribute
                // independently gets tier 11, 12 or 13, matching the row text.
                var randomTier = UnityEngine.Random.Range(11, 14);
                attr.tier = randomTier;
            }

            // Writes the list back with base attributes first, followed by the untouched non-base
            // ones.
            artifactSaveInfo.SaveAttributes = existingBaseAttr.Concat(existingNonBaseAttr).ToList();

            MaterialDataController.MATDM.acquireMaterial("CURSED_SOUL", -1);
            Inventory.Refresh();
            Inventory.SelectItem(Inventory.SelectedItemObj);
            showCursedView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_CURSED_UPGRADE);
            AudioManager.PlayOneShotAudio("ARMORY_CURSE_UPGRADE");
        });

        //cursed reroll attributes
        var rerollAttributesRow = new CraftingUpgradeRow();
        rerollAttributesRow.titleText = "Reroll all based attributes of a non Unique item";
        rerollAttributesRow.descText = "Reroll all based attributes of a non Unique item, keeping the tier";
        rerollAttributesRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("CURSED_SOUL", 1) };
        rerollAttributesRow.isValid = canCurserNonUnique;
        rerollAttributesRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            ArtifactSaveInfo artifactSaveInfo = PlayerDataController.PDM.getArtifactSaveInfoById(Inventory.SelectedItemObj.ArtifactSaveInfo.savedArtifactId);

            // Tier table with a single entry (tier 10, weight 10) passed to the roll. The rolled
            // tiers are overwritten afterwards by the old ones.
            LootTableManager.AttributeTierTable attributeAndTier = new LootTableManager.AttributeTierTable();
            LootTableManager.AttributeTierItem attributeTierItem = new LootTableManager.AttributeTierItem();
            attributeTierItem.item = 10;
            attributeTierItem.probabilityWeight = 10;
            attributeAndTier.lootDropItems.Add(attributeTierItem);

            var existingBaseAttr = artifactSaveInfo.SaveAttributes.Where(delegate (ArtifactSaveAttribute attr)
            {
                return attr.addedType == ArtifactAttribute.AddedType.ROLL_BASE;
            }).ToList();

            var existingNonBaseAttr = artifactSaveInfo.SaveAttributes.Where(delegate (ArtifactSaveAttribute attr)
            {
                return attr.addedType != ArtifactAttribute.AddedType.ROLL_BASE;
            }).ToList();

            // The roll works on a new Artifact built from the selected one and asks for as many
            // attributes as there were base attributes, using the save's hiddenQuality and
            // isCursed values.
            var artifactCopy = new Artifact(Inventory.SelectedItemObj.ArtifactObject);
            var newAttributes = LootTableManager.LTM.rollAttributesModular(artifactCopy, attributeAndTier,
                80, existingBaseAttr.Count, artifactSaveInfo.hiddenQuality, artifactSaveInfo.isCursed, artifactSaveInfo);
            
            // The new attributes take the old tiers by position. Example: old tiers [12, 11] give
            // the first new attribute tier 12 and the second tier 11. This needs the roll to
            // return no more attributes than existingBaseAttr holds, or the indexing throws.
            int counter = 0;
            foreach(var attr in newAttributes)
            {
                attr.tier = existingBaseAttr[counter].tier;
                counter++;
            }

            // The freshly rolled base attributes replace the old ones and come before the kept
            // non-base attributes.
            artifactSaveInfo.SaveAttributes = newAttributes.Concat(existingNonBaseAttr).ToList();

            MaterialDataController.MATDM.acquireMaterial("CURSED_SOUL", -1);
            Inventory.Refresh();
            Inventory.SelectItem(Inventory.SelectedItemObj);
            showCursedView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_CURSED_UPGRADE);
            AudioManager.PlayOneShotAudio("ARMORY_CURSE_UPGRADE");
        });

        //cursed increase Quality
        var canNoMoreUpgradeCursedQ = (Inventory.SelectedItemObj.ArtifactSaveInfo.hiddenQuality - Inventory.SelectedItemObj.ArtifactSaveInfo.numOfUpgrade) >= GlobalConfigManager.MAXIMUM_CURSED_UPGRADABLE_QUALITY;
        var increaseBaseQRow = new CraftingUpgradeRow();
        increaseBaseQRow.titleText = "Increase the base quality of an item";
        increaseBaseQRow.descText = canNoMoreUpgradeCursedQ ? "Item is already at max quality" : "Increase the base quality of an item (upto a maximum of 15)";
        increaseBaseQRow.matsRequired = new List<OtherGameDataController.MaterialAcquiredData> { new OtherGameDataController.MaterialAcquiredData("CURSED_SOUL", 1) };
        increaseBaseQRow.isValid = !canNoMoreUpgradeCursedQ;
        increaseBaseQRow.OnClick += new CraftingUpgradeRow.OnClickEventHandler(delegate
        {
            ArtifactSaveInfo artifactSaveInfo = PlayerDataController.PDM.getArtifactSaveInfoById(Inventory.SelectedItemObj.ArtifactSaveInfo.savedArtifactId);
            // Each use raises hiddenQuality by exactly one.
            artifactSaveInfo.hiddenQuality += 1;

            MaterialDataController.MATDM.acquireMaterial("CURSED_SOUL", -1);
            Inventory.Refresh();
            Inventory.SelectItem(Inventory.SelectedItemObj);
            showCursedView();
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_CURSED_UPGRADE);
            AudioManager.PlayOneShotAudio("ARMORY_CURSE_UPGRADE");
        });

        subViewUpgrades.Add(addSocketRow);
        subViewUpgrades.Add(rerollTiersRow);
        subViewUpgrades.Add(rerollAttributesRow);
        subViewUpgrades.Add(increaseBaseQRow);
        // Cursed rows are rendered straight into CursedContentView rather than a Viewport/Content
        // child.
        refreshSubView(CursedContentView, subViewUpgrades);
    }

    /// <summary>
    /// Shared path for material-based crafting. It returns without changes when nothing is selected
    /// or when fewer of the material are owned than required. Otherwise the material is deducted
    /// and logged first, its effect is applied, achievements are checked, and finally the inventory
    /// is refreshed and the item re-selected.
    /// </summary>
    public void useMaterialOnArtifact(string matKey, ref ArtifactSaveAttribute artifactSaveAttribute, ArtifactAttribute artifactAttribute = null)
    {
        if (Inventory.SelectedItemObj == null)
        {
            return;
        }

        StackableMaterial mat = MaterialDataController.MATDM.getMaterialByKey(matKey);
        // The needed count depends on the material, the artifact, its save info and the optional
        // attribute arguments, so it is recomputed here rather than taken from the row that was
        // shown.
        int matsNeeded = mat.GetNumNeeded(mat, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo, artifactAttribute, artifactSaveAttribute);
        if (MaterialDataController.MATDM.getMaterialOwnedByKey(matKey) < matsNeeded)
        {
            return;
        }
        // For crystals, ownership is checked through getMaterialOwnedByKey like any other
        // material, but the deduction goes through addCrystal with a negative amount.
        if (matKey == "MUTATION_CRYSTAL")
        {
            //Hardcoded return mutation crystal
            PlayerDataController.PDM.addCrystal(-matsNeeded);
        }
        else
        {
            MaterialDataController.MATDM.acquireMaterial(matKey, -matsNeeded);
        }

        // Usage is recorded twice: on the artifact's save record found by savedArtifactId, and in
        // the global material log.
        PlayerDataController.PDM.getArtifactSaveInfoById(Inventory.SelectedItemObj.ArtifactSaveInfo.savedArtifactId).logUseMaterial(matKey, matsNeeded);
        MaterialDataController.MATDM.globalLogUseMaterial(matKey, matsNeeded);

        // The material applies its effect and may change artifactSaveAttribute through the ref
        // parameter.
        mat.ArtifactUse(mat, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
        MaterialDataController.MATDM.checkMaterialUsedAchievement();

        // Refreshing and then re-selecting makes the item panel redraw from the changed save data.
        Inventory.Refresh();
        Inventory.SelectItem(Inventory.SelectedItemObj);
    }

    /// <summary>
    /// Old listeners are removed first, so each call leaves at most one. The selected slot type
    /// picks the boss: ARMOR uses Orra, WEAPON uses Mevor, ACCESSORY uses Edwin. With no artifact
    /// or another slot type, the button keeps no listener and its lock state and icons are left as
    /// they were.
    /// </summary>
    public void initTrioCraftingState()
    {
        TrioBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        // A boss counts as unlocked once its highest floor is at least 1; at floor 0 the button
        // shows its Locked child and opens a locked modal.
        bool canCraftOrra = PlayerDataController.PDM.currentPlayerData.highestOrraFloor >= 1;
        bool canCraftMevor = PlayerDataController.PDM.currentPlayerData.highestMevorFloor >= 1;
        bool canCraftEdwin = PlayerDataController.PDM.currentPlayerData.highestEdwinFloor >= 1;
        if (Inventory.SelectedItemObj != null && Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ARMOR)
        {
            TrioBtn.transform.Find("Unlocked").gameObject.SetActive(canCraftOrra);
            TrioBtn.transform.Find("Locked").gameObject.SetActive(!canCraftOrra);
            OrraCraftingHeadIcon.gameObject.SetActive(true);
            MevorCraftingHeadIcon.gameObject.SetActive(false);
            EdwinCreaftingHeadIcon.gameObject.SetActive(false);

            if (canCraftOrra)
            {
                TrioBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    showTrioView(OtherGameDataController.DarkAltarType.Orra);
                });
            }
            else
            {
                TrioBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ScreenManager.showLockedModal("Defeat level 1 Orra to unlock");
                });
            }
        }
        else if (Inventory.SelectedItemObj != null && Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON)
        {
            TrioBtn.transform.Find("Unlocked").gameObject.SetActive(canCraftMevor);
            TrioBtn.transform.Find("Locked").gameObject.SetActive(!canCraftMevor);
            OrraCraftingHeadIcon.gameObject.SetActive(false);
            MevorCraftingHeadIcon.gameObject.SetActive(true);
            EdwinCreaftingHeadIcon.gameObject.SetActive(false);
            if (canCraftMevor)
            {
                TrioBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    showTrioView(OtherGameDataController.DarkAltarType.Mevor);
                });
            }
            else
            {
                TrioBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ScreenManager.showLockedModal("Defeat level 1 Mevor to unlock");
                });
            }
        }
        else if (Inventory.SelectedItemObj != null && Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ACCESSORY)
        {
            TrioBtn.transform.Find("Unlocked").gameObject.SetActive(canCraftEdwin);
            TrioBtn.transform.Find("Locked").gameObject.SetActive(!canCraftEdwin);
            OrraCraftingHeadIcon.gameObject.SetActive(false);
            MevorCraftingHeadIcon.gameObject.SetActive(false);
            EdwinCreaftingHeadIcon.gameObject.SetActive(true);
            if (canCraftEdwin)
            {
                TrioBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    showTrioView(OtherGameDataController.DarkAltarType.Edwin);
                });
            }
            else
            {
                TrioBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ScreenManager.showLockedModal("Defeat level 1 Edwin to unlock");
                });
            }
        }
    }

    private void updateTrioCraftingContent(OtherGameDataController.DarkAltarType selectedTrioType)
    {
        // Any type other than Orra or Mevor falls through to the Edwin name and description.
        TrioCraftingContentViewContainer.transform.Find("Name").GetComponent<Text>().text = (selectedTrioType == OtherGameDataController.DarkAltarType.Orra ? "Orra Crafting" : (selectedTrioType == OtherGameDataController.DarkAltarType.Mevor ? "Mevor Crafting" : "Edwin Crafting"));
        TrioCraftingContentViewContainer.transform.Find("Description").GetComponent<Text>().text = (selectedTrioType == OtherGameDataController.DarkAltarType.Orra ? "Orra can help you improve your armors even further by enchanting it with additional attributes. Attributes improves as Orra's level gets higher." : (selectedTrioType == OtherGameDataController.DarkAltarType.Mevor ? "Mevor can help you improve your weapons even further by enchanting it with additional attributes. Attributes improves as Mevor's level gets higher." : "Edwin can help you improve your accessories even further by enchanting it with additional attributes. Attributes improves as Edwin's level gets higher."));
        // The panel is usable only when the boss matches the selected artifact's slot: Orra with
        // ARMOR, Mevor with WEAPON, Edwin with ACCESSORY. Otherwise the attribute list is hidden
        // and a message names the slot required.
        bool validCraftType = (Inventory.SelectedItemObj != null) && (selectedTrioType == OtherGameDataController.DarkAltarType.Orra && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ARMOR
            || selectedTrioType == OtherGameDataController.DarkAltarType.Mevor && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON
            || selectedTrioType == OtherGameDataController.DarkAltarType.Edwin && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ACCESSORY);
        TrioCraftingAttributeScrollView.SetActive(validCraftType);
        TrioCraftingInValidTypeText.SetActive(!validCraftType);
        TrioCraftingInValidTypeText.GetComponent<Text>().text = string.Format("Can only be enchanted on {0}", (selectedTrioType == OtherGameDataController.DarkAltarType.Orra ? "Armor" : (selectedTrioType == OtherGameDataController.DarkAltarType.Mevor ? "Weapon" : "Accessory")));
        // Row data is generated before the old row objects are cleared.
        List<TrioCraftingRow> rows = generateTrioCraftingRowByType(selectedTrioType);

        //clear out the rows
        foreach (Transform child in TrioCraftingAttributeScrollViewContent.transform)
        {
            // Destroy takes effect at the end of the frame, so the old rows stay in the hierarchy
            // until then, ahead of the new ones.
            GameObject.Destroy(child.gameObject);
        }

        // The first row sits at y = -50 and each next row 80 lower. SetParent with
        // worldPositionStays set to false keeps these values as local coordinates.
        Vector3 pos = Vector3.zero;
        pos.y -= 50;
        int counter = 0;
        foreach (TrioCraftingRow rowData in rows)
        {
            GameObject upgradeRow = Instantiate(TrioCraftingAttributeRowPrefab, pos, Quaternion.identity);
            upgradeRow.transform.position = pos;
            upgradeRow.transform.SetParent(TrioCraftingAttributeScrollViewContent.transform, false);
            // The floor reached for the chosen boss drives requirements, unlock state and the
            // crafting tier. It is the same for every row.
            int highestFloor = selectedTrioType == OtherGameDataController.DarkAltarType.Orra ? PlayerDataController.PDM.currentPlayerData.highestOrraFloor : (selectedTrioType == OtherGameDataController.DarkAltarType.Mevor ? PlayerDataController.PDM.currentPlayerData.highestMevorFloor : PlayerDataController.PDM.currentPlayerData.highestEdwinFloor);
            string bossName = selectedTrioType == OtherGameDataController.DarkAltarType.Orra ? "Orra" : (selectedTrioType == OtherGameDataController.DarkAltarType.Mevor ? "Mevor" : "Edwin");

            bool hasEnoughMat = true;
            int matIdx = 0;
            var baseAttribute = AttributesManager.ATRM.getBaseAttributByType(rowData.attriubteType);
            // Each requirement for this floor fills the next OtherCostContainer_N slot, so the
            // prefab needs one container per requirement. Example: needing 5 of one key while
            // owning 3 turns container 0 red and disables the row.
            foreach (TrioCraftRequirement matsNeeded in baseAttribute.GetTrioCraftReq(baseAttribute, highestFloor))
            {
                var hasNotEnoughThisMat = MaterialDataController.MATDM.getMaterialOwnedByKey(matsNeeded.matKey) < matsNeeded.amount;
                if (hasNotEnoughThisMat)
                {
                    //at least one missing mats
                    hasEnoughMat = false;
                }
                upgradeRow.transform.Find("UnLocked").Find(String.Format("OtherCostContainer_{0}", matIdx)).gameObject.SetActive(true);
                upgradeRow.transform.Find("UnLocked").Find(String.Format("OtherCostContainer_{0}", matIdx)).Find("Icon").GetComponent<Image>().sprite = MaterialDataController.MATDM.getMaterialByKey(matsNeeded.matKey).Icon;
                upgradeRow.transform.Find("UnLocked").Find(String.Format("OtherCostContainer_{0}", matIdx)).Find("Text").GetComponent<Text>().text = matsNeeded.amount.ToString();
                upgradeRow.transform.Find("UnLocked").Find(String.Format("OtherCostContainer_{0}", matIdx)).Find("Text").GetComponent<Text>().color = hasNotEnoughThisMat ? OtherGameDataController.ErrorColor : OtherGameDataController.WhiteColor;
                matIdx++;
            }

            // The row is locked while the boss floor is below the attribute's
            // trioCraftUnlockLevel; for example, floor 4 against unlock level 6 shows the Locked
            // panel.
            var isUnlocked = highestFloor >= baseAttribute.trioCraftUnlockLevel;
            upgradeRow.transform.Find("Locked").gameObject.SetActive(!isUnlocked);
            upgradeRow.transform.Find("UnLocked").gameObject.SetActive(isUnlocked);

            bool isValid = true; //some attributes can only be used if certain criteria are met
            // Augmentation quality needs an augmentation that is not fully upgraded, mutation
            // quality works the same way for mutations, and re-augmenting only needs an
            // augmentation. All rows also require the attribute's own GetTrioCraftIsValid check.
            if(baseAttribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_INCREASE_AUG_QUALITY)
            {
                isValid = Inventory.SelectedItemObj.ArtifactSaveInfo.hasAug() &&
                    !Inventory.SelectedItemObj.ArtifactSaveInfo.hasFullyUpgradedAug();
            }
            else if(baseAttribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_INCREASE_MUT_QUALITY)
            {
                isValid = Inventory.SelectedItemObj.ArtifactSaveInfo.hasMut() && !Inventory.SelectedItemObj.ArtifactSaveInfo.hasFullyUpgradedMut();
            }
            else if (baseAttribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_RE_AUG)
            {
                isValid = Inventory.SelectedItemObj.ArtifactSaveInfo.hasAug();
            }
            isValid = isValid && baseAttribute.GetTrioCraftIsValid(baseAttribute, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo);

            upgradeRow.transform.Find("Locked").Find("Title").GetComponent<Text>().text = string.Format("Complete more {0} quests to unlock", bossName);

            upgradeRow.transform.Find("UnLocked").Find("Title").GetComponent<Text>().text = rowData.title;
            // The row is clickable only when every material is owned, the attribute is unlocked
            // and it is valid for this artifact.
            upgradeRow.transform.GetComponent<Button>().interactable = hasEnoughMat && isUnlocked && isValid;
            upgradeRow.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            // By default a click crafts at the current floor, plays the effect and sound, and
            // refills the bag.
            upgradeRow.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                TrioCraft(baseAttribute, highestFloor);
                ItemInfo.StartVFX(SpriteManager.SPM.VFX_AUGMENT);
                AudioManager.PlayOneShotAudio("ARMORY_TRIO_CRAFT");
                refreshInventory();
            });

            // Re-augment rows replace that listener so a click opens the re-augmentation modal
            // through ReAugment instead.
            if (baseAttribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_RE_AUG)
            {
                upgradeRow.transform.GetComponent<Button>().onClick.RemoveAllListeners();
                upgradeRow.transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ReAugment(baseAttribute, highestFloor);
                });
            }

            pos.y -= 80;
            counter++;
        }
        //dynamically adjust the scroll content height...
        int contentHeight = counter * 80;
        RectTransform rt = (RectTransform)TrioCraftingAttributeScrollViewContent.GetComponent(typeof(RectTransform));
        // Only the height changes; for example, 5 rows give a content height of 400.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, contentHeight);
    }
    /// <summary>
    /// The floor value arrives as tier and is passed on to the modal. The boss type for the rebuild
    /// is taken from the slot type: WEAPON gives Mevor, ACCESSORY gives Edwin, and anything else
    /// gives Orra.
    /// </summary>
    public void ReAugment(ArtifactAttribute baseAttribute, int tier)
    {
        ScreenManager.showTrioReAugmentationModal(Inventory.SelectedItemObj.ArtifactSaveInfo, baseAttribute, tier);
        // The item info panel is re-initialised for the selected item before the trio list is
        // rebuilt.
        Inventory.ItemInfo.Initialize(Inventory.SelectedItemObj, Inventory.SelectedItemObj.Params, false, false, true, false);
        //refresh the trio crafting so most recent mat remains has we go back to the same page
        //which mean refreshing the list and add back or minus the mats
        OtherGameDataController.DarkAltarType selectedTrioType = OtherGameDataController.DarkAltarType.Orra;
        if (Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON)
        {
            selectedTrioType = OtherGameDataController.DarkAltarType.Mevor;
        }
        else if (Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ACCESSORY)
        {
            selectedTrioType = OtherGameDataController.DarkAltarType.Edwin;
        }
        updateTrioCraftingContent(selectedTrioType);
    }

    /// <summary>
    /// The &amp;&amp; evaluates checkAndDeductTrioCraftReqByAttrType first, and GetTrioCraftIsValid
    /// runs only if that call returned true. When either is false, nothing is applied and no panel
    /// is refreshed.
    /// </summary>
    public void TrioCraft(ArtifactAttribute baseAttribute, int tier)
    {
        //Deduct the mats
        var hasEnoughMatAndValid = AttributesManager.checkAndDeductTrioCraftReqByAttrType(baseAttribute, tier,
            Inventory.SelectedItemObj.ArtifactSaveInfo.savedArtifactId) && baseAttribute.GetTrioCraftIsValid(baseAttribute, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo);
        if (!hasEnoughMatAndValid)
        {
            return;
        }
        //Do the enchant
        baseAttribute.TrioCraft(baseAttribute, Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo, tier);

        Inventory.ItemInfo.Initialize(Inventory.SelectedItemObj, Inventory.SelectedItemObj.Params, false, false, true, false);
        // The item's InventoryItem component, if its GameObject has one, redraws its mini sockets.
        if (Inventory.SelectedItemObj.ItemGameObject.GetComponent<Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem>() != null)
        {
            Inventory.SelectedItemObj.ItemGameObject.GetComponent<Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem>().refreshMiniSockets();
        }

        //refresh the trio crafting so most recent mat remains has we go back to the same page
        //which mean refreshing the list and add back or minus the mats
        OtherGameDataController.DarkAltarType selectedTrioType = OtherGameDataController.DarkAltarType.Orra;
        if (Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON)
        {
            selectedTrioType = OtherGameDataController.DarkAltarType.Mevor;
        }
        else if (Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ACCESSORY)
        {
            selectedTrioType = OtherGameDataController.DarkAltarType.Edwin;
        }
        // The rebuild uses the same slot-based mapping as ReAugment, so the row costs and enabled
        // states reflect the updated material counts.
        updateTrioCraftingContent(selectedTrioType);
        Inventory.ItemInfo.StartVFX(SpriteManager.SPM.VFX_AUGMENT);
    }

    /// <summary>
    /// The attribute list is chosen by the boss derived from the slot type, while the floor comes
    /// from the type argument. The two agree when the call comes from the trio button, since
    /// initTrioCraftingState uses the same mapping. The floor stays 1 only if the type matches none
    /// of the three bosses.
    /// </summary>
    private List<TrioCraftingRow> generateTrioCraftingRowByType(OtherGameDataController.DarkAltarType type)
    {
        List<TrioCraftingRow> rows = new List<TrioCraftingRow>();

        OtherGameDataController.DarkAltarType selectedTrioType = OtherGameDataController.DarkAltarType.Orra;
        if (Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON)
        {
            selectedTrioType = OtherGameDataController.DarkAltarType.Mevor;
        }
        else if (Inventory.SelectedItemObj.isArtifact && Inventory.SelectedItemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ACCESSORY)
        {
            selectedTrioType = OtherGameDataController.DarkAltarType.Edwin;
        }

        int highestFloor = 1;
        if (type == OtherGameDataController.DarkAltarType.Orra)
        {
            highestFloor = PlayerDataController.PDM.currentPlayerData.highestOrraFloor;
        }
        else if (type == OtherGameDataController.DarkAltarType.Mevor)
        {
            highestFloor = PlayerDataController.PDM.currentPlayerData.highestMevorFloor;
        }
        else if (type == OtherGameDataController.DarkAltarType.Edwin)
        {
            highestFloor = PlayerDataController.PDM.currentPlayerData.highestEdwinFloor;
        }

        var trioAttributes = AttributesManager.ATRM.getRelatedTrioCraftingAttributeByType(selectedTrioType, highestFloor);
        foreach (var atrr in trioAttributes)
        {
            var row = new TrioCraftingRow();
            // Each row's title is the attribute text rendered for the floor reached, with the
            // TRIO_CRAFT added type.
            row.title = AttributesManager.ATRM.getTextByAttribute(atrr, 0, true, highestFloor, true, false, null, null, null,
                ArtifactAttribute.AddedType.TRIO_CRAFT);
            row.attriubteType = atrr.attributeType;
            // unlockedLevel is stored on the row, but updateTrioCraftingContent reads
            // trioCraftUnlockLevel from the base attribute instead.
            row.unlockedLevel = atrr.trioCraftUnlockLevel;
            rows.Add(row);
        }

        return rows;
    }

    /// <summary>
    /// Needs a selected artifact; Update hides the button that calls this when none is selected.
    /// </summary>
    public void showAllPossibleAugmentionModal()
    {
        ScreenManager.showAllPossibleAugmentionModal(Inventory.SelectedItemObj.ArtifactObject);
    }

    public void showAllPossibleMutationModal()
    {
        ScreenManager.showAllPossibleMutationModal(Inventory.SelectedItemObj.ArtifactObject, Inventory.SelectedItemObj.ArtifactSaveInfo);
    }

    /// <summary>
    /// The descriptors passed in only carry data. Their title, description, materials and validity
    /// are copied onto fresh prefab instances, and the old children are destroyed first.
    /// </summary>
    public void refreshSubView(GameObject contentView, List<CraftingUpgradeRow> upgradeRows)
    {
        //clear out the rows
        foreach (Transform child in contentView.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        Vector3 pos = Vector3.zero;
        // The first row sits at y = -20 and later rows step down by 120. The content height uses
        // 130 per row, so two rows give 260 and the four cursed rows give 520.
        pos.y -= 20;
        int counter = 0;
        foreach (CraftingUpgradeRow rowData in upgradeRows)
        {
            GameObject upgradeRow = Instantiate(UpgradeRowPrefab, pos, Quaternion.identity);
            upgradeRow.transform.position = pos;
            upgradeRow.transform.SetParent(contentView.transform, false);
            CraftingUpgradeRow upgradeRowScript = upgradeRow.GetComponent<CraftingUpgradeRow>();
            upgradeRowScript.titleText = rowData.titleText;
            upgradeRowScript.descText = rowData.descText;
            upgradeRowScript.matsRequired = rowData.matsRequired;
            upgradeRowScript.isValid = rowData.isValid;
            // The instance's OnClick is routed to the descriptor's Click method, because the
            // handlers attached in the show* methods live on the descriptor.
            upgradeRowScript.OnClick += new CraftingUpgradeRow.OnClickEventHandler(rowData.Click);
            upgradeRowScript.refresh();
            pos.y -= 120;
            counter++;
        }
        //dynamically adjust the scroll content height...
        int contentHeight = counter * 130;
        RectTransform rt = (RectTransform)contentView.GetComponent(typeof(RectTransform));
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, contentHeight);
        // Every rebuilt panel also refills the bag, so counts match after any spend.
        refreshInventory();
    }
}
