/*
 * Runs the post-battle results screen. On Start it reads the battle outcome from static fields of
 * OtherGameDataController and turns each reward kind into saved player data: achievements, best
 * time, gold, crystals, materials, artifacts, experience, depth progress and a random chaos event.
 * Each granted reward is also recorded as an inventory Item in a local list. A coroutine then
 * plays the staged reveal: victory text, fireworks, an animated EXP bar, and a treasure chest
 * whose physics-driven fountains read the counts the calculate methods stored. After that it shows
 * the reward bag, where items can be sold one at a time or all at once, and the navigation
 * buttons. Selling changes both the saved data and the local list, then rebuilds the bag view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BattleSuccessUIManager : MonoBehaviour
{
    public ProgressSceneLoader ProgressSceneLoader;
    public AudioSource BGMAudioSource;
    private List<RewardRow>     RewardRows;
    /// <summary>
    /// Spun every frame by Update and hidden once the chest opens in openChest.
    /// </summary>
    public  GameObject          backLight;

    /// <summary>
    /// Integer form of the selected difficulty. 0, 1 and 2 pick the normal, brutal and insane best
    /// time in calculateLevelReward. It is forced to 0 for dungeons before the level save is
    /// updated.
    /// </summary>
    private int                    currentDifficulty;
    public  GameObject             VictoryText;
    public  GameObject             Fireworks;
    public  GameObject             ExpBar;
    public  GameObject             ExpContainer;
    public  Text                   ExpText;
    public  ChaosRestartUI         ChaosRestartUI;
    public  Text                   LevelTimerText;
    public  Text                   CurrencyCoinText;
    public  Text                   Currency_M_CrystalText;
    public  Text                   Currency_C_CrystalText;
    public  Text                   currentLvlText;
    public  Text                   currentExpText;
    public  Text                   totalEXPRequredText;
    public  Text                   currentExpPercentageText;
    public  GameObject             expSlider;
    public  List<GameObject>       currentCharacters = new List<GameObject>();
    public  Text                   currentEssenceLvlText;
    public  Text                   currentEssenceExpText;
    public  Text                   totalEssenceEXPRequredText;
    public  Text                   currentEssenceExpPercentageText;
    /// <summary>
    /// Holds the result of rewardExperience, set in rewardExp. It decides which branch
    /// animateEXPSlider takes and whether the "Level up!" message row is added.
    /// </summary>
    private bool                   didLevelUp;
    /// <summary>
    /// Player experience captured before the reward is applied, because rewardExp changes the
    /// stored value; the level-up branch of animateEXPSlider reads it.
    /// </summary>
    private long                   previousEXP;
    /// <summary>
    /// Battle EXP after any flawless multiplier. It drives the "+N EXP" counter, whether the EXP
    /// container is shown, and the base for each class's mastery gain.
    /// </summary>
    private long                   expAcquired;
    /// <summary>
    /// Mastery EXP returned per class by gainMasteryExp. A class gets a MASTERY_EXP row in the
    /// reveal only when its value is above zero.
    /// </summary>
    private long                   masteryExpAcquired_DRUID;
    private long                   masteryExpAcquired_PRIEST;
    private long                   masteryExpAcquired_OCCULT;
    private long                   previousEssenceExp;
    private long                   goldAcquired;
    /// <summary>
    /// Crystal counts taken from the static counters. They are also passed to startCrystalFountain,
    /// which spawns at most 7 pieces however large the count.
    /// </summary>
    private int                    M_CrystalAcquired;
    private int                    C_CrystalAcquired;
    public  GameObject             CurrencyArea;
    public  GameObject             ContinueButton;
    public  GameObject             Restartbutton;
    public  GameObject             AutoRestartbutton;
    public  Text                   ErrorText;
    public  GameObject             BackToHomeButton;
    public  GameObject             SellButton;
    public  Text                   SellAmountText;
    public  GameObject             SellAllButton;
    public  Text                   SellAllAmountText;
    public  GameObject             ModalCanvas;
    public  GameObject             ModalDisableOverlay;
    public  LevelDescriptionModalController LevelDescriptionModal;
    public  GameObject             LevelStartBtn;
    public  GameObject             RewardView;
    public  ScrollInventory        Bag;
    public  ItemInfo               itemInfo;
    public  GameObject             MessageContainer;
    public  GameObject             MessagePrefab;
    public  Sprite                 NEW_RECORD_SPRITE;
    public  Sprite                 LEVEL_UP_SPRITE;
    public  Sprite                 FLAWLESS_SPRITE;
    /// <summary>
    /// Number of message rows added so far. Each new row is placed 60 units lower than the one
    /// before.
    /// </summary>
    public  int                    messageCount;
    public  GameObject             TreasureChestContainer;
    public  GameObject             TresureChest;
    public  GameObject             LootFountain;
    public  GameObject             CoinFountain;
    public  GameObject             EquipmentFountain;
    public  GameObject             LootItemPrefab;
    public  GameObject             LootItemArtifactPrefab;
    public  Sprite                 CoinIcon;
    /// <summary>
    /// Every reward granted on this screen, as bag Items. Gold, crystals, chaos crystals, materials
    /// and artifacts are appended in that order by Start's calculate calls. Bag.Initialize receives
    /// it by ref, and the sell methods replace it with filtered copies.
    /// </summary>
    private List<Assets.FantasyInventory.Scripts.Data.Item> currentInventory = new List<Assets.FantasyInventory.Scripts.Data.Item>();
    /// <summary>
    /// Rebuilt from the save every time displayRewardRows runs, so it reflects sales made on this
    /// screen.
    /// </summary>
    public  List<Assets.FantasyInventory.Scripts.Data.Item> currentEquippedItems = new List<Assets.FantasyInventory.Scripts.Data.Item>();
    private bool                   hasUnlockedSkill;
    /// <summary>
    /// Target of returntoWorld. Start redirects it to the hidden haven scene, with the HOME zone,
    /// under the first-level condition.
    /// </summary>
    private string scene = "1_0_world";
    /// <summary>
    /// Initialised from the static current zone when the component is constructed, before Start
    /// runs.
    /// </summary>
    private Zone.ZoneType zone = OtherGameDataController.currentZone;

    private void Update()
    {
        // Rotates by 60 degrees per second about the view axis. Multiplying by deltaTime keeps the
        // speed the same at any frame rate.
        backLight.transform.Rotate((Vector3.back * 60) * Time.deltaTime);
    }

    private void Start()
    {
        // Puts the time scale back to normal, since WaitForSeconds in the reveal coroutines runs
        // on scaled time.
        Time.timeScale = 1.0f;
        // All four navigation buttons stay hidden until openChest decides which to show.
        HideAllNextButons();
        AudioManager.ADUM.stopBGM();
        // The static InventoryItem callbacks are shared by every bag in the game, so they are
        // reassigned here. On this screen dragging and double-click do nothing, right-click sells
        // only while the cursor is in selling mode, and selecting an item routes to SelectItem.
        Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem.OnDoubleClick = null;
        Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem.OnRightClick = (item) =>
        {
            if (CursorUIManager.CURSORUIM.isSelling)
            {
                Sell(item);
            }
        };
        Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem.OnDragStarted  = null;
        Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem.OnDragFinished = null;
        Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem.OnDragCompleted = null;
        Assets.FantasyInventory.Scripts.Interface.Elements.InventoryItem.OnItemSelected  = SelectItem;

        // Hidden until the end of startVictoryScreen decides whether chaos restart is unlocked.
        ChaosRestartUI.gameObject.SetActive(false);

        bool     winBattle = OtherGameDataController.didFinishLevel;
        // Picks the victory or defeat track. If either the SFX entry or its clip is missing, Start
        // returns here, and no reward below is calculated, saved or revealed.
        SFX      sfx       = AudioManager.getSFXByKey(winBattle ? "BGM_BATTLE_SUCCESS" : "BGM_BATTLE_DEFEAT");
        if (sfx == null) {return;}
        AudioClip clip = AudioManager.getAudioClipBySFX(sfx);
        if (clip == null) {return;}
        BGMAudioSource.clip   = clip;
        BGMAudioSource.volume = sfx.volume;
        BGMAudioSource.Play();

        // Read before calculateAchievementReward, which compares it against 0 and 2.
        currentDifficulty = (int) LevelDataController.LDM.getCurrentDifficulty();
        calculateAchievementReward();

        RewardRows = new List<RewardRow>();

        // A battle counts as a dungeon when CurrentDungeon is set with a non-zero Id; the same
        // test is repeated across this class. Save entries and chaos tiers are then keyed by the
        // dungeon Id instead of the level Id.
        var                 isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int                 levelId   = LevelDataController.LDM.CurrentLevel.Id;
        if (isDungeon) {levelId = LevelDataController.LDM.CurrentDungeon.Id;}
        // Number of chaos crystals fed into this level, read from its save entry, or 0 when the
        // level has never been saved. The auto-restart button receives it.
        int                 prevTier  = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon) != null ? PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).numOfChaosCrystalFed : 0;
        AutoRestartbutton.GetComponent<AutoRestartButton>().prevTier = prevTier;

        // Best time, tutorial flag and level save are updated only when the level was finished.
        // Achievements and the resource rewards below run for both outcomes.
        if (OtherGameDataController.didFinishLevel)
        {
            calculateLevelReward();
            calculateTutorialFlag();

            // Dungeons are always saved under difficulty 0, whatever difficulty was selected.
            if (isDungeon) { currentDifficulty = 0; }

            // The chaos tier is read here, before calculateLevelExpReward cleanses the level's
            // chaos attributes.
            int chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(levelId, isDungeon);
            // By now calculateLevelReward has replaced timeTook with the previous best whenever
            // this run was slower. The saved time therefore never gets worse.
            PlayerDataController.PDM.updateLevelSaveData(
                levelId,
                chaosTier,
                (Level.DifficultyData) currentDifficulty,
                OtherGameDataController.timeTook,
                isDungeon
            );

            if (LevelDataController.LDM.hasDefeatedAllGuardians()) {PlayerDataController.PDM.UnlockAchievement("AUTO_RESTART");}
        }

        // Only the message is added here. The extra EXP itself is applied in
        // calculateLevelExpReward.
        if (OtherGameDataController.allPartyMemberAlive)
        {
            addMessageToMessageContainer(FLAWLESS_SPRITE, "Flawless Victory!", "30% more exp");
        }

        //Assume it's the first monster
        if(!isDungeon && LevelDataController.LDM.CurrentLevel.Id == 1 && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Normal && MaterialDataController.MATDM.getMaterialOwnedByKey("MAP_FRAGMENT_HAVEN") == 0) {
            // This check runs before calculateMaterialReward, so a fragment earned in this battle
            // does not change the destination. The first Normal clear of level 1 without the
            // fragment continues into the hidden haven scene.
            scene = "z_battle_hidden_haven";
            zone = Zone.ZoneType.HOME;
        }

        // Level finish hooks run only for ordinary levels, with the difficulty the player
        // selected.
        if(!isDungeon) {LevelDataController.LDM.CurrentLevel.OnFinish(LevelDataController.LDM.currentSelectedDifficulty);}

        // Order matters. Each step appends to currentInventory, which fixes the bag order.
        // calculateArtifactReward reads the chaos tier before calculateLevelExpReward cleanses it.
        // Level and boss data are reloaded and the player data saved before the reveal starts.
        calculateGoldReward();
        calculateCrystalReward();
        calculateChaosCrystalReward();
        calculateMaterialReward();
        calculateWorldEvent();
        calculateArtifactReward();
        calculateLevelExpReward();
        calculateDepthReward();
        LevelDataController.LDM.LoadLevelData();
        BossDataController.BDM.RefreshBossData();
        PlayerDataController.PDM.SavePlayerData();
        StartCoroutine(startVictoryScreen());
    }

    private void HideAllNextButons()
    {
        // Also called by the navigation handlers, so the buttons cannot be pressed again while a
        // transition runs.
        ContinueButton.SetActive(false);
        BackToHomeButton.SetActive(false);
        Restartbutton.SetActive(false);
        AutoRestartbutton.SetActive(false);
    }

    /// <summary>
    /// Staged reveal, started once from Start after all rewards are saved. It runs in this order:
    /// optional victory text and fireworks, the EXP bar with mastery rows, restart button wiring,
    /// the chest coroutine (waited for in full), the reward bag, and the chaos restart option. When
    /// the FASTER_ANIMATION preference is 1 every stage delay drops to zero. The fixed 0.1 s pause
    /// and the chest's own timings still apply.
    /// </summary>
    public IEnumerator startVictoryScreen()
    {
        float startTime          = Time.time;
        bool  disableAnimation   = PlayerPrefs.GetInt(OtherGameDataController.FASTER_ANIMATION) == 1;

        float INITIAL_DELAY      = disableAnimation ? 0.0f : 0.5f;
        float FIREWORKS_DELAY    = disableAnimation ? 0.0f : 1.5f;
        float VICTORY_TEXT_DELAY = disableAnimation ? 0.0f : 0.1f;
        float EXP_TEXT_DELAY     = disableAnimation ? 0.0f : 1.6f;
        float MAT_TEXT_DELAY     = disableAnimation ? 0.0f : 0.1f;

        // Reward view, sell buttons and currency icons stay hidden until the chest sequence has
        // finished.
        RewardView.SetActive(false);
        SellButton.SetActive(false);
        SellAllButton.SetActive(false);
        TreasureChestContainer.SetActive(true);
        foreach (Transform child in CurrencyArea.transform)
        {
            child.gameObject.SetActive(false);
        }

        VictoryText.SetActive(false);
        Fireworks.SetActive(false);
        
        yield return new WaitForSeconds(INITIAL_DELAY);

        bool didWin = OtherGameDataController.didFinishLevel;
        // A defeat skips the victory text and fireworks and goes straight to the EXP bar.
        if (didWin)
        {
            VictoryText.SetActive(true);
            yield return new WaitForSeconds(VICTORY_TEXT_DELAY);
            Fireworks.SetActive(true);
            yield return new WaitForSeconds(FIREWORKS_DELAY);
            VictoryText.SetActive(false);
        }

        ExpBar.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        AudioManager.PlayOneShotAudio("UI_REWARD_ROW_APPEAR");
        // The EXP container is hidden when no EXP was earned.
        ExpContainer.SetActive(expAcquired == 0 ? false : true);
        // The counter runs for one second alongside the slider animation started on the next line;
        // neither is waited for.
        StartCoroutine(animateAmount(ExpText, 0, expAcquired, 1.0f, "+", " EXP"));
        animateEXPGained();

        // Mastery rows fill the children MASTERY_EXP_0, MASTERY_EXP_1 and so on, in the order
        // druid, priest, occultist, skipping classes with no gain. For example, priest and
        // occultist gains with no druid gain land in slots 0 and 1. The container must have
        // children with these names.
        var masteryContainerIndex = 0;
        if (masteryExpAcquired_DRUID > 0)
        {
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").gameObject.SetActive(true);
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardText").GetComponent<Text>().text = $"+{masteryExpAcquired_DRUID:n0} Mastery EXP";
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardIcon").GetComponent<Image>().sprite = OtherGameDataController.GDM.DruidClassIcon;
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardIcon").GetComponent<Image>().SetNativeSize();
            masteryContainerIndex += 1;
        }
        if (masteryExpAcquired_PRIEST > 0)
        {
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").gameObject.SetActive(true);
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardText").GetComponent<Text>().text = $"+{masteryExpAcquired_PRIEST:n0} Mastery EXP";
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardIcon").GetComponent<Image>().sprite = OtherGameDataController.GDM.PriestClassIcon;
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardIcon").GetComponent<Image>().SetNativeSize();
            masteryContainerIndex += 1;
        }
        if (masteryExpAcquired_OCCULT > 0)
        {
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").gameObject.SetActive(true);
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardText").GetComponent<Text>().text = $"+{masteryExpAcquired_OCCULT:n0} Mastery EXP";
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardIcon").GetComponent<Image>().sprite = OtherGameDataController.GDM.OccultistClassIcon;
            ExpContainer.transform.Find($"MASTERY_EXP_{masteryContainerIndex}").Find("RewardIcon").GetComponent<Image>().SetNativeSize();
            masteryContainerIndex += 1;
        }

        yield return new WaitForSeconds(EXP_TEXT_DELAY);
        AudioManager.PlayOneShotAudio("UI_REWARD_ROW_APPEAR");
        // Added after the EXP delay so it appears below the messages placed during Start.
        if (didLevelUp)
        {
            addMessageToMessageContainer(LEVEL_UP_SPRITE, "Level up!", "All stats increased!");
        }

        // Listeners are cleared first so only one handler stays bound. With the DETAILED_RESTART
        // preference set to 1, restart opens the level description modal; otherwise it reloads the
        // battle scene at once.
        Restartbutton.GetComponent<Button>().onClick.RemoveAllListeners();
        if (PlayerPrefs.GetInt(OtherGameDataController.DETAILED_RESTART) == 1) {
            Restartbutton.GetComponent<Button>().onClick.AddListener(delegate {showRestartModal();});
        }
        else {
            Restartbutton.GetComponent<Button>().onClick.AddListener(delegate {returntoBattle();});
        }

        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;

        // Yielding on the nested coroutine holds the reward bag back until the whole chest
        // sequence, including its final 1.9 s wait, has finished.
        yield return StartCoroutine(openChest(disableAnimation));


        RewardView.SetActive(true);
        // Not waited for; it builds the bag view within one frame.
        StartCoroutine(displayRewardRows(disableAnimation));

        bool firstCrystalAcquried = PlayerDataController.PDM.currentPlayerData.firstChaosCrystalAcquried;
        var isDepth               = LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom;
        // Chaos restart is offered only after the player has first acquired a chaos crystal, never
        // in depth rooms, and only when UtilsManager reports chaos unlocked for this level or
        // dungeon Id.
        if (firstCrystalAcquried && !isDepth)
        {
            bool isUnlocked = false;
            if (!isDungeon)
            {
                isUnlocked = UtilsManager.isChaosViewUnlocked(isDungeon, LevelDataController.LDM.CurrentLevel.Id);
            }
            else
            {
                isUnlocked = UtilsManager.isChaosViewUnlocked(isDungeon, LevelDataController.LDM.CurrentDungeon.Id);
            }
            
            ChaosRestartUI.gameObject.SetActive(isUnlocked);
        }

        // Cleared at the end so the outcome of this battle is not read again after the screen is
        // done.
        OtherGameDataController.didFinishLevel = false;
        yield return null;
    }

    /// <summary>
    /// Adds one icon-title-description row to MessageContainer. The position is set before
    /// SetParent with worldPositionStays false, so the offset becomes the row's local position: the
    /// first row sits at y 0, the second at -60, the third at -120. The prefab needs children named
    /// RewardIcon, RewardText and RewardDesc.
    /// </summary>
    public void addMessageToMessageContainer(Sprite icon, string title, string desc)
    {
        Vector3  pos = Vector3.zero;
        pos.y -= 60*messageCount;
        var Message = GameObject.Instantiate(MessagePrefab, pos, Quaternion.identity);
        Message.transform.position = pos;
        Message.transform.SetParent(MessageContainer.transform, false);
        
        Message.transform.Find("RewardIcon").GetComponent<Image>().sprite         = icon;
        Message.transform.Find("RewardText").GetComponent<Text>().text            = title;
        Message.transform.Find("RewardDesc").GetComponent<Text>().text            = desc;

        messageCount += 1;
    }

    /// <summary>
    /// Builds one Item of count 1 per equipped artifact save id. The static artifact definition is
    /// looked up through the key stored in each save entry.
    /// </summary>
    public List<Assets.FantasyInventory.Scripts.Data.Item> LoadCurrentEquippedFromSave()
    {
        List<Assets.FantasyInventory.Scripts.Data.Item> savedArtifacts = new List<Assets.FantasyInventory.Scripts.Data.Item>();
        List<int> currentlySavedEquippedIds = PlayerDataController.PDM.getCurrentlyEquippedArtifactSaveIds();
        foreach (int savedArtifactId in currentlySavedEquippedIds)
        {
            ArtifactSaveInfo  artifactSaveInfo = PlayerDataController.PDM.getArtifactSaveInfoById(savedArtifactId);
            Artifact artifact          = ArtifactDataController.ADM.getArtifactByKey(artifactSaveInfo.ArtifactKey);
            Assets.FantasyInventory.Scripts.Data.Item savedFantaryItem = new Assets.FantasyInventory.Scripts.Data.Item(artifact.ItemId, 1, artifact, artifactSaveInfo);
            savedArtifacts.Add(savedFantaryItem);
        }
        return savedArtifacts;
    }

    /// <summary>
    /// Sums the base sell gold of every unfavorited artifact in the local list; materials never
    /// count. For example, unfavorited artifacts worth 100 and 250 plus a favorited one worth 400
    /// give 350.
    /// </summary>
    private int getTotalSellValue()
    {
        var totalValue = 0;
        foreach (var invItem in this.currentInventory)
        {
            if (invItem.isArtifact && invItem.ArtifactSaveInfo != null && !invItem.ArtifactSaveInfo.isFavorited)
            {
                totalValue += OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(invItem.ArtifactSaveInfo);
            }
        }
        return totalValue;
    }

    public void updateSellAllBtn()
    {
        var totalValue = getTotalSellValue();
        // The bulk sell button appears only when at least one artifact would sell. Listeners are
        // cleared before rebinding so each click runs SellAll once.
        if (totalValue > 0)
        {
            SellAllButton.SetActive(true);
            SellAllAmountText.text = totalValue.ToString("n0");
            SellAllButton.GetComponent<Button>().onClick.RemoveAllListeners();
            SellAllButton.GetComponent<Button>().onClick.AddListener(delegate {SellAll();});
        }
        else
        {
            SellAllButton.SetActive(false);
        }
    }

    /// <summary>
    /// Sells every unfavorited artifact from this screen's rewards in one step. The total is
    /// computed before anything is removed. Each artifact's save entry is then deleted, the gold is
    /// added in one call, and the local list is filtered by the sold ids. Rebuilding the bag
    /// selects the first remaining item.
    /// </summary>
    public void SellAll()
    {
        var totalValue = getTotalSellValue();
        var soldIds = new List<int>();
        foreach (var invItem in this.currentInventory)
        {
            // Favorite status is checked through PlayerDataController by save id, while the total
            // uses the flag on the save info.
            if (invItem.isArtifact && invItem.ArtifactSaveInfo != null && !PlayerDataController.PDM.isArtifactFavorited(invItem.ArtifactSaveInfo.savedArtifactId))
            {
                soldIds.Add(invItem.ArtifactSaveInfo.savedArtifactId);
                PlayerDataController.PDM.removeArtifactSaveInfoById(invItem.ArtifactSaveInfo.savedArtifactId);
            }
        }
        PlayerDataController.PDM.addGold(totalValue);

        // Keeps every non-artifact entry and every artifact whose save id was not sold.
        this.currentInventory = this.currentInventory.Where(item => 
            !item.isArtifact || (item.isArtifact && !soldIds.Contains(item.ArtifactSaveInfo.savedArtifactId))
        ).ToList();

        StartCoroutine(displayRewardRows(true));
        updateSellAllBtn();
    }

    /// <summary>
    /// Prices the selected item. An artifact uses its base sell gold; any other item uses its
    /// material's sellGold when the material is marked sellable. The sell button is bound to this
    /// exact item and hidden when the price is zero.
    /// </summary>
    private void updateSellBtn(Assets.FantasyInventory.Scripts.Data.Item item)
    {
        var sellAmount = 0;
        if (item.isArtifact && item.ArtifactSaveInfo != null) 
        {
            sellAmount += OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
        }
        else if (item.StackableMaterial.isSellable)
        {
            int sellGold        = item.StackableMaterial.sellGold;
            sellAmount        += sellGold;
        }

        if (sellAmount > 0)
        {
            SellButton.SetActive(true);
            SellAmountText.text = sellAmount.ToString("n0");
            SellButton.GetComponent<Button>().onClick.RemoveAllListeners();
            SellButton.GetComponent<Button>().onClick.AddListener(delegate {Sell(item);});
        }
        else
        {
            SellButton.SetActive(false);
        }
    }

    /// <summary>
    /// Sells one unit of an item. An artifact loses its save entry and is filtered out of the local
    /// list by save id. A material gives back one unit through acquireMaterial with -1. The gold is
    /// added, and then the bag is rebuilt. When the item's count reaches zero the bag reselects the
    /// first entry; otherwise the same item stays selected. For example, selling from a stack of 3
    /// leaves 2, and the stack remains selected.
    /// </summary>
    public void Sell(Assets.FantasyInventory.Scripts.Data.Item item)
    {
        var sellAmount = 0;
        if (item.isArtifact && item.ArtifactSaveInfo != null)
        {
            sellAmount                            += OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
            PlayerDataController.PDM.removeArtifactSaveInfoById(item.ArtifactSaveInfo.savedArtifactId);
            this.currentInventory                 = this.currentInventory.Where(invItem => 
                !invItem.isArtifact || (!(invItem.ArtifactSaveInfo.savedArtifactId == item.ArtifactSaveInfo.savedArtifactId))).ToList();
            // Artifacts are count 1, so this brings the count to 0 and hides the sell button
            // below.
            item.Count                            -= 1;
        }
        else if (item.StackableMaterial.sellGold > 0)
        {
            sellAmount += item.StackableMaterial.sellGold;
            MaterialDataController.MATDM.acquireMaterial(item.StackableMaterial.Key, -1);
            // Decrements the first bag entry with the same material key. The whole key is dropped
            // from the list only when item.Count is zero or less.
            this.currentInventory.Find(invItem => (invItem.StackableMaterial != null && invItem.StackableMaterial.Key == item.StackableMaterial.Key)).Count--;
            if (item.Count <= 0)
            {
                this.currentInventory = this.currentInventory.Where(invItem => 
                    invItem.isArtifact || invItem.StackableMaterial.Key != item.StackableMaterial.Key
                ).ToList();
            }
        }
        PlayerDataController.PDM.addGold(sellAmount);

        if (item.Count <= 0)
        {
            SellButton.SetActive(false);
            updateSellAllBtn();
            StartCoroutine(displayRewardRows(true));
        }
        else
        {
            updateSellAllBtn();
            StartCoroutine(displayRewardRows(true, item));
        }
    }

    /// <summary>
    /// The slider starts from its current value, which calculateLevelExpReward set to the
    /// pre-reward percentage, and moves over one second to the player's new percentage scaled from
    /// 0–100 to 0–1.
    /// </summary>
    public void animateEXPGained()
    {
        //animate EXP bar
        StartCoroutine(animateEXPSlider(expSlider.GetComponent<Slider>(), expSlider.GetComponent<Slider>().value, PlayerDataController.PDM.getCurrentExpPercentage() / 100.0f, 1.0f, didLevelUp));
    }

    /// <summary>
    /// Animates a level bar over overTime seconds for either the player or essence, chosen by
    /// isEssense, which swaps every text field used. Without a level-up it interpolates between the
    /// two fractions. With a level-up it fills the old level to full, shows the new level, starts
    /// the level-up effect, then calls itself from zero to the new fraction. That second phase is
    /// waited for, so the coroutine ends only after both phases.
    /// </summary>
    private IEnumerator animateEXPSlider(Slider slider, float startAmount, float newAmount, float overTime, bool didLevelUpInput, bool isEssense = false)
    {
        float startTime = Time.time;

        var currentLvlDisplayText = currentLvlText;
        if (isEssense) {currentLvlDisplayText = currentEssenceLvlText;}

        var currentExpDisplayText = currentExpText;
        if (isEssense) {currentExpDisplayText = currentEssenceExpText;}

        var totalEXPRequredDisplayText = totalEXPRequredText;
        if (isEssense) {totalEXPRequredDisplayText = totalEssenceEXPRequredText;}

        var currentExpPercentageDisplayText = currentExpPercentageText;
        if (isEssense) {currentExpPercentageDisplayText = currentEssenceExpPercentageText;}
        

        // Displayed EXP is the fraction times the current requirement, rounded up. For example,
        // with 1000 needed, moving from 0.25 to 0.40, the halfway frame shows 325 and 32.50%.
        if (!didLevelUpInput)
        {
            var currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
            if (isEssense) {currentLevel = PlayerDataController.PDM.currentPlayerData.currentEssenseLevel;}
            currentLvlDisplayText.text = currentLevel.ToString();
            var expNeeded = PlayerDataController.PDM.getExpNeededForLvlUp();
            if (isEssense) {expNeeded = PlayerDataController.PDM.getEssenceExpNeededForLvlUp();}
            totalEXPRequredDisplayText.text = " / " + expNeeded.ToString("n0");
            while (Time.time < startTime + overTime)
            {
                float newAmountT = Mathf.Lerp(expNeeded * startAmount, expNeeded * newAmount, (Time.time - startTime) / overTime);
                int newAmountTCeil = Mathf.CeilToInt(newAmountT);
                currentExpDisplayText.text = newAmountTCeil.ToString("n0");
                float newPercent = Mathf.Lerp(startAmount * 100.0f, newAmount * 100.0f, (Time.time - startTime) / overTime);
                currentExpPercentageDisplayText.text = (newPercent).ToString("F2") + "%";
                slider.value = Mathf.Lerp(startAmount, newAmount, (Time.time - startTime) / overTime);
                yield return null;
            }
            // After the loop the texts snap to the stored experience and the exact target
            // percentage, so rounding in the last frame never remains on screen.
            var currentExp = PlayerDataController.PDM.currentPlayerData.currentExperience;
            if (isEssense) {currentExp = PlayerDataController.PDM.currentPlayerData.currentEssenseExperience;}
            currentExpDisplayText.text = currentExp.ToString("n0");
            currentExpPercentageDisplayText.text = (newAmount * 100.0f).ToString("F2") + "%";
        }
        else
        {
            // The previous level's number and requirement are shown during the fill-to-full phase.
            var oldLevel = PlayerDataController.PDM.currentPlayerData.currentLevel - 1;
            if (isEssense) {oldLevel = PlayerDataController.PDM.currentPlayerData.currentEssenseLevel - 1;}
            currentLvlDisplayText.text = oldLevel.ToString("n0");
            var oldExpNeeded = PlayerDataController.PDM.getExpNeededForLvlUp(PlayerDataController.PDM.currentPlayerData.currentLevel - 1);
            if (isEssense) {oldExpNeeded = PlayerDataController.PDM.getEssenceExpNeededForLvlUp(PlayerDataController.PDM.currentPlayerData.currentEssenseLevel - 1);}
            totalEXPRequredDisplayText.text = " / " + oldExpNeeded.ToString("n0");
            while (Time.time < startTime + overTime)
            {
                // Values are rounded up to whole numbers and printed without thousands separators
                // in this phase.
                float newAmountT = Mathf.Lerp(startAmount, oldExpNeeded, (Time.time - startTime) / overTime);
                int newAmountTCeil = Mathf.CeilToInt(newAmountT);
                currentExpDisplayText.text                   = newAmountTCeil.ToString();
                float newPercent = Mathf.Lerp((isEssense ? previousEssenceExp : (previousEXP/oldExpNeeded)), 100.0f, (Time.time - startTime) / overTime);
                currentExpPercentageDisplayText.text = (newPercent).ToString("F2") + "%";
                // Fills the slider to completely full before the level number switches.
                slider.value                                 = Mathf.Lerp(startAmount, 1.0f, (Time.time - startTime) / overTime);
                yield return null;
            }
            
            // Switches the labels to the new level and its requirement once the old bar is full.
            var currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
            if (isEssense) {currentLevel = PlayerDataController.PDM.currentPlayerData.currentEssenseLevel;}
            currentLvlDisplayText.text = currentLevel.ToString("n0");
            var expNeeded = PlayerDataController.PDM.getExpNeededForLvlUp();
            if (isEssense) {expNeeded = PlayerDataController.PDM.getEssenceExpNeededForLvlUp();}
            totalEXPRequredDisplayText.text = " / " + expNeeded.ToString("n0");

            var currentExpPercentage = PlayerDataController.PDM.getCurrentExpPercentage();
            if (isEssense) {currentExpPercentage = PlayerDataController.PDM.getCurrentExpPercentage(isEssense);}
            // The level-up effect runs alongside the second fill, which starts from an empty bar.
            StartCoroutine(animateLevelUp(slider, isEssense));
            yield return StartCoroutine(animateEXPSlider(slider, 0.0f, currentExpPercentage / 100.0f, overTime, false, isEssense));
        }
    }

    /// <summary>
    /// Plays the level-up sound and spawns the UI level-up VFX on every character that has a
    /// ParticleContainer child. It also fires the levelUp trigger on an Animator on the slider's
    /// parent, when there is one. Everything happens in the first frame.
    /// </summary>
    private IEnumerator animateLevelUp(Slider slider, bool isEssense = false)
    {
        var animator = slider.gameObject.transform.parent.GetComponent<Animator>();
        AudioManager.PlayOneShotAudio("UI_LEVEL_UP");
        foreach (var c in currentCharacters)
        {
            if (c.transform.Find("ParticleContainer") != null)
            {
                SpriteManager.SPM.SpawnVFXInterface(c.transform.Find("ParticleContainer"), SpriteManager.SPM.UI_LEVELUP_VFX_PREFAB, 2);
            }
        }
        if (animator)
        {
            animator.SetTrigger("levelUp");
        }
        yield return null;
    }

    /// <summary>
    /// Counts a text field from startAmount to newAMount, rounding each frame and adding thousands
    /// separators. For example, 0 to 1500 over one second shows "+750 EXP" at half a second. The
    /// final line writes the exact target, since the loop can stop short of it.
    /// </summary>
    private IEnumerator animateAmount(Text amountText, float startAmount, float newAMount, float overTime, string preFix = "", string postFix = "")
    {
        float startTime = Time.time;
        while (Time.time < startTime + overTime)
        {
            int newText = Mathf.RoundToInt(Mathf.Lerp(startAmount, newAMount, (Time.time - startTime) / overTime));
            amountText.text = preFix + newText.ToString("n0") + postFix;
            yield return null;
        }
        amountText.text = preFix + newAMount.ToString("n0") + postFix;
    }

    /// <summary>
    /// Spawns 10 gold pieces, 0.09 s apart, as children of the chest. Each gets a random push of
    /// -60 to 60 sideways and 85 to 165 upward, so the gravity-driven pieces arc out of the chest.
    /// Sorting order 140 draws coins beneath the crystal pieces at 141.
    /// </summary>
    public IEnumerator startCoinFountain()
    {
        for (int i = 0; i < 10; i++)
        {
            AudioManager.PlayOneShotAudio("UI_DROP_COIN");
            GameObject CoinObj = GameObject.Instantiate(LootItemPrefab, new Vector3(0,0,0), Quaternion.identity);
            var coin = MaterialDataController.MATDM.getMaterialByKey("GOLD");
            // Set before SetParent with worldPositionStays false, so the piece starts one unit
            // above the chest's origin in local space.
            CoinObj.transform.position                         = new Vector3(0, 1, 0);
            CoinObj.transform.localScale                       = new Vector3(coin.scale, coin.scale, coin.scale);
            CoinObj.GetComponent<SpriteRenderer>().sortingOrder = 140;
            CoinObj.transform.SetParent(TresureChest.transform, false);
            // The loot prefab's Shine child is removed from coin pieces.
            Destroy(CoinObj.transform.Find("Shine").gameObject);

            float randomMinX = -60.0f;
            const float randomMaxX = 60.0f;
            const float randomMinY = 85.0f;
            const float randomMaxY = 165.0f;

            float directionsX = UnityEngine.Random.Range(randomMinX, randomMaxX);
            float directionY = UnityEngine.Random.Range(randomMinY, randomMaxY);
            
            CoinObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(directionsX, directionY));
            CoinObj.transform.GetComponent<SpriteRenderer>().sprite = CoinIcon;
            yield return new WaitForSeconds(0.09f);
        }

        yield return null;
    }

    /// <summary>
    /// Same fountain as the coins but for any material sprite. It spawns the lesser of num and 7,
    /// so 12 crystals show 7 pieces, and 0 or fewer spawn nothing. The collider size is given by
    /// the caller, so differently shaped icons land and rest correctly.
    /// </summary>
    public IEnumerator startCrystalFountain(int num, Sprite sprite, float scale = 2.2f, float rigidBodyX = 0.2f, float rigidBodyY = 0.2f)
    {
        int spawnNum = num;
        if (spawnNum > 7) {spawnNum = 7;}
        for (int i = 0; i < spawnNum; i++)
        {
            AudioManager.PlayOneShotAudio("UI_DROP_COIN");
            GameObject CoinObj = GameObject.Instantiate(LootItemPrefab, new Vector3(0,0,0), Quaternion.identity);
            CoinObj.transform.position                         = new Vector3(0, 1, 0);
            CoinObj.transform.localScale                       = new Vector3(scale, scale, scale);
            CoinObj.GetComponent<SpriteRenderer>().sortingOrder = 141;
            CoinObj.GetComponent<BoxCollider2D>().size         = new Vector2(rigidBodyX, rigidBodyY);
            CoinObj.transform.SetParent(TresureChest.transform, false);
            Destroy(CoinObj.transform.Find("Shine").gameObject);

            float randomMinX = -60.0f;
            const float randomMaxX = 60.0f;
            const float randomMinY = 85.0f;
            const float randomMaxY = 165.0f;

            float directionsX = UnityEngine.Random.Range(randomMinX, randomMaxX);
            float directionY = UnityEngine.Random.Range(randomMinY, randomMaxY);
            
            CoinObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(directionsX, directionY));
            CoinObj.transform.GetComponent<SpriteRenderer>().sprite = sprite;
            yield return new WaitForSeconds(0.09f);
        }

        yield return null;
    }

    /// <summary>
    /// Treasure chest reveal, waited for in full by startVictoryScreen. It plays the chest
    /// animation, swaps the gold effect for a loot fountain and starts the coin fountain. Each
    /// acquired artifact then launches in turn, followed by concurrent fountains for crystals and
    /// materials. After a fixed pause the acquired lists are cleared and the navigation buttons
    /// set.
    /// </summary>
    public IEnumerator openChest(bool disableAnimation = false)
    {
        var animator              = TresureChest.GetComponent<Animator>();
        animator.enabled          = true;

        AudioManager.ADUM.playSFX("UI_CHEST_APPEAR");
        
        float CHEST_INIT_DELAY = disableAnimation ? 0.0f : 0.57f;
        float FOUNTAIN_DELAY      = disableAnimation ? 0.0f : 0.8f;
        float FOUNDTAIN_ITEM_DELAY      = disableAnimation ? 0.0f : 0.4f;

        yield return new WaitForSeconds(CHEST_INIT_DELAY);
        GameObject LootFountainObj = GameObject.Instantiate(LootFountain, new Vector3(0,0,0), Quaternion.identity);
        LootFountainObj.transform.position           = new Vector3(0, 0, 0);
        LootFountainObj.transform.SetParent(TreasureChestContainer.transform, false);

        Destroy(TresureChest.GetComponent<_2dxFX_GoldFX>());
        backLight.SetActive(false);
        
        // Alternates sides so the first artifact flies left, the second right, and so on.
        bool left = true;
        StartCoroutine(startCoinFountain());

        var                 isDungeon        = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        var monsterLevel = LevelDataController.LDM.CurrentLevel.Id;
        if(isDungeon)
        {
            monsterLevel = LevelDataController.LDM.CurrentDungeon.Id;
        }
        
        yield return new WaitForSeconds(FOUNTAIN_DELAY);
        foreach (var artifactObj in OtherGameDataController.artifactsAcquired)
        {
            // Legendary and Epic artifacts get their own drop sounds; every other rarity shares
            // one.
            var raritySfx = artifactObj.getRarity() == Artifact.RarityType.Legendary ? "UI_DROP_LEGENDARY" : 
                artifactObj.getRarity() == Artifact.RarityType.Epic ? "UI_DROP_EPIC" : "UI_DROP_COMMONRARE";
            AudioManager.PlayOneShotAudio(raritySfx);

            GameObject SpawnedArtifact                   = GameObject.Instantiate(LootItemArtifactPrefab, new Vector3(0,0,0), Quaternion.identity);
            SpawnedArtifact.transform.position           = new Vector3(0, 2, 0);
            // -1 in scale or collider size means the prefab's own value is kept.
            if (artifactObj.scale != -1.0f)
            {
                SpawnedArtifact.transform.localScale     = new Vector3(artifactObj.scale, artifactObj.scale, artifactObj.scale);
            }
            if (artifactObj.rigidBodyX != -1.0f && artifactObj.rigidBodyY != -1.0f)
            {
                SpawnedArtifact.GetComponent<BoxCollider2D>().size = new Vector2(artifactObj.rigidBodyX, artifactObj.rigidBodyY);
            }
            SpawnedArtifact.transform.SetParent(TresureChest.transform, false);
            
            // Artifacts get a wider (50 to 100) and much lower (18 to 28) push than coins; the
            // sign comes from the alternating side.
            float directionsX = UnityEngine.Random.Range(50.0f, 100.0f);
            float directionY = UnityEngine.Random.Range(18.0f, 28.0f);
            if (left)
            {
                directionsX *= -1.0f;
            }
            left = !left;
            SpawnedArtifact.GetComponent<Rigidbody2D>().AddForce(new Vector2(directionsX, directionY));
            

            Sprite Icon = artifactObj.getIcon();
            var    spriteScale = 1.0f;
            var    meshScale   = 0.8f;
            // Icons narrower than 32 pixels are enlarged: sprite scale 1.7 and particle mesh 1.4
            // instead of 1.0 and 0.8.
            if (Icon.rect.width < 32)
            {
                spriteScale = 1.7f;
                meshScale   = 1.4f;
            }

            SpawnedArtifact.transform.Find("Item").GetComponent<SpriteRenderer>().sprite = Icon;
            ParticleSystem.MainModule mainColor = SpawnedArtifact.transform.GetComponent<ParticleSystem>().main;
            SpawnedArtifact.transform.Find("Item").localScale = new Vector3(spriteScale, spriteScale, spriteScale);
            _2dxFX_Outline outlineColor = SpawnedArtifact.transform.Find("Item").GetComponent<_2dxFX_Outline>();
            // The particle start colour and the sprite outline both take the rarity's shine
            // colour.
            mainColor.startColor = OtherGameDataController.getArtifactShineColorbyRarity(artifactObj.getRarity());
            outlineColor._ColorX = OtherGameDataController.getArtifactShineColorbyRarity(artifactObj.getRarity());
            outlineColor._OutLineSpread = 0.035f;
            var emission = SpawnedArtifact.transform.GetComponent<ParticleSystem>().emission;
            

            // After a 0.1 s pause the edge-particle shape is rebuilt from the item sprite, scaled
            // to meshScale, and emission is set to 12 per second.
            yield return new WaitForSeconds(0.1f);
            SpawnedArtifact.GetComponent<LootItemSpriteEdgeParticle>().UpdateShape();
            ParticleSystem.ShapeModule sh = SpawnedArtifact.transform.GetComponent<ParticleSystem>().shape;
            sh.scale                      = new Vector3(meshScale, meshScale, meshScale);
            emission.rateOverTime         = new ParticleSystem.MinMaxCurve(12);
            yield return new WaitForSeconds(FOUNDTAIN_ITEM_DELAY);
        }

        var mutationCrystal = MaterialDataController.MATDM.getMaterialByKey("MUTATION_CRYSTAL");
        var chaosCrystal = MaterialDataController.MATDM.getMaterialByKey("CHAOS_CRYSTAL");
        // Mutation crystals always use a 0.2 by 0.2 collider; chaos crystals and other materials
        // use the size stored on the material.
        StartCoroutine(startCrystalFountain(M_CrystalAcquired, mutationCrystal.Icon, mutationCrystal.scale, 0.2f, 0.2f));
        StartCoroutine(startCrystalFountain(C_CrystalAcquired, chaosCrystal.Icon, chaosCrystal.scale, chaosCrystal.rigidBodyX, chaosCrystal.rigidBodyY));

        // Covers every entry in the static materialAcquired list, which calculateMaterialReward
        // added to during Start.
        foreach(var materialAcquired in OtherGameDataController.materialAcquired)
        {
            var material = MaterialDataController.MATDM.getMaterialByKey(materialAcquired.key);
            StartCoroutine(startCrystalFountain(materialAcquired.num, material.Icon, material.scale, material.rigidBodyX, material.rigidBodyY));
        }

        // This pause is fixed and does not shrink when animations are disabled.
        yield return new WaitForSeconds(1.9f);
        Destroy(LootFountainObj);
        // The static acquisition lists are cleared after the fountains have read them, so the next
        // battle starts from empty lists.
        OtherGameDataController.artifactsAcquired.Clear();
        OtherGameDataController.corruptedItemAcquired.Clear();

        ContinueButton.SetActive(true);
        BackToHomeButton.SetActive(true);

        // The home button is hidden after Normal level 1, leaving Continue as the only way on.
        if(!isDungeon && LevelDataController.LDM.CurrentLevel.Id == 1 && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Normal) {
            BackToHomeButton.SetActive(false);
        }
        
        // Restart and auto-restart are hidden when the level forbids restarting or is Normal level
        // 1; otherwise both are shown.
        if (LevelDataController.LDM.CurrentLevel != null && !LevelDataController.LDM.CurrentLevel.canRestart) {
            Restartbutton.SetActive(false);
            AutoRestartbutton.SetActive(false);
        }
        else if(LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.Id == 1 && LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Normal) 
        {
            Restartbutton.SetActive(false);
            AutoRestartbutton.SetActive(false);
        } else {
            Restartbutton.SetActive(true);
            AutoRestartbutton.SetActive(true);
        }

        // Full inventory shows the error text, disables restart and hides auto-restart, because
        // another run could not store its drops.
        var inventoryFull = PlayerDataController.PDM.getNumberofAcquiredArtifacts() >= OtherGameDataController.maxInventorySpace;
        ErrorText.gameObject.SetActive(inventoryFull);
        Restartbutton.GetComponent<Button>().interactable = !inventoryFull;
        if (inventoryFull)
        {
            AutoRestartbutton.SetActive(false);
        }
        yield return null;
    }

    private void rewardExp(long exp)
    {
        // rewardExperience returns whether a level was gained, which is kept for the reveal.
        didLevelUp = PlayerDataController.PDM.rewardExperience(exp);
    }

    /// <summary>
    /// Sets the midnight tutorial flag on a win of level 5 at difficulty 2 when a save entry exists
    /// but is not yet marked insane-done. Start calls this before updateLevelSaveData, so
    /// InsaneDone still shows the state before this win.
    /// </summary>
    private void calculateTutorialFlag()
    {
        var                 isDungeon        = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int                 levelId          = LevelDataController.LDM.CurrentLevel.Id;
        if (isDungeon) { levelId = LevelDataController.LDM.CurrentDungeon.Id;}
        //User finished level for the first time
        LevelCompleteionSaveInfo lCSI = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
        if(levelId==5 && currentDifficulty == 2 && lCSI != null && !lCSI.InsaneDone) {
            OtherGameDataController.shouldShowMidNightTUT = true;  
        }
        
    }

    /// <summary>
    /// Records the clear time. The stored best for the current difficulty is read, or -1 when there
    /// is no save entry or the difficulty is not 0 to 2. The run time is raised to at least one
    /// second before it is shown. A missing best or a faster run adds a "New Record!" message. A
    /// slower run replaces timeTook with the previous best, so the later save keeps it.
    /// </summary>
    private void calculateLevelReward()
    {
        float previousBestTime = -1;
        var                 isDungeon        = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int                 levelId          = LevelDataController.LDM.CurrentLevel.Id;
        if (isDungeon) { levelId              = LevelDataController.LDM.CurrentDungeon.Id; }
        LevelCompleteionSaveInfo lCSI   = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
        
        if(isDungeon) {
            currentDifficulty = 0;
        }

        if(lCSI != null)
        {
            if (currentDifficulty == 0)
            {
                previousBestTime = lCSI.normalBestTime;
            } else if (currentDifficulty == 1)
            {
                previousBestTime = lCSI.brutalBestTime;
            } else if (currentDifficulty == 2)
            {
                previousBestTime = lCSI.insaneBestTime;
            }
        }

        if(OtherGameDataController.timeTook < 1.0f)
        {
            OtherGameDataController.timeTook = 1.0f;
        }

        // With the MILISECOND_KEY preference set to 1, times show hundredths; otherwise whole
        // seconds.
        string         timeFormat = PlayerPrefs.GetInt(OtherGameDataController.MILISECOND_KEY) == 1 ? "0:00.00" : "#00:00";
        LevelTimerText.text = OtherGameDataController.convertFloatToTime(OtherGameDataController.timeTook, timeFormat);
        if (lCSI == null || previousBestTime == -1 || OtherGameDataController.timeTook < previousBestTime)
        {
            addMessageToMessageContainer(NEW_RECORD_SPRITE, "New Record!", OtherGameDataController.convertFloatToTime(OtherGameDataController.timeTook, timeFormat));
        } else {
            // For example, a previous best of 95 s and a run of 120 s leave timeTook at 95.
            OtherGameDataController.timeTook = previousBestTime;
        }
    }

    /// <summary>
    /// Adds the battle's gold as a GOLD bag item, shows the count, and adds it to the player. The
    /// static counter is then zeroed so the same gold is not granted again. Nothing happens when no
    /// gold was collected.
    /// </summary>
    private void calculateGoldReward()
    {
        goldAcquired        = OtherGameDataController.goldAcquired;
        if (goldAcquired > 0)
        {
            Assets.FantasyInventory.Scripts.Data.Item item = new Assets.FantasyInventory.Scripts.Data.Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, goldAcquired, MaterialDataController.MATDM.getMaterialByKey("GOLD"));
            this.currentInventory.Add(item);
        }
        if (OtherGameDataController.goldAcquired == 0) { return; }

        CurrencyCoinText.text        = "x" + OtherGameDataController.goldAcquired.ToString();
        
        PlayerDataController.PDM.addGold(OtherGameDataController.goldAcquired);
        OtherGameDataController.goldAcquired = 0;
    }

    /// <summary>
    /// Grants mutation crystals the same way as gold. On Normal level 1 it returns before reading
    /// anything, so M_CrystalAcquired stays 0 and no crystal fountain appears.
    /// </summary>
    private void calculateCrystalReward()
    {
        if(LevelDataController.LDM.CurrentLevel.Id == 1 && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Normal) {return;}
        
        M_CrystalAcquired          = OtherGameDataController.crystalAcquired;
        if (M_CrystalAcquired > 0)
        {
            Assets.FantasyInventory.Scripts.Data.Item item = new Assets.FantasyInventory.Scripts.Data.Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, M_CrystalAcquired, MaterialDataController.MATDM.getMaterialByKey("MUTATION_CRYSTAL"));
            this.currentInventory.Add(item);
        }
        if (M_CrystalAcquired == 0) { return; }

        Currency_M_CrystalText.text   = "+" + M_CrystalAcquired.ToString();
        PlayerDataController.PDM.addCrystal(M_CrystalAcquired);
        OtherGameDataController.crystalAcquired = 0;
    }

    /// <summary>
    /// Grants chaos crystals by the same pattern, with the same Normal level 1 skip.
    /// </summary>
    private void calculateChaosCrystalReward()
    {
        if(LevelDataController.LDM.CurrentLevel.Id == 1 && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Normal) {return;}
        
        C_CrystalAcquired        = OtherGameDataController.chaosCrystalAcquired;
        if(C_CrystalAcquired != 0)
        {
            Assets.FantasyInventory.Scripts.Data.Item item = new Assets.FantasyInventory.Scripts.Data.Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, C_CrystalAcquired, MaterialDataController.MATDM.getMaterialByKey("CHAOS_CRYSTAL"));
            this.currentInventory.Add(item);
        }
        if (C_CrystalAcquired == 0) { return; }
        
        Currency_C_CrystalText.text  = "+" + C_CrystalAcquired.ToString();
        PlayerDataController.PDM.addChaosCrystal(C_CrystalAcquired);
        OtherGameDataController.chaosCrystalAcquired = 0;
    }

    /// <summary>
    /// Grants materials in three stages. First it rolls currency drops: the count of rolls comes
    /// from the suggested level, and each successful roll picks one key from the level's drop
    /// table. Next come level-attribute, level and in-progress quest materials for ordinary levels,
    /// or quest materials for a finished dungeon. Last is the alchemy shard roll. Every entry in
    /// the static materialAcquired list is then added to the material store and to the bag.
    /// </summary>
    private void calculateMaterialReward()
    {
        var isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        LootTableManager.MaterialLootDropTable DropTable = LootTableManager.LTM.buildMaterialLootDropTableByLevel(isDungeon, false);
        int                 levelSuggestedLevel = 1;
        if(isDungeon)
        {
            levelSuggestedLevel  = LevelDataController.LDM.CurrentDungeon.suggestedLevel;
        }
        else
        {
            // For ordinary levels the suggested level comes from the difficulty the player
            // selected.
            levelSuggestedLevel  = LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].suggestedLevel;
        }
        int numberOfTimes = LootTableManager.LTM.getMaterialDropAmountByType(StackableMaterial.MaterialType.CURRENCY, false, 1, levelSuggestedLevel);
        for (int i = 0; i < numberOfTimes; i++)
        {
            var       plusDidDrop = LootTableManager.LTM.didMaterialDropByType(StackableMaterial.MaterialType.CURRENCY, isDungeon);
            if (plusDidDrop)
            {
                // An empty drop table skips the roll instead of picking from it.
                if (DropTable.lootDropItems.Count == 0) { continue; }
                DropTable.ValidateTable();
                OtherGameDataController.AddMatToMaterialAcquired(new OtherGameDataController.MaterialAcquiredData {key = DropTable.PickLootDropItem().item, num = 1});
            }
            else
            {
                Debug.Log("CURRENCY_NO_DROP");
            }
        }

        if(!isDungeon) {
            foreach(ArtifactAttribute a in LevelDataController.LDM.CurrentLevel.levelAttributes){
                var levelAttributeMats = a.OnAcquireMaterial();
                foreach(var mat in levelAttributeMats)
                {
                    OtherGameDataController.AddMatToMaterialAcquired(mat);
                }
            }

            var levelMats = LevelDataController.LDM.CurrentLevel.OnAcquireMaterial(LevelDataController.LDM.currentSelectedDifficulty);
            foreach(var mat in levelMats)
            {
                OtherGameDataController.AddMatToMaterialAcquired(mat);
            }

            foreach(QuestSaveInfo questSaveInfo in PlayerDataController.PDM.currentPlayerData.QuestSaveInfos) {
                var quest = QuestDataManager.getQuestByKey(questSaveInfo.key);
                // Quests contribute only while their save shows them in progress and their
                // definition still exists.
                if(questSaveInfo.completionStatus == Quest.CompletionStatus.IN_PROGRESS && quest != null)
                {
                    var mats = quest.OnAcquireMaterial(quest, LevelDataController.LDM.CurrentLevel, null, LevelDataController.LDM.currentSelectedDifficulty, isDungeon);
                    foreach(var mat in mats)
                    {
                        OtherGameDataController.AddMatToMaterialAcquired(mat);
                    }
                }
            }
        }
        else if(OtherGameDataController.didFinishLevel)
        {
            foreach(QuestSaveInfo questSaveInfo in PlayerDataController.PDM.currentPlayerData.QuestSaveInfos) {
                var quest = QuestDataManager.getQuestByKey(questSaveInfo.key);
                if(questSaveInfo.completionStatus == Quest.CompletionStatus.IN_PROGRESS && quest != null) 
                {
                    var mats = quest.OnAcquireMaterial(quest, null, LevelDataController.LDM.CurrentDungeon, LevelDataController.LDM.currentSelectedDifficulty, isDungeon);
                    foreach(var mat in mats)
                    {
                        OtherGameDataController.AddMatToMaterialAcquired(mat);
                    }
                }
            }
        }
        OtherGameDataController.MaterialAcquiredData alchShardAmount = calculateAlchShardReward(levelSuggestedLevel, isDungeon);
        if (alchShardAmount.num > 0) {OtherGameDataController.AddMatToMaterialAcquired(alchShardAmount);}
        // Entries already in the list before this method ran are granted here as well.
        foreach(var materialAcquired in OtherGameDataController.materialAcquired)
        {
            MaterialDataController.MATDM.acquireMaterial(materialAcquired.key, materialAcquired.num);
            Assets.FantasyInventory.Scripts.Data.Item item = new Assets.FantasyInventory.Scripts.Data.Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, materialAcquired.num, MaterialDataController.MATDM.getMaterialByKey(materialAcquired.key));
            this.currentInventory.Add(item);
        }
    }

    /// <summary>
    /// Rolls alchemy shards. The greater shard is used when the monster level meets its minimum,
    /// otherwise the regular shard when that minimum is met. Below both it returns ALCHEMY_SHARD
    /// with a count of 0, which the caller skips. The amount comes from
    /// UtilsManager.rollGenericAmountMap over an amount-to-weight map.
    /// </summary>
    private OtherGameDataController.MaterialAcquiredData calculateAlchShardReward(int monsterLevel, bool isDungeon)
    {
        OtherGameDataController.MaterialAcquiredData matReturn = new OtherGameDataController.MaterialAcquiredData();
        int numberOfDrop = 0;
        var key = "ALCHEMY_SHARD";
        matReturn.key = key;
        if (monsterLevel >= MaterialDataController.MATDM.getMaterialByKey("GR_ALCHEMY_SHARD").monsterLevelMIN) {
            key = "GR_ALCHEMY_SHARD";
        } else if (monsterLevel >= MaterialDataController.MATDM.getMaterialByKey("ALCHEMY_SHARD").monsterLevelMIN) {
            key = "ALCHEMY_SHARD";
        } else {
            return matReturn;
        }

        if (!isDungeon) {
            // Ordinary levels give fewer possible shards as more artifacts dropped: up to 3 with
            // none, 2 with one, 1 with two or more. Start calls this before
            // calculateArtifactReward, so the count is whatever the static list held when this
            // ran.
            if (OtherGameDataController.artifactsAcquired.Count == 0)
            {
                var dropAmounts = new Dictionary<int, float>{ { 0, 70f },{ 1, 40f }, { 2, 20f }, { 3, 1f }};
                numberOfDrop           = UtilsManager.rollGenericAmountMap(dropAmounts);
            }

            if (OtherGameDataController.artifactsAcquired.Count == 1)
            {
                var dropAmounts = new Dictionary<int, float>{ { 0, 90f }, { 1, 30f }, { 2, 5f }};
                numberOfDrop           = UtilsManager.rollGenericAmountMap(dropAmounts);
            }

            if (OtherGameDataController.artifactsAcquired.Count >= 2)
            {
                var dropAmounts = new Dictionary<int, float>{ { 0, 80f }, { 1, 2f }};
                numberOfDrop           = UtilsManager.rollGenericAmountMap(dropAmounts);
            }
        }
        else
        {
            // Dungeons use one table whatever the artifact count.
            var dropAmounts = new Dictionary<int, float>{ { 0, 80f }, { 1, 20f }, { 2, 15f }, { 3, 2f } };
            numberOfDrop           = UtilsManager.rollGenericAmountMap(dropAmounts);
        }

        matReturn.key = key;
        matReturn.num = numberOfDrop;
        return matReturn;
    }

    private void calculateDepthReward()
    {
        // Only depth rooms unlock the current floor and mark the room complete.
        if (!LevelDataController.LDM.CurrentLevel.isDepthRoom){return;}
        DepthDataManager.UnlockCurrentFloor();
        DepthDataManager.CompleteDepthRoom();
    }

    /// <summary>
    /// May spread chaos to completed content at random. It runs only after the first chaos crystal
    /// was acquired, and only while the player level is at most the suggested level plus
    /// MONSTER_LEVEL_RANGE. The chance depends on how many saved levels have had crystals fed. On
    /// success a rolled number of crystals is added, each to a weighted pick of the player's
    /// completed dungeons and non-guardian levels.
    /// </summary>
    private void calculateWorldEvent()
    {
        bool chaosCrystalFeedUnlocked = PlayerDataController.PDM.currentPlayerData.firstChaosCrystalAcquried;
        if (!chaosCrystalFeedUnlocked) {return;}
        bool isDungeon  = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int  playerLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        int  levelSuggestedLevel = 0;
        if (isDungeon) { levelSuggestedLevel = LevelDataController.LDM.CurrentDungeon.suggestedLevel; }
        else { levelSuggestedLevel = LevelDataController.LDM.CurrentLevel.Difficulties[(int) LevelDataController.LDM.getCurrentDifficulty()].suggestedLevel; }
        int  monsterLevelMax     = levelSuggestedLevel + GlobalConfigManager.MONSTER_LEVEL_RANGE;

        // For example, with suggested level 25 and a range of 5, player level 30 can still roll,
        // and 31 returns.
        if(playerLevel > monsterLevelMax) 
        { //player above level for chaos event rolling.
            return;
        }

        int numberOfChaosCrystalFeedLevel = 0;
        foreach (LevelCompleteionSaveInfo lCSI in PlayerDataController.PDM.currentPlayerData.LevelSaveData)
        {
            if (lCSI.numOfChaosCrystalFed > 0) {numberOfChaosCrystalFeedLevel++;}
        }

        var                 chance = GlobalConfigManager.getChaoticLevelChance(numberOfChaosCrystalFeedLevel);
        float               didPass   = UnityEngine.Random.value;
        // Random.value lies in 0 to 1, so the event happens with probability equal to chance.
        if (didPass > chance) {return;} //randomChance failed

        //roll crystals count
        var numberOfCrystalsAdded = UtilsManager.rollGenericAmountMap(GlobalConfigManager.getAddChaosTimes());

        //Roll morph level/dungeon
        Dictionary<string, float> levelIDWeight = new Dictionary<string, float>();
        foreach (LevelCompleteionSaveInfo lCSI in PlayerDataController.PDM.currentPlayerData.LevelSaveData)
        {
            if (lCSI.isDungeon)
            {
                // Dungeons join the pool once cleared on Normal. The key is "d" plus the id, and
                // the weight is the dungeon's suggested level times
                // MONSTER_LEVEL_CHAOS_EVENT_WEIGHT.
                if (lCSI.NormalDone)
                {
                    Dungeon dungeon = LevelDataController.LDM.getDungeonbyId(lCSI.LevelId);
                    if (dungeon != null)
                    {
                        levelIDWeight.Add(String.Format("d{0}", lCSI.LevelId), dungeon.suggestedLevel * GlobalConfigManager.MONSTER_LEVEL_CHAOS_EVENT_WEIGHT);
                    }
                }
            }
            else
            {
                if (GlobalConfigManager.GUARDIANS_LEVEL_IDS.Contains(lCSI.LevelId)) {continue;} //can't mess up guardians
                Level level = LevelDataController.LDM.getLevelbyId(lCSI.LevelId);
                if (level != null)
                {
                    bool isHoK = level.isHoK;
                    // HoK levels count as complete after Normal; other levels need Insane.
                    bool isComplete = isHoK ? lCSI.NormalDone : lCSI.InsaneDone;
                    if (!isComplete) { continue; }
                    // The weight uses the highest suggested level across the level's difficulties,
                    // never below 1.
                    float maxLevel = 1;
                    foreach (var difficulty in level.Difficulties)
                    {
                        if (difficulty.suggestedLevel > maxLevel)
                        {
                            maxLevel = difficulty.suggestedLevel;
                        }
                    }

                    levelIDWeight.Add(String.Format("{0}", lCSI.LevelId), maxLevel * GlobalConfigManager.MONSTER_LEVEL_CHAOS_EVENT_WEIGHT);
                }
            }
        }

        //prevent player from bricking by chaosing started levels.
        if (levelIDWeight.Count==0) {return;}

        // Apply randomize to pick levelID
        for(var i=0; i<numberOfCrystalsAdded; i++)
        {
            var pickedlevelID = UtilsManager.rollGenericStringMap(levelIDWeight);
            try
            {
                // The "d" prefix marks a dungeon. It is stripped before parsing, and a key that
                // does not parse is logged and skipped without stopping the remaining rolls.
                if(pickedlevelID.Contains("d"))
                {
                    pickedlevelID = pickedlevelID.Replace("d", string.Empty);
                    var pickedDungeonID = int.Parse(pickedlevelID);
                    MonsterModManager.MMC.addChaosToLevel(pickedDungeonID, true);
                }
                else 
                {
                    var pickedLevelID = int.Parse(pickedlevelID);
                    MonsterModManager.MMC.addChaosToLevel(pickedLevelID, false);
                }

            } 
            catch (FormatException)
            {
                Debug.Log("can't parse int");
            }
        }
    }

    /// <summary>
    /// Refreshes the reward bag in one frame. It reloads equipped items, rebinds the bag to the
    /// local list by ref, selects the given item or else the first entry, and refreshes the bulk
    /// sell button. With an empty list nothing is selected.
    /// </summary>
    private IEnumerator displayRewardRows(bool disableAnimation = false, Assets.FantasyInventory.Scripts.Data.Item defaultSelectedItem = null)
    {
        currentEquippedItems = this.LoadCurrentEquippedFromSave();
        Bag.Initialize(ref this.currentInventory);
        if (defaultSelectedItem != null)
        {
            SelectItem(defaultSelectedItem);
        }
        else if (currentInventory.Count > 0)
        {
            SelectItem(this.currentInventory[0]);
        }
        updateSellAllBtn();
        yield return null;
    }

    public void SelectItem(Assets.FantasyInventory.Scripts.Data.Item item)
    {
        // Shows the item's details, prices it for the sell button, and plays the click sound. It
        // is also bound as the bag's static selection callback in Start.
        itemInfo.Initialize(item, item.Params, false, true, true);
        updateSellBtn(item);
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
    }

    /// <summary>
    /// Applies experience. The flawless multiplier is applied first; Convert.ToInt64 rounds to the
    /// nearest whole number, so 1000 times 1.3 gives 1300. Pre-reward experience and slider
    /// position are captured before rewardExp changes them, because the reveal animates from those
    /// values. Each class then gains mastery from the same amount. The static EXP counters are
    /// zeroed, and the level's chaos attributes and all blessings are cleansed.
    /// </summary>
    private void calculateLevelExpReward()
    {
        expAcquired                   = OtherGameDataController.expAcquired;
        if (OtherGameDataController.allPartyMemberAlive) { expAcquired = Convert.ToInt64(expAcquired * OtherGameDataController.FLAWLESS_VICTORY_MULTI); }
        previousEXP                   = PlayerDataController.PDM.currentPlayerData.currentExperience;
        previousEssenceExp            = PlayerDataController.PDM.currentPlayerData.currentEssenseExperience;
        expSlider.GetComponent<Slider>().value = PlayerDataController.PDM.getCurrentExpPercentage() / 100.0f;
        rewardExp(expAcquired);
        masteryExpAcquired_DRUID = TalentDataController.TDM.gainMasteryExp(expAcquired, Talent.ClassType.Druid);
        masteryExpAcquired_PRIEST = TalentDataController.TDM.gainMasteryExp(expAcquired, Talent.ClassType.Priest);
        masteryExpAcquired_OCCULT = TalentDataController.TDM.gainMasteryExp(expAcquired, Talent.ClassType.Occultist);

        int                 monsterLevel     = LevelDataController.LDM.CurrentLevel.Id;
        bool                isDungeon        = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        if (isDungeon) { monsterLevel        = LevelDataController.LDM.CurrentDungeon.Id; }
        OtherGameDataController.expAcquired = 0;
        OtherGameDataController.esscenceExpAcquired = 0;
        
        MonsterModManager.MMC.cleanseChaosAttributesForLevel();
        BlessingManager.BLESSING_M.cleanseALLBlessings();
    }

    /// <summary>
    /// Unlocks achievements from the current run; Start calls it for both outcomes. On ordinary
    /// levels, first-monster and insane-clear keys are built from the level Id, with extra keys for
    /// a flawless clear and for chaos tier 5. Dungeons unlock MIDNIGHT keys only when cleared.
    /// Finally every achievement whose unlockFlag is true is unlocked.
    /// </summary>
    private void calculateAchievementReward()
    {
        var isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int                 monsterLevel     = LevelDataController.LDM.CurrentLevel.Id;
        if (isDungeon) { monsterLevel        = LevelDataController.LDM.CurrentDungeon.Id; }
        int chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(monsterLevel, isDungeon);
        int IncreasingDifficultyChaosTierID = 5;

        if(!isDungeon) // normal and hidden
        {
            if(currentDifficulty == 0 && monsterLevel == 1 ) // first monster
            {
                PlayerDataController.PDM.UnlockAchievement("FIRST_ENCOUNTER");
            }

            // Insane + (Normal HOK || Normal Guardian)
            if((LevelDataController.LDM.CurrentLevel.isHoK == false && LevelDataController.LDM.CurrentLevel.isGuardian == false) && currentDifficulty == 2 // check insane flag
                || (LevelDataController.LDM.CurrentLevel.isHoK == true && LevelDataController.LDM.CurrentLevel.isGuardian == false ))
            {
                var achievementKey = String.Format("LVL_{0}_DEFEAT_INSANE", monsterLevel);
                PlayerDataController.PDM.UnlockAchievement(achievementKey);

                if (OtherGameDataController.allPartyMemberAlive)
                {
                    var achievementKey2 = String.Format("LVL_{0}_DEFEAT_INSANE_ALIVE", monsterLevel);
                    PlayerDataController.PDM.UnlockAchievement(achievementKey2);
                }
                
                if (chaosTier == IncreasingDifficultyChaosTierID)
                {
                    var achievementKey3 = String.Format("LVL_{0}_DEFEAT_INSANE_C5", monsterLevel);
                    PlayerDataController.PDM.UnlockAchievement(achievementKey3);

                    if (OtherGameDataController.allPartyMemberAlive)
                    {
                        var achievementKey4 = String.Format("LVL_{0}_DEFEAT_INSANE_ALIVE_C5", monsterLevel);
                        PlayerDataController.PDM.UnlockAchievement(achievementKey4);
                    }
                }
            }
            // Insane + (Hidden Guardian)
            else if((LevelDataController.LDM.CurrentLevel.isHoK == false && LevelDataController.LDM.CurrentLevel.isGuardian == true))
            {
                var achievementKey = String.Format("LVL_{0}_DEFEAT_INSANE", monsterLevel);
                PlayerDataController.PDM.UnlockAchievement(achievementKey);

                if (OtherGameDataController.allPartyMemberAlive)
                {
                    var achievementKey2 = String.Format("LVL_{0}_DEFEAT_INSANE_ALIVE", monsterLevel);
                    PlayerDataController.PDM.UnlockAchievement(achievementKey2);
                }
            }
        }
        else if(OtherGameDataController.isDungeonCleared) {
            var achievementKey = String.Format("MIDNIGHT_{0}_VICTORY", monsterLevel);
            PlayerDataController.PDM.UnlockAchievement(achievementKey);

            if (OtherGameDataController.allPartyMemberAlive)
            {
                var achievementKey2 = String.Format("MIDNIGHT_{0}_VICTORY_ALIVE", monsterLevel);
                PlayerDataController.PDM.UnlockAchievement(achievementKey2);
            }

            if (chaosTier == IncreasingDifficultyChaosTierID)
            {
                var achievementKey3 = String.Format("MIDNIGHT_{0}_VICTORY_C5", monsterLevel);
                PlayerDataController.PDM.UnlockAchievement(achievementKey3);

                if (OtherGameDataController.allPartyMemberAlive)
                {
                    var achievementKey4 = String.Format("MIDNIGHT_{0}_VICTORY_C5_ALIVE", monsterLevel);
                    PlayerDataController.PDM.UnlockAchievement(achievementKey4);
                }
            }
        }

        // The lambda compares each unlockFlag with true.
        var achievementsCondition = AchievementDataController.ACHIDM.achievementData.Achievements
            .Where(x => { bool eventGuardianFlag = true; return x.unlockFlag == eventGuardianFlag;}).ToList();

        foreach (Achievement achievement in achievementsCondition)
        {
            PlayerDataController.PDM.UnlockAchievement(achievement.Key);
        }
    }

    /// <summary>
    /// Rolls and saves this battle's artifacts. The chaos tier, taken from the depth save in depth
    /// rooms, shifts the static drop-quality range and sets how often and how strongly artifacts
    /// are augmented. Artifacts are rolled by suggested level or by level Id, joined with attribute
    /// and depth drops, and given sockets. Each then becomes a saved artifact with a random quality
    /// and is added to the bag; level-granted save infos are added last without further rolls.
    /// </summary>
    private void calculateArtifactReward()
    {
        var isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        List<Artifact> artifactsAcquiredAdd = new List<Artifact>();
        var                 modQualityChance = 1f;
        var                 modQualityMulti  = 0.0f;
        var                 modAugmentCount  = 1;
        int                 monsterLevel     = -1;
        if (isDungeon) { monsterLevel        = LevelDataController.LDM.CurrentDungeon.Id; }
        else { monsterLevel                  = LevelDataController.LDM.CurrentLevel.Id; }
        int chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(monsterLevel, isDungeon);
        if(!isDungeon && LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom) {
            DepthSaveInfo depthSaveInfo = DepthDataManager.getDepthSaveInfoByTier(DepthDataManager.currentDepth.currentTier);
            chaosTier = depthSaveInfo.currentChaosTier;
        } else {
            chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(monsterLevel, isDungeon);
        }
        /***  MODS BOOST  ***/
        int qualityMod = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(chaosTier, 5, isDungeon);
        if(isDungeon) {
            qualityMod = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(chaosTier, 5, isDungeon);
        } else {
            qualityMod = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(chaosTier, LevelDataController.LDM.CurrentLevel.maximumChaosLevel, isDungeon);
        }

        // The static quality bounds are shifted in place, so every later read sees the raised
        // range.
        OtherGameDataController.MIN_DROP_QUALITY_ROLL += qualityMod;
        OtherGameDataController.MAX_DROP_QUALITY_ROLL += qualityMod;
        modQualityMulti                               = 0;
        modQualityChance                              = 1f;
        modAugmentCount                               = 1;

        // Tier 0 or an unknown tier keeps the multiplier at 0, so no artifact is augmented. Tiers
        // 1 to 5 set it to 1. They differ in augment count: tier 1 gives 1, tier 2 gives 2 with a
        // 19% chance, tier 3 with a 69% chance, tier 4 always 2, tier 5 always 3.
        if (chaosTier == 1)
        {
            modQualityMulti = 1;
        }
        if (chaosTier == 2)
        {
            // Range with ints 1 and 101 returns 1 to 100, so the value is 0.01 to 1.00. Only 0.01
            // to 0.19 pass the 0.2 test, which is 19 of 100.
            var rand1 = UnityEngine.Random.Range(1, 101) / 100f;
            if (rand1 < 0.2f) { modAugmentCount = 2; }
            
            modQualityMulti = 1f;
        }
        if (chaosTier == 3)
        {
            var rand1 = UnityEngine.Random.Range(1, 101) / 100f;
            if (rand1 < 0.7f) { modAugmentCount = 2; }
            modQualityMulti = 1f;
        }
        if (chaosTier == 4)
        {
            modAugmentCount = 2;
            modQualityMulti = 1;
        }
        if (chaosTier == 5)
        {
            modAugmentCount = 3;
            modQualityMulti = 1f;
        }
        /*** /MODS BOOST  ***/

        int monsterLevelId = isDungeon ? LevelDataController.LDM.CurrentDungeon.Id : LevelDataController.LDM.CurrentLevel.Id;
        /*** ROLL Artifacts ***/
        if (LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.useSuggestedLevelToRollRE)
        {
            // 3 is the most common amount of rolls
            var numOfRollsArtifact = 3;
            // Picks 2, 3 or 4 rolls from this weighted map.
            Dictionary<int, float> rowChance = new Dictionary<int, float>{{2, 20f}, { 3, 40f }, { 4, 10f }};
            numOfRollsArtifact = UtilsManager.rollGenericAmountMap(rowChance);

            // Attribute tables and attribute counts always come from the first difficulty's
            // suggested level.
            var suggestedLevel = LevelDataController.LDM.CurrentLevel.Difficulties[0].suggestedLevel;
            var table          = GlobalConfigManager.getAttributeTierTableByPlayerLevel(suggestedLevel);
            var attrNumMin     = GlobalConfigManager.getNumOfAttrMinByPlayerLevel(suggestedLevel);
            var attrNumMax     = GlobalConfigManager.getNumOfAttrMaxByPlayerLevel(suggestedLevel);
            artifactsAcquiredAdd = LootTableManager.LTM.rollArtifactModular(numOfRollsArtifact, table, suggestedLevel, attrNumMin, attrNumMax, OtherGameDataController.MIN_DROP_QUALITY_ROLL, OtherGameDataController.MAX_DROP_QUALITY_ROLL, false);
        }
        else
        {
            artifactsAcquiredAdd = LootTableManager.LTM.rollArtifactByLevelId(monsterLevelId, (Level.DifficultyData) currentDifficulty, OtherGameDataController.MIN_DROP_QUALITY_ROLL, OtherGameDataController.MAX_DROP_QUALITY_ROLL, isDungeon);
        }
        /*** ROLL Artifacts ***/

        //Level Artifact Attributes
        foreach(ArtifactAttribute a in LevelDataController.LDM.CurrentLevel.levelAttributes){
            // Union also drops duplicate entries, by the element type's equality.
            artifactsAcquiredAdd = artifactsAcquiredAdd.Union(a.OnAcquireArtifact()).ToList();
        }
        OtherGameDataController.artifactsAcquired = OtherGameDataController.artifactsAcquired.Union(artifactsAcquiredAdd).ToList();

        if (LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom) {
            // Depth rooms add unique drops. The number of rolls depends on how many bosses the
            // room has, the table on the room's bosses and tier, and the room's drop-rate
            // modifiers add a bonus chance.
            int numOfRollsDepthArtifact = LootTableManager.rollDepthNumOfRollsArtifact(DepthDataManager.currentDepth.currentRoom.level.Difficulties[0].BossesObj.Count);
            LootTableManager.ArtifactLootDropTable artifactLootDropTable = LootTableManager.getDepthRoomDropTable(DepthDataManager.currentDepth.currentRoom.level.Difficulties[0].BossesObj, DepthDataManager.currentDepth.currentTier);
            float bonusChance = 0;
            bonusChance = MonsterModManager.MMC.getTotalDROPRATEIncreaseByAttributes(DepthDataManager.currentDepth.currentRoom.monsterModsAttributes) / 100.0f;
            var artifactsAcquiredAdd2 = LootTableManager.rollDepthUniqueArtifacts(DepthDataManager.currentDepth.currentRoom, numOfRollsDepthArtifact, artifactLootDropTable, bonusChance);
            OtherGameDataController.artifactsAcquired = OtherGameDataController.artifactsAcquired.Union(artifactsAcquiredAdd2).ToList();
        }
 
        //Require to get SaveInfo
        for (int i = 0; i < OtherGameDataController.artifactsAcquired.Count; i++)
        {
            // Each artifact is copied before a socket is added, and the copy replaces the list
            // entry, so the shared definition is not changed.
            var copyArtifactAcquired = new Artifact(OtherGameDataController.artifactsAcquired[i]);
            OtherGameDataController.artifactsAcquired[i] = SocketDataController.addSocketToArtifact(copyArtifactAcquired);
        }

        foreach (var artifactObj in OtherGameDataController.artifactsAcquired)
        {
            float didModRoll = UnityEngine.Random.Range(1, 101) / 100f;
            List<ArtifactSaveAttribute> artifactModAttrs = new List<ArtifactSaveAttribute>();
            // The chance starts at 1 and falls by 0.5 after each augmented artifact. The first
            // artifact passes when the roll is below 1.00, 99 of 100. The second needs a roll
            // below 0.5, 49 of 100. Later artifacts cannot pass. When the multiplier is 0, none
            // pass.
            if (didModRoll < modQualityChance * modQualityMulti)
            {
                var numOfRows = 3;

                List<Enum> exlcudeTypes = new List<Enum>();
                // Three augment rows are picked, each excluding attribute types already chosen, so
                // no type repeats.
                for (int r = 0; r < numOfRows; r++)
                {
                    ArtifactAttribute attribute = AttributesManager.ATRM.getRandomAugmentationAttribute(modAugmentCount, exlcudeTypes);
                    exlcudeTypes.Add(attribute.attributeType);
                    var savedAttribute = new ArtifactSaveAttribute();
                    savedAttribute.attributeType  = attribute.attributeType;
                    savedAttribute.addedType      = attribute.addedType;
                    savedAttribute.tier           = attribute.tier;
                    savedAttribute.quality        = attribute.quality;
                    artifactModAttrs.Add(savedAttribute);
                }

                modQualityChance -= 0.5f;
            }

            //Roll Attribute Quality
            LootTableManager.LTM.modRolledAttributesBasedOnArtifact(ref artifactModAttrs, artifactObj);

            // The integer Range excludes its maximum, so +1 makes MAX_DROP_QUALITY_ROLL itself
            // possible.
            var artifactQuality = UnityEngine.Random.Range(OtherGameDataController.MIN_DROP_QUALITY_ROLL, OtherGameDataController.MAX_DROP_QUALITY_ROLL+1);
            var tier            = 1;

            // With any augment or pre-rolled attributes, the save also stores the attributes,
            // cursed flag, rarity and sockets. The ten ROLLED_ keys also get a hidden item level
            // derived from their attributes. Otherwise only key, quality, tier, sprite index and
            // sockets are stored.
            if (artifactModAttrs.Count > 0 || artifactObj.tempRolledSavedAttributes.Count > 0)
            {
                var artifactAllAttrs = artifactModAttrs.Union(artifactObj.tempRolledSavedAttributes).ToList();
                bool isREType = artifactObj.Key == "ROLLED_AMULET" || artifactObj.Key == "ROLLED_RING" || artifactObj.Key == "ROLLED_BODY_ARMOR" || artifactObj.Key == "ROLLED_HELM" || artifactObj.Key == "ROLLED_PANTS" || artifactObj.Key == "ROLLED_SHIELD" || artifactObj.Key == "ROLLED_AXE" || artifactObj.Key == "ROLLED_BOW" || artifactObj.Key == "ROLLED_STAFF" || artifactObj.Key == "ROLLED_SWORD";

                var artifactSaveInfo = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>
                {
                    { PlayerDataController.OPT_ART_GEN_KEY, artifactObj.Key },
                    { PlayerDataController.OPT_ART_GEN_QUALITY, artifactQuality },
                    { PlayerDataController.OPT_ART_GEN_SAVEATTRIBUTES, artifactAllAttrs },
                    { PlayerDataController.OPT_ART_GEN_TIER, tier},
                    { PlayerDataController.OPT_ART_GEN_ISCURSED, artifactObj.isCursed },
                    { PlayerDataController.OPT_ART_GEN_SPRITEINDEX, artifactObj.spriteIndex },
                    { PlayerDataController.OPT_ART_GEN_RARITY, (int)artifactObj.Rarity },
                    { PlayerDataController.OPT_ART_GEN_HIDDENITEMLEVEL, isREType ? AttributesManager.ATRM.getREArtifactItemLevelByAttributes(artifactAllAttrs) : -1  },
                    { PlayerDataController.OPT_ART_GEN_SOCKETS, artifactObj.tempRolledSockets }
                });
                PlayerDataController.PDM.acquireAritfact(artifactSaveInfo);
                Assets.FantasyInventory.Scripts.Data.Item item = new Assets.FantasyInventory.Scripts.Data.Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, 1, artifactObj, artifactSaveInfo);
                this.currentInventory.Add(item);
            }
            else
            {
                var artifactSaveInfo = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>
                {
                    { PlayerDataController.OPT_ART_GEN_KEY, artifactObj.Key },
                    { PlayerDataController.OPT_ART_GEN_QUALITY, artifactQuality },
                    { PlayerDataController.OPT_ART_GEN_TIER, tier },
                    { PlayerDataController.OPT_ART_GEN_SPRITEINDEX, artifactObj.spriteIndex },
                    { PlayerDataController.OPT_ART_GEN_SOCKETS, artifactObj.tempRolledSockets }
                });
                PlayerDataController.PDM.acquireAritfact(artifactSaveInfo);
                Assets.FantasyInventory.Scripts.Data.Item item = new Assets.FantasyInventory.Scripts.Data.Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, 1, artifactObj, artifactSaveInfo);
                this.currentInventory.Add(item);
            }
        }

        // Level-granted artifacts arrive as finished save infos. They skip quality and augment
        // rolls, but they are appended to the static list so the chest fountain still shows them.
        var artifactSaveInfos = LevelDataController.LDM.CurrentLevel.OnAcquireArtifact(LevelDataController.LDM.currentSelectedDifficulty);
        foreach (var artifactSaveInfo in artifactSaveInfos)
        {
            var artifactObj =  ArtifactDataController.ADM.getArtifactByKey(artifactSaveInfo.ArtifactKey);
            PlayerDataController.PDM.acquireAritfact(artifactSaveInfo);
            Assets.FantasyInventory.Scripts.Data.Item item = new Assets.FantasyInventory.Scripts.Data.Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, 1, artifactObj, artifactSaveInfo);
            this.currentInventory.Add(item);
            OtherGameDataController.artifactsAcquired.Add(artifactObj);
        }
    }

    public void returntoWorld()
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        HideAllNextButons();
        // Goes to the stored scene and zone, which Start may have changed to the hidden haven.
        StartCoroutine(transitionToScene(this.scene, this.zone));
    }

    public void returntoHome()
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        HideAllNextButons();
        StartCoroutine(transitionToScene("0_menu", Zone.ZoneType.HOME));
    }

    /// <summary>
    /// Fades out, waits for the fade time returned by BeginFade, disables the fader, records the
    /// target zone, then loads the scene through the progress loader.
    /// </summary>
    private IEnumerator transitionToScene(string scene, Zone.ZoneType zoneType)
    {
        // Fade out
        float fadeTime   = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        GetComponent<Fading>().enabled = false;

        OtherGameDataController.currentZone = zoneType;
        
        ProgressSceneLoader.LoadScene(scene);
    }

    public void returntoBattle()
    {
        LevelStartBtn.SetActive(false);
        StartCoroutine(transitionToBattleScene());
    }

    /// <summary>
    /// Same fade as transitionToScene but leaves the current zone unchanged when reloading the
    /// battle scene.
    /// </summary>
    private IEnumerator transitionToBattleScene()
    {
        //Fade out
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        GetComponent<Fading>().enabled = false;

        ProgressSceneLoader.LoadScene("1_battle");
    }

    /// <summary>
    /// Loads the results scene directly in single mode, without the progress loader and without
    /// disabling the fader.
    /// </summary>
    private IEnumerator transitionToBattleSuccessScene()
    {
        //Fade out
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("2_battle_success", LoadSceneMode.Single);
    }

    public void hideAllModal()
    {
        // Deactivates every direct child of the modal canvas.
        foreach ( Transform child in ModalCanvas.transform )
        {
            child.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restart with details: closes other modals, blocks the screen behind with the overlay, and
    /// opens the level description modal in dungeon or level form.
    /// </summary>
    public void showRestartModal()
    {
        hideAllModal();
        bool isDungeon       = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        ModalDisableOverlay.SetActive(true);
        if (isDungeon)
        {
            LevelDescriptionModal.showDungeonModal();
        }
        else
        {
            LevelDescriptionModal.showLevelModal();
        }
        LevelDescriptionModal.gameObject.SetActive(true);
    }
}
