/*
 * Drives a boss information panel for the selected level. It decides whether the panel is unlocked
 * at the current difficulty, builds a row of head buttons for the level's bosses and minions, and
 * fills four tabs (offensive, defensive, skills, environmental effects) for the selected boss.
 * Enabling the component picks the level's main boss, builds a Character from it through
 * UtilsManager and opens the offensive tab. Clicking a head calls selectBoss, which stores the
 * boss and reruns refreshCurrentView without rebuilding the row. The show methods hide every tab
 * before activating one, and both refreshCurrentView and the per-frame button highlighting take
 * the first active tab in the same fixed order. Shared state is the selected boss, the derived
 * Character and the chaos flag, while level, dungeon and difficulty are read from
 * LevelDataController.LDM on each call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.FantasyInventory.Scripts.Interface.Elements;

public class LevelDescriptionBossInfoViewController : MonoBehaviour
{
    /// <summary>
    /// Background sprites that updateButtons swaps onto the four tab buttons every frame: the
    /// selected sprite for the tab whose view is active, the unselected one for the rest.
    /// </summary>
    public Sprite BtnSelectedBkg;
    public Sprite BtnUnSelectedBkg;

    /// <summary>
    /// Passed to UtilsManager.getBossCharacterByBoss each time the boss Character is rebuilt.
    /// </summary>
    public BattleManager battleManagerDummy;

    /// <summary>
    /// Tints for the head buttons: updateBossButtons resets every head to the unselected white and
    /// gives only the clicked head the selected tint.
    /// </summary>
    private Color32 BtnUnSelectedColor = new Color32(255, 255, 255, 255);
    private Color32 BtnSelectedColor = new Color32(255, 183, 9, 255);


    /// <summary>
    /// refreshCurrentView sets the unlocked and locked containers to opposite states, except on the
    /// test server, where it leaves both untouched.
    /// </summary>
    public GameObject BossInfoViewUnlockedContainer;

    public GameObject BossInfoViewlockedContainer;
    public Text BossInfoLockedText;

    //BOSS INFO BUTTONS -----------------
    public GameObject OffensiveStatsBtn;
    public GameObject DefensiveStatsBtn;
    public GameObject SkillStatsBtn;
    public GameObject EnvironmentalEffectBtn;
    //-----------------------------------


    //BOSS INFO SUB-SCREENS ----------------
    public GameObject OffensiveStatsView;
    public GameObject DefensiveStatsView;
    public GameObject SkillStatsView;
    /// <summary>
    /// These sit inside the skills tab; updateSkillsView shows the empty view instead of the
    /// content view when the boss has no skills at this difficulty.
    /// </summary>
    public GameObject SkillStatsEmptyView;
    public GameObject SkillStatsContentView;
    public GameObject EnvEffectView;
    /// <summary>
    /// Same pairing for the environmental effects tab, switched by updateEnvEffectsView based on
    /// the level's effect keys.
    /// </summary>
    public GameObject EnvEffectEmptyView;
    public GameObject EnvEffectContentView;
    //-----------------------------------

    //ENV EFFECT CONTENT VIEW SECTION --------
    public GameObject EnvEffectIndexContent;
    public Text EnvEffectName;
    public Text EnvEffectDescription;
    public Image EnvEffectIcon;
    //----------------------------------------

    //SKILL CONTENT VIEW SECTION --------
    private string headerPre = @"<color=#707070FF>";
    private string headerSuf = @"</color>";
    //-----------------------------------

    //SKILL TAGS --------------------------
    public GameObject SkillTagsContainer;
    /// <summary>
    /// Instantiated once per skill tag by updateSkillTags and stacked downward inside
    /// SkillTagsContainer.
    /// </summary>
    public GameObject SkillTagsPrefab;
    //-------------------------------------

    public GameObject LevelEnemyItemsSection;
    public GameObject LevelEnemyItemsContainer;
    public GameObject LevelEnemyItemPrefab;

    /// <summary>
    /// Boss whose stats are shown; the offensive, defensive and skills updates index its
    /// Difficulties by the current difficulty, so it must be set before any of them runs.
    /// </summary>
    private Boss currentLySelectedBoss;
    /// <summary>
    /// Set only in OnEnable from the level's chaos attributes; when true, offensive and defensive
    /// stat texts are drawn in light purple instead of white.
    /// </summary>
    private bool isChaotic;

    //COLLECTION OF ALL SKILLS SECTION --------
    public GameObject AtlasBossButtonIndexContent;
    /// <summary>
    /// updateBossMinionView places one instance of this prefab per shown boss or minion, 75 units
    /// apart along x.
    /// </summary>
    public GameObject AtlasBossButtonIndexPrefab;

    //OFFENSIVE STATS VIEW -------------------
    public Text AtlasBossDamage;
    public GameObject BossAutoAttackElements;
    public Text AtlasBossSpellpower;
    public Text AtlasBossAttackSpeed;

    public Text AtlasBossPhysicalDmg;
    public Text AtlasBossFireDmg;
    public Text AtlasBossIceDmg;
    public Text AtlasBossLightningDmg;
    public Text AtlasBossNemesisDmg;

    /// <summary>
    /// Stat source for the offensive and defensive tabs. It is rebuilt from a new Boss made from
    /// the selected one at the current difficulty; the existing instance is passed in and the
    /// returned one replaces it.
    /// </summary>
    Character bossCharacterObj = new Character();
    //-----------------------------------------

    //DEFENSIVE STATS VIEW -------------------
    public Text AtlasBossHealth;
    public Text AtlasBossHealthRegen;

    public Text AtlasBossPhysicalDmgTaken;
    public Text AtlasBossFireDmgTaken;
    public Text AtlasBossIceDmgTaken;
    public Text AtlasBossLightningDmgTaken;
    public Text AtlasBossNemesisDmgTaken;

    public Text AtlasBossBaseDodgeChance;
    public Text AtlasBossBaseBlockhance;
    //-----------------------------------

    public GameObject AtlasSkillIndexContent;
    /// <summary>
    /// Icon-button prefab shared by the skill row and the environmental effect row.
    /// </summary>
    public GameObject AtlasSkillIndexPrefab;

    public Text SkillName;
    public Text SkillDescription;
    public Text SkillCastTimeText;
    public Text SkillCooldownText;
    public Text SkillNumOfTargetText;
    public Image SkillIcon;

    //-----------------------------------------


    private void OnEnable()
    {
        // Runs each time the panel is enabled. A dungeon counts only when CurrentDungeon exists
        // and has a non-zero Id; in that case nothing below is set up.
        int diff = (int)LevelDataController.LDM.currentSelectedDifficulty;
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;

        int level_id = 0;
        // level_id is used here only for the chaos lookup.
        if (!isDungeon)
        {
            level_id = LevelDataController.LDM.CurrentLevel.Id;
        }
        else
        {
            level_id = LevelDataController.LDM.CurrentDungeon.Id;
        }

        if (isDungeon == false)
        {
            // Resets the selection to the level's main boss on every enable, so
            // updateBossMinionView below highlights that boss's head, if it is shown, rather than
            // the first head.
            currentLySelectedBoss = LevelDataController.LDM.getMainBossByLevelId(LevelDataController.LDM.CurrentLevel.Id, false, LevelDataController.LDM.CurrentLevel);
            BossDifficultyData diffData = currentLySelectedBoss.Difficulties[diff];

            bossCharacterObj = UtilsManager.getBossCharacterByBoss(battleManagerDummy, bossCharacterObj, new Boss(currentLySelectedBoss, true), diff, isDungeon);

            // Computed before the views are drawn so that the first draw already uses the chaotic
            // or normal color.
            isChaotic = MonsterModManager.MMC.levelHasChaosAttributes(level_id, isDungeon);

            // updateBossMinionView may call selectBoss, which already refreshes the active tab;
            // showOffsensiveView then forces the offensive tab whatever tab was open before.
            updateBossMinionView();
            showOffsensiveView();
        }
    }

    private void Update()
    {
        // Re-evaluated every frame, so tab highlighting follows the active view without the show
        // methods updating buttons themselves.
        updateButtons();
    }

    /// <summary>
    /// refreshBoss is false when called from selectBoss, because rebuilding the head row would call
    /// selectBoss again; this keeps the call chain one level deep.
    /// </summary>
    public void refreshCurrentView(bool refreshBoss = true)
    {
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;

        if (isDungeon)
        {
            BossInfoViewUnlockedContainer.SetActive(true);
            BossInfoViewlockedContainer.SetActive(false);
        }
        else
        {
            // Dungeons and levels flagged isHoK skip the difficulty lock. On the test server the
            // whole lock check is skipped, and the containers keep their previous state.
            if (LevelDataController.LDM.CurrentLevel.isHoK)
            {
                BossInfoViewUnlockedContainer.SetActive(true);
                BossInfoViewlockedContainer.SetActive(false);
            }
            else if (GlobalConfigManager.GCM.IS_TEST_SERVER == false)
            {
                bool is_unlocked = false;

                int level_id = LevelDataController.LDM.CurrentLevel.Id;
                int diff = (int)LevelDataController.LDM.currentSelectedDifficulty;

                // Training dummy levels are always unlocked, and the selection is forced to the
                // main boss because updateBossMinionView builds no head buttons for them.
                if (LevelDataController.LDM.CurrentLevel.isTrainingDummy)
                {
                    is_unlocked = true;
                    currentLySelectedBoss = LevelDataController.LDM.getMainBossByLevelId(LevelDataController.LDM.CurrentLevel.Id, isDungeon, null);
                }
                else if (diff == 0)
                {
                    // Difficulty 0 is always open. Difficulty 1 needs NormalDone and difficulty 2
                    // needs BrutalDone in the player's save for this level; any other value leaves
                    // is_unlocked false, so the panel stays locked.
                    is_unlocked = true;
                }
                else if (diff == 1)
                {
                    LevelCompleteionSaveInfo s_info = PlayerDataController.PDM.getLevelSaveInfoByid(level_id, isDungeon);
                    // A missing save record counts as not completed.
                    is_unlocked = s_info != null && s_info.NormalDone;

                    BossInfoLockedText.text = string.Format("Defeat Normal verion of this boss to unlock");
                }
                else if (diff == 2)
                {
                    LevelCompleteionSaveInfo s_info = PlayerDataController.PDM.getLevelSaveInfoByid(level_id, isDungeon);
                    is_unlocked = s_info != null && s_info.BrutalDone;

                    BossInfoLockedText.text = string.Format("Defeat Brutal verion of this boss to unlock");
                }


                BossInfoViewUnlockedContainer.SetActive(is_unlocked);
                BossInfoViewlockedContainer.SetActive(!is_unlocked);

                if (is_unlocked == false)
                {
                    // A locked panel stops here, so its stats, tabs and enemy item list keep
                    // whatever was last drawn.
                    return;
                }
            }
        }

        if (refreshBoss == true)
        {
            // This may reach selectBoss, which reruns this method with refreshBoss false before
            // execution continues below.
            updateBossMinionView();
        }
        
        int diff2 = (int)LevelDataController.LDM.currentSelectedDifficulty;
        // Rebuilt after the head row so it reflects a boss that updateBossMinionView may have just
        // selected; the offensive and defensive views read their numbers from this object.
        bossCharacterObj = UtilsManager.getBossCharacterByBoss(battleManagerDummy, bossCharacterObj, new Boss(currentLySelectedBoss, true), diff2, isDungeon);

        // Only the active tab is redrawn, checked in the same order as updateButtons; a hidden tab
        // is redrawn when its show method runs.
        if (OffensiveStatsView.activeInHierarchy)
        {
            updateOffensiveView();
        }
        else if (DefensiveStatsView.activeInHierarchy)
        {
            updateDefensiveView();
        }
        else if (SkillStatsView.activeInHierarchy)
        {
            updateSkillsView();
        }
        else if (EnvEffectView.activeInHierarchy)
        {
            updateEnvEffectsView();
        }

        // level items ------
        foreach (Transform child in LevelEnemyItemsContainer.transform)
        {
            // Destroy takes effect at the end of the frame, so the old items still exist while the
            // new ones are added.
            Destroy(child.gameObject);
        }

        if (isDungeon == false)
        {
            LevelEnemyItemsSection.SetActive(LevelDataController.LDM.CurrentLevel.enemyArtifacts.Count > 0);
            // Items stack downward 45 units apart: the first at y 0, the second at -45, the third
            // at -90.
            float item_offset_count = 0;
            foreach (ArtifactSaveInfo ldata in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
            {
                GameObject newItemObj = Instantiate(LevelEnemyItemPrefab, LevelEnemyItemsContainer.transform);
                Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(ldata.ArtifactKey);
                // Each entry is resolved through its ArtifactKey and wrapped in an Item built from
                // the artifact and its save info for the InventoryItem display.
                Item i_test = new Assets.FantasyInventory.Scripts.Data.Item(artifact.ItemId, 1, artifact, ldata);

                newItemObj.GetComponent<InventoryItem>().Item = i_test;

                newItemObj.transform.localPosition = new Vector3(0, item_offset_count, 0);
                newItemObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                // readOnly plus the disabled Button, click handler and Animator turn each entry
                // into a static picture that cannot be clicked.
                newItemObj.GetComponent<InventoryItem>().readOnly = true;
                newItemObj.GetComponent<Button>().enabled = false;
                newItemObj.GetComponent<UIButtonClick>().enabled = false;
                newItemObj.GetComponent<Animator>().enabled = false;
                item_offset_count -= 45;
            }
        }
        else
        {
            LevelEnemyItemsSection.SetActive(false);
        }

        // level items ------
    }

    public void updateButtons()
    {
        // All four buttons are reset first, then at most one is marked; if no view is active, none
        // is marked.
        OffensiveStatsBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
        DefensiveStatsBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
        SkillStatsBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
        EnvironmentalEffectBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;

        if (OffensiveStatsView.activeInHierarchy)
        {
            OffensiveStatsBtn.GetComponent<Image>().sprite = BtnSelectedBkg;
        }
        else if (DefensiveStatsView.activeInHierarchy)
        {
            DefensiveStatsBtn.GetComponent<Image>().sprite = BtnSelectedBkg;
        }
        else if (SkillStatsView.activeInHierarchy)
        {
            SkillStatsBtn.GetComponent<Image>().sprite = BtnSelectedBkg;
        }
        else if (EnvEffectView.activeInHierarchy)
        {
            EnvironmentalEffectBtn.GetComponent<Image>().sprite = BtnSelectedBkg;
        }
    }

    public void updateBossButtons(GameObject BossBtn)
    {
        foreach (Transform child in AtlasBossButtonIndexContent.transform)
        {
            // Children without an Image are left alone.
            if (child && child.gameObject && child.gameObject.GetComponent<Image>())
            {
                child.gameObject.GetComponent<Image>().color = BtnUnSelectedColor;
            }
        }

        BossBtn.GetComponent<Image>().color = BtnSelectedColor;
    }

    /// <summary>
    /// Each show method calls this before activating its own view.
    /// </summary>
    public void hideAllViews()
    {
        OffensiveStatsView.SetActive(false);
        DefensiveStatsView.SetActive(false);
        SkillStatsView.SetActive(false);
        EnvEffectView.SetActive(false);
    }

    /// <summary>
    /// Removes every head button; the selection itself stays in currentLySelectedBoss.
    /// </summary>
    public void clearBossMinionView()
    {
        foreach (Transform child in AtlasBossButtonIndexContent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void updateBossMinionView()
    {
        // Dungeons have no head row, and the method returns before clearing, so existing buttons
        // stay.
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        if (isDungeon)
        {
            return;
        }

        clearBossMinionView();

        Level level = LevelDataController.LDM.CurrentLevel;

        // we don't show anything if its a training dummy level
        if (level.isTrainingDummy)
        {
            // The row was already cleared above, so it stays empty.
            return;
        }

        int diff = (int)LevelDataController.LDM.currentSelectedDifficulty;

        // Bosses come first, then minions; this fixes the left-to-right head order and which head
        // counts as first.
        List<Boss> monster_list = new List<Boss>();
        foreach (Boss boss in level.Difficulties[diff].BossesObj)
        {
            monster_list.Add(boss);
        }
        foreach (Boss minion in level.Difficulties[diff].MinionsObj)
        {
            monster_list.Add(minion);
        }

        // Both values advance only for heads that are actually shown, so hidden entries leave no
        // gap: three shown heads land at x 0, 75 and 150.
        int boss_btn_pos_count = 0;
        Vector3 boss_btn_offset = new Vector3(0, 0, 0);

        foreach (Boss boss in monster_list)
        {
            // we skip if this boss must be always invisible
            if (boss.showModelOnDescription == false)
            {
                continue;
            }

            // ---------- spawn boss icon
            GameObject BossBtn = Instantiate(AtlasBossButtonIndexPrefab, boss_btn_offset, Quaternion.identity);
            BossBtn.transform.SetParent(AtlasBossButtonIndexContent.transform, false);
            BossBtn.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

            if (boss.BossHeadPrefab)
            {
                GameObject BossModelForView = Instantiate(boss.BossHeadPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                // The head model goes under the button prefab's UnlockContainer child, which the
                // prefab must have for Find to succeed.
                BossModelForView.transform.SetParent(BossBtn.gameObject.transform.Find("UnlockContainer").transform, false);

                // -1 on any axis keeps the prefab's own scale; the scale is replaced only when all
                // three values are set.
                if (boss.UI_ATLAS_HEAD_SCALE_X != -1 && boss.UI_ATLAS_HEAD_SCALE_Y != -1 && boss.UI_ATLAS_HEAD_SCALE_Z != -1)
                {
                    BossModelForView.transform.localScale = new Vector3(boss.UI_ATLAS_HEAD_SCALE_X, boss.UI_ATLAS_HEAD_SCALE_Y, boss.UI_ATLAS_HEAD_SCALE_Z);
                }
                // Negates x after any override, so every head is mirrored horizontally: scale 1,
                // 1, 1 becomes -1, 1, 1.
                BossModelForView.transform.localScale = new Vector3(-BossModelForView.transform.localScale.x, BossModelForView.transform.localScale.y, BossModelForView.transform.localScale.z);

                if (BossModelForView.GetComponent<Canvas>() != null)
                {
                    // Removing the model's own Canvas makes it render as part of the button's
                    // canvas instead of as a separate one.
                    Destroy(BossModelForView.GetComponent<Canvas>());
                }

                // if boss has a color shift property, we'll use that color
                if (boss.hasColorShift)
                {
                    UtilsManager.setBossColor(BossModelForView, boss);
                }

                SpriteManager.increaseAllBossSpriteSortOrder(BossModelForView, boss);
            }

            // boss and BossBtn are fresh on each iteration, so each listener selects its own head.
            BossBtn.GetComponent<Button>().onClick.AddListener(delegate { selectBoss(boss, BossBtn); });

            //select the first boss
            if (currentLySelectedBoss == null)
            {
                if (boss_btn_pos_count == 0)
                {
                    selectBoss(boss, BossBtn);
                }
            }
            else
            {
                // With an existing selection, the head with the matching Key is reselected. If no
                // key matches, no head is highlighted and the previous boss stays selected; if
                // several match, each call refreshes the view and the last one wins.
                if (currentLySelectedBoss.Key == boss.Key)
                {
                    selectBoss(boss, BossBtn);
                }
            }

            boss_btn_pos_count++;
            boss_btn_offset.x += 75;
        }
    }

    public void selectBoss(Boss boss, GameObject BossBtn)
    {
        // Passing false below keeps the head row intact, since rebuilding it would call back into
        // this method.
        currentLySelectedBoss = boss;
        updateBossButtons(BossBtn);

        refreshCurrentView(false);
    }

    public void showOffsensiveView()
    {
        // Hiding first leaves this as the only active tab for updateButtons and
        // refreshCurrentView.
        hideAllViews();
        OffensiveStatsView.SetActive(true);
        updateOffensiveView();
    }

    public void updateOffensiveView()
    {
        int diff = (int)LevelDataController.LDM.currentSelectedDifficulty;
        BossDifficultyData diffData = currentLySelectedBoss.Difficulties[diff];

        // Every offensive stat text uses this color: light purple on a chaotic level, otherwise
        // white.
        Color32 default_cur_color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;

        // OFFENSIVE STATS ----------------------------------------
        int boss_attack_estimated_dmg = bossCharacterObj.getTotalCurrentDmg(true);
        // The gray label is followed by the value. n0 groups digits and shows no decimals, so
        // 12345 renders as 12,345 under a comma-grouping culture.
        AtlasBossDamage.text = string.Format(@"{0}Total damage: {1}{2}", headerPre, headerSuf, boss_attack_estimated_dmg.ToString("n0"));
        AtlasBossDamage.color = default_cur_color;
        AtlasBossDamage.GetComponent<HoverTooltip>().tooltipText = string.Format(@"How strong the boss's auto attacks are");
        BossAutoAttackElements.GetComponent<HoverTooltip>().tooltipText = string.Format(@"Boss's auto attacks sometimes deals a mixture of damage elements");

        // Each element's auto-attack damage is queried separately, in the order Physical, Fire,
        // Ice, Lightning, Nemesis, and each is rounded with n0.
        float physical_auto_dmg = bossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, true);
        AtlasBossPhysicalDmg.text = string.Format(@"{0}", physical_auto_dmg.ToString("n0"));
        AtlasBossPhysicalDmg.color = default_cur_color;

        float fire_auto_dmg = bossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, true);
        AtlasBossFireDmg.text = string.Format(@"{0}", fire_auto_dmg.ToString("n0"));
        AtlasBossFireDmg.color = default_cur_color;

        float ice_auto_dmg = bossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, true);
        AtlasBossIceDmg.text = string.Format(@"{0}", ice_auto_dmg.ToString("n0"));
        AtlasBossIceDmg.color = default_cur_color;

        float lightning_auto_dmg = bossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, true);
        AtlasBossLightningDmg.text = string.Format(@"{0}", lightning_auto_dmg.ToString("n0"));
        AtlasBossLightningDmg.color = default_cur_color;

        float nemesis_auto_dmg = bossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, true);
        AtlasBossNemesisDmg.text = string.Format(@"{0}", nemesis_auto_dmg.ToString("n0"));
        AtlasBossNemesisDmg.color = default_cur_color;

        AtlasBossSpellpower.text = string.Format(@"{0}Spell power: {1}{2}", headerPre, headerSuf, bossCharacterObj.getPlayerSpellPowerValue().ToString("n0"));
        AtlasBossSpellpower.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;
        AtlasBossSpellpower.GetComponent<HoverTooltip>().tooltipText = string.Format(@"How strong the boss's abilities are");
        // The displayed number is the reciprocal of getTotalAttackSpeed with two decimals: 0.5
        // shows as 2.00 and 1.25 as 0.80.
        AtlasBossAttackSpeed.text = string.Format(@"{0}Attack Speed: {1}{2}", headerPre, headerSuf, (1f / bossCharacterObj.getTotalAttackSpeed()).ToString("n2"));
        AtlasBossAttackSpeed.color = default_cur_color;
        AtlasBossAttackSpeed.GetComponent<HoverTooltip>().tooltipText = string.Format(@"How fast the boss attacks");
        // OFFENSIVE STATS ----------------------------------------
    }

    public void showDefensiveView()
    {
        hideAllViews();
        DefensiveStatsView.SetActive(true);
        updateDefensiveView();
    }

    public void updateDefensiveView()
    {
        int diff = (int)LevelDataController.LDM.currentSelectedDifficulty;
        BossDifficultyData diffData = currentLySelectedBoss.Difficulties[diff];
        
        // DEFENSIVE STATS ----------------------------------------
        AtlasBossHealth.text = string.Format(@"{0}Health: {1}{2}", headerPre, headerSuf, bossCharacterObj.maxHealth.ToString("n0"));
        AtlasBossHealth.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;
        AtlasBossHealthRegen.text = string.Format(@"{0}Health Regen: {1}{2} per second", headerPre, headerSuf, bossCharacterObj.getTotalRegenPS());
        AtlasBossHealthRegen.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;
        // Block and dodge chances are stored as fractions and scaled for display, so 0.25 gives
        // 25%. Here the number and percent sign sit inside the gray tag because headerSuf comes
        // after them.
        AtlasBossBaseBlockhance.text = string.Format(@"{0}Block Chance: {1}%{2}", headerPre, bossCharacterObj.enemyBlockChance * 100, headerSuf);
        AtlasBossBaseBlockhance.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;
        AtlasBossBaseDodgeChance.text = string.Format(@"{0}Dodge Chance: {1}%{2}", headerPre, bossCharacterObj.enemyDodgeChance * 100, headerSuf);
        AtlasBossBaseDodgeChance.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;

        // Resistances are shown as stored, not scaled, with one decimal: 12.34 becomes 12.3%.
        float physical_dmg_taken = bossCharacterObj.PhysicalResist;
        AtlasBossPhysicalDmgTaken.text = string.Format(@"{0}%", physical_dmg_taken.ToString("F1"));
        AtlasBossPhysicalDmgTaken.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;

        float fire_dmg_taken = bossCharacterObj.FireResist;
        AtlasBossFireDmgTaken.text = string.Format(@"{0}%", fire_dmg_taken.ToString("F1"));
        AtlasBossFireDmgTaken.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;

        float ice_dmg_taken = bossCharacterObj.IceResist;
        AtlasBossIceDmgTaken.text = string.Format(@"{0}%", ice_dmg_taken.ToString("F1"));
        AtlasBossIceDmgTaken.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;

        float lightning_dmg_taken = bossCharacterObj.LightningResist;
        AtlasBossLightningDmgTaken.text = string.Format(@"{0}%", lightning_dmg_taken.ToString("F1"));
        AtlasBossLightningDmgTaken.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;

        float nemesis_dmg_taken = bossCharacterObj.NemesisResist;
        AtlasBossNemesisDmgTaken.text = string.Format(@"{0}%", nemesis_dmg_taken.ToString("F1"));
        AtlasBossNemesisDmgTaken.color = isChaotic ? OtherGameDataController.LightPurpleColor : OtherGameDataController.WhiteColor;
        // DEFENSIVE STATS ----------------------------------------
    }

    public void showSkillsView()
    {
        hideAllViews();
        SkillStatsView.SetActive(true);
        updateSkillsView();
    }

    public void showEnvEffectsView()
    {
        hideAllViews();
        EnvEffectView.SetActive(true);
        updateEnvEffectsView();
    }

    public void updateEnvEffectsView()
    {
        // Old buttons are cleared before the null check; with no current level the row ends up
        // empty and the empty and content views keep their previous state.
        foreach (Transform child in EnvEffectIndexContent.transform)
        {
            Destroy(child.gameObject);
        }

        if (LevelDataController.LDM.CurrentLevel == null)
        {
            return;
        }

        LevelDifficultyData diffData = LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty];

        // Union merges both key lists without duplicates and keeps first-seen order: a, b merged
        // with b, c gives a, b, c.
        List<string> all_effect_keys = diffData.EnvironmentalEffects.Union(diffData.EnvironmentalEffectsDesc).ToList();
        // Emptiness is judged on keys before lookup, so if every key fails to resolve, the content
        // view still shows, with no buttons.
        bool has_envEffects = all_effect_keys.Count > 0;
        EnvEffectEmptyView.SetActive(has_envEffects == false);
        EnvEffectContentView.SetActive(has_envEffects == true);

        if (has_envEffects == false)
        {
            return;
        }

        int count_id = 0;
        // Buttons start at x 10 and step by 50. Only resolved effects advance the count and
        // offset, so the first resolved effect becomes the default selection.
        Vector3 env_btn_offset = new Vector3(10, 0, 0);

        foreach (string envk in all_effect_keys)
        {
            EffectData envEffect = UtilsManager.getEnvEffectByKey(envk);

            // might be null
            if (envEffect == null) { continue; }

            GameObject newSkillIndexBtn = Instantiate(AtlasSkillIndexPrefab, env_btn_offset, Quaternion.identity);
            newSkillIndexBtn.transform.Find("Icon").GetComponent<Image>().sprite = envEffect.ParentSkill.Icon;
            // Set before SetParent with worldPositionStays false, so this position becomes the
            // button's local position under the index content.
            newSkillIndexBtn.transform.position = env_btn_offset;
            newSkillIndexBtn.transform.SetParent(EnvEffectIndexContent.transform, false);
            newSkillIndexBtn.GetComponent<Button>().onClick.AddListener(delegate { selectEnvEffectItem(envEffect); });

            //make a default selection
            if (count_id == 0)
            {
                selectEnvEffectItem(envEffect);
            }

            count_id++;
            env_btn_offset.x += 50;
        }

        RectTransform env_content_rectTransform = (RectTransform)EnvEffectIndexContent.GetComponent(typeof(RectTransform));
        // Content width is the next free offset plus 40: three effects end at 160, giving a width
        // of 200.
        env_content_rectTransform.sizeDelta = new Vector2(env_btn_offset.x + 40 ,env_content_rectTransform.sizeDelta.y);
    }

    public void updateSkillsView()
    {
        int diff = (int)LevelDataController.LDM.currentSelectedDifficulty;
        // Skills come from the selected boss at the current difficulty, not from bossCharacterObj.
        BossDifficultyData diffData = currentLySelectedBoss.Difficulties[diff];

        foreach (Transform child in AtlasSkillIndexContent.transform)
        {
            Destroy(child.gameObject);
        }

        bool has_skills = diffData.SkillListObj.Count > 0;
        SkillStatsEmptyView.SetActive(has_skills == false);
        SkillStatsContentView.SetActive(has_skills == true);

        if (has_skills == false)
        {
            return;
        }

        int count_id = 0;
        // Same layout as the environmental effect row: buttons at x 10, 60, 110 and so on, with
        // width equal to the final offset plus 40.
        Vector3 skill_btn_offset = new Vector3(10, 0, 0);

        foreach (Skill skill in diffData.SkillListObj)
        {
            GameObject newSkillIndexBtn = Instantiate(AtlasSkillIndexPrefab, skill_btn_offset, Quaternion.identity);
            newSkillIndexBtn.transform.Find("Icon").GetComponent<Image>().sprite = skill.Icon;
            newSkillIndexBtn.transform.position = skill_btn_offset;
            newSkillIndexBtn.transform.SetParent(AtlasSkillIndexContent.transform, false);
            newSkillIndexBtn.GetComponent<Button>().onClick.AddListener(delegate { selectSkillItem(skill); });

            //make a default selection
            if (count_id == 0)
            {
                selectSkillItem(skill);
            }

            count_id++;
            skill_btn_offset.x += 50;
        }

        RectTransform skill_content_rectTransform = (RectTransform)AtlasSkillIndexContent.GetComponent(typeof(RectTransform));
        skill_content_rectTransform.sizeDelta = new Vector2(skill_btn_offset.x + 40, skill_content_rectTransform.sizeDelta.y);
    }

    public void selectSkillItem(Skill skill)
    {
        SkillIcon.sprite = skill.Icon;
        SkillName.text = skill.SkillName;
        SkillDescription.text = string.Format(@"Here will be {0} description soon...", skill.Key);
        // Names always use the Legendary rarity text color, whatever the skill.
        SkillName.color = OtherGameDataController.getArtifactTextColorbyRarity(Artifact.RarityType.Legendary);
        SkillCastTimeText.text = string.Format(@"Cast time: {0} seconds", skill.castTime);
        // Cast time uses default float formatting; the cooldown is shown with n1, so 3 appears as
        // 3.0.
        SkillCooldownText.text = string.Format(@"Cooldown: {0} seconds", skill.baseCooldownWhenUsed.ToString("n1"));
        SkillNumOfTargetText.text = string.Format(@"Number of targets: {0}", skill.numOfTarget);
        SkillDescription.text = skill.Description;
        updateSkillTags(skill);
    }

    public void selectEnvEffectItem(EffectData envEffect)
    {
        // An environmental effect is displayed entirely through its ParentSkill's icon, name and
        // description.
        EnvEffectIcon.sprite = envEffect.ParentSkill.Icon;
        EnvEffectName.text = envEffect.ParentSkill.SkillName;
        EnvEffectName.color = OtherGameDataController.getArtifactTextColorbyRarity(Artifact.RarityType.Legendary);
        EnvEffectDescription.text = envEffect.ParentSkill.Description;
    }

    public void updateSkillTags(Skill skill)
    {
        foreach (Transform child in SkillTagsContainer.transform)
        {
            Destroy(child.gameObject);
        }

        // The kept tag at index i goes to y = -70 - 75 * i, which gives -70, -145 and -220.
        int tag_pos_count = 0;
        int offset_spacing = 75;
        Vector3 skill_btn_offset = new Vector3(0, -70, 0);

        // spawn all skill tag
        foreach (Skill.Tag newSkillTag in skill.tags)
        {
            GameObject newSkillTagObj = Instantiate(SkillTagsPrefab, skill_btn_offset, Quaternion.identity);
            SkillTagUI newSkillTagUI = newSkillTagObj.GetComponent<SkillTagUI>();

            newSkillTagUI.skillTag = newSkillTag;

            // Position is set before SetParent with worldPositionStays false, so it becomes the
            // tag's local position in the container.
            newSkillTagObj.transform.position = new Vector3(skill_btn_offset.x, skill_btn_offset.y - (offset_spacing * tag_pos_count), skill_btn_offset.z);
            newSkillTagObj.transform.SetParent(SkillTagsContainer.transform, false);
            newSkillTagUI.Refresh();

            // remove the tag if its unknown
            if (newSkillTagUI.getTitleBySkillTag(newSkillTag) == "Unknown")
            {
                Destroy(newSkillTagObj);
            }
            else
            {
                tag_pos_count++;
            }
        }
    }
}
