/*
 * Shows a searchable catalogue of discoverable artifacts, filtered by one slot type, optional
 * subtype toggles and a search string, plus a detail panel with drop source, drop chance and
 * purchase options for the selected artifact. OnEnable rebuilds the artifact list and lock flags,
 * then resets the filters. Each filter handler changes its state and calls refreshItemAtlas, which
 * recolours the filter buttons, rebuilds the grid cells and finally calls refreshArtifactInfoView.
 * Clicking a cell sets selectedArtifact and redraws only the detail panel. Purchases check owned
 * materials, grant a generated artifact, deduct the cost and redraw the panel.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemAtlasUIManager : MonoBehaviour
{
    /// <summary>
    /// Used to open the augmentation and mutation modals and to switch to the world view from the
    /// quick-travel button.
    /// </summary>
    public ScreenManager ScreenManager;
    /// <summary>
    /// Instantiated once per listed artifact. The root needs a Button, and it needs children named
    /// "Icon" and "Shadow" with Image components, because refreshItemAtlas looks them up by name.
    /// </summary>
    public GameObject ItemAtlasItemPreab;
    /// <summary>
    /// Filler cell, instantiated only to pad the grid up to MinRows.
    /// </summary>
    public GameObject CellPrefab;

    /// <summary>
    /// Discoverable artifacts, rebuilt by initItemAtlas. Every refresh filters from this list, so
    /// filters never shrink it permanently.
    /// </summary>
    private List<Artifact> fullArtifacts;
    public GameObject filterEmptyContainer;
    public ScrollRect ScrollRect;
    public GridLayoutGroup Grid;
    /// <summary>
    /// Padding to this row count happens only when Grid uses FixedRowCount and this value is above
    /// zero.
    /// </summary>
    public int MinRows = 0;

    public GameObject itemInfoEmptyContainer;
    public GameObject itemInfoContainer;
    /// <summary>
    /// The artifact the detail panel shows. It is set by selectArtifact and by the divine toggle,
    /// and cleared by resetFiltersState; a null value shows the selection prompt.
    /// </summary>
    public Artifact selectedArtifact;
    public Text Name;
    public TMPro.TextMeshProUGUI DescriptionTextMeshPro;
    public Text UniqueText;
    public Image Icon;
    public Image Frame;
    public Image ArtifactTypeIcon;
    public Image ChaoticIcon;
    public Image DivineIcon;
    public Text ExtraInfoText;
    public Text DivineBtnText;

    public GameObject itemInfoControlButtonsContainer;
    public Button DivineBtn;
    public Button PossibleAugmentationBtn;
    public Button PossibleMutationBtn;
    public Button QuickTravelBtn;
    public Button CursedPurchaseBtn;
    public GameObject SoulPurchaseContainer;
    public Button SoulPurchaseBtn;
    public TextMeshProUGUI SoulPurchaseBtnText;
    public TextMeshProUGUI CursedPurchaseBtnCostText;
    public GameObject PurchaseBtnUnlocked;
    public GameObject PurchaseBtnLocked;
    public Image PurchaseBtnImg;
    public GlobalMaterialDisplay purchaseMaterialDisplay;
    public GlobalMaterialDisplay CursedSoulDisplay;

    public LocalizedText QuickTravelBtnText; 

    private List<Artifact> filteredArtifacts;
    /// <summary>
    /// Only one slot type is active at a time. It starts at WEAPON and returns to WEAPON whenever
    /// the filters are reset.
    /// </summary>
    private Artifact.ArtifactSlotType currentSlotTypeFilter = Artifact.ArtifactSlotType.WEAPON;
    /// <summary>
    /// Toggled subtypes. An empty list lets every subtype of the current slot through. It is
    /// cleared whenever the slot type changes.
    /// </summary>
    private List<Artifact.ArtifactType> currentSubTypeFilters = new List<Artifact.ArtifactType>();
    /// <summary>
    /// Compared case-insensitively. An empty string matches every artifact, because Contains("") is
    /// true.
    /// </summary>
    private string searchString = string.Empty;
    /// <summary>
    /// True while the panel shows a divine counterpart reached through the divine button. The panel
    /// forces it back to false whenever the selected artifact is not divine.
    /// </summary>
    private bool isShowingDivine = false;

    public GameObject filterBtnSlotTypeWeapon;
    public GameObject filterSubTypeWeaponContainer;
    public GameObject filterSubTypeWeapon_AXE_BTN;
    public GameObject filterSubTypeWeapon_SWORD_BTN;
    public GameObject filterSubTypeWeapon_WAND_BTN;
    public GameObject filterSubTypeWeapon_BOW_BTN;
    public GameObject filterSubTypeWeapon_DAGGER_BTN;
    public GameObject filterSubTypeWeapon_CLAW_BTN;
    public GameObject filterSubTypeWeapon_ARROW_BTN;
    public GameObject filterSubTypeWeapon_STAFF_BTN;
    public GameObject filterSubTypeWeapon_HAMMER_BTN;

    public GameObject filterBtnSlotTypeArmor;
    public GameObject filterSubTypeArmorContainer;
    /// <summary>
    /// The armor and accessory subtype buttons share the filterSubTypeWeapon_ prefix. Each one is
    /// tied to its own ArtifactType only by the matching line in refreshItemAtlas.
    /// </summary>
    public GameObject filterSubTypeWeapon_BODYARMOR_BTN;
    public GameObject filterSubTypeWeapon_PANTS_BTN;
    public GameObject filterSubTypeWeapon_SHIELDS_BTN;
    public GameObject filterSubTypeWeapon_HELM_BTN;
    public GameObject filterSubTypeWeapon_GLOVE_BTN;
    public GameObject filterSubTypeWeapon_BELT_BTN;
    public GameObject filterSubTypeWeapon_BOOT_BTN;

    public GameObject filterBtnSlotTypeAccessory;
    public GameObject filterSubTypeAccessoryContainer;
    public GameObject filterSubTypeWeapon_RING_BTN;
    public GameObject filterSubTypeWeapon_AMULET_BTN;
    public GameObject filterSubTypeWeapon_RELIC_BTN;

    public Sprite BtnSelectedBkg;
    public Sprite BtnUnSelectedBkg;
    public Sprite LockedIcon;
    /// <summary>
    /// Shadow tint that refreshItemAtlas gives a cell when its artifact is locked.
    /// </summary>
    private Color32 LockedShadowColor = new Color32(75, 75, 57, 255);

    /// <summary>
    /// Tint for a subtype button whose type is in currentSubTypeFilters; the unselected tint is
    /// plain white.
    /// </summary>
    private Color32 filterSubTypeSelectedColor = new Color32(255, 162, 71, 255);
    private Color32 filterSubTypeUnSelectedColor = new Color32(255, 255, 255, 255);

    public GameObject TalentInfoTooltip;
    /// <summary>
    /// Passed by ref to the hover check every frame, so that call can keep its value from one frame
    /// to the next. It starts at -1.
    /// </summary>
    public int selectedTooltipIndex = -1;
    public Camera cam;

    /// <summary>
    /// Runs the description hover-tooltip check once per frame, after Update, against the
    /// description text's RectTransform and cam.
    /// </summary>
    void LateUpdate()
    {
        UtilsManager.checkTalentLevelItemInfoHover(DescriptionTextMeshPro, ref selectedTooltipIndex, cam, DescriptionTextMeshPro.GetComponent<RectTransform>());
    }

    /// <summary>
    /// The order matters: the list and lock flags must exist before resetFiltersState filters them.
    /// Both calls refresh the grid, so it is built twice on enable.
    /// </summary>
    void OnEnable()
    {
        initItemAtlas();
        resetFiltersState();
    }

    /// <summary>
    /// Called from OnEnable, and public so the UI can call it directly. The search text and the
    /// divine toggle are deliberately left as they are.
    /// </summary>
    public void resetFiltersState()
    {
        // The slot, subtype filters and selection are reset, but search text and the divine toggle
        // are kept.
        selectedArtifact = null;
        currentSlotTypeFilter = Artifact.ArtifactSlotType.WEAPON;
        currentSubTypeFilters.Clear();

        refreshItemAtlas();
    }

    public void initItemAtlas()
    {
        // The list is copied so the Where below does not change the data controller's list. The
        // artifact objects themselves are shared, so the lock flag set below is written onto them.
        fullArtifacts = new List<Artifact>(ArtifactDataController.ADM.artifactData.Artifacts);

        fullArtifacts = fullArtifacts.Where(artifact =>
        {
            return artifact.isDiscoverable;
        }).ToList();

        foreach (Artifact artifact in fullArtifacts)
        {
            // The lock state is computed again on every init, so artifacts unlocked since the last
            // visit show correctly.
            artifact.isLockedInAtlas = !ArtifactDataController.isArtifactUnlocked(artifact);
        }

        refreshItemAtlas();
    }

    public void refreshItemAtlas()
    {
        // Each slot button swaps between the selected and unselected sprite, and only the subtype
        // container of the active slot is shown. Every subtype button in all three containers is
        // then recoloured, hidden ones included, so no old tint stays behind.
        filterBtnSlotTypeWeapon.GetComponent<Image>().sprite = currentSlotTypeFilter == Artifact.ArtifactSlotType.WEAPON ? BtnSelectedBkg : BtnUnSelectedBkg;
        filterSubTypeWeaponContainer.SetActive(currentSlotTypeFilter == Artifact.ArtifactSlotType.WEAPON);

        filterBtnSlotTypeArmor.GetComponent<Image>().sprite = currentSlotTypeFilter == Artifact.ArtifactSlotType.ARMOR ? BtnSelectedBkg : BtnUnSelectedBkg;
        filterSubTypeArmorContainer.SetActive(currentSlotTypeFilter == Artifact.ArtifactSlotType.ARMOR);

        filterBtnSlotTypeAccessory.GetComponent<Image>().sprite = currentSlotTypeFilter == Artifact.ArtifactSlotType.ACCESSORY ? BtnSelectedBkg : BtnUnSelectedBkg;
        filterSubTypeAccessoryContainer.SetActive(currentSlotTypeFilter == Artifact.ArtifactSlotType.ACCESSORY);

        // Weapons 
        filterSubTypeWeapon_AXE_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.AXE) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_SWORD_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.SWORD) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_WAND_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.WAND) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_BOW_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.BOW) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_DAGGER_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.DAGGER) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_CLAW_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.CLAW) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_ARROW_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.ARROW) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_STAFF_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.STAFF) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_HAMMER_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.HAMMER) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);

        // Armors 
        filterSubTypeWeapon_BODYARMOR_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.BODYARMOR) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_PANTS_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.PANTS) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_SHIELDS_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.SHIELD) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_HELM_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.HELM) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_GLOVE_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.GLOVE) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_BELT_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.BELT) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_BOOT_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.BOOT) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);

        // Accessories 

        filterSubTypeWeapon_RING_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.RING) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_AMULET_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.AMULET) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        filterSubTypeWeapon_RELIC_BTN.GetComponent<Image>().color = (currentSubTypeFilters.Contains(Artifact.ArtifactType.RELIC) ? filterSubTypeSelectedColor : filterSubTypeUnSelectedColor);
        // Divine artifacts never appear in the grid and are reached only through the divine
        // button. The next filters keep the active slot and, if any subtypes are toggled, only
        // those types. For example, slot ARMOR with filters {HELM, BOOT} leaves non-divine helms
        // and boots.
        filteredArtifacts = fullArtifacts.Where(artifact =>
        {
            return !artifact.isDivine;
        }).Where(artifact =>
        {
            return artifact.SlotType == currentSlotTypeFilter;
        }).Where(artifact =>
        {
            if (currentSubTypeFilters.Count == 0)
            {
                return true;
            }
            else
            {
                return currentSubTypeFilters.Contains(artifact.Type);
            }
        }).ToList();

        // A second pass drops locked artifacts and matches the search against the artifact's entry
        // in baseArtifactSearchStringMap, not its display name. Both sides are lowercased, so
        // "Fire" matches "greater fire axe".
        filteredArtifacts = filteredArtifacts.Where(artifact =>
        {
            return !artifact.isLockedInAtlas && ArtifactDataController.ADM.baseArtifactSearchStringMap[artifact.Key].ToLower().Contains(searchString.ToLower());
        }).ToList();

        // When nothing matches, the grid is hidden and the method returns before the old cells are
        // destroyed. They stay under the hidden grid until a later refresh that finds matches. The
        // panel still refreshes, so a previous selection stays visible.
        if (filteredArtifacts.Count == 0)
        {
            filterEmptyContainer.SetActive(true);
            ScrollRect.gameObject.SetActive(false);
            refreshArtifactInfoView();
            return;
        }
        else
        {
            filterEmptyContainer.SetActive(false);
            ScrollRect.gameObject.SetActive(true);
        }

        // Sorted by name, then by hidden item level, so artifacts with the same name appear in
        // level order.
        filteredArtifacts = filteredArtifacts.OrderBy(artifact => artifact.getArtifactName()).ThenBy(artifact => artifact.getHiddenItemLevel()).ToList();

        // Destroy is deferred to the end of the frame, so destroying children while iterating the
        // transform is fine. The old cells still exist while the new ones are added below.
        foreach (Transform child in Grid.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Artifact artifact in filteredArtifacts)
        {
            GameObject item = Instantiate(ItemAtlasItemPreab, Grid.transform);

            if (artifact.isLockedInAtlas)
            {
                item.transform.Find("Icon").GetComponent<Image>().sprite = LockedIcon;
                item.transform.Find("Shadow").GetComponent<Image>().color = LockedShadowColor;
            }
            else
            {
                item.transform.Find("Icon").GetComponent<Image>().sprite = artifact.getIcon();
                item.transform.Find("Shadow").GetComponent<Image>().color = OtherGameDataController.getArtifactShineColorbyRarity(artifact.getRarity());
            }

            // Since C# 5 each foreach iteration has its own variable, so each button's lambda
            // captures its own artifact.
            Button ArtifactBtn = item.GetComponent<Button>();
            ArtifactBtn.onClick.AddListener(delegate {
                selectArtifact(artifact);
            });
        }

        // Add extra empty cells if using fixed rows + grid layout
        if (Grid.constraint == GridLayoutGroup.Constraint.FixedRowCount && MinRows > 0)
        {
            // Trace: constraintCount 4, MinRows 3 and 10 artifacts give ceil(10/4)=3 rows,
            // max(3,3)=3, totalCells 12, so 2 filler cells are added. With only 2 artifacts,
            // MinRows still forces 3 rows, which is 10 fillers.
            int columns = Grid.constraintCount;
            int totalRows = Mathf.Max(MinRows, Mathf.CeilToInt((float)filteredArtifacts.Count / columns));
            int totalCells = columns * totalRows;

            for (int i = filteredArtifacts.Count; i < totalCells; i++)
            {
                Instantiate(CellPrefab, Grid.transform);
            }

            // Force content size so scroll works properly
            RectTransform rect = Grid.GetComponent<RectTransform>();
            float cellHeight = Grid.cellSize.y;
            float spacingY = Grid.spacing.y;
            float totalHeight = totalRows * cellHeight + (totalRows - 1) * spacingY;

            float cellWidth = Grid.cellSize.x;
            float spacingX = Grid.spacing.x;
            float totalWidth = columns * cellWidth + (columns - 1) * spacingX;

            rect.sizeDelta = new Vector2(0f, totalHeight); // 0 warning is because sizeDelta.x but grid's width is dynamic so don't change it

        }

        // Filter changes don't clear selectedArtifact, so the panel keeps showing the selection
        // even when the grid no longer lists it.
        refreshArtifactInfoView();
    }

    /// <summary>
    /// Only the detail panel is redrawn; the grid and filters are left alone.
    /// </summary>
    public void selectArtifact(Artifact artifact)
    {
        selectedArtifact = artifact;
        refreshArtifactInfoView();
    }

    /// <summary>
    /// Bound to the search input. The slot and subtype filters stay as they are.
    /// </summary>
    public void filterArtifactBySearchString(string searchStringInput)
    {
        searchString = searchStringInput;

        refreshItemAtlas();
    }

    public void filterArtifactBySlotType(int slotType)
    {
        // The int comes from a UI event and is cast straight to the enum. Subtype toggles are
        // cleared because they belong to the previous slot's container.
        currentSlotTypeFilter = (Artifact.ArtifactSlotType)slotType;
        currentSubTypeFilters.Clear();

        refreshItemAtlas();
    }

    public void filterArtifactByArtifactType(int artifactType)
    {
        // Pressing the same subtype button a second time removes it. Because of the Contains
        // check, the list never holds duplicates.
        Artifact.ArtifactType artiType = (Artifact.ArtifactType)artifactType;

        if (!currentSubTypeFilters.Contains(artiType))
        {
            currentSubTypeFilters.Add(artiType);
        }
        else
        {
            currentSubTypeFilters.Remove(artiType);
        }

        refreshItemAtlas();
    }

    public void showAllPossibleAugmentionModal()
    {
        // Both modal handlers pass selectedArtifact as it stands; their buttons are hidden while
        // nothing is selected.
        ScreenManager.showAllPossibleAugmentionModal(selectedArtifact);
    }

    public void showAllPossibleMutationModal()
    {
        ScreenManager.showAllPossibleMutationModal(selectedArtifact);
    }

    /// <summary>
    /// Quits silently when the player owns less than the price. Otherwise it grants the artifact
    /// first and deducts the material afterwards. The caller redraws the panel afterwards so the
    /// affordability state updates.
    /// </summary>
    public void purchaseCursedItem(string artifactKey, string materialKey, int purchasePrice)
    {
        long ownedMatAmt = MaterialDataController.MATDM.getMaterialOwnedByKey(materialKey);

        if (ownedMatAmt < purchasePrice)
        {
            return;
        }

        // Random.Range with int arguments excludes the upper bound, so the quality is 1 to 10.
        int artifactQuality = UnityEngine.Random.Range(1, 11);

        // The options ask for the given key, the rolled quality and random attributes.
        ArtifactSaveInfo artifactSaveInfo = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>
        {
            {PlayerDataController.OPT_ART_GEN_KEY, artifactKey },
            {PlayerDataController.OPT_ART_GEN_QUALITY, artifactQuality },
            {PlayerDataController.OPT_ART_GENERATE_RANDOM_ATTR, true }
        });

        PlayerDataController.PDM.acquireAritfact(artifactSaveInfo);

        // The cost is taken by acquiring a negative amount of the same material.
        MaterialDataController.MATDM.acquireMaterial(materialKey, -purchasePrice);

        CursedSoulDisplay.triggerFlashAnimation();

        AudioManager.PlayOneShotAudio("ARMORY_AUGMENT");
    }


    public void refreshArtifactInfoView()
    {
        // Listeners are cleared before anything else. Every refresh re-adds them, so without this
        // each redraw would stack one more purchase or travel action per click.
        QuickTravelBtn.onClick.RemoveAllListeners();
        CursedPurchaseBtn.onClick.RemoveAllListeners();
        SoulPurchaseBtn.onClick.RemoveAllListeners();

        // An artifact with an empty name is treated the same as no selection.
        if (selectedArtifact == null || selectedArtifact.ArtifactName == string.Empty)
        {
            itemInfoEmptyContainer.SetActive(true);
            itemInfoEmptyContainer.GetComponent<Text>().text = "Select an artifact to view its information";

            itemInfoContainer.SetActive(false);
            itemInfoControlButtonsContainer.SetActive(false);
            DivineIcon.gameObject.SetActive(false);
            ChaoticIcon.gameObject.SetActive(false);
            itemInfoControlButtonsContainer.SetActive(false);
            return;
        }

        // Is Selected artifact a Divine?
        ColorBlock divineBtnColor = DivineBtn.colors;
        divineBtnColor.highlightedColor = isShowingDivine? OtherGameDataController.GreyColor : OtherGameDataController.WhiteColor;
        DivineBtn.colors = divineBtnColor;
        // Picking a non-divine artifact from the grid clears the flag, so the lookup below
        // searches for its divine version.
        if (!selectedArtifact.isDivine)
        {
            isShowingDivine = false;
        }

        DivineBtn.onClick.RemoveAllListeners();
        // The button always jumps to the counterpart. From normal artifact A it selects A's divine
        // version and sets the flag. The next redraw looks up the non-divine version, so a second
        // click returns to A. The label reads "Divine version" in both directions.
        Artifact foundArtifact = isShowingDivine
            ? ArtifactDataController.ADM.getNoneDivineVersion(selectedArtifact)
            : ArtifactDataController.ADM.getDivineVersion(selectedArtifact);
        if (foundArtifact == null)
        {
            DivineBtn.interactable = false;
            DivineBtnText.text = "This artifact has no divine version";

        }
        else
        {
            DivineBtn.interactable = true;
            DivineBtnText.text = "Divine version";
            DivineBtn.onClick.AddListener(delegate()
            {
                isShowingDivine = !isShowingDivine;

                selectArtifact(foundArtifact);
            });
        }


        // A locked artifact shows the "undiscovered" message, disables every action and hides
        // travel and purchase. It returns before any icon, name or drop text is written.
        if (selectedArtifact.isLockedInAtlas)
        {
            itemInfoEmptyContainer.SetActive(true);
            itemInfoEmptyContainer.GetComponent<Text>().text = "This artifact has yet to be discovered";

            QuickTravelBtn.interactable = false;
            QuickTravelBtn.gameObject.SetActive(false);
            CursedPurchaseBtn.interactable = false;
            SoulPurchaseBtn.interactable = false;

            PossibleAugmentationBtn.interactable = false;
            PossibleMutationBtn.interactable = false;

            itemInfoContainer.SetActive(false);
            itemInfoControlButtonsContainer.SetActive(true);
            purchaseMaterialDisplay.gameObject.SetActive(false);

            CursedPurchaseBtn.gameObject.SetActive(false);
            SoulPurchaseContainer.gameObject.SetActive(false);
            return;
        }
        else
        {
            itemInfoEmptyContainer.SetActive(false);
            itemInfoContainer.SetActive(true);
            itemInfoControlButtonsContainer.SetActive(true);
            QuickTravelBtn.interactable = true;
            QuickTravelBtn.gameObject.SetActive(true);
            purchaseMaterialDisplay.gameObject.SetActive(true);
            CursedPurchaseBtn.gameObject.SetActive(true);

            // Decides which currency the regular purchase button charges; see
            // getArtifactPurchaseMat for the rules.
            StackableMaterial purchaseMaterial = getArtifactPurchaseMat(selectedArtifact);

            // Let user soul purchase if ->
            // 1. This is not a cursed item 
            // 2. And have seen cursed soul tut
            bool canSoulPurchase = !(purchaseMaterial.Key == "CURSED_SOUL" || !PlayerDataController.PDM.currentPlayerData.hasSeenCursedTut);
            SoulPurchaseContainer.gameObject.SetActive(canSoulPurchase);
            if (canSoulPurchase)
            {
                // The price is a fixed config value. If the player is short, the button is
                // disabled and its text turns the error colour.
                bool haveSoulToSoulPurchase = MaterialDataController.MATDM.getMaterialOwnedByKey("CURSED_SOUL") >= GlobalConfigManager.ARTIFACT_ATLAS_PURCHASE_PRICE_CURSED_SOUL;
                SoulPurchaseBtn.interactable = haveSoulToSoulPurchase;
                SoulPurchaseBtnText.text = string.Format("{0}", GlobalConfigManager.ARTIFACT_ATLAS_PURCHASE_PRICE_CURSED_SOUL);
                SoulPurchaseBtnText.color = haveSoulToSoulPurchase
                    ? OtherGameDataController.WhiteColor
                    : OtherGameDataController.ErrorColor;

                // The listener reads selectedArtifact when clicked, then redraws so the counts and
                // colours reflect the spent material.
                SoulPurchaseBtn.onClick.AddListener(delegate {
                    purchaseCursedItem(selectedArtifact.Key, "CURSED_SOUL", GlobalConfigManager.ARTIFACT_ATLAS_PURCHASE_PRICE_CURSED_SOUL);
                    refreshArtifactInfoView();
                });
            }

            PurchaseBtnImg.sprite = purchaseMaterial.Icon;
            purchaseMaterialDisplay.key = purchaseMaterial.Key;
            purchaseMaterialDisplay.refresh();

            // purchaseable only picks the locked or unlocked button visual. Clicking still needs
            // both unlock and funds. Items bought with CURSED_SOUL use the cursed-soul price; the
            // others use ARTIFACT_ATLAS_PURCHASE_PRICE.
            bool purchaseable = isArtifactPurchaseAble(selectedArtifact);
            int purchasePrice = purchaseMaterial.Key == "CURSED_SOUL" ? GlobalConfigManager.ARTIFACT_ATLAS_PURCHASE_PRICE_CURSED_SOUL : GlobalConfigManager.ARTIFACT_ATLAS_PURCHASE_PRICE;
            bool haveMoneyToPurchase = MaterialDataController.MATDM.getMaterialOwnedByKey(purchaseMaterial.Key) >= purchasePrice;
            bool canPurchase = purchaseable && haveMoneyToPurchase;

            PurchaseBtnUnlocked.gameObject.SetActive(purchaseable);
            PurchaseBtnLocked.gameObject.SetActive(!purchaseable);

            CursedPurchaseBtn.interactable = canPurchase;
            CursedPurchaseBtnCostText.text = string.Format("{0}", purchasePrice);
            CursedPurchaseBtnCostText.color = canPurchase
                ? OtherGameDataController.WhiteColor
                : OtherGameDataController.ErrorColor;

            PossibleAugmentationBtn.interactable = true;
            PossibleMutationBtn.interactable = true;
            // The material key and price are captured from this redraw. The next redraw clears and
            // rebinds them.
            CursedPurchaseBtn.onClick.AddListener(delegate {
                purchaseCursedItem(selectedArtifact.Key, purchaseMaterial.Key, purchasePrice);
                refreshArtifactInfoView();
            });
        }

        Icon.sprite = selectedArtifact.getIcon();

        // check if this is a divine
        bool isDivineArtifact = selectedArtifact.isDivine;
        DivineIcon.gameObject.SetActive(isDivineArtifact);
        // The tooltip is set up only when a HoverTooltip exists, and it expects a BoxCollider2D on
        // the same object. The text is set even when the icon is hidden.
        if (DivineIcon.GetComponent<HoverTooltip>())
        {
            DivineIcon.GetComponent<BoxCollider2D>().enabled = true;
            DivineIcon.GetComponent<HoverTooltip>().disableHoverInfo = false;
            DivineIcon.GetComponent<HoverTooltip>().tooltipText = string.Format("<color=#FF911F>Divine Artifact</color> - This is a stronger version of {0}", selectedArtifact.getArtifactName());
        }

        bool isChaoticArtifact = selectedArtifact.isChaotic;
        ChaoticIcon.gameObject.SetActive(isChaoticArtifact);
        if (ChaoticIcon.GetComponent<HoverTooltip>())
        {
            ChaoticIcon.GetComponent<BoxCollider2D>().enabled = true;
            ChaoticIcon.GetComponent<HoverTooltip>().disableHoverInfo = false;
            ChaoticIcon.GetComponent<HoverTooltip>().tooltipText = string.Format("<color=#FF911F>Chaotic Artifact</color> - This artifact will only drop when the boss is chaotic");
        }

        UniqueText.text = ArtifactDataController.ADM.getArtifactTypeDescByArtifact(selectedArtifact);

        Name.text = selectedArtifact.getArtifactName();
        Frame.color = OtherGameDataController.getArtifactColorbyRarity(selectedArtifact.getRarity());
        Name.color = OtherGameDataController.getArtifactTextColorbyRarity(selectedArtifact.getRarity());

        List<string> descs = OtherGameDataController.getDescriptionByArtifact(selectedArtifact, 10);
        // The description lines are joined with the platform newline into one TextMeshPro string,
        // which the LateUpdate hover check then reads.
        DescriptionTextMeshPro.text = string.Join(System.Environment.NewLine, descs.ToArray());

        ArtifactTypeIcon.gameObject.SetActive(true);
        ArtifactTypeIcon.sprite = ArtifactDataController.ADM.getSpriteByArtifactType(selectedArtifact);

        // The drop info to display 
        string levelName;
        string levelDiffText;
        // Depth artifacts take their source from the depth loot table. All others take it from the
        // level or dungeon that lists them.
        if (selectedArtifact.isDepth)
        {
            // Artifact non hunting drop
            levelName = "The Lowmore, The Abyss";

            // Only tiers 2 and 3 replace the default zone text; every other tier keeps it.
            switch (selectedArtifact.depthAppearMinTier)
            {
                case 2:
                    levelName = "The Abyss";
                    break;
                case 3:
                    levelName = "Infinite Corridor";
                    break;
            }
            levelDiffText = string.Format("Zone: {0}\n", levelName);

            // With no boss tied to the key, a generic source label is shown and the drop table is
            // built from an empty boss list.
            Boss dropArtifactBoss = BossDataController.BDM.getBossByArtifactKey(selectedArtifact.Key);

            string bossAssociatedWithArtifact = dropArtifactBoss == null ? "Pandemonic Depth" : dropArtifactBoss.BossName;

            LootTableManager.ArtifactLootDropTable bossDepthLootDropTable = LootTableManager.getDepthRoomDropTable(dropArtifactBoss == null ? new List<Boss>() : new List<Boss>() { dropArtifactBoss}, selectedArtifact.depthAppearMinTier);
            Zone.ZoneType zoneType = Zone.ZoneType.DEPTH;

            QuickTravelBtnText.localizedKeys = new List<string>() { "ATLAS_QUICK_TRAVEL_PRETEXT", UtilsManager.getZoneTitleByZoneType(Zone.ZoneType.DEPTH) };

            QuickTravelBtn.onClick.AddListener(delegate
            {
                OtherGameDataController.currentZone = zoneType;

                ScreenManager.goToWorldView();
            });


            // Process LootTable -> item percentage
            bossDepthLootDropTable.ValidateTable();
            LootTableManager.ArtifactLootDropItem dropItem = bossDepthLootDropTable.lootDropItems.Find(item => item.item.Key == selectedArtifact.Key);
            float dropRate = 0f;
            if (dropItem != null)
            {
                dropRate = dropItem.probabilityPercent;
            }

            refreshArtifactDropInfoView(bossAssociatedWithArtifact, levelDiffText, dropRate);
        }
        else
        {
            // Levels are searched first; dungeons are searched only when no level contains the
            // key. The title and zone come from the dungeon when one is found, otherwise from the
            // level.
            Level level = LevelDataController.LDM.getLevelContainingArtifact(selectedArtifact.Key);
            bool isDungeonArtifact = level == null;
            Dungeon dungeon = null;
            if (isDungeonArtifact)
            {
                dungeon = LevelDataController.LDM.getDungeonContainingArtifact(selectedArtifact.Key);
            }

            bool isInHideOffOrHoK = dungeon != null || (level.isGuardian || level.isHoK);
            string levelTitle = isDungeonArtifact && dungeon != null ? dungeon.Title : level.Title;
            Zone.ZoneType zoneType = (Zone.ZoneType)(dungeon != null ? dungeon.Zone : level.Zone);

            QuickTravelBtnText.localizedKeys = new List<string>() { "ATLAS_QUICK_TRAVEL_PRETEXT", UtilsManager.getZoneTitleByZoneType(zoneType) };

            QuickTravelBtn.onClick.AddListener(delegate
            {
                OtherGameDataController.currentZone = zoneType;

                ScreenManager.goToWorldView();
            });


            // Starts as "-". For ordinary levels, each difficulty whose loot holds the key
            // overwrites it, so the last match in list order wins. Guardian, HoK and dungeon
            // artifacts keep "-".
            levelDiffText = string.Format("Difficulty: {0}\n", "-");
            if (!isInHideOffOrHoK)
            {
                foreach (LevelDifficultyData difficultyData in level.Difficulties)
                {
                    if (difficultyData.Loot.Contains(selectedArtifact.Key))
                    {
                        levelDiffText = string.Format("Difficulty: {0}\n", getDifficultyText(difficultyData.Difficulty));
                    }
                }
            }

            // DropRate is scaled by 100 for display, so 0.025 shows as "2.5%".
            refreshArtifactDropInfoView(levelTitle, levelDiffText, selectedArtifact.DropRate * 100);
        }
    }

    /// <summary>
    /// Depth artifacts above tier 2 use CURSED_SOUL and other depth artifacts use GR_ALCHEMY_SHARD.
    /// Dungeon artifacts use GR_ALCHEMY_SHARD for dungeon Id 5 and ALCHEMY_SHARD otherwise. Level
    /// artifacts use CURSED_SOUL when the level Id is in GUARDIANS_LEVEL_IDS, otherwise
    /// ALCHEMY_SHARD. The level and dungeon lookups use selectedArtifact.Key.
    /// </summary>
    StackableMaterial getArtifactPurchaseMat(Artifact artifact)
    {
        StackableMaterial soulMat = MaterialDataController.MATDM.getMaterialByKey("ALCHEMY_SHARD");
        StackableMaterial grSoulMat = MaterialDataController.MATDM.getMaterialByKey("GR_ALCHEMY_SHARD");
        StackableMaterial cursedSoulMat = MaterialDataController.MATDM.getMaterialByKey("CURSED_SOUL");

        if (artifact.isDepth)
        {
            return artifact.depthAppearMinTier > 2 ? cursedSoulMat : grSoulMat;
        }

        Level level = LevelDataController.LDM.getLevelContainingArtifact(selectedArtifact.Key);
        bool isDungeonArtifact = level == null;
        Dungeon dungeon = null;
        if (isDungeonArtifact)
        {
            dungeon = LevelDataController.LDM.getDungeonContainingArtifact(selectedArtifact.Key);
            return dungeon.Id == 5 ? grSoulMat : soulMat;
        }

        return GlobalConfigManager.GUARDIANS_LEVEL_IDS.Contains(level.Id) ? cursedSoulMat : soulMat;
    }

    /// <summary>
    /// Depth and non-chaotic artifacts are always purchasable. Chaotic ones need save progress: a
    /// dungeon needs NormalDone on its save info, fetched with the extra true argument. HoK and
    /// guardian levels need NormalDone plus at least one chaos crystal fed. Other levels need
    /// InsaneDone plus at least one chaos crystal. Missing save info gives false.
    /// </summary>
    bool isArtifactPurchaseAble(Artifact artifact)
    {
        if (artifact.isDepth)
        {
            // Depth -> Always available
            return true;
        }

        if (artifact.isChaotic)
        {
            Level level = LevelDataController.LDM.getLevelContainingArtifact(artifact.Key);
            bool isDungeonArtifact = level == null;
            Dungeon dungeon = null;
            if (isDungeonArtifact)
            {
                dungeon = LevelDataController.LDM.getDungeonContainingArtifact(artifact.Key);
            }

            bool isDungeonChaoticArtifact = level == null && dungeon != null;
            if (isDungeonChaoticArtifact)
            {
                // Get Difficult beaten info
                int dungeonId = dungeon.Id;
                LevelCompleteionSaveInfo levelSaveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(dungeonId, true);
                
                // When chaotic normal beaten (v technically hass to be normal)
                return levelSaveInfo != null && levelSaveInfo.NormalDone == true;
            }

            LevelCompleteionSaveInfo levelCompleteDiffInfo = PlayerDataController.PDM.getLevelSaveInfoByid(level.Id);

            if (level.isHoK || level.isGuardian)
            {
                // 隠れ窟、守護者
                // Chaotic normal beaten (v technically hass to be normal)
                return levelCompleteDiffInfo != null && levelCompleteDiffInfo.NormalDone == true && levelCompleteDiffInfo.highestNumOfChaosCrystalFedBeaten > 0;
            }
            else
            {
                // When chaotic insane beaten (v technically hass to be insane)
                return levelCompleteDiffInfo != null && levelCompleteDiffInfo.InsaneDone == true && levelCompleteDiffInfo.highestNumOfChaosCrystalFedBeaten > 0;
            } 

        };

        // Non chaos Item 
        return true;
    }

    /// <summary>
    /// Rates above 100 are capped, then formatted with one decimal place, so 150 becomes "100.0%"
    /// and 12.5 stays "12.5%". The source and difficulty lines come before the chance.
    /// </summary>
    private void refreshArtifactDropInfoView(string levelName, string difficultyText, float dropRate)
    {
        if (dropRate > 100)
        {
            dropRate = 100;
        }

        string infoText = string.Empty;

        infoText += string.Format("Dropped by: {0}\n", levelName);

        infoText += difficultyText;

        

        infoText += string.Format("Drop chance: {0}%", dropRate.ToString("F1"));

        ExtraInfoText.text = infoText;
    }
    /// <summary>
    /// Static, so other code can use it without an instance. Any value other than the three handled
    /// ones returns an empty string, which leaves "Difficulty: " with nothing after it.
    /// </summary>
    public static string getDifficultyText(Level.DifficultyData difficulty)
    {
        if (difficulty == Level.DifficultyData.Normal)
        {
            return "Normal";
        }
        else if (difficulty == Level.DifficultyData.Brutal)
        {
            return "Brutal";
        }
        else if (difficulty == Level.DifficultyData.Insane)
        {
            return "Insane";
        }

        return string.Empty;
    }
}
