/*
 * Drives the description modal for either a single level or a dungeon, where a dungeon counts only
 * when the current dungeon is non-null with a nonzero Id. Each time it is enabled it resets the
 * tab views and fills the reward, loot-lock and chaos-crystal state. The show methods then fill
 * the title, boss models and difficulty controls. The loot, chaos and boss-info tabs all go
 * through hideAllViews first, so only one view is visible at a time. All state is read fresh from
 * the global singletons (LevelDataController.LDM, PlayerDataController.PDM,
 * MonsterModManager.MMC), so the current level or dungeon and the selected difficulty must be set
 * before these methods run. Feeding a chaos crystal spends it, raises the tier, saves and redraws
 * the chaos view; starting a level fades out and then loads the battle scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using TMPro;

/// <summary>
/// MonoBehaviour whose public fields are wired in the inspector. Update and LateUpdate run every
/// frame while the modal's GameObject is active, so their effects apply on top of anything the
/// other methods set.
/// </summary>
public class LevelDescriptionModalController : MonoBehaviour
{
    public LevelDescriptionBossInfoViewController LevelDescriptionBossInfoViewController;
    public GameObject LevelModalCanvas;
    public GameObject LevelModalBossModelPlace;
    public GameObject DefaultExitBossModel;
    public Text LevelModalTitle;
    public Text LevelModalDescription;
    public Text LevelModalChaoticText;
    public Text LevelModalSuggestedLevel;
    public GameObject LevelDifficultyStepControl;
    public GameObject LevelDescriptionModalKillCountContainer;
    public Text LevelDescriptionModalKillCount;
    public GameObject LevelDescriptionModalBestTimeContainer;
    public Text LevelDescriptionModalBestTime;
    public GameObject ParentView;
    public GameObject EmptyView;
    public GameObject LootView;
    public GameObject LootViewUnlocked;
    public GameObject LootViewLocked;
    public GameObject LootViewEmpty;
    public Text LootViewLockedText;
    public GameObject ChaosView;
    public GameObject ChaosViewLocked;
    public GameObject ChaosViewFeedCrystalBtn;
    public GameObject ChaosViewContinueFeedCrystalBtn;
    public GameObject ChaosNoCorruptionView;
    public GameObject ChaosCorruptedView;
    /// <summary>
    /// Every Text in this list receives the same owned Chaos Crystal count in updateChaosView, so
    /// several labels can mirror one number.
    /// </summary>
    public List<Text> ChaosViewCurrentCrystal = new List<Text>();
    public GameObject ChaosCorruptedViewScrollViewContent;
    public GameObject ChaosCorruptedViewAttributePrefab;
    public GameObject ChaosViewCrystalGreyImage;
    public GameObject ChaosViewCrystalImage;
    public GameObject ChaosViewCrystalContainer;
    public GameObject ChaosViewCrystalPrefab;
    /// <summary>
    /// Filled by initChaosContainerView with one slot per maximum chaos level. updateChaosView only
    /// toggles each slot's "Icon" child, so this list must be built before that runs.
    /// </summary>
    private List<GameObject> ChaosViewCrystals = new List<GameObject>();
    public GameObject BossSkillContainer;
    public GameObject ItemBtnPrefab;
    public GameObject BossSkillPrefab;
    public Image LootItemIcon;
    public Image LootItemTypeIcon;
    public Text LootItemName;
    public Text LootUltraRareDescritpion;
    public Image DivineIconContainer;
    public Text LootDropChanceText;
    public TextMeshProUGUI DescriptionTextMeshPro;
    public GameObject LootEXPRewardContainer;
    public GameObject LootEXPReward;
    public GameObject LootGoldRewardContainer;
    public GameObject LootGoldReward;
    public GameObject LootItemContainer;
    public GameObject ChaosLootItemContainer;
    public GameObject BossSkillView;
    public GameObject NormalCrown;
    public GameObject BrutalCrown;
    public GameObject InsaneCrown;
    public GameObject LevelStartBtn;
    public GameObject LevelLockBtn;
    public GameObject ComingSoon;
    public Text LevelLockBtnText;

    /// <summary>
    /// Set at the end of showLevelModal to Normal, Brutal or Insane so the step control matches the
    /// stored difficulty selection.
    /// </summary>
    public StepControl StepControl = null;
    /// <summary>
    /// Passed by ref to the hover check in LateUpdate, which keeps the hovered tooltip index across
    /// frames; -1 is the starting value.
    /// </summary>
    public int selectedTooltipIndex = -1;
    public GameObject MCPortalPrefab;

    /// <summary>
    /// These texts are written into the "Text" child of the HoKDescription object under
    /// LevelModalCanvas, which is shared by HoK, Guardian and dungeon modes.
    /// </summary>
    private string HOK_TEXT = "Immortals only have 1 difficulty. They are tougher than normal bosses, be careful!";
    private string GUARDIAN_TEXT = "Guardians only have 1 non Chaos difficulty. They are ancient beings that were created with the Vault to guard the most sacred treasures.";
    private string MIDNIGHT_ZONE_TEXT = "Take on the challenge of facing a horde of bosses. The more bosses you defeat, the better the reward will be!";
    private string MIDNIGHT_ZONE_ITEMS_TEXT = "Complete all floors in order for the midnight specific items to have a chance of dropping. \nCompleting individual floor will only drop the individual boss's items.";
    private string ARMORY_FULL_TEXT = "Your Armory is full!";

    public ProgressSceneLoader ProgressSceneLoader;
    public LevelDescriptionModalBtn ChaosBtn;
    public LevelDescriptionModalBtn LootBtn;
    public LevelDescriptionModalBtn BossInfoBtn;

    /// <summary>
    /// Runs on every activation of the modal. hideAllViews comes first so no tab button stays
    /// selected from the last opening, and EmptyView is then turned back on as the default
    /// placeholder that hideAllViews had hidden.
    /// </summary>
    void OnEnable()
    {
        hideAllViews();
        // A dungeon with Id 0 is treated as no dungeon, so CurrentLevel is used and must be
        // non-null in that case; the same test is repeated in most methods below.
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        bool isLootViewUnlocked = this.isLootViewUnLocked(isDungeon);
        this.LootBtn.isLocked = !isLootViewUnlocked;
        // The chaos button shows for every dungeon, and for a level only when its canChaos flag is
        // set.
        this.ChaosBtn.gameObject.SetActive(isDungeon || LevelDataController.LDM.CurrentLevel.canChaos);
        this.EmptyView.SetActive(true);
        this.updateEXPView();
        this.updateLootViewLockStatus();
        // Rebuilds the crystal slots for the current max chaos level before any chaos view is
        // drawn, because updateChaosView only toggles existing slots.
        this.initChaosContainerView(isDungeon);
        // Resets the Fading component on this GameObject, the same component that
        // fadeAndChangeScene fades with and then disables.
        this.GetComponent<Fading>().reset();
    }

    private void Update()
    {
        // Checked every frame: once the acquired artifact count reaches maxInventorySpace (and
        // this is not the test server), the start button is swapped for the lock button with the
        // armory message. For example, with a limit of 100 and 100 artifacts the level can't be
        // started. Because it runs each frame, it overrides any unlock set by UpdateDifficultyBar
        // or the show methods.
        if (PlayerDataController.PDM.getNumberofAcquiredArtifacts() >= OtherGameDataController.maxInventorySpace && !GlobalConfigManager.GCM.IS_TEST_SERVER)
        {
            LevelLockBtn.SetActive(true);
            LevelStartBtn.SetActive(false);
            LevelLockBtnText.text = ARMORY_FULL_TEXT;
        }
    }

    void LateUpdate () 
    {
        // Runs after Update each frame to check whether the pointer is over a link in the artifact
        // description text and to show the matching tooltip, using the main camera and the text's
        // own RectTransform.
        UtilsManager.checkTalentLevelItemInfoHover (DescriptionTextMeshPro, ref selectedTooltipIndex, Camera.main, DescriptionTextMeshPro.GetComponent<RectTransform>());
    }

    /// <summary>
    /// Dungeon variant of the modal. It removes any boss models left from a level and shows the
    /// default exit model instead, hides the boss-info tab because there is no per-level boss list,
    /// and reads chaos state with the dungeon flag set to true.
    /// </summary>
    public void showDungeonModal()
    {
        foreach (Transform child in LevelModalBossModelPlace.transform)
        {
            Destroy(child.gameObject);
        }
        DefaultExitBossModel.SetActive(true);
        Dungeon dungeon = LevelDataController.LDM.CurrentDungeon;

        LevelLockBtn.SetActive(false);
        LevelStartBtn.SetActive(true);
        this.BossInfoBtn.gameObject.SetActive(false);
        // HoKDescription is reused here to show the multi-boss zone text instead of the HoK or
        // Guardian text.
        LevelModalCanvas.transform.Find("HoKDescription").gameObject.SetActive(true);
        this.LevelModalCanvas.transform.Find("HoKDescription").gameObject.transform.Find("Text").GetComponent<Text>().text = MIDNIGHT_ZONE_TEXT;
        this.LevelModalSuggestedLevel.text = string.Format("Difficulty level: {0}", LevelDataController.LDM.CurrentDungeon.suggestedLevel);

        this.LevelLockBtn.SetActive(false);
        this.LevelModalTitle.text = dungeon.Title;
        bool isChaotic = MonsterModManager.MMC.levelHasChaosAttributes(dungeon.Id, true);
        this.LevelModalChaoticText.gameObject.SetActive(isChaotic);
        // The chaos and loot buttons take their active look from whether the dungeon currently
        // carries chaos attributes.
        this.ChaosBtn.isActive = isChaotic;
        this.LootBtn.isActive = isChaotic;
        bool isChaosViewUnlocked = UtilsManager.isChaosViewUnlocked(true, dungeon.Id);
        this.ChaosBtn.isLocked = !isChaosViewUnlocked;
        // Dungeons show no description text and no difficulty steps; the difficulty label uses the
        // dungeon's own suggestedLevel set just above.
        LevelModalDescription.text = string.Empty;
        LevelDifficultyStepControl.SetActive(false);


        // For dungeons this always shows the Normal best time and kill count, whatever difficulty
        // is selected.
        this.updateOverViewPlayerStats();
    }

    
    /// <summary>
    /// Level variant of the modal. It resets the difficulty for single-difficulty level kinds,
    /// clears and respawns the boss models for the current difficulty, sets the HoK or Guardian
    /// note, and syncs the step control with the stored selection.
    /// </summary>
    public void showLevelModal()
    {
        Level level = LevelDataController.LDM.CurrentLevel;
        // HoK, Guardian, depth-room and single-difficulty levels have their stored selection set
        // to Normal here, before the boss list is read by difficulty index further down.
        if (level.isHoK || level.isGuardian || level.isDepthRoom || level.Difficulties.Length == 1)
        {
            LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;
        }
        LevelLockBtn.SetActive(false);
        LevelStartBtn.SetActive(true);
        // Destroy is deferred to the end of the frame, so old models are still children during
        // this frame but will be gone once the new ones have been added.
        foreach (Transform child in LevelModalBossModelPlace.transform) {
            Destroy(child.gameObject);
        }
        this.BossInfoBtn.gameObject.SetActive(true);
        DefaultExitBossModel.SetActive(false);
        LevelModalTitle.text = LevelDataController.LDM.CurrentLevel.Title;
        bool isChaotic = MonsterModManager.MMC.levelHasChaosAttributes(LevelDataController.LDM.CurrentLevel.Id, false);
        this.LevelModalChaoticText.gameObject.SetActive(isChaotic);
        this.ChaosBtn.isActive = isChaotic;
        this.LootBtn.isActive = isChaotic;
        bool isChaosViewUnlocked = UtilsManager.isChaosViewUnlocked(false, level.Id);
        this.ChaosBtn.isLocked = !isChaosViewUnlocked;
        // The note is hidden by default and shown again only in the HoK or Guardian branch below.
        LevelModalCanvas.transform.Find("HoKDescription").gameObject.SetActive(false);


        if (level.isHoK)
        {
            LevelModalCanvas.transform.Find("HoKDescription").gameObject.SetActive(level.isHoK);
            this.LevelModalCanvas.transform.Find("HoKDescription").gameObject.transform.Find("Text").GetComponent<Text>().text = HOK_TEXT;
        } 
        else if (level.isGuardian)
        {
            LevelModalCanvas.transform.Find("HoKDescription").gameObject.SetActive(level.isGuardian);
            this.LevelModalCanvas.transform.Find("HoKDescription").gameObject.transform.Find("Text").GetComponent<Text>().text = GUARDIAN_TEXT;
        }
        this.LevelModalCanvas.transform.Find("DifficultyBar").gameObject.SetActive(!level.isHoK || !level.isGuardian);
        
        LevelModalDescription.text = level.Description;
        Vector3 bossPosition = Vector3.zero;
        // The difficulty step control appears only for ordinary levels that have more than one
        // difficulty and are not HoK, Guardian, depth room or training dummy.
        LevelDifficultyStepControl.SetActive(!level.isHoK && !level.isGuardian && !level.isDepthRoom && !level.isTrainingDummy && level.Difficulties.Length > 1);
        int currentDifficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
        // Sets the starting x for the row of models from the total boss count. With 2 bosses x
        // starts at -70 and steps by 100, giving -70 and 30. With 3 bosses it starts at -85 and
        // steps by 70, giving -85, -15 and 55. A single boss sits at 0.
        if (level.Difficulties[currentDifficulty].BossesObj.Count > 1) 
        {
            bossPosition.x -= 70;
        }
        if (level.Difficulties[currentDifficulty].BossesObj.Count > 2) 
        {
            bossPosition.x -= 15;
        }
        int bossCount = LevelDataController.LDM.CurrentLevel.Difficulties[currentDifficulty].BossesObj.Count;
		foreach(Boss boss in LevelDataController.LDM.CurrentLevel.Difficulties[currentDifficulty].BossesObj)
		{
            // Bosses flagged not to show a model are skipped before the x step, so they leave no
            // gap, while the step size still counts them in bossCount.
            if (!boss.showModelOnDescription)
            {
                continue;
            }
            GameObject bossModel = Instantiate(boss.Model);
            bossModel.transform.rotation = Quaternion.identity;
            // The Rigidbody2D is removed so the display copy is not moved by 2D physics inside the
            // UI.
            if (bossModel.GetComponent<Rigidbody2D>())
            {
                Destroy(bossModel.GetComponent<Rigidbody2D>());
            }
            bossModel.transform.localPosition = bossPosition;
            // The model is drawn 0.2 larger than the boss's scale. x keeps the sign so a mirrored
            // boss stays mirrored, while y and z use the absolute value; for example, scale -1
            // gives (-0.8, 0.8, 0.8).
            float scale = boss.scale + 0.2f;
            bossModel.transform.localScale = new Vector3(scale, Mathf.Abs(scale), Mathf.Abs(scale));
            // worldPositionStays is false, so the localPosition set above becomes the offset
            // inside LevelModalBossModelPlace.
            bossModel.transform.SetParent(LevelModalBossModelPlace.transform, false);
            if (boss.hasColorShift)
            {
                UtilsManager.setBossColor(bossModel, boss);
            }
            bossPosition.x += bossCount == 2 ? 100 : 70;
		}

        // Any selection other than Brutal or Insane puts the step control on Normal.
        if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Brutal)
        {
            StepControl.Brutal();
        }
        else if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Insane)
        {
            StepControl.Insane();
        }
        else
        {
            StepControl.Normal();
        }
    }

    /// <summary>
    /// Clears the selected state of all three tab buttons and hides every child of ParentView,
    /// including EmptyView. Every display method calls this before showing its own view, which is
    /// what keeps a single tab visible at a time.
    /// </summary>
    public void hideAllViews()
    {
        this.LootBtn.isSelected = false;
        this.ChaosBtn.isSelected = false;
        this.BossInfoBtn.isSelected = false;
        foreach (Transform child in ParentView.transform)
        {
            child.gameObject.SetActive(false);
        }
        this.LevelDescriptionBossInfoViewController.clearBossMinionView();
    }

    /// <summary>
    /// Sets the three crowns and the start/lock button from the player's save data for the selected
    /// difficulty. Indexes 0, 1 and 2 are Normal, Brutal and Insane, as the unlock texts show.
    /// Normal is always startable, Brutal needs Normal done and Insane needs Brutal done. Any other
    /// index leaves the buttons as they were.
    /// </summary>
    public void UpdateDifficultyBar() {
        int currentDifficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int id = -1;
        if (isDungeon)
        {
            id = LevelDataController.LDM.CurrentDungeon.Id;
        } else 
        {
            id = LevelDataController.LDM.CurrentLevel.Id;
        }

        // Training dummies are always startable and return before the crowns are touched.
        if (!isDungeon && LevelDataController.LDM.CurrentLevel.isTrainingDummy)
        {
            LevelLockBtn.SetActive(false);
            LevelStartBtn.SetActive(true);
            return;
        }

        if (PlayerDataController.PDM.currentPlayerData.LevelSaveData.Count == 0)
        {
            NormalCrown.SetActive(false);
            BrutalCrown.SetActive(false);
            InsaneCrown.SetActive(false);
            if (currentDifficulty == 0)
            {
                LevelLockBtn.SetActive(false);
                LevelStartBtn.SetActive(true);
            } 
            else if (currentDifficulty == 1) 
            {
                LevelLockBtn.SetActive(true);
                LevelStartBtn.SetActive(false);
                LevelLockBtnText.text = "Defeat the boss at Normal difficulty to unlock";
            } 
            else if (currentDifficulty == 2) 
            {
                LevelLockBtn.SetActive(true);
                LevelStartBtn.SetActive(false);
                LevelLockBtnText.text = "Defeat the boss at Brutal difficulty to unlock";
            }
        }

        
        bool foundCompletionInfo = false;
        // Entries must match on both LevelId and the isDungeon flag, so a dungeon and a level that
        // share an Id never share crowns.
        foreach (LevelCompleteionSaveInfo levelSaveInfo in PlayerDataController.PDM.currentPlayerData.LevelSaveData)
        {
            int currentlevelId = 0;
            if (!isDungeon)
            {
                currentlevelId = LevelDataController.LDM.CurrentLevel.Id;
            }
            else 
            {
                currentlevelId = LevelDataController.LDM.CurrentDungeon.Id;
            }
            if (levelSaveInfo.LevelId == currentlevelId && levelSaveInfo.isDungeon == isDungeon)
            {
                foundCompletionInfo = true;
                if (levelSaveInfo.NormalDone)
                {
                    NormalCrown.SetActive(true);
                }
                else 
                {
                    NormalCrown.SetActive(false);
                }
                if (levelSaveInfo.BrutalDone)
                {
                    BrutalCrown.SetActive(true);
                }
                else 
                {
                    BrutalCrown.SetActive(false);
                }
                if (levelSaveInfo.InsaneDone)
                {
                    InsaneCrown.SetActive(true);
                }
                else 
                {
                    InsaneCrown.SetActive(false);
                }
                // For example, with NormalDone true and BrutalDone false, selecting Brutal (1)
                // shows Start, but selecting Insane (2) shows the lock with "Defeat Brutal to
                // unlock".
                if (currentDifficulty == 0)
                {
                    LevelLockBtn.SetActive(false);
                    LevelStartBtn.SetActive(true);
                } 
                else if (currentDifficulty == 1) 
                {
                    if (levelSaveInfo.NormalDone)
                    {
                        LevelLockBtn.SetActive(false);
                        LevelStartBtn.SetActive(true);
                    }
                    else 
                    {
                        LevelLockBtn.SetActive(true);
                        LevelStartBtn.SetActive(false);
                        LevelLockBtnText.text = "Defeat Normal to unlock";
                    }
                } 
                else if (currentDifficulty == 2) 
                {
                    if (levelSaveInfo.BrutalDone)
                    {
                        LevelLockBtn.SetActive(false);
                        LevelStartBtn.SetActive(true);
                    } 
                    else
                    {
                        LevelLockBtn.SetActive(true);
                        LevelStartBtn.SetActive(false);
                        LevelLockBtnText.text = "Defeat Brutal to unlock";
                    }
                }
            }
        }

        // With no matching save entry, no crown is lit and only Normal is startable.
        if (!foundCompletionInfo)
        {
            NormalCrown.SetActive(false);
            BrutalCrown.SetActive(false);
            InsaneCrown.SetActive(false);
            if (currentDifficulty == 0)
            {
                LevelLockBtn.SetActive(false);
                LevelStartBtn.SetActive(true);
            } 
            else if (currentDifficulty == 1) 
            {
                LevelLockBtn.SetActive(true);
                LevelStartBtn.SetActive(false);
                LevelLockBtnText.text = "Defeat Normal to unlock";
            } 
            else if (currentDifficulty == 2) 
            {
                LevelLockBtn.SetActive(true);
                LevelStartBtn.SetActive(false);
                LevelLockBtnText.text = "Defeat Brutal to unlock";
            }
        }
    }

    /// <summary>
    /// Fills the detail panel for one loot artifact. It is called for the first loot item when the
    /// list is built and again whenever a loot button is clicked.
    /// </summary>
    public void displayArtifactOverView(Artifact artifact)
    {
        this.LootItemIcon.sprite = artifact.Icon;
        this.LootItemName.text = artifact.getArtifactName();
        this.LootItemName.color = OtherGameDataController.getArtifactTextColorbyRarity(artifact.Rarity);
        // The description lines are joined into the TextMeshPro text that LateUpdate scans for
        // hoverable links.
        List<string> descriptionList = OtherGameDataController.getDescriptionByArtifact(artifact, 10, true, null, false, true);
        this.DescriptionTextMeshPro.text = string.Join(Environment.NewLine, descriptionList.ToArray());
        this.LootItemTypeIcon.gameObject.SetActive(true);
        this.LootItemTypeIcon.sprite = ArtifactDataController.ADM.getSpriteByArtifactType(artifact);
        this.DivineIconContainer.gameObject.SetActive(artifact.isDivine);
        // The divine tooltip is set up only when a HoverTooltip is present; its BoxCollider2D is
        // enabled along with it so the hover can be detected.
        if (this.DivineIconContainer.GetComponent<HoverTooltip>())
        {
            this.DivineIconContainer.GetComponent<BoxCollider2D>().enabled = true;
            this.DivineIconContainer.GetComponent<HoverTooltip>().disableHoverInfo = false;
            this.DivineIconContainer.GetComponent<HoverTooltip>().tooltipText = string.Format("<color=#FF911F>Divine Artifact</color> - This is a stronger version of {0}", artifact.getArtifactName());
        }
        this.LootUltraRareDescritpion.gameObject.SetActive(true);
        this.LootUltraRareDescritpion.text = ArtifactDataController.ADM.getArtifactTypeDescByArtifact(artifact);
        // DropRate is a fraction turned into a percent and capped at 100. For example, 0.125 shows
        // "12.5%" and 1.5 shows "100.0%". Chaotic artifacts also get the only-when-chaotic note.
        float dropRateInPercentage = artifact.DropRate * 100;
        if (dropRateInPercentage > 100)
        {
            dropRateInPercentage = 100;
        }
        this.LootDropChanceText.text = string.Format("Drop chance: {0}%{1}", dropRateInPercentage.ToString("F1"), artifact.isChaotic ? ", Only drops when chaotic" : string.Empty);
    }

    /// <summary>
    /// Rebuilds the loot list before making the view visible, so it reflects the current difficulty
    /// and lock state.
    /// </summary>
    public void displayLootView()
    {
        this.hideAllViews();
        this.LootBtn.isSelected = true;
        this.updateLootView();
        this.LootView.SetActive(true);
    }

    /// <summary>
    /// Refreshes the crystal count, lock state and corruption rows before the chaos view is shown.
    /// </summary>
    public void displayChaosView()
    {
        this.hideAllViews();
        this.ChaosBtn.isSelected = true;
        this.updateChaosView();
        this.ChaosView.SetActive(true);
    }

    /// <summary>
    /// Boss-info tab handler. It follows the same hide, select, refresh, show order as the other
    /// tabs.
    /// </summary>
    public void displayBossInfoView()
    {
        this.hideAllViews();
        this.BossInfoBtn.isSelected = true;
        // This rebuilds the boss skill list for the current difficulty.
        this.updateBossSkillView();
        this.BossSkillView.SetActive(true);
    }


    public void updateOverView()
    {
        // A null CurrentLevel is taken to mean the multi-boss zone, which only gets its zone text.
        bool isMidnightZone = LevelDataController.LDM.CurrentLevel == null;
        if (isMidnightZone)
        {
            this.LevelModalCanvas.transform.Find("HoKDescription").gameObject.transform.Find("Text").GetComponent<Text>().text = MIDNIGHT_ZONE_TEXT;
            return;
        }
        if (!LevelDataController.LDM.CurrentLevel.isHoK && !LevelDataController.LDM.CurrentLevel.isGuardian)
        {
            this.LevelModalCanvas.transform.Find("HoKDescription").gameObject.transform.Find("Text").GetComponent<Text>().text = HOK_TEXT;
            return;
        }
    }

    /// <summary>
    /// Shows the loot button only when the current level has loot keys at the selected difficulty.
    /// When CurrentLevel is null the list stays empty, so the button is hidden.
    /// </summary>
    public void updateLootBtn()
    {
        List<string> lootsOfLevel = new List<string>();
        if (LevelDataController.LDM.CurrentLevel != null)
        {
            lootsOfLevel = LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].Loot;
        }
        this.LootBtn.gameObject.SetActive(lootsOfLevel.Count > 0);
    }

    /// <summary>
    /// Computes the EXP and gold shown for a win and colors them purple when chaos is active. A
    /// level uses its boss data and the gold table for its suggested level; a dungeon uses its own
    /// totals. Both then get the global multiplier plus the chaos bonus.
    /// </summary>
    public void updateEXPView()
    {
        int currentDifficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
        long EXPReward = 0;
        int selectedLevelId = 0;
        float goldReward = 0;
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        if (!isDungeon)
        {
            selectedLevelId = LevelDataController.LDM.CurrentLevel.Id;
            if (LevelDataController.LDM.CurrentLevel.isGuardian || LevelDataController.LDM.CurrentLevel.isDepthRoom)
            {
                // Guardians and depth rooms always read the first difficulty slot for rewards.
                currentDifficulty = 0;
            }
            // Gold is the base for the difficulty's suggested level, scaled by the level's
            // bonusGoldGain.
            goldReward = OtherGameDataController.getBaseGoldRewardBySuggestedLevel(LevelDataController.LDM.CurrentLevel.Difficulties[currentDifficulty].suggestedLevel);
            goldReward *= LevelDataController.LDM.CurrentLevel.bonusGoldGain;
            var chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(LevelDataController.LDM.CurrentLevel.Id, isDungeon);
            // EXP is the first boss's BaseExperience at this difficulty, times the hardcore
            // multiplier from the suggested level and chaos tier, rounded to an int.
            EXPReward = Mathf.RoundToInt((LevelDataController.LDM.CurrentLevel.Difficulties[currentDifficulty]
                .BossesObj[0].Difficulties[currentDifficulty].BaseExperience) * UtilsManager.getHardcoreExpMulti(LevelDataController.LDM.CurrentLevel.Difficulties[currentDifficulty].suggestedLevel, chaosTier));
        } else
        {
            selectedLevelId = LevelDataController.LDM.CurrentDungeon.Id;
            // In dungeon mode the shared note text is replaced with the floor-completion item
            // rule.
            this.LevelModalCanvas.transform.Find("HoKDescription").gameObject.transform.Find("Text").GetComponent<Text>().text = MIDNIGHT_ZONE_ITEMS_TEXT;
            EXPReward = LevelDataController.LDM.CurrentDungeon.getAllEXP();
            goldReward = LevelDataController.LDM.CurrentDungeon.getAllGold();
        }
        var isLevelChaotic = MonsterModManager.MMC.levelHasChaosAttributes(selectedLevelId, isDungeon);
        var chaosEXPEarnedBonus = MonsterModManager.MMC.getTotalEXPIncreaseBySaveAttributes(
            MonsterModManager.MMC.getChaosAttributesByLevelId(selectedLevelId, isDungeon)
            );

        // The multiplier is the global value plus the chaos percentage divided by 100. For
        // example, expMulti 1.0 with a +25% chaos bonus gives 1.25, so 1000 EXP shows 1,250.
        var expEarnedBonus = OtherGameDataController.expMulti;
        expEarnedBonus += chaosEXPEarnedBonus / 100f;
        EXPReward = Convert.ToInt64(EXPReward * expEarnedBonus);

        var chaosGoldEarnedBonus = MonsterModManager.MMC.getTotalGoldIncreaseBySaveAttributes(
            MonsterModManager.MMC.getChaosAttributesByLevelId(selectedLevelId, isDungeon)
            );
        var goldEarnedBonus = OtherGameDataController.goldMulti;
        goldEarnedBonus += chaosGoldEarnedBonus / 100f;
        // Convert.ToInt64 rounds to the nearest whole value, with ties going to even, and the
        // result is stored back in the float. The "n0" format adds group separators and no
        // decimals.
        goldReward = Convert.ToInt64(goldReward * goldEarnedBonus);
        LootGoldReward.GetComponent<Text>().text = goldReward.ToString("n0");
        LootEXPReward.GetComponent<Text>().text = EXPReward.ToString("n0");
        LootEXPReward.GetComponent<Text>().color = isLevelChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;
        LootGoldReward.GetComponent<Text>().color = isLevelChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;
        // Dungeons always show both reward rows; levels show them according to their
        // displayEXPReward and displayGoldReward flags.
        LootEXPRewardContainer.SetActive(isDungeon || LevelDataController.LDM.CurrentLevel.displayEXPReward);
        LootGoldRewardContainer.SetActive(isDungeon || LevelDataController.LDM.CurrentLevel.displayGoldReward);
    }

    /// <summary>
    /// Sets the loot lock message for dungeons and for HoK or Guardian levels. Other levels keep
    /// whatever text the label already has. It then syncs the loot button and the locked and
    /// unlocked panels with isLootViewUnLocked.
    /// </summary>
    private void updateLootViewLockStatus()
    {
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        var isLootViewUnlocked  = this.isLootViewUnLocked(isDungeon);
        if (isDungeon)
        {
            this.LootViewLockedText.text = string.Format("Defeat this zone at this difficulty to unlock");
        } else if (LevelDataController.LDM.CurrentLevel.isHoK || LevelDataController.LDM.CurrentLevel.isGuardian)
        {
            this.LootViewLockedText.text = string.Format("Defeat the boss at this difficulty to unlock");
        }
        this.LootBtn.isLocked = !isLootViewUnlocked;
        this.LootViewUnlocked.SetActive(isLootViewUnlocked);
        this.LootViewLocked.SetActive(!isLootViewUnlocked);
    }

    /// <summary>
    /// Rebuilds the normal and chaotic loot columns for the current level difficulty or dungeon.
    /// The chaos container keeps its child named "Icon" and starts hidden, and is shown again only
    /// if a chaotic artifact is found.
    /// </summary>
    public void updateLootView()
    {
        foreach (Transform child in ChaosLootItemContainer.transform) 
        {
            if (child.name != "Icon") {
                Destroy(child.gameObject);
            }
        }
        this.ChaosLootItemContainer.SetActive(false);
        foreach (Transform child in LootItemContainer.transform) 
        {
            Destroy(child.gameObject);
        }

        int currentDifficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
        List<string> lootKeys = new List<string>();
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        if (!isDungeon)
        {
            lootKeys = LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].Loot;
        } else 
        {
            lootKeys = LevelDataController.LDM.CurrentDungeon.Loot;
        }
        // The lock status is refreshed first because the empty check below reads
        // LootViewUnlocked.activeSelf.
        this.updateLootViewLockStatus();

        this.LootViewEmpty.SetActive(false);
        // The empty panel replaces the unlocked panel only when loot is unlocked and there are no
        // keys; when loot is locked, the locked panel stays.
        if (this.LootViewUnlocked.activeSelf && lootKeys.Count == 0)
        {
            this.LootViewEmpty.SetActive(true);
            this.LootViewUnlocked.SetActive(false);
            return;
        }
        
        // Each column has its own cursor that drops 100 per item. For example, keys ordered
        // normal, chaotic, normal place the normals at y 0 and -100 and the chaotic item at y 0 in
        // its own container.
        Vector3 normalPosition = new Vector3(0,0,0);
        Vector3 chaosPosition = new Vector3(0,0,0);

        int i = 0;
        foreach (string itemKey in lootKeys)
        {
            Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(itemKey);
            var position = normalPosition;
            GameObject container = LootItemContainer;
            if (artifact.isChaotic)
            {
                position = chaosPosition;
                container = ChaosLootItemContainer;
                ChaosLootItemContainer.SetActive(true);
            }
            GameObject item = Instantiate(ItemBtnPrefab, position, Quaternion.identity);
            item.transform.Find("Icon").GetComponent<Image>().sprite = artifact.Icon;
            item.transform.position = position;
            item.transform.SetParent(container.transform, false);
            // The lambda captures the artifact of this pass, since a foreach variable is new for
            // each iteration, so each button opens its own item.
            item.GetComponent<Button>().onClick.AddListener(() => 
            {
                this.displayArtifactOverView(artifact);
            });
            // The first key in list order, chaotic or not, is shown in the detail panel by
            // default.
            if (i == 0) this.displayArtifactOverView(artifact);
            i++;
            if (artifact.isChaotic)
            {
                chaosPosition.y -= 100;
                item.GetComponent<Image>().color = OtherGameDataController.LightPurpleColor;
            } else
            {
                normalPosition.y -= 100;
            }
        }
    }

    /// <summary>
    /// Loot rules: a dungeon needs Normal done; HoK and Guardian need any difficulty done; other
    /// levels need the selected difficulty itself done (Normal for 0, Brutal for 1, Insane for 2).
    /// A missing save entry, an index outside 0 to 2, or the test server for ordinary levels gives
    /// false.
    /// </summary>
    private bool isLootViewUnLocked(bool isDungeon)
    {
        if (isDungeon)
        {
            var isUnlocked = false;
            var levelId = LevelDataController.LDM.CurrentDungeon.Id;
            var levelCompletion = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
            isUnlocked = levelCompletion != null && levelCompletion.NormalDone;
            return isUnlocked;
        } else if (LevelDataController.LDM.CurrentLevel.isHoK || LevelDataController.LDM.CurrentLevel.isGuardian)
        {
            var isUnlocked = false;
            var levelId = LevelDataController.LDM.CurrentLevel.Id;
            var levelCompletion = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
            isUnlocked = levelCompletion != null && (levelCompletion.NormalDone || levelCompletion.BrutalDone || levelCompletion.InsaneDone);
            return isUnlocked;
        } 
        if (!GlobalConfigManager.GCM.IS_TEST_SERVER) {
            int currentDifficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
            var isUnlocked = false;
            var levelId = LevelDataController.LDM.CurrentLevel.Id;
            if (currentDifficulty == 0) {
                var levelCompletion = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
                isUnlocked = levelCompletion != null && levelCompletion.NormalDone;
            } else if (currentDifficulty == 1)
            {
                var levelCompletion = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
                isUnlocked = levelCompletion != null && levelCompletion.BrutalDone;
            }
             else if (currentDifficulty == 2)
            {
                var levelCompletion = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
                isUnlocked = levelCompletion != null && levelCompletion.InsaneDone;
            }
            return isUnlocked;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Redraws the chaos tab: the crystal count, the lock message, whether a crystal can be fed,
    /// the lit tier slots and the rows describing active corruption and its rewards. It ends by
    /// refreshing the reward numbers, which depend on the chaos attributes.
    /// </summary>
    public void updateChaosView() 
    {
        var chaosCrystalOwned = MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL");
        foreach (var chaosCrystalText in ChaosViewCurrentCrystal) {
            chaosCrystalText.text = chaosCrystalOwned.ToString();
        }
        // The crystal picture is reset to grey here; feedCrystalCO switches it to the coloured one
        // while a crystal is placed.
        this.ChaosViewCrystalImage.SetActive(false); 
        this.ChaosViewCrystalGreyImage.SetActive(true);

        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int selectedId = -1;
        if (isDungeon)
        {
            selectedId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        else 
        {
            selectedId = LevelDataController.LDM.CurrentLevel.Id;
        }
        // Each branch below sets the lock and reads the max tier. When locked, it shows a message
        // that adds the crystal hint if the player has never acquired a Chaos Crystal, hides both
        // corruption views and stops before any tier data is read.
        var isChaosViewUnlocked = UtilsManager.isChaosViewUnlocked(isDungeon, selectedId);
        var acquiredFirstCrystal = PlayerDataController.PDM.currentPlayerData.firstChaosCrystalAcquried;
        var maxTier = 0;
        if (isDungeon)
        {
            this.ChaosBtn.isLocked = !isChaosViewUnlocked;
            maxTier = LevelDataController.LDM.CurrentDungeon.maximumChaosLevel;
            if (isChaosViewUnlocked)
            {
                this.ChaosViewLocked.SetActive(false);
            } else 
            {
                var lockText = "Defeat this dungeon to unlock";
                if (!acquiredFirstCrystal)
                {
                    lockText = "Acquire a Chaos Crystal and defeat this dungeon to unlock";
                }
                this.ChaosViewLocked.SetActive(true);
                this.ChaosViewLocked.transform.Find("Description").GetComponent<Text>().text = lockText;
                this.ChaosNoCorruptionView.SetActive(false);
                this.ChaosCorruptedView.SetActive(false);
                return;
            }
        } 
        else if (!LevelDataController.LDM.CurrentLevel.isHoK && !LevelDataController.LDM.CurrentLevel.isGuardian)
        {
            this.ChaosBtn.isLocked = !isChaosViewUnlocked;
            maxTier = LevelDataController.LDM.CurrentLevel.maximumChaosLevel;
            if (isChaosViewUnlocked)
            {
                this.ChaosViewLocked.SetActive(false);
            } else 
            {
                var lockText = "Defeat the Insane version of this boss to unlock";
                if (!acquiredFirstCrystal)
                {
                    lockText = "Acquire a Chaos Crystal and defeat the Insane version of this boss to unlock";
                }
                this.ChaosViewLocked.SetActive(true);
                this.ChaosViewLocked.transform.Find("Description").GetComponent<Text>().text = lockText;
                this.ChaosNoCorruptionView.SetActive(false);
                this.ChaosCorruptedView.SetActive(false);
                return;
            }
        }
        else if (LevelDataController.LDM.CurrentLevel.isHoK || LevelDataController.LDM.CurrentLevel.isGuardian)
        {
            this.ChaosBtn.isLocked = !isChaosViewUnlocked;
            maxTier = LevelDataController.LDM.CurrentLevel.maximumChaosLevel;
            if (isChaosViewUnlocked)
            {
                this.ChaosViewLocked.SetActive(false);
            } else 
            {
                var lockText = "Defeat the this boss to unlock";
                if (!acquiredFirstCrystal)
                {
                    lockText = "Acquire a Chaos Crystal and defeat this boss to unlock";
                }
                this.ChaosViewLocked.SetActive(true);
                this.ChaosViewLocked.transform.Find("Description").GetComponent<Text>().text = lockText;
                this.ChaosViewLocked.SetActive(true);
                this.ChaosNoCorruptionView.SetActive(false);
                this.ChaosCorruptedView.SetActive(false);
                return;
            }
        }

        // From here on the view is unlocked, so chaos presence and tier drive the buttons and
        // which of the two views is visible.
        var isChaotic = MonsterModManager.MMC.levelHasChaosAttributes(selectedId, isDungeon);
        var chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(selectedId, isDungeon);
        this.LevelModalChaoticText.gameObject.SetActive(isChaotic);
        this.ChaosBtn.isActive = isChaotic;
        this.LootBtn.isActive = isChaotic;
        this.ChaosNoCorruptionView.SetActive(!isChaotic);
        this.ChaosViewFeedCrystalBtn.SetActive(!isChaotic);

        this.ChaosCorruptedView.SetActive(isChaotic);

        // Without chaos, only the no-corruption view with its feed button is shown, and the rows
        // below are not built.
        if (!isChaotic) {
            this.updateEXPView();
            return;
        }

        int crystalImageIndex = 1;
        // Slots are numbered from 1, so a slot is lit when its number is at most the tier; for
        // example, tier 2 of 5 lights the first two slots.
        foreach (GameObject chaosCrystalImageContainer in ChaosViewCrystals)
        {
            chaosCrystalImageContainer.transform.Find("Icon").gameObject.SetActive(chaosTier >= crystalImageIndex);
            crystalImageIndex++;
        }

        // Feeding more stays possible only while the tier is below the level's or dungeon's
        // maximum.
        this.ChaosViewContinueFeedCrystalBtn.SetActive(isChaotic && chaosTier < maxTier);
        
        // create the corrupted view.
        Vector3 attributeTextViewPosition = Vector3.zero;
        // Rows start 20 below the top of the scroll content; old rows are destroyed first so
        // repeated redraws don't stack.
        attributeTextViewPosition.y -= 20;
        int nElementsInScrollView = 0;
        foreach (Transform child in ChaosCorruptedViewScrollViewContent.transform) 
        {
            Destroy(child.gameObject);
        }
        // One red row per active chaos attribute, spaced 40 apart.
        foreach (var chaosAttribute in MonsterModManager.MMC.getChaosAttributesByLevelId(selectedId, isDungeon)) {
            GameObject item = Instantiate(ChaosCorruptedViewAttributePrefab, attributeTextViewPosition, Quaternion.identity);
            item.transform.position = attributeTextViewPosition;
            item.transform.SetParent(ChaosCorruptedViewScrollViewContent.transform, false);
            item.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format("{0}", MonsterModManager.MMC.getAttributeDescByType(chaosAttribute, chaosAttribute.quality, false));
            item.transform.Find("Text").GetComponent<TextMeshProUGUI>().color = OtherGameDataController.ErrorColor;
            attributeTextViewPosition.y -= 40;
            nElementsInScrollView ++;
        }

        // Summary rows follow the attributes: total EXP bonus, then total gold bonus, both as
        // percentages from the attribute sums.
        GameObject expGainedObject = Instantiate(ChaosCorruptedViewAttributePrefab, attributeTextViewPosition, Quaternion.identity);
        expGainedObject.transform.position = attributeTextViewPosition;
        expGainedObject.transform.SetParent(ChaosCorruptedViewScrollViewContent.transform, false);
        expGainedObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>+{0}% EXP Gained</color>", MonsterModManager.MMC.getTotalEXPIncreaseBySaveAttributes(
                MonsterModManager.MMC.getChaosAttributesByLevelId(selectedId, isDungeon)
                ).ToString());
        attributeTextViewPosition.y -= 20;
        nElementsInScrollView ++;

        GameObject goldGainedObject = Instantiate(ChaosCorruptedViewAttributePrefab, attributeTextViewPosition, Quaternion.identity);
        goldGainedObject.transform.position = attributeTextViewPosition;
        goldGainedObject.transform.SetParent(ChaosCorruptedViewScrollViewContent.transform, false);
        goldGainedObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>+{0}% Gold Gained</color>", MonsterModManager.MMC.getTotalGoldIncreaseBySaveAttributes(
                MonsterModManager.MMC.getChaosAttributesByLevelId(selectedId, isDungeon)
                ).ToString());
        attributeTextViewPosition.y -= 20;
        nElementsInScrollView ++;

        GameObject itemDropMulti = Instantiate(ChaosCorruptedViewAttributePrefab, attributeTextViewPosition, Quaternion.identity);
        itemDropMulti.transform.position = attributeTextViewPosition;
        itemDropMulti.transform.SetParent(ChaosCorruptedViewScrollViewContent.transform, false);
        // The drop-rate row shows tier times CHAOS_DROP_MULTI times 100; at tier 5 its text is
        // replaced by the guaranteed chaotic drop line.
        if (chaosTier > 0)
        {
            itemDropMulti.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
                string.Format("<color=#FF911F>+{0}% Drop Rate, able to drop chaotic items</color>", (chaosTier * GlobalConfigManager.CHAOS_DROP_MULTI * 100).ToString("n0")); 
            attributeTextViewPosition.y -= 40;
        }
        if (chaosTier == 5)
        {
            itemDropMulti.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
                string.Format("<color=#FF911F>Guaranteed to drop 1 chaotic item</color>"); 
        }
        nElementsInScrollView ++;

        GameObject CrystalDroppedObject = Instantiate(ChaosCorruptedViewAttributePrefab, attributeTextViewPosition, Quaternion.identity);
        CrystalDroppedObject.transform.position = attributeTextViewPosition;
        CrystalDroppedObject.transform.SetParent(ChaosCorruptedViewScrollViewContent.transform, false);
        
        // The crystal drop range comes from per-tier constants for tiers 1 to 5; any other tier
        // shows 0-0.
        int minCrystalsDropped = 0;
        int maxCrystalsDropped = 0;
        if (chaosTier == 1)
        {
            minCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MIN_I;
            maxCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MAX_I;
        }
        if (chaosTier == 2)
        {
            minCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MIN_II;
            maxCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MAX_II;
        }
        if (chaosTier == 3)
        {
            minCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MIN_III;
            maxCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MAX_III;
        }
        if (chaosTier == 4)
        {
            minCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MIN_IV;
            maxCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MAX_IV;
        }
        if (chaosTier == 5)
        {
            minCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MIN_V;
            maxCrystalsDropped = GlobalConfigManager.CHAOS_CRYSTAL_MAX_V;
        }
        CrystalDroppedObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>Drops {0}-{1} Chaos Crystal</color>", minCrystalsDropped, maxCrystalsDropped);
        attributeTextViewPosition.y -= 20;
        nElementsInScrollView ++;

        GameObject QualityObj = Instantiate(ChaosCorruptedViewAttributePrefab, attributeTextViewPosition, Quaternion.identity);
        QualityObj.transform.position = attributeTextViewPosition;
        QualityObj.transform.SetParent(ChaosCorruptedViewScrollViewContent.transform, false);

        // Dungeons compute the quality bonus with a maximum tier of 5, and levels use their own
        // maximumChaosLevel.
        var increaseQuality = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(chaosTier, 5, isDungeon);
        if (isDungeon) 
        {
            increaseQuality = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(chaosTier, 5, isDungeon);
        } else 
        {
            increaseQuality = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(chaosTier, LevelDataController.LDM.CurrentLevel.maximumChaosLevel, isDungeon);
        }

        QualityObj.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>Dropped items have +{0} quality</color>", increaseQuality);
        attributeTextViewPosition.y -= 20;
        nElementsInScrollView ++;
        
        GameObject augmentObj = Instantiate(ChaosCorruptedViewAttributePrefab, attributeTextViewPosition, Quaternion.identity);
        augmentObj.transform.position = attributeTextViewPosition;
        augmentObj.transform.SetParent(ChaosCorruptedViewScrollViewContent.transform, false);
        if (chaosTier == 1)
        {
            augmentObj.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>Dropped items have a chance to be augmented with tier I augmentations</color>"); 
        }
        if (chaosTier == 2)
        {
            augmentObj.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>Dropped items have a chance to be augmented with tier I or II augmentations</color>"); 
        }
        if (chaosTier == 3)
        {
            augmentObj.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>Dropped items have a chance to be augmented with tier I or II augmentations</color>"); 
        }
        if (chaosTier == 4)
        {
            augmentObj.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>Dropped items have a chance to be augmented with tier II augmentations</color>"); 
        }
        if (chaosTier == 5)
        {
            augmentObj.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = 
            string.Format("<color=#FF911F>Dropped items have a chance to be augmented with tier III augmentations</color>"); 
        }
        attributeTextViewPosition.y -= 40;
        nElementsInScrollView ++;

        // Content height is 40 per row counted. For example, 3 attributes plus the 6 summary rows
        // make 9 rows, giving 360.
        var sizeToChange =  nElementsInScrollView * 40;
        RectTransform rt = (ChaosCorruptedViewScrollViewContent.GetComponent(typeof(RectTransform)) as RectTransform);
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, sizeToChange);

        // Rewards are refreshed last because the chaos attributes change both multipliers.
        this.updateEXPView();
    }

    /// <summary>
    /// Button entry point that runs the feed as a coroutine so it can wait during the first-crystal
    /// sound.
    /// </summary>
    public void feedCrystal()
    {
        StartCoroutine(feedCrystalCO());
    }

    public IEnumerator feedCrystalCO()
    {
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int levelId = -1;
        if (isDungeon)
        {
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        else 
        {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }
        // The current tier is the save entry's numOfChaosCrystalFed, or 0 when the level has no
        // save entry yet.
        var tier = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon) != null ? PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).numOfChaosCrystalFed : 0;
        var chaosCrystalOwned = MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL");
        var maximumChaosLevel = 0;
        if (isDungeon)
        {
            maximumChaosLevel = LevelDataController.LDM.CurrentDungeon.maximumChaosLevel;
        } else 
        {
            maximumChaosLevel = LevelDataController.LDM.CurrentLevel.maximumChaosLevel;
        }
        // Does nothing without a crystal or once the tier has reached the maximum.
        if (chaosCrystalOwned == 0 || tier >= maximumChaosLevel)
        {
            yield break;
        }
        ChaosViewFeedCrystalBtn.SetActive(false);
        ChaosViewCrystalImage.SetActive(true); 
        ChaosViewCrystalGreyImage.SetActive(false);

        // The start button is hidden while the crystal is being placed and is shown again after
        // the wait.
        LevelStartBtn.SetActive(false);

        AudioManager.PlayOneShotAudio("UI_CHAOS_CRYSTAL_PUT_SOUND");
        // Only the first crystal waits 1.5 seconds for the placing sound; later feeds continue at
        // once.
        if (tier == 0)
        {
            yield return new WaitForSeconds(1.5f);
        }
        LevelStartBtn.SetActive(true);
        // Spends one crystal by acquiring -1, adds a chaos tier, plays the purple buff effect on
        // the chaos button, saves, and redraws the chaos view with the new tier.
        MaterialDataController.MATDM.acquireMaterial("CHAOS_CRYSTAL", -1, false);
        MonsterModManager.MMC.addChaosToLevel(levelId, isDungeon);
        SpriteManager.SPM.SpawnVFXInterface(ChaosBtn.transform, SpriteManager.SPM.VFX_COMMON_BUFF_PURPLE, 1.5f, (EffectData)null, -999f, -999f, -999f, -999f, -999f, false);
        AudioManager.PlayOneShotAudio("UI_CHAOS_CRYSTAL_PUT_SOUND_END");
        PlayerDataController.PDM.SavePlayerData(false);
        updateChaosView();
        yield return null;
    }

    /// <summary>
    /// Removes the chaos attributes through the mod manager, then redraws the chaos view so it
    /// falls back to the no-corruption state if none remain.
    /// </summary>
    public void cleanseChaosAttributesForLevel()
    {
        MonsterModManager.MMC.cleanseChaosAttributesForLevel();
        AudioManager.PlayOneShotAudio("UI_WHOOSH");
        updateChaosView();
    }

    /// <summary>
    /// Builds one crystal slot per maximum chaos level, stacked 30 apart downward, and lights slots
    /// whose index is below the current tier. For example, max 5 with tier 2 lights slots 0 and 1.
    /// </summary>
    public void initChaosContainerView(bool isDungeon)
    {
        int maximumChaosLevel = 0;
        int selectedId = -1;
        if (isDungeon)
        {
            maximumChaosLevel = LevelDataController.LDM.CurrentDungeon.maximumChaosLevel;
            selectedId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        else 
        {
            maximumChaosLevel = LevelDataController.LDM.CurrentLevel.maximumChaosLevel;
            selectedId = LevelDataController.LDM.CurrentLevel.Id;
        }
        int chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(selectedId, isDungeon);
        foreach (Transform child in ChaosViewCrystalContainer.transform) 
        {
            Destroy(child.gameObject);
        }
        ChaosViewCrystals.Clear();
        for (int i = 0; i < maximumChaosLevel; i++) 
        {
            GameObject chaoImgContainer = Instantiate(ChaosViewCrystalPrefab, Vector3.zero, Quaternion.identity);
            // localPosition is set before parenting, and SetParent with false keeps it as the
            // local offset in the container.
            chaoImgContainer.transform.localPosition = new Vector3(0, i * -30, 0);
            chaoImgContainer.transform.SetParent(ChaosViewCrystalContainer.transform, false);
            ChaosViewCrystals.Add(chaoImgContainer);
            chaoImgContainer.transform.Find("Icon").gameObject.SetActive(i < chaosTier);
        }
    }

    /// <summary>
    /// Shows the best time and kill count for the current difficulty, or "none" and "0" when there
    /// is no save entry. The suggested level is only written here for levels.
    /// </summary>
    public void updateOverViewPlayerStats()
    {
        Level.DifficultyData currentDifficulty = LevelDataController.LDM.getCurrentDifficulty();
        int currentLevelId = 0;
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        if (!isDungeon)
        {
            currentLevelId = LevelDataController.LDM.CurrentLevel.Id;
            LevelModalSuggestedLevel.text = string.Format("Difficulty level: {0}", LevelDataController.LDM.CurrentLevel.Difficulties[(int)currentDifficulty].suggestedLevel);
        } else 
        {
            currentLevelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        LevelCompleteionSaveInfo levelSaveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(currentLevelId, isDungeon);

        if (levelSaveInfo == null) {
            LevelDescriptionModalBestTime.text = "none";
            LevelDescriptionModalKillCount.text = "0";
        } else {
            // The best-time format depends on the player's millisecond preference stored in
            // PlayerPrefs.
            string formatString = PlayerPrefs.GetInt(OtherGameDataController.MILISECOND_KEY) == 1 ? "0:00.00" : "#00:00";
            // Dungeons always use the Normal fields.
            if (isDungeon || currentDifficulty == Level.DifficultyData.Normal) 
            {
                LevelDescriptionModalBestTime.text = OtherGameDataController.convertFloatToTime(levelSaveInfo.normalBestTime, formatString);
                LevelDescriptionModalKillCount.text = levelSaveInfo.numOfNormalKills.ToString();
            } else if (currentDifficulty == Level.DifficultyData.Brutal) 
            {
                LevelDescriptionModalBestTime.text = OtherGameDataController.convertFloatToTime(levelSaveInfo.brutalBestTime, formatString);
                LevelDescriptionModalKillCount.text = levelSaveInfo.numOfBrutalKills.ToString();
            } else if (currentDifficulty == Level.DifficultyData.Insane) 
            {
                LevelDescriptionModalBestTime.text = OtherGameDataController.convertFloatToTime(levelSaveInfo.insaneBestTime, formatString);
                LevelDescriptionModalKillCount.text = levelSaveInfo.numOfInsaneKills.ToString();
            }
        }

        // Dungeons always show both stat rows; levels show them according to tracksTime and
        // traksNumOfKills.
        LevelDescriptionModalBestTimeContainer.SetActive(isDungeon || LevelDataController.LDM.CurrentLevel.tracksTime); 
        LevelDescriptionModalKillCountContainer.SetActive(isDungeon || LevelDataController.LDM.CurrentLevel.traksNumOfKills); 
    }

    /// <summary>
    /// Rebuilds the skill list for every boss at the selected difficulty. Each entry gets its icon,
    /// name and description from the Skill.
    /// </summary>
    public void updateBossSkillView()
    {
        foreach (Transform child in BossSkillContainer.transform) 
        {
            Destroy(child.gameObject);
        }
        int difficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
        List<Boss> bosses = LevelDataController.LDM.CurrentLevel.Difficulties[difficulty].BossesObj;
        List<Boss> minions = LevelDataController.LDM.CurrentLevel.Difficulties[difficulty].MinionsObj;
        Vector3 position = new Vector3(55, 0, 0);
        int nextbossIndex = 0;
        foreach (Boss boss in bosses)
        {
            // The list is copied and run through Distinct, so a skill object repeated in one
            // boss's list appears once, while the same skill on two bosses still appears twice.
            List<Skill> skills = new List<Skill>(boss.Difficulties[difficulty].SkillListObj).Distinct().ToList();
            foreach (Skill skill in skills)
            {
                GameObject skillContainer = Instantiate(BossSkillPrefab, Vector3.zero, Quaternion.identity);
                skillContainer.transform.Find("Icon").GetComponent<Image>().sprite = skill.Icon;
                skillContainer.transform.Find("Name").GetComponent<Text>().text = skill.SkillName;
                skillContainer.transform.Find("Description").GetComponent<Text>().text = skill.Description;
                skillContainer.transform.SetParent(BossSkillContainer.transform, false);
                skillContainer.SetActive(true);
            }
            nextbossIndex++;
            position.x += 100;
        }

    }

    /// <summary>
    /// The button is hidden at once so the level can't be started twice while the fade runs.
    /// </summary>
    public void startLevel()
    {
        LevelStartBtn.SetActive(false);
        StartCoroutine(fadeAndChangeScene("1_battle"));
    }

    public IEnumerator fadeAndChangeScene(string scene)
    {
        // BeginFade returns the fade duration. The coroutine waits for it, disables Fading, and
        // then hands the scene name to ProgressSceneLoader.
        float fadeTime = GetComponent<Fading>().BeginFade(1, false);
        yield return new WaitForSeconds (fadeTime);
        GetComponent<Fading>().enabled = false;
        ProgressSceneLoader.LoadScene(scene);
    }
	
}
