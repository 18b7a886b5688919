/*
 * Runs the modal dialogs of a menu scene. Most show methods first call hideAllModal, which
 * deactivates every child of ParentModalCanvas, clears the selected level and dungeon, and resets
 * the static isModalOpen flag. They then activate one modal and ModalDisabledOverlay and bind that
 * modal's buttons, removing old listeners before adding new ones. The crafting modals read
 * inventory.SelectedItemObj and, after each action, call their own refresh method and
 * craftingManager.showAugmentView. The talent loadout list is rebuilt from PlayerDataController
 * data, with confirm and name-input dialogs opened on top of it without hiding it. The coroutines
 * at the end fade the screen with the Fading component and then load a scene or switch static
 * flags in OtherGameDataController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using System.Runtime.InteropServices; //'DllImport'

public class ScreenManager : MonoBehaviour {

    /// <summary>
    /// Static, so one value is shared by every ScreenManager and persists across scene loads. Show
    /// methods set it to true, hideAllModal sets it to false, and Awake resets it for each new
    /// instance.
    /// </summary>
    public static bool isModalOpen = false;

    public MenuUIManager MenuUIManager;
    public SkillTreeViewUIManager SkillTreeViewUIManager;
    public SkillSetupUIMananger SkillSetupUIMananger;
    public ProgressSceneLoader ProgressSceneLoader;
    public GameObject ParentModalCanvas;
    public GameObject LevelModalCanvas;
    /// <summary>
    /// Private and never assigned here; hideAllModal destroys it whenever it is non-null.
    /// </summary>
    private GameObject LevelModalBossModel;
    public GameObject LevelStartBtn;
    public GameObject LevelLockBtn;
    public Text LevelLockBtnText;
    public GameObject LockedModalCanvas;
    public GameObject MessageModalCanvas;
    public Text MessageModalText;
    public Text LevelLockModalText;

    /// <summary>
    /// Sprites that swap a talent loadout slot's background between its selected and unselected
    /// look.
    /// </summary>
    public Sprite BtnSelectedBkg;
    public Sprite BtnUnSelectedBkg;

    public GameObject ItemDestoryConfirmModal;
    public GameObject TalentLoadoutDestoryConfirmModal;
    public GameObject ModalDisabledOverlay; //we cannot send the click to the other game object when a modal is open, we need to surpress it

    public CraftingManager craftingManager;

    //#Crafting
    public GameObject LockAugmentModal;
    public Button RerollAugmentButton;
    public Text RerollAugmentCost;

    public GameObject UpgradeAugmentModal;
    public Button UpgraddeAugmentOneButton;
    public TextMeshProUGUI UpgradeAugmentTextProOne;
    public TextMeshProUGUI UpgradeAugmentTextProTwo;
    public TextMeshProUGUI UpgradeAugmentTextProThree;

    public Text UpgraddeAugmentOneCost;
    public Text UpgraddeAugmentOneError;

    public Button UpgraddeAugmentTwoButton;
    public Text UpgraddeAugmentTwoCost;
    public Text UpgraddeAugmentTwoError;

    public Button UpgraddeAugmentThreeButton;
    public Text UpgradeAugmentThreeCost;
    public Text UpgraddeAugmentThreeError;

    public TrioCraftReAugController TrioReAugModal;

    /// <summary>
    /// These Buttons carry the lock actions. The matching Lock…Btn GameObjects below only show each
    /// slot's lock state through their "Image" child.
    /// </summary>
    public Button LockAugmentBtnOne;
    public Button LockAugmentBtnTwo;
    public Button LockAugmentBtnThree;

    public TextMeshProUGUI LockAugmentTextProOne;
    public TextMeshProUGUI LockAugmentTextProTwo;
    public TextMeshProUGUI LockAugmentTextProThree;

    public GameObject LockFirstBtn;
    public GameObject LockSecondBtn;
    public GameObject LockThirdBtn;

    //#Tutorial
    public GameObject TUT_LEVEL_MODAL;
    public GameObject TUT_TALENT_MODAL;
    public GameObject TUT_SKILLSETUP_MODAL;
    public GameObject TUT_MASTERY_MODAL;
    public GameObject INFO_MASTERY_MODAL;
    public GameObject TUT_STATSINFO_MODAL;
    public GameObject TUT_SKILLINFO_MODAL;
    public GameObject TUT_ARMORY_MODAL;
    public GameObject TUT_ATLAS_MODAL;
    public GameObject TUT_EssenceModal;
    public GameObject TUT_MutationModal;
    public GameObject TUT_AugmentationModal;
    public GameObject TUT_ExploreModal;
    public GameObject TUT_FavoriteItemModal;
    public GameObject TUT_FavoriteTalentModal;

    //#Armory
    public GameObject AtlasPossibleAugmentationsModal;
    public GameObject AtlasPossibleMutationsModal;

    //#Statistics
    public GameObject IdleChaosCrystalModal;

    //#World
    public GameObject TrioModalCanvas;

    //#Blessing
    public GameObject BlessingModal;
    public Text BlessingModalTitle;
    public Text BlessingModalDescription;
    public Image BlessingModalIcon;

    //#talent
    public GameObject TalentsLoadoutModal;
    public GameObject TalentsLoadoutContainer;
    public GameObject SkillBtnPrefab;
    public GameObject TalentsResetModal;

    //#Input
    public GameObject InputModal;
    public InputField InputModalInputField;
    public Button InputModalConfirmBtn;

    //#Inventory
    public Assets.FantasyInventory.Scripts.Interface.Inventory inventory;

    /// <summary>
    /// Binds to a native function named SaveFileCaptureClick that is linked into the player binary,
    /// which is what the "__Internal" library name means to Unity.
    /// </summary>
    [DllImport("__Internal", CharSet = CharSet.Ansi, ExactSpelling = false)]
    private static extern void SaveFileCaptureClick(string code);

    public void showLockedModal(string message) {
        hideAllModal();

        LockedModalCanvas.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        LevelLockModalText.text = message;
        isModalOpen = true;
    }

    public void showMessageModal(string message) {
        hideAllModal();

        MessageModalCanvas.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        MessageModalText.text = message;
        isModalOpen = true;
    }

    /// <summary>
    /// ItemDestoryConfirmModal is one shared dialog for every sell confirmation. Each caller
    /// rewrites its text and replaces the BtnYes listener, so only the action from the most recent
    /// opening runs.
    /// </summary>
    public void showItemDestroyConfirmModal() {
        hideAllModal();
        ItemDestoryConfirmModal.transform.Find("Description").GetComponent<Text>().text =
            "Are you sure you want to sell this item?";
        // Without clearing first, each opening would add another listener, and one Yes click would
        // run every earlier sell action as well.
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.RemoveAllListeners();
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.AddListener(
            () => {
                // SelectedItemObj is read when Yes is clicked, not when the modal opens, so a
                // selection change in between changes which item is sold.
                inventory.Sell(inventory.SelectedItemObj);
            });

        ItemDestoryConfirmModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    /// <summary>
    /// Skips hideAllModal, so the talent loadout modal stays visible behind this confirmation. The
    /// index is captured so Yes deletes the slot the remove button belonged to.
    /// </summary>
    public void showTalentLoadoutDestroyConfirmModal(int index) {
        TalentLoadoutDestoryConfirmModal.transform.Find("Description").GetComponent<Text>().text =
            "Are you sure you want to delete this loadout?";
        TalentLoadoutDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.RemoveAllListeners();
        TalentLoadoutDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.AddListener(
            () => {
                TalentLoadoutDestoryConfirmModal.SetActive(false);
                removeAndUpdateSkillTreeLoadOutByIndex(index);
            });

        TalentLoadoutDestoryConfirmModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    /// <summary>
    /// Same shared confirmation dialog as showItemDestroyConfirmModal, with Yes bound to selling in
    /// bulk through inventory.SellAllCommon.
    /// </summary>
    public void showSellAllCommonModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        ItemDestoryConfirmModal.transform.Find("Description").GetComponent<Text>().text =
            "Are you sure you want to sell all Uncommon items?";
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.RemoveAllListeners();
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.AddListener(
            () => {
                inventory.SellAllCommon();
            });

        ItemDestoryConfirmModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showSellAllNonePerfectModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        ItemDestoryConfirmModal.transform.Find("Description").GetComponent<Text>().text =
            "Are you sure you want to sell all non-perfect items?";
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.RemoveAllListeners();
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.AddListener(
            () => {
                inventory.SellAllNonPerfect();
            });

        ItemDestoryConfirmModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showSellAllCorrupted() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        ItemDestoryConfirmModal.transform.Find("Description").GetComponent<Text>().text =
            "Are you sure you want to sell all corrupted items?";
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.RemoveAllListeners();
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.AddListener(
            () => {
                inventory.SellAllCorrupted();
            });

        ItemDestoryConfirmModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    public void showSellAllNoneFavorited() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        ItemDestoryConfirmModal.transform.Find("Description").GetComponent<Text>().text =
            "Are you sure you want to sell all non-favorited items?";
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.RemoveAllListeners();
        ItemDestoryConfirmModal.transform.Find("BtnYes").GetComponent<Button>().onClick.AddListener(
            () => {
                inventory.SellAllNoneFavorited();
            });

        ItemDestoryConfirmModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// After activating the controller's GameObject and the overlay, passes the artifact's save
    /// data, base attribute and highest floor to its initalize method.
    /// </summary>
    public void showTrioReAugmentationModal(ArtifactSaveInfo saveInfo, ArtifactAttribute baseAttribute, int highestFloor) {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        
        TrioReAugModal.gameObject.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        TrioReAugModal.initalize(saveInfo, baseAttribute, highestFloor);
    }

    public void showLockAugmentationModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);

        refreshLockAugmentationModal();

        LockAugmentModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the lock/reroll modal for the selected item. Returns early with no changes when
    /// nothing is selected. Every handler bound here calls this method again, so the display and
    /// listeners always reflect the item's latest state.
    /// </summary>
    public void refreshLockAugmentationModal() {
        // i is the 1-based position of an augmentation among the item's augmentation attributes.
        // It maps the first three, in save order, to lock slots 1 to 3.
        int i = 1;
        if (inventory.SelectedItemObj == null) {
            return;
        }
        // Stays true only if every augmentation attribute is locked, or if there are none. It then
        // disables reroll below.
        bool isAllMax = true;
        // Non-augmentation attributes are skipped and do not advance i. With attributes [base,
        // aug, mutation, aug], the two augs fill slots 1 and 2.
        foreach(ArtifactSaveAttribute saveAttribute in inventory.SelectedItemObj.ArtifactSaveInfo.SaveAttributes) {
            if (saveAttribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION) {
                if (i == 1) {
                    LockFirstBtn.transform.Find("Image").gameObject.SetActive(saveAttribute.isLocked);
                } else if (i == 2) {
                    LockSecondBtn.transform.Find("Image").gameObject.SetActive(saveAttribute.isLocked);
                } else if (i == 3) {
                    LockThirdBtn.transform.Find("Image").gameObject.SetActive(saveAttribute.isLocked);
                }
                i = i + 1;
                if (!saveAttribute.isLocked) {
                    isAllMax = false;
                }
            }
        }

        // The indexing below needs at least three entries in this list, one per text slot.
        List<string> currentAugTexts = AttributesManager.ATRM.getAugmentationTextBySaveInfo(
            inventory.SelectedItemObj.ArtifactSaveInfo,
            true
        );

        LockAugmentTextProOne.text = currentAugTexts[0];
        LockAugmentTextProTwo.text = currentAugTexts[1];
        LockAugmentTextProThree.text = currentAugTexts[2];

        //setup the button
        int rerollCost = OtherGameDataController.getREAugmentCostByArtifact(inventory.SelectedItemObj.ArtifactObject, inventory.SelectedItemObj.ArtifactSaveInfo);
        // With format "n0", the cost shows with group separators and no decimals; under an English
        // culture, 1500 shows as "1,500".
        RerollAugmentCost.text = rerollCost.ToString("n0");
        // Disabled when every augmentation is locked or the player owns less GOLD than the cost.
        // For example, cost 1500 with 1200 gold owned makes the button non-interactable.
        RerollAugmentButton.interactable = !(
            isAllMax || (MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD") < rerollCost)
        );
        // Clearing first matters because this method runs again after every click; otherwise each
        // refresh would stack one more Augment call per click.
        RerollAugmentButton.onClick.RemoveAllListeners();
        RerollAugmentButton.onClick.AddListener(
            () => {
                inventory.Augment(false);
                AudioManager.PlayOneShotAudio("ARMORY_AUGMENT", -1);
                refreshLockAugmentationModal();
                craftingManager.showAugmentView();
            });

        // Each lock button passes its fixed 1-based slot to inventory.LockAugment, then refreshes
        // this modal and the augment view so the lock icons and reroll state update.
        LockAugmentBtnOne.onClick.RemoveAllListeners();
        LockAugmentBtnOne.onClick.AddListener(
            () => {
                inventory.LockAugment(1);
                refreshLockAugmentationModal();
                craftingManager.showAugmentView();
            });

        LockAugmentBtnTwo.onClick.RemoveAllListeners();
        LockAugmentBtnTwo.onClick.AddListener(
            () => {
                inventory.LockAugment(2);
                refreshLockAugmentationModal();
                craftingManager.showAugmentView();
            });

        LockAugmentBtnThree.onClick.RemoveAllListeners();
        LockAugmentBtnThree.onClick.AddListener(
            () => {
                inventory.LockAugment(3);
                refreshLockAugmentationModal();
                craftingManager.showAugmentView();
            });
    }

    public void showUpgradeAugmentationModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);

        refreshUpgradeAugmentationModal();

        UpgradeAugmentModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// Expects inventory.SelectedItemObj to be set, because it is dereferenced with no null check.
    /// Rebuilds the three text rows and then the three upgrade rows.
    /// </summary>
    public void refreshUpgradeAugmentationModal() {
        //Set current augs
        List<string> currentAugTexts = AttributesManager.ATRM.getAugmentationTextBySaveInfo(
            inventory.SelectedItemObj.ArtifactSaveInfo,
            true
        );

        // Slot texts come from indices 0 to 2, so the list needs at least three entries.
        UpgradeAugmentTextProOne.text = currentAugTexts[0];
        UpgradeAugmentTextProTwo.text = currentAugTexts[1];
        UpgradeAugmentTextProThree.text = currentAugTexts[2];

        //Setup the button
        StackableMaterial reAugMaterial = MaterialDataController.MATDM.getMaterialByKey(
            "THE_MAKER"
        );

        // Row n gets artifactAttributes[n-1] and save index n, so the list also needs at least
        // three augmentation attributes.
        List<ArtifactAttribute> artifactAttributes = AttributesManager.ATRM.getAugmentationAttributesBySaveInfo(
            inventory.SelectedItemObj.ArtifactSaveInfo
        );
        displayUpgradeAugRow(
            artifactAttributes[0], 1, UpgraddeAugmentOneCost, UpgraddeAugmentOneError, UpgraddeAugmentOneButton);
        displayUpgradeAugRow(
            artifactAttributes[1], 2, UpgraddeAugmentTwoCost, UpgraddeAugmentTwoError, UpgraddeAugmentTwoButton);
        displayUpgradeAugRow(
            artifactAttributes[2], 3, UpgradeAugmentThreeCost, UpgraddeAugmentThreeError, UpgraddeAugmentThreeButton);
    }

    /// <summary>
    /// Fills one upgrade row: the cost in THE_MAKER material, a max-tier message, whether the
    /// button can be clicked, and its click action. augSaveIndex is 1-based, matching the row
    /// number.
    /// </summary>
    private void displayUpgradeAugRow(ArtifactAttribute attribute, int augSaveIndex, Text CostText, Text ErrorText, Button Button) {
        StackableMaterial mat = MaterialDataController.MATDM.getMaterialByKey("THE_MAKER");

        ArtifactSaveAttribute savedAugAttribute = AttributesManager.ATRM.getAugmentationSavedAttributesByIndex(
            inventory.SelectedItemObj.ArtifactSaveInfo,
            augSaveIndex
        );

        // A tier at or above CRAFTING_MAX_AUG_TIER counts as maxed, so a value past the cap is
        // still treated as max.
        bool isMaxTier = (savedAugAttribute.tier >= OtherGameDataController.CRAFTING_MAX_AUG_TIER);
        int numNeeded = mat.GetNumNeeded(
            mat,
            inventory.SelectedItemObj.ArtifactObject,
            inventory.SelectedItemObj.ArtifactSaveInfo,
            attribute,
            savedAugAttribute
        );
        // The cost is shown even at max tier, while the error text and the disabled button block
        // the upgrade.
        CostText.text = numNeeded.ToString();
        ErrorText.text = isMaxTier ? "Maximum tier reached" : string.Empty;
        // Disabled at max tier or when owned THE_MAKER is below the cost. For example, needing 3
        // with 2 owned disables the button.
        Button.interactable = !(
            isMaxTier || (MaterialDataController.MATDM.getMaterialOwnedByKey("THE_MAKER") < numNeeded)
        );
        // Removing old listeners keeps one action per button, since
        // refreshUpgradeAugmentationModal rebinds all three rows after every upgrade.
        Button.onClick.RemoveAllListeners();
        Button.onClick.AddListener(
            () => {
                // savedAugAttribute is a local captured by the lambda, so the ref passes that
                // captured variable. Whatever useMaterialOnArtifact assigns to it stays with this
                // closure, and the refresh that follows re-reads the attributes from the save info
                // anyway.
                craftingManager.useMaterialOnArtifact(mat.Key, ref savedAugAttribute, attribute);
                refreshUpgradeAugmentationModal();
                craftingManager.showAugmentView();
                AudioManager.PlayOneShotAudio("ARMORY_AUGMENT", -1);
            });
    }

    /// <summary>
    /// The description always gets "Lasts for one battle" appended on a new line after the blessing
    /// text.
    /// </summary>
    public void showBlessingModal(Blessing blessing) {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        BlessingModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        BlessingModalTitle.text = blessing.Name;
        BlessingModalDescription.text = blessing.Descrption + "\nLasts for one battle";
        // The angelic sprite is the default; only the DEVIL category switches it to the demonic
        // one.
        BlessingModalIcon.sprite = BlessingManager.BLESSING_M.AngelicBlessingSprite;
        if (blessing.Category == BlessingManager.BlessingCategory.DEVIL) {
            BlessingModalIcon.sprite = BlessingManager.BLESSING_M.DemonicBlessingSprite;
        }

    }

    /// <summary>
    /// Rebuilds the loadout slots as well, using the same updateSkillTreeLoadOut call as the
    /// loadout modal.
    /// </summary>
    public void showTalentResetModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);

        TalentsResetModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        updateSkillTreeLoadOut();
    }

    /// <summary>
    /// Every opening rebuilds all slots from saved data, which also clears any previous selection
    /// and hides the Load and Save buttons.
    /// </summary>
    public void showTalentsLoadoutModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);

        TalentsLoadoutModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        updateSkillTreeLoadOut();
    }

    /// <summary>
    /// Highlights the slot whose GameObject is named "LoadoutContainer_" plus index and binds Load
    /// and Save to that index.
    /// </summary>
    public void selectLoadOutContainer(int index) {
        // First pass: reset every slot to unselected, so only one slot is highlighted after the
        // second pass.
        foreach (Transform loadOutContainerTran in this.TalentsLoadoutContainer.transform) {
            if (loadOutContainerTran.name.Contains("LoadoutContainer_")) {
                loadOutContainerTran.gameObject.GetComponent<Image>().sprite = BtnUnSelectedBkg;
            }
        }

        foreach (Transform loadOutContainerTran in this.TalentsLoadoutContainer.transform) {
            if (loadOutContainerTran.name == "LoadoutContainer_" + index) {
                // activeInHierarchy is true only while ExistingContainer and all its parents are
                // active. updateSkillTreeLoadOut turns ExistingContainer on only for slots that
                // hold a saved loadout.
                bool doesExist = loadOutContainerTran.transform.Find("ExistingContainer").gameObject.activeInHierarchy;
                loadOutContainerTran.gameObject.GetComponent<Image>().sprite = BtnSelectedBkg;

                // Load appears only for a saved slot, since there is nothing to load from an empty
                // one.
                this.TalentsLoadoutModal.transform.Find("LoadBtn").gameObject.SetActive(doesExist);
                this.TalentsLoadoutModal.transform.Find("LoadBtn").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                this.TalentsLoadoutModal.transform.Find("LoadBtn").gameObject.GetComponent<Button>().onClick.AddListener(
                    () => {
                        loadAndUpdateSkillTreeLoadOutByIndex(index);
                    });

                // Save appears for any selected slot, empty or not, so saving can create a new
                // loadout or overwrite an existing one.
                this.TalentsLoadoutModal.transform.Find("SaveBtn").gameObject.SetActive(true);
                this.TalentsLoadoutModal.transform.Find("SaveBtn").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                this.TalentsLoadoutModal.transform.Find("SaveBtn").gameObject.GetComponent<Button>().onClick.AddListener(
                    () => {
                        saveAndUpdateSkillTreeLoadOutByIndex(index);
                    });
            }
        }
    }

    /// <summary>
    /// Called from the delete confirmation. Rebuilding afterwards turns the removed slot back into
    /// its empty "new" look.
    /// </summary>
    public void removeAndUpdateSkillTreeLoadOutByIndex(int index) {
        PlayerDataController.PDM.removeSkillTreeLoadOutByIndex(index);
        updateSkillTreeLoadOut();
    }

    public void saveAndUpdateSkillTreeLoadOutByIndex(int index) {
        PlayerDataController.PDM.saveSkillTreeLoadOutByIndex(index);
        updateSkillTreeLoadOut();
    }

    /// <summary>
    /// After loading, every modal is closed and both the skill setup panel and the talent tree are
    /// rebuilt, so they show the loaded loadout.
    /// </summary>
    public void loadAndUpdateSkillTreeLoadOutByIndex(int index) {
        PlayerDataController.PDM.loadSkillTreeLoadOutByIndex(index);
        hideAllModal();
        SkillSetupUIMananger.Refresh();
        SkillTreeViewUIManager.initTalentTree();
    }

    /// <summary>
    /// Two phases: reset every slot to the empty state, then fill each slot that has a saved
    /// loadout. Load and Save are hidden because the reset also clears the selection.
    /// </summary>
    public void updateSkillTreeLoadOut() {
        //clear all
        foreach (Transform loadOutContainerTran in this.TalentsLoadoutContainer.transform) {
            // This reset uses Contains, while the fill below uses exact name equality, so slot 1
            // is never filled with slot 10's data.
            if (loadOutContainerTran.name.Contains("LoadoutContainer_")) {
                loadOutContainerTran.gameObject.GetComponent<Image>().sprite = BtnUnSelectedBkg;
                loadOutContainerTran.transform.Find("NewContainer").gameObject.SetActive(true);
                loadOutContainerTran.transform.Find("ExistingContainer").gameObject.SetActive(false);
                // The name field is locked on empty slots and unlocked again only for saved ones.
                loadOutContainerTran.transform.Find("ExistingContainer").Find("Name").GetComponent<InputField>().interactable = false;
            }
        }

        this.TalentsLoadoutModal.transform.Find("LoadBtn").gameObject.SetActive(false);
        this.TalentsLoadoutModal.transform.Find("SaveBtn").gameObject.SetActive(false);

        // Each saved loadout finds its slot by name. A loadout whose index matches no slot name is
        // not shown.
        foreach (SkillTreeLoadOutInfo SkillTreeLoadOutInfo in PlayerDataController.PDM.currentPlayerData.SkillTreeLoadOutInfo) {
            foreach (Transform loadOutContainerTran in this.TalentsLoadoutContainer.transform) {
                if (loadOutContainerTran.name == "LoadoutContainer_" + SkillTreeLoadOutInfo.index) {
                    loadOutContainerTran.transform.Find("NewContainer").gameObject.SetActive(false);
                    loadOutContainerTran.transform.Find("ExistingContainer").gameObject.SetActive(true);
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("Name").gameObject.GetComponent<InputField>().text = SkillTreeLoadOutInfo.name;
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("Name").GetComponent<InputField>().interactable = true;

                    // Each class icon shows the points that this loadout's saved tree invests in
                    // that class, not the live tree.
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("DruidSkillIcon").Find("Level").gameObject.GetComponent<Text>().text =
                        PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Druid, SkillTreeLoadOutInfo.SkillTreeSaveInfo).ToString();
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("PriestSkillIcon").Find("Level").gameObject.GetComponent<Text>().text =
                        PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Priest, SkillTreeLoadOutInfo.SkillTreeSaveInfo).ToString();
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("OcctSkillIcon").Find("Level").gameObject.GetComponent<Text>().text =
                        PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Occultist, SkillTreeLoadOutInfo.SkillTreeSaveInfo).ToString();

                    loadOutContainerTran.transform.Find("ExistingContainer").Find("RemoveBtn").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    // The lambda captures the per-iteration foreach variable, so each remove
                    // button asks to delete its own loadout's index.
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("RemoveBtn").gameObject.GetComponent<Button>().onClick.AddListener(
                        () => {
                            showTalentLoadoutDestroyConfirmModal(SkillTreeLoadOutInfo.index);
                        });

                    Transform skillSetupListContainer = loadOutContainerTran.transform.Find("ExistingContainer").Find("SkillSetupListContainer");
                    // The position index passed to addSkillstoUI, so icons line up left to right
                    // in skill-binding order.
                    int skillListIndex = 0;
                    // Skill icons are added to this container on every refresh, so the earlier
                    // ones are removed first.
                    foreach (Transform oldSkillIcon in skillSetupListContainer) {
                        // Destroy is deferred until the end of the frame, so destroying children
                        // while iterating the Transform does not break the loop.
                        Destroy(oldSkillIcon.gameObject);
                    }
                    foreach (string skillKey in SkillTreeLoadOutInfo.skillBindingInfo) {
                        Skill skill = SkillDataController.SDM.getSkillByKey(skillKey);
                        addSkillstoUI(skill, skillSetupListContainer, skillListIndex);
                        skillListIndex++;
                    }

                    // The edit button opens the shared input modal over this list. Confirming
                    // renames this loadout and rebuilds the list.
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("EditBtn").GetComponent<Button>().onClick.RemoveAllListeners();
                    loadOutContainerTran.transform.Find("ExistingContainer").Find("EditBtn").GetComponent<Button>().onClick.AddListener(
                        () => {
                            showTalentInputModal("Edit Loadout Name", SkillTreeLoadOutInfo.index);
                        });
                }
            }
        }
    }

    /// <summary>
    /// Builds one display-only skill icon. Cooldown, mana and hotkey overlays are cleared or hidden
    /// and click listeners are removed.
    /// </summary>
    private void addSkillstoUI(Skill skill, Transform parentContainer, int index) {
        Vector3 newPos = Vector3.zero;
        // Horizontal spacing of 33 units starting at 10. For example, index 0 is at x=10 and index
        // 2 at x=76, and every icon is at y=-6.
        newPos.x += (33 * index) + 10;
        newPos.y -= 6;
        GameObject container = Instantiate(SkillBtnPrefab, newPos, Quaternion.identity);
        container.transform.localScale = new Vector3(.75f, .75f, .75f);
        container.transform.position = newPos;
        // With worldPositionStays false, the position and 0.75 scale set above become local values
        // under the container.
        container.transform.SetParent(parentContainer, false);
        Image cdO = container.transform.Find("Container").transform.Find("CooldownOverlay").gameObject.GetComponent<Image>();
        cdO.fillAmount = 0;
        container.transform.Find("Container").transform.Find("ManaOverlay").gameObject.SetActive(false);

        container.transform.Find("Container").Find("Hotkey").gameObject.SetActive(false);
        container.GetComponent<Button>().onClick.RemoveAllListeners();

        // A null skill, for example an empty binding, renders as a black tile with no sprite.
        // Otherwise the GameObject takes the skill key as its name.
        if (skill != null) {
            container.name = skill.Key;
            container.transform.Find("Container").GetComponent<Image>().sprite = skill.Icon;
            skill.cooldownRemaining = 0;
        } else {
            container.transform.Find("Container").GetComponent<Image>().sprite = null;
            container.transform.Find("Container").GetComponent<Image>().color = OtherGameDataController.BlackColor;
        }
    }

    /// <summary>
    /// Does not call hideAllModal, so the loadout modal underneath stays open. Confirm saves the
    /// field's current text as the name at index, rebuilds the list and hides only this input
    /// modal.
    /// </summary>
    public void showTalentInputModal(string title, int index) {
        InputModal.transform.Find("Title").GetComponent<Text>().text = title;
        InputModalConfirmBtn.onClick.RemoveAllListeners();
        InputModalConfirmBtn.onClick.AddListener(
            () => {
                PlayerDataController.PDM.UpdateSkillTreeLoadOutNameByIndex(InputModalInputField.text, index);
                updateSkillTreeLoadOut();
                hideInputModal();
            });
        InputModal.SetActive(true);
    }

    /// <summary>
    /// Same shared input modal as the talent version, but confirm renames an equipment loadout and
    /// refreshes nothing here.
    /// </summary>
    public void showEquipmentInputModal(string title, int index) {
        InputModal.transform.Find("Title").GetComponent<Text>().text = title;
        InputModalConfirmBtn.onClick.RemoveAllListeners();
        InputModalConfirmBtn.onClick.AddListener(
            () => {
                PlayerDataController.PDM.UpdateEquipmentLoadOutNameByIndex(InputModalInputField.text, index);
                hideInputModal();
            });
        InputModal.SetActive(true);
    }

    public void hideInputModal() {
        InputModal.SetActive(false);
    }

    /// <summary>
    /// The tutorial and info openers all follow the same pattern. Some also set a "has seen" flag
    /// on the player data; only the level, skill setup and mastery ones call SavePlayerData here as
    /// well.
    /// </summary>
    public void showTutEssenceModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_EssenceModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showTutMutationModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_MutationModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showTutAugmentationModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_AugmentationModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showTUT_ExploreModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_ExploreModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showTUT_FavoriteItemModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_FavoriteItemModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showTUT_FavoriteTalentModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_FavoriteTalentModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showTutLevelModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_LEVEL_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;

        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenLevelTUT = true;
        // Writes the flag just set to the save. Openers that skip this call only change the flag
        // in memory.
        PlayerDataController.PDM.SavePlayerData(false);
    }

    public void showTutSkillSetupModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_SKILLSETUP_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenSkillSetUpTUT = true;
        PlayerDataController.PDM.SavePlayerData(false);
        isModalOpen = true;
    }

    public void showTutTalentMasteryModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_MASTERY_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenMasteryTut = true;
        PlayerDataController.PDM.SavePlayerData(false);
        isModalOpen = true;
    }

    /// <summary>
    /// Opens the mastery panel as information and leaves hasSeenMasteryTut unchanged.
    /// </summary>
    public void showInfoTalentMasteryModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        INFO_MASTERY_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        //dont mark as seen
        isModalOpen = true;
    }

    public void showTutTalentModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_TALENT_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenTalentTUT = true;
    }

    public void showTutStatsInfoModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_STATSINFO_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenStatsTUT = true;
        isModalOpen = true;
    }

    public void showTutSkillInfoModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_SKILLINFO_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenSkillTUT = true;
        isModalOpen = true;
    }

    public void showTutArmoryModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_ARMORY_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenArmoryTUT = true;
        isModalOpen = true;
    }

    /// <summary>
    /// One opening marks both the atlas info flag and the atlas flag as seen.
    /// </summary>
    public void showTutAtlasModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        TUT_ATLAS_MODAL.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        //mark TUT as seen
        PlayerDataController.PDM.currentPlayerData.hasSeenAtlasInfoTUT = true;
        PlayerDataController.PDM.currentPlayerData.hasSeenAtlasTUT = true;
        isModalOpen = true;
    }

    /// <summary>
    /// bossId is left empty when no level is selected; otherwise it takes the first boss of the
    /// first difficulty. It must be read before hideAllModal sets CurrentLevel to null.
    /// </summary>
    public void jumpToAtlas() {
        string bossId = string.Empty;
        if (LevelDataController.LDM.CurrentLevel != null) {
            bossId = LevelDataController.LDM.CurrentLevel.Difficulties[0].Bosses[0];
        }
        hideAllModal();
        MenuUIManager.showStatsView();
    }

    /// <summary>
    /// The three dark altar openers share TrioModalCanvas. They differ only in the DAType written
    /// to LevelDataController before the canvas is shown.
    /// </summary>
    public void showOrraModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        LevelDataController.LDM.DAType = OtherGameDataController.DarkAltarType.Orra;
        TrioModalCanvas.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showMevorModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        LevelDataController.LDM.DAType = OtherGameDataController.DarkAltarType.Mevor;
        TrioModalCanvas.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
        isModalOpen = true;
    }

    public void showEdwinModal() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        LevelDataController.LDM.DAType = OtherGameDataController.DarkAltarType.Edwin;
        TrioModalCanvas.SetActive(true);
        isModalOpen = true;
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// Every show method that calls this does so first, because any modal activated before this
    /// loop would be turned off again if it sits under ParentModalCanvas.
    /// </summary>
    public void hideAllModal() {
        if (LevelModalBossModel != null) {
            Destroy(LevelModalBossModel);
        }
        // Only direct children are deactivated; their own children keep their active flags for the
        // next time the parent is shown.
        foreach (Transform child in ParentModalCanvas.transform) {
            child.gameObject.SetActive(false);
        }
        // Closing any modal, or opening one through this method, drops the selected level and
        // dungeon.
        LevelDataController.LDM.CurrentLevel = null;
        LevelDataController.LDM.CurrentDungeon = null;
        isModalOpen = false;
    }

    public void hideTalentLoadoutDestroyConfirmationModal() {
        TalentLoadoutDestoryConfirmModal.SetActive(false);
    }

    /// <summary>
    /// Lists the reroll augmentation pool as lines of the form "+ text". For example, two
    /// attributes give "+ A\n+ B\n".
    /// </summary>
    public void showAllPossibleAugmentionModal(Artifact artifact) {
        hideAllModal();
        isModalOpen = true;
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);

        List<ArtifactAttribute> rerollAugmentPool = AttributesManager.ATRM.getPossibleAugmentation();
        string resultText = string.Empty;
        foreach (ArtifactAttribute attribute in rerollAugmentPool) {
            resultText += "+ ";
            resultText += AttributesManager.ATRM.getBasicTextByAttribute(attribute, null);
            resultText += "\n";
        }

        AtlasPossibleAugmentationsModal.transform.Find("Scroll View").Find("Viewport").Find("Desc").GetComponent<TextMeshProUGUI>().text = resultText;
        RectTransform rectTransform = AtlasPossibleAugmentationsModal.transform.Find("Scroll View").Find("Viewport").Find("Desc").GetComponent<RectTransform>();
        // Sets the text's y anchor to 0 so a long list opens scrolled to the top instead of where
        // it was last left.
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0f);
        AtlasPossibleAugmentationsModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// Lists the mutation pool from the call with false as "+" lines, followed by the pool from the
    /// call with true as "-" lines. artifactSaveInfo defaults to null when only the artifact is
    /// known.
    /// </summary>
    public void showAllPossibleMutationModal(Artifact artifact, ArtifactSaveInfo artifactSaveInfo = null) {
        hideAllModal();
        isModalOpen = true;
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);

        List<ArtifactAttribute> defaultMutationPool = AttributesManager.ATRM.getMutationPoolByArtifact(
            artifact,
            artifactSaveInfo,
            false
        );
        List<ArtifactAttribute> forbiddenMutationPool = AttributesManager.ATRM.getMutationPoolByArtifact(
            artifact,
            artifactSaveInfo,
            true
        );
        string resultText = string.Empty;
        foreach (ArtifactAttribute attribute in defaultMutationPool) {
            resultText += "+ ";
            resultText += AttributesManager.ATRM.getBasicTextByAttribute(attribute, null);
            resultText += "\n";
        }
        foreach (ArtifactAttribute attribute in forbiddenMutationPool) {
            resultText += "- ";
            resultText += AttributesManager.ATRM.getBasicTextByAttribute(attribute, null);
            resultText += "\n";
        }

        AtlasPossibleMutationsModal.transform.Find("Scroll View").Find("Viewport").Find("Desc").GetComponent<TextMeshProUGUI>().text = resultText;
        RectTransform rectTransform = AtlasPossibleMutationsModal.transform.Find("Scroll View").Find("Viewport").Find("Desc").GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0f);
        AtlasPossibleMutationsModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// Static fields outlive scene loads, so each new instance clears isModalOpen left over from an
    /// earlier scene.
    /// </summary>
    void Awake() {
        isModalOpen = false;
    }

    public void showChaosCrystalIdle() {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);

        IdleChaosCrystalModal.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    public void backToMenu() {
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        // Cancels any fade still running on this component, so two fades cannot race to load
        // different scenes.
        StopAllCoroutines();
        StartCoroutine(fadeAndChangeScene("0_0_welcome"));
    }

    public void goToWorldView() {
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        StopAllCoroutines();
        StartCoroutine(fadeAndChangeScene("1_0_world"));
    }

    /// <summary>
    /// BeginFade(1) returns the fade duration, and the scene loads only after that many seconds.
    /// The Fading component is disabled first, so it stops affecting the screen while loading.
    /// </summary>
    public IEnumerator fadeAndChangeScene(string scene) {
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        GetComponent<Fading>().enabled = false;
        ProgressSceneLoader.LoadScene(scene);
    }

    /// <summary>
    /// Fades out, switches the two static flags, then fades back in with -1. The midnight state is
    /// isInGate false and isInMidnight true.
    /// </summary>
    public IEnumerator fadeAndChangeToMidnight() {
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        OtherGameDataController.isInGate = false;
        OtherGameDataController.isInMidnight = true;
        GetComponent<Fading>().BeginFade(-1);
    }

    /// <summary>
    /// The gate state is the reverse: isInGate true and isInMidnight false.
    /// </summary>
    public IEnumerator fadeAndChangeToGate() {
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        OtherGameDataController.isInGate = true;
        OtherGameDataController.isInMidnight = false;
        GetComponent<Fading>().BeginFade(-1);
    }

    /// <summary>
    /// The normal state clears both flags, so none of these three coroutines leaves both flags
    /// true.
    /// </summary>
    public IEnumerator fadeAndChangeToNormal() {
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        OtherGameDataController.isInGate = false;
        OtherGameDataController.isInMidnight = false;
        GetComponent<Fading>().BeginFade(-1);
    }

}
