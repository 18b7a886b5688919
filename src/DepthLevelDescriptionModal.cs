/*
 * Drives the depth description panel for the Depth held in depth. The panel shows the title and
 * monster level, a loot view listing the artifacts that depth can drop, and a chaos view for
 * feeding crystals or cleansing. refresh resets the tabs, rebinds the buttons, opens the loot view
 * by default and shows the Infinite Corridor picker from tier 3 on. Chaos state lives in the
 * player's DepthSaveInfo for the depth's tier. feedCrystalCO and cleanseChaosAttributesForDepth
 * change it, then refreshChaosView reads it back and updates the picker. Unseen artifacts can be
 * unlocked here for Cursed Souls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;


public class DepthLevelDescriptionModal : MonoBehaviour
{
    /// <summary>
    /// Assigned from outside, for example by DepthInfiniteLevelSelect.selectTier, before refresh is
    /// called. refresh does nothing while it is null.
    /// </summary>
    public Depth depth;

    public Text Title;
    public Text MonsterLevel;
    public Text ChaoticText;

    public GameObject LevelStartBtn;
    public LevelDescriptionModalBtn ChaosBtn;
    public LevelDescriptionModalBtn LootBtn;

    public GameObject ParentView;

    public GameObject LootView;
    public Text LootViewExtra;
    public GameObject LootViewLocked;
    public GameObject LootViewItemLocked;
    public GameObject LootViewItemUnLocked;
    public GameObject LootViewItemLockedCursedUnlockSection;
    public Button LootViewItemLockedCursedUnlockBtn;
    public TextMeshProUGUI LootViewItemLockedCursedUnlockCost;

    public GameObject LootViewUnlocked;
    public GameObject ItemBtnPrefab;
    public GameObject LootItemContainer;
    public Image LootItemIcon;
    public Image LootItemTypeIcon;
    public Text LootItemName;
    public Text LootUltraRareDescritpion;
    public TextMeshProUGUI LootDescriptionTextMeshPro;
    public Image DivineIconContainer;
    public Text LootDropChanceText;

    public GameObject InfiniteLevelSelect;

    public LevelDescriptionChaosView ChaosView;

    public DepthUIManager DepthUIManager;
    /// <summary>
    /// Passed by reference on each LateUpdate so the hover check can keep its value between frames;
    /// it starts at -1.
    /// </summary>
    public int selectedTooltipIndex = -1;

    void OnEnable()
    {
        refresh();
    }

    void OnDisable()
    {
        // feedCrystalCO hides the start button during its wait. Deactivating the panel mid-wait
        // stops that coroutine, so the button is restored here.
        LevelStartBtn.SetActive(true);
    }
    
    void LateUpdate()
    {
        UtilsManager.checkTalentLevelItemInfoHover(
            LootDescriptionTextMeshPro, 
            ref selectedTooltipIndex,
            Camera.main,
            LootDescriptionTextMeshPro.GetComponent<RectTransform>()
        );
    }

    public void refresh()
    {
        if (depth == null)
        {
            return;
        }
        // Order matters: hideAllViews clears both tab flags before displayLootView marks the loot
        // tab, and refreshMetaData binds the buttons to the current depth first.
        hideAllViews();
        refreshMetaData();
        displayLootView();
        refreshInfiniteView();
    }

    private void hideAllViews()
    {
        LootBtn.isSelected = false;
        ChaosBtn.isSelected = false;
        // Every child of ParentView is hidden, so each display method reactivates only its own
        // view.
        foreach (Transform child in ParentView.transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    private void refreshInfiniteView()
    {
        // The tier picker appears only for Infinite Corridor depths, tier 3 and above.
        InfiniteLevelSelect.gameObject.SetActive(depth.currentTier >= 3);
    }

    private void refreshMetaData()
    {
        Title.text = DepthDataManager.getDepthNameByTier(depth.currentTier);
        MonsterLevel.text = string.Format("Monster Level: {0}", depth.mosnterLevel.ToString());
        DepthSaveInfo currentDepthSave = DepthDataManager.getDepthSaveInfoByTier(depth.currentTier);

        // Both tab buttons share one isActive value, which is true only when this tier's chaos
        // level is above 0.
        bool isChaotic = currentDepthSave.currentChaosTier > 0;
        ChaosBtn.isActive = isChaotic;
        LootBtn.isActive = isChaotic;

        // Listeners are removed before being added so repeated refreshes don't stack handlers. The
        // lambdas read the depth field at click time, so they use whichever depth is current then.
        ChaosView.ChaosViewFeedCrystalBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        ChaosView.ChaosViewFeedCrystalBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            feedCrystal();
        });
        ChaosView.ChaosViewContinueFeedCrystalBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        ChaosView.ChaosViewContinueFeedCrystalBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            feedCrystal();
        });
        ChaosView.ChaosViewCleanseBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        ChaosView.ChaosViewCleanseBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            cleanseChaosAttributesForDepth();
        });

        LevelStartBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        LevelStartBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            DepthUIManager.EnterDepth(depth);
        });
    }

    public void displayChaosView()
    {
        hideAllViews();
        ChaosBtn.isSelected = true;
        ChaosView.gameObject.SetActive(true);
        refreshChaosView();
    }

    public void displayLootView()
    {
        hideAllViews();
        LootBtn.isSelected = true;
        LootView.SetActive(true);
        refreshLootView();
    }

    public void refreshLootView()
    {
        // Destroy current loot item icons
        foreach (Transform child in LootItemContainer.transform)
        {
            Destroy(child.gameObject);
        }
        LootViewExtra.text = string.Empty;
        // Tiers below 2 get no extra line; tier 2 and tier 3 and above each add one line before
        // the shared atlas note.
        if (depth.currentTier == 2)
        {
            LootViewExtra.text += "The Abyss can also drop all items found in the Lowmore\n";
        }
        else if (depth.currentTier >= 3)
        {
            LootViewExtra.text = "Infinite corridor can also drop all items found in the Abyss and Lowmore\n";
        }
        LootViewExtra.text += "As you discover new items in the depth, they will be unlocked here as well as in the Artifact Atlas";
        LootViewItemLocked.SetActive(true);
        LootViewLocked.SetActive(false);
        LootViewUnlocked.SetActive(true);

        int difficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
        float startX = 0;
        float startY = 0;
        Vector3 itemBtnPos = new Vector3(0, 0, 0);
        int count = 0;
        List<Boss> selectedBossesEmptyList = new List<Boss>();
        // The table is built from the tier with an empty boss list, and isVal is true from tier 3
        // upward.
        bool isVal = depth.currentTier >= 3;
        LootTableManager.ArtifactLootDropTable lootTable = LootTableManager.getDepthRoomDropTable(selectedBossesEmptyList, depth.currentTier, null, false, false, isVal);
        lootTable.ValidateTable();
        foreach (LootTableManager.ArtifactLootDropItem artifactDropItem in lootTable.lootDropItems)
        {
            Artifact artifact = artifactDropItem.item;
            
            Vector3 newitemPos = itemBtnPos;
            GameObject newLootContainer = LootItemContainer;
            
            GameObject ItemBtn = Instantiate(
                ItemBtnPrefab,
                newitemPos,
                Quaternion.identity
            );
            // Check if it has been acquired
            bool hasSeen = (
                PlayerDataController.PDM.currentPlayerData.unlockedDepthArtifact.Contains(artifact.Key) ||
                PlayerDataController.PDM.currentPlayerData.seenDepthArtifact.Contains(artifact.Key)
            );
            // An artifact counts as seen if it is unlocked or merely seen; any other artifact
            // shows the lock icon until it is bought.
            ItemBtn.transform.Find("Icon").GetComponent<Image>().sprite = hasSeen ? artifact.Icon : OtherGameDataController.GDM.LockIcon;
            // The button has no parent yet, so this world position becomes its local position once
            // SetParent with worldPositionStays false places it in the grid.
            ItemBtn.transform.position = newitemPos;
            // Parent the card holder
            ItemBtn.transform.SetParent(newLootContainer.transform, false);
            
            ItemBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                depthItemOnClick(artifact, artifactDropItem, ItemBtn);
            });

            // The first artifact opens automatically, so the detail pane shows something after a
            // refresh whenever the table has items.
            if (count == 0)
            {
                depthItemOnClick(artifact, artifactDropItem, ItemBtn);
            }

            count += 1;

            // which column it is
            startX = Mathf.FloorToInt(count / 7) * 100;
            startY = (count % 7) * -100;
            
            itemBtnPos.x = startX;
            itemBtnPos.y = startY;
        }
    }
    
    void depthItemOnClick(Artifact artifact, LootTableManager.ArtifactLootDropItem artifactDropItem, GameObject ItemBtn)
    {
        bool hasUnlocked = (
            PlayerDataController.PDM.currentPlayerData.unlockedDepthArtifact.Contains(artifact.Key)
        );
        bool hasSeen = hasUnlocked ||
                PlayerDataController.PDM.currentPlayerData.seenDepthArtifact.Contains(artifact.Key);
        
        if (hasSeen)
        {
            displayArtifactOverView(artifact, artifactDropItem.probabilityPercent);
        }
        else
        {
            LootViewItemUnLocked.SetActive(false);
            LootViewItemLocked.SetActive(true);

            // The unlock section stays hidden until the player has seen the cursed tutorial.
            LootViewItemLockedCursedUnlockSection.SetActive(false);
            if (PlayerDataController.PDM.currentPlayerData.hasSeenCursedTut)
            {
                // Make section visible
                LootViewItemLockedCursedUnlockSection.SetActive(true);

                LootViewItemLockedCursedUnlockBtn.onClick.RemoveAllListeners();

                // When the owned Cursed Souls are fewer than ARTIFACT_ATLAS_UNLOCK_PRICE, the
                // button is disabled and the price shows in the error color.
                var canUnlock = MaterialDataController.MATDM.getMaterialOwnedByKey("CURSED_SOUL") >= GlobalConfigManager.ARTIFACT_ATLAS_UNLOCK_PRICE;

                LootViewItemLockedCursedUnlockBtn.interactable = canUnlock;

                LootViewItemLockedCursedUnlockCost.text = GlobalConfigManager.ARTIFACT_ATLAS_UNLOCK_PRICE.ToString();
                LootViewItemLockedCursedUnlockCost.color = canUnlock ? OtherGameDataController.WhiteColor : OtherGameDataController.ErrorColor;

                LootViewItemLockedCursedUnlockBtn.onClick.AddListener(() =>
                {
                    // Unlocks the artifact and charges the price as a negative acquisition. It
                    // then re-runs this method, which now finds the artifact unlocked and shows
                    // its details, and replaces the grid's lock icon.
                    PlayerDataController.PDM.currentPlayerData.unlockedDepthArtifact.Add(artifact.Key);
                    MaterialDataController.MATDM.acquireMaterial("CURSED_SOUL", -GlobalConfigManager.ARTIFACT_ATLAS_UNLOCK_PRICE, false);
                    depthItemOnClick(artifact, artifactDropItem, ItemBtn);
                    ItemBtn.transform.Find("Icon").GetComponent<Image>().sprite = artifact.Icon;
                });
            }
        }
    }
    
    public void displayArtifactOverView(Artifact artifact, float dropRate)
    {
        LootViewItemUnLocked.SetActive(true);
        LootViewItemLocked.SetActive(false);

        LootItemIcon.sprite = artifact.Icon;
        LootItemName.text = artifact.getArtifactName();
        LootItemName.color = OtherGameDataController.getArtifactTextColorbyRarity(artifact.Rarity);

        // Descriptions are joined one per line into the TextMeshPro field that LateUpdate passes
        // to the hover check.
        List<string> artifactDescriptions = OtherGameDataController.getDescriptionByArtifact(artifact, 10, true);
        LootDescriptionTextMeshPro.text = string.Join(System.Environment.NewLine, artifactDescriptions.ToArray());

        LootItemTypeIcon.gameObject.SetActive(true);
        LootItemTypeIcon.sprite = ArtifactDataController.ADM.getSpriteByArtifactType(artifact);

        // Divine condition
        DivineIconContainer.gameObject.SetActive(artifact.isDivine);
        // The tooltip setup runs only if the divine icon has a HoverTooltip, and it then expects a
        // BoxCollider2D on the same object.
        if (DivineIconContainer.GetComponent<HoverTooltip>())
        {
            DivineIconContainer.GetComponent<BoxCollider2D>().enabled = true;
            DivineIconContainer.GetComponent<HoverTooltip>().disableHoverInfo = false;
            DivineIconContainer.GetComponent<HoverTooltip>().tooltipText = string.Format("<color=#FF911F>Divine Artifact</color> - This is a stronger version of {0}", artifact.getArtifactName());
        }

        LootUltraRareDescritpion.gameObject.SetActive(true);
        LootUltraRareDescritpion.text = ArtifactDataController.ADM.getArtifactTypeDescByArtifact(artifact);

        // The drop chance shows one decimal, so 2.456 appears as 2.5%, with a note added for
        // artifacts that only drop when chaotic.
        LootDropChanceText.text = string.Format("Drop chance: {0}%{1}", dropRate.ToString("F1"), artifact.isChaotic ? ", Only drops when chaotic" : string.Empty);
    }

    public void feedCrystal()
    {
        // A null depth is ignored. Otherwise the feed runs as a coroutine, so its first-crystal
        // pause waits without blocking.
        if (depth == null)
        {
            return;
        }
        StartCoroutine(feedCrystalCO());
    }

    public IEnumerator feedCrystalCO()
    {
        DepthSaveInfo saveInfo = DepthDataManager.getDepthSaveInfoByTier(depth.currentTier);
        int currentChaosTier = saveInfo.currentChaosTier;
        int maximumChaosLevel = depth.maximumChaosTier;
        // These values are read before the crystal is spent, so the chaos level added is
        // currentChaosTier + 1.
        long chaosCrystalOwned = MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL");
        // Has no crystal remaining, do nothing
        if (chaosCrystalOwned == 0 || currentChaosTier >= maximumChaosLevel)
        {
            // Stops when no crystals are owned or the chaos tier already reaches the depth's
            // maximum, for example 3 of 3.
            yield break;
        }
        // Start logic
        ChaosView.ChaosViewFeedCrystalBtn.SetActive(false);
        // Reduce Material
        MaterialDataController.MATDM.acquireMaterial("CHAOS_CRYSTAL", -1);
        // Create a new Chaos attribute
        MonsterModManager.MMC.addChaosToDepth(depth.currentTier, currentChaosTier + 1);
        // The crystal image switches from grey to lit, and the start button is hidden so the depth
        // can't be entered during the pause.
        ChaosView.ChaosViewCrystalImage.SetActive(true);
        ChaosView.ChaosViewCrystalGreyImage.SetActive(false);
        LevelStartBtn.SetActive(false);
        AudioManager.PlayOneShotAudio("UI_CHAOS_CRYSTAL_PUT_SOUND");
        // Only the first crystal, fed at chaos tier 0, waits 1.5 seconds before the end sound and
        // refresh; later feeds finish in the same frame.
        if (currentChaosTier == 0)
        {
            yield return new WaitForSeconds(1.5f);
        }
        LevelStartBtn.SetActive(true);
        // Play animation
        SpriteManager.SPM.SpawnVFXInterface(ChaosBtn.transform, SpriteManager.SPM.VFX_COMMON_BUFF_PURPLE);
        AudioManager.PlayOneShotAudio("UI_CHAOS_CRYSTAL_PUT_SOUND_END");
        // Re-reads the save so the new chaos level and attribute appear, and updates the picker's
        // crystal icon.
        refreshChaosView();
    yield return null;
    }

    public void refreshChaosView()
    {
        // Fetch attributes
        DepthSaveInfo currentSelectedInfo = DepthDataManager.getDepthSaveInfoByTier(depth.currentTier);

        ChaosView.tier = currentSelectedInfo.currentChaosTier;
        ChaosView.maximumChaosLevel = depth.maximumChaosTier;
        ChaosView.attributes = currentSelectedInfo.chaosAttributes;
        ChaosView.explainationText = "All monster rooms will contain the following";

        bool isChaotic = currentSelectedInfo.currentChaosTier > 0;
        ChaosBtn.isActive = isChaotic;
        LootBtn.isActive = isChaotic;

        ChaosView.refresh();

        // Expects InfiniteLevelSelect to carry a DepthInfiniteLevelSelect, whose refreshChaos
        // returns early when no tier button is selected.
        InfiniteLevelSelect.GetComponent<DepthInfiniteLevelSelect>().refreshChaos();
    }
    public void cleanseChaosAttributesForDepth()
    {
        AudioManager.PlayOneShotAudio("UI_WHOOSH");
        // Only the first save matching the tier is reset. Its attributes are emptied and its tier
        // set to 0, so the refresh marks both chaos tabs inactive.
        foreach (DepthSaveInfo saveInfo in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
        {
            if (saveInfo.tier == depth.currentTier)
            {
                saveInfo.chaosAttributes.Clear();
                saveInfo.currentChaosTier = 0;
                break;
            }
        }
        refreshChaosView();
    }
}
