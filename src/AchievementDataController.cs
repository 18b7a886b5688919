/*
 * Loads the game's achievement list from a JSON text resource, gives each entry an icon sprite,
 * and gives some keys a progress callback; it then answers progress, unlock and redemption queries
 * against the current player's save data. One persistent instance is kept in the static ACHIDM,
 * and Awake destroys any later copy, so the other methods reach the list through ACHIDM and the
 * player through PlayerDataController.PDM. The progress callbacks turn a player value into a
 * fraction of a goal and return 100 once the goal is met; the values are level, mastery level,
 * floors reached or achievements earned. The check methods compare the same player values with
 * fixed thresholds and call UnlockAchievement or LockAchievement by key, so
 * PlayerDataController.PDM and its currentPlayerData must exist before they run. The file also
 * holds ArtifactMutationSeed, a small serializable record this class does not touch.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AchievementDataController : MonoBehaviour
{
    /// <summary>
    /// Parsed achievement list, replaced wholesale by each LoadAchievementData call; entries
    /// fetched before a reload keep their icons and callbacks but are no longer in the list.
    /// </summary>
    public AchievementData achievementData;
    /// <summary>
    /// The one live instance, set by the first Awake; the query methods read the list through it
    /// rather than through their own instance field.
    /// </summary>
    public static AchievementDataController ACHIDM;
    /// <summary>
    /// One sprite per Achievement.AchievementIconType value, copied onto parsed entries by
    /// LoadAchievementData; an entry whose icon type matches no branch there gets no sprite from
    /// this loop.
    /// </summary>
    public Sprite GeneralAchievementIcon;
    public Sprite GrowthAchievementIcon;
    public Sprite CombatAchievementIcon;
    public Sprite TimeAchievementIcon;
    public Sprite SpecialAchievementIcon;
    public Sprite SurvivalAchievementIcon;
    public Sprite CraftingAchievementIcon;
    public Sprite MasteryAchievementIcon;

    void Awake() {//make sure the object started this way is the one and only GM
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// The first instance to wake claims ACHIDM, survives scene loads and loads the data once; any
    /// later instance destroys its own GameObject, leaving the first one's list in place.
    /// </summary>
    void MakeThisTheOnlyGameManager() {
        if (ACHIDM == null) {
            // Keeps the GameObject when scenes change; without it the instance would be destroyed
            // when its first scene unloads.
            DontDestroyOnLoad(this.gameObject);
            // ACHIDM must be set before LoadAchievementData runs, because that method writes
            // through ACHIDM and would throw on a null reference.
            ACHIDM = this;
            // Do some setup for the first launch.
            LoadAchievementData();
        }
        else if (ACHIDM != this) {
            // Destroying the whole GameObject, not just this component, removes the duplicate
            // together with anything else attached to it.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Parses the achievement resource, then attaches icons and progress callbacks. The result is
    /// stored in ACHIDM.achievementData while the loop reads this instance's achievementData, so
    /// both name the same list only when this instance is ACHIDM, as on the Awake path.
    /// </summary>
    public void LoadAchievementData()
    {
        // Resources.Load returns null for a missing path, which makes the ToString call throw; for
        // a text asset, ToString yields the file's text, which is then parsed as JSON.
        string json = Resources.Load("GameData/Achievement/AchievementData").ToString();

        // JsonUtility.FromJson builds new Achievement objects on each call, so the +=
        // subscriptions below land on fresh entries and a reload does not give an existing entry a
        // second handler.
        ACHIDM.achievementData = JsonUtility.FromJson<AchievementData>(json);

        // Each entry is visited once; icon choice and callback choice are two independent
        // if-chains, so this loop gives an entry at most one icon and at most one progress
        // handler.
        foreach (Achievement achievement in achievementData.Achievements)
        {

            if(achievement.iconType == Achievement.AchievementIconType.General)
            {
                achievement.icon = GeneralAchievementIcon;
            }
            else if (achievement.iconType == Achievement.AchievementIconType.Growth)
            {
                achievement.icon = GrowthAchievementIcon;
            }
            else if (achievement.iconType == Achievement.AchievementIconType.Combat)
            {
                achievement.icon = CombatAchievementIcon;
            }
            else if (achievement.iconType == Achievement.AchievementIconType.Time)
            {
                achievement.icon = TimeAchievementIcon;
            }
            else if (achievement.iconType == Achievement.AchievementIconType.Special)
            {
                achievement.icon = SpecialAchievementIcon;
            }
            else if (achievement.iconType == Achievement.AchievementIconType.Survival)
            {
                achievement.icon = SurvivalAchievementIcon;
            }
            else if (achievement.iconType == Achievement.AchievementIconType.Crafting)
            {
                achievement.icon = CraftingAchievementIcon;
            }else if(achievement.iconType == Achievement.AchievementIconType.Mastery)
            {
                achievement.icon = MasteryAchievementIcon;
            }

            // Keys are compared exactly and case-sensitively; only the keys listed in this chain
            // get an OnGetProgress handler, and any other key gets none from this loop.
            if (achievement.Key == "LVL_10")
            {
                // Each lambda forwards the entry to an instance method of this controller, so the
                // handler holds a reference to this component and calls into it every time
                // progress is requested.
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_10_OnGetProgress(ach);
                };
            } 
            else if (achievement.Key == "LVL_20") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_20_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_30") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_30_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_40") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_40_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_50") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_50_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_60") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_60_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_65") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_65_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_70") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_70_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_75") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_75_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "LVL_80") {
                achievement.OnGetProgress += (ach) => {
                    return ACH_LVL_80_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_DRUID_LVL_10")
            {
                // Mastery keys follow the same pattern, one handler per class and threshold, each
                // wired to a method that divides that class's mastery level by the number in its
                // name.
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_10_OnGetProgress(ach);
                };
            } else if (achievement.Key == "MASTERY_DRUID_LVL_20") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_20_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_DRUID_LVL_30") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_30_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_DRUID_LVL_40") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_40_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_DRUID_LVL_50") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_50_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_DRUID_LVL_60") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_60_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_DRUID_LVL_70") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_70_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_DRUID_LVL_80") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_80_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_DRUID_LVL_90") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_90_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_DRUID_LVL_100") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_DRUID_LVL_100_OnGetProgress(ach);
                };
            } else if (achievement.Key == "MASTERY_PRIEST_LVL_10") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_10_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_PRIEST_LVL_20") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_20_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_PRIEST_LVL_30") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_30_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_PRIEST_LVL_40") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_40_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_PRIEST_LVL_50") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_50_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_PRIEST_LVL_60") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_60_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_PRIEST_LVL_70") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_70_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_PRIEST_LVL_80") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_80_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_PRIEST_LVL_90") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_90_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_PRIEST_LVL_100") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_PRIEST_LVL_100_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_OCCULT_LVL_10") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_10_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_OCCULT_LVL_20") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_20_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_OCCULT_LVL_30") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_30_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_OCCULT_LVL_40") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_40_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_OCCULT_LVL_50") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_50_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_OCCULT_LVL_60") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_60_OnGetProgress(ach);
                };
            }else if (achievement.Key == "MASTERY_OCCULT_LVL_70") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_70_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_OCCULT_LVL_80") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_80_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_OCCULT_LVL_90") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_90_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "MASTERY_OCCULT_LVL_100") {
                achievement.OnGetProgress += (ach) => {
                    return MASTERY_OCCULT_LVL_100_OnGetProgress(ach);
                };
            }
            else if (achievement.Key == "TRIO_FULL_7")
            {
                // This handler also unlocks TRIO_FULL_7 and grants a bonus weapon slot, so asking
                // for its progress can change player data.
                achievement.OnGetProgress += (ach) => {
                    return ACH_TRIO_FULL_7_OnGetProgress(ach);
                };
            } else if (achievement.Key == "MEGA_HEALER")
            {
                achievement.OnGetProgress += (ach) => {
                    return ACH_MEGA_HEALER_OnGetProgress(ach);
                };
            }
        }
    }

    /// <summary>
    /// Averages three floor ratios, one per altar, each capped at 1 so that a high floor on one
    /// altar cannot make up for another. It returns the average while below 1, or 100 once all
    /// three reach floor 7, and on the first call that reaches full progress it unlocks TRIO_FULL_7
    /// and sets bonusWeaponSlot to 1.
    /// </summary>
    private float ACH_TRIO_FULL_7_OnGetProgress(Achievement achievement)
    {
        // Target floor shared by all three altars; changing it moves all three ratios together.
        int goal = 7;
        // Each ratio is capped at 1. For example, floors 14, 7 and 0 give (1 + 1 + 0) / 3, which
        // is not complete.
        float OrraProgress = Mathf.Min((float) PlayerDataController.PDM.currentPlayerData.highestOrraFloor / (float) goal, 1f);
        float MevorProgress = Mathf.Min((float) PlayerDataController.PDM.currentPlayerData.highestMevorFloor / (float) goal, 1f);
        float EdwinProgress = Mathf.Min((float) PlayerDataController.PDM.currentPlayerData.highestEdwinFloor / (float) goal, 1f);
        float overalProgress = (OrraProgress + MevorProgress + EdwinProgress) / 3f;

        // The AchievementUnlocked guard limits the unlock and slot grant to the first qualifying
        // call; later calls skip straight to the return.
        if (overalProgress >= 1f && !PlayerDataController.PDM.AchievementUnlocked("TRIO_FULL_7"))
        {
            PlayerDataController.PDM.UnlockAchievement("TRIO_FULL_7");
            // Assigned, not incremented, so the slot value ends at 1 whatever it held before.
            PlayerDataController.PDM.currentPlayerData.bonusWeaponSlot = 1;
        }


        // Progress uses two scales: a fraction from 0 up to just under 1 while incomplete, then
        // 100 when complete. Floors 7, 7 and 3 give (1 + 1 + 3/7) / 3, about 0.81; floors 7, 7 and
        // 7 return 100.
        if (overalProgress >= 1f)
        {
            return 100f;
        }
        else
        {
            return overalProgress;
        }
    }

    /// <summary>
    /// Counts the achievements the player has redeemed or unlocked and divides by one fewer than
    /// the number of entries; only Hardcore saves make progress.
    /// </summary>
    private float ACH_MEGA_HEALER_OnGetProgress(Achievement achievement)
    {
        // Checked before any counting, so a save in any other mode returns 0 without scanning the
        // list.
        bool isHardCore = PlayerDataController.PDM.currentPlayerData.gameMode == PlayerData.GameMode.Hardcore;
        if (!isHardCore)
            return 0f;

        // One fewer than the entry count: with 41 entries, 40 counted ones give 40 / 40 = 1 and
        // the method returns 100. With a single entry total is 0, and the float division gives
        // infinity, which returns 100, or NaN when nothing was counted.
        int total = ACHIDM.achievementData.Achievements.Length - 1;

        int current = 0;


        // Every entry is examined, including ones marked deleted and this one; each adds at most 1
        // because the two conditions form an if/else pair.
        foreach (Achievement ach in ACHIDM.achievementData.Achievements)
        {
            // A redeemable entry counts when redeemed; if it is not redeemed, the else branch
            // still counts it when it is unlocked, so for redeemable entries unlocking alone is
            // enough.
            if (ach.redemable && PlayerDataController.PDM.currentPlayerData.redeemedAchievementKeys.Contains(ach.Key))
            {
                current++;
            }
            else if (PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys.Contains(ach.Key))
            {
                current++;
            }
        }


        // Both operands are cast to float so the fraction survives; integer division would give 0
        // until every counted entry was reached.
        float overalProgress = (float) current / (float) total;

        if (overalProgress >= 1f)
        {
            return 100f;
        }
        else
        {
            return overalProgress;
        }
    }

    /// <summary>
    /// Divides the current level by 10: level 5 gives 0.5, while level 10 or above gives a ratio of
    /// at least 1 and returns 100 instead. The achievement argument is not read here or in the
    /// other level and mastery methods.
    /// </summary>
    private float ACH_LVL_10_OnGetProgress(Achievement achievement)
    {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 10f;

        if(overalProgress >= 1f)
        {
            return 100f;
        }
        else
        {
            return overalProgress;
        }
    }
    /// <summary>
    /// Same scheme with a goal of 20: level 15 gives 0.75 and level 20 returns 100. The methods
    /// down to ACH_LVL_80 differ only in the divisor.
    /// </summary>
    private float ACH_LVL_20_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 20f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }
    private float ACH_LVL_30_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 30f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float ACH_LVL_40_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 40f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float ACH_LVL_50_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 50f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float ACH_LVL_60_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 60f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float ACH_LVL_65_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 65f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float ACH_LVL_70_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 70f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float ACH_LVL_75_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 75f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float ACH_LVL_80_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.currentPlayerData.currentLevel / 80f;

        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    /// <summary>
    /// Reads the Druid mastery level from PlayerDataController instead of the player level: mastery
    /// 4 gives 0.4, and mastery 10 or more returns 100. The Druid methods that follow differ only
    /// in the divisor, which runs from 10 to 100 in steps of 10.
    /// </summary>
    private float MASTERY_DRUID_LVL_10_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 10f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_20_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 20f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_30_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 30f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_40_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 40f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_50_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 50f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_60_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 60f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_70_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 70f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_80_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 80f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_90_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 90f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_DRUID_LVL_100_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid) / 100f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    /// <summary>
    /// Priest series, same shape but reading Talent.ClassType.Priest; for example, mastery 45 in
    /// the 50-level method gives 0.9, and mastery 50 returns 100.
    /// </summary>
    private float MASTERY_PRIEST_LVL_10_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 10f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_20_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 20f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_30_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 30f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_40_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 40f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_50_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 50f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_60_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 60f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_70_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 70f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_80_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 80f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_90_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 90f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_PRIEST_LVL_100_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest) / 100f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    /// <summary>
    /// Occultist series for the MASTERY_OCCULT keys, reading Talent.ClassType.Occultist; mastery 99
    /// in the 100-level method gives 0.99, just short of the 100 returned at mastery 100.
    /// </summary>
    private float MASTERY_OCCULT_LVL_10_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 10f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_20_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 20f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_30_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 30f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_40_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 40f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_50_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 50f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_60_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 60f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_70_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 70f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_80_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 80f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_90_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 90f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    private float MASTERY_OCCULT_LVL_100_OnGetProgress(Achievement achievement) {
        float overalProgress = (float) PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist) / 100f;


        if (overalProgress >= 1f) {
            return 100f;
        }
        else {
            return overalProgress;
        }
    }

    /// <summary>
    /// Unlocks every ascension tier the current count has reached, highest first. The ifs are
    /// independent, so 60 ascensions unlock AS_50, AS_10 and AS_1 in one call, and nothing here
    /// locks a tier again if the count falls.
    /// </summary>
    public void checkAscensionsAchievements()
    {
        if (PlayerDataController.PDM.getNumOfAscension() >= 100)
        {
            PlayerDataController.PDM.UnlockAchievement("AS_100");
        }
        if (PlayerDataController.PDM.getNumOfAscension() >= 50)
        {
            PlayerDataController.PDM.UnlockAchievement("AS_50");
        }
        if (PlayerDataController.PDM.getNumOfAscension() >= 10)
        {
            PlayerDataController.PDM.UnlockAchievement("AS_10");
        }
        if (PlayerDataController.PDM.getNumOfAscension() >= 1)
        {
            PlayerDataController.PDM.UnlockAchievement("AS_1");
        }
    }

    /// <summary>
    /// Same cumulative pattern for player level: level 27 unlocks LVL_25, LVL_20 and LVL_10. The
    /// thresholds checked are 45, 40, 35, 30, 25, 20 and 10.
    /// </summary>
    public void checkLevelAchievements()
    {
        if (PlayerDataController.PDM.currentPlayerData.currentLevel >= 45)
        {
            PlayerDataController.PDM.UnlockAchievement("LVL_45");
        }
        if (PlayerDataController.PDM.currentPlayerData.currentLevel >= 40)
        {
            PlayerDataController.PDM.UnlockAchievement("LVL_40");
        }
        if (PlayerDataController.PDM.currentPlayerData.currentLevel >= 35)
        {
            PlayerDataController.PDM.UnlockAchievement("LVL_35");
        }
        if (PlayerDataController.PDM.currentPlayerData.currentLevel >= 30)
        {
            PlayerDataController.PDM.UnlockAchievement("LVL_30");
        }
        if (PlayerDataController.PDM.currentPlayerData.currentLevel >= 25)
        {
            PlayerDataController.PDM.UnlockAchievement("LVL_25");
        }
        if (PlayerDataController.PDM.currentPlayerData.currentLevel >= 20)
        {
            PlayerDataController.PDM.UnlockAchievement("LVL_20");
        }
        if (PlayerDataController.PDM.currentPlayerData.currentLevel >= 10)
        {
            PlayerDataController.PDM.UnlockAchievement("LVL_10");
        }
    }

    /// <summary>
    /// Unlocks the floor tiers for each of the three altars and, when all three highest floors are
    /// at least 7, the combined O_M_E_20 key; a floor of 0 unlocks nothing.
    /// </summary>
    public void checkDarkAltarAchievements()
    {
        if (PlayerDataController.PDM.currentPlayerData.highestOrraFloor >= 5)
        {
            PlayerDataController.PDM.UnlockAchievement("ORRA_5");
        }

        if (PlayerDataController.PDM.currentPlayerData.highestOrraFloor >= 1)
        {
            PlayerDataController.PDM.UnlockAchievement("ORRA_1");
        }

        // Mevor Achievement

        if (PlayerDataController.PDM.currentPlayerData.highestMevorFloor >= 5)
        {
            PlayerDataController.PDM.UnlockAchievement("MEVOR_5");
        }

        if (PlayerDataController.PDM.currentPlayerData.highestMevorFloor >= 1)
        {
            PlayerDataController.PDM.UnlockAchievement("MEVOR_1");
        }

        // Edwin Achievement

        if (PlayerDataController.PDM.currentPlayerData.highestEdwinFloor >= 5)
        {
            PlayerDataController.PDM.UnlockAchievement("EDWIN_5");
        }

        if (PlayerDataController.PDM.currentPlayerData.highestEdwinFloor >= 1)
        {
            PlayerDataController.PDM.UnlockAchievement("EDWIN_1");
        }

        // All three conditions must hold: floors 9, 8 and 6 do not qualify because the last one is
        // below 7.
        if (PlayerDataController.PDM.currentPlayerData.highestOrraFloor >= 7 &&
            PlayerDataController.PDM.currentPlayerData.highestMevorFloor >= 7 &&
            PlayerDataController.PDM.currentPlayerData.highestEdwinFloor >= 7)
        {
            PlayerDataController.PDM.UnlockAchievement("O_M_E_20");
        }
    }

    /// <summary>
    /// Cumulative tiers for mutation and augmentation counts, checked separately: 120 mutations and
    /// 12 augmentations unlock GR_MUTATE_100, GR_MUTATE_50, GR_MUTATE_10 and GR_AUG_10.
    /// </summary>
    public void checkAugMutAchievements()
    {
        if (PlayerDataController.PDM.currentPlayerData.numMutated >= 1000)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_MUTATE_1000");
        }
        if (PlayerDataController.PDM.currentPlayerData.numMutated >= 100)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_MUTATE_100");
        }
        if (PlayerDataController.PDM.currentPlayerData.numMutated >= 50)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_MUTATE_50");
        }
        if (PlayerDataController.PDM.currentPlayerData.numMutated >= 10)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_MUTATE_10");
        }


        if (PlayerDataController.PDM.currentPlayerData.numAugmented >= 1000)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_AUG_1000");
        }
        if (PlayerDataController.PDM.currentPlayerData.numAugmented >= 100)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_AUG_100");
        }
        if (PlayerDataController.PDM.currentPlayerData.numAugmented >= 50)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_AUG_50");
        }
        if (PlayerDataController.PDM.currentPlayerData.numAugmented >= 10)
        {
            PlayerDataController.PDM.UnlockAchievement("GR_AUG_10");
        }
    }

    /// <summary>
    /// Sets the lock state of each timed achievement from the player's level save records. An entry
    /// counts as timed when its levelId is not -99. It unlocks when a record for the same level and
    /// dungeon flag has an insane best time within timeReq, or, on a level whose data reports
    /// isHoK, a normal best time within timeReq.
    /// </summary>
    public void checkSpeedRunAchievements()
    {
        foreach (Achievement AchievementData in AchievementDataController.ACHIDM.achievementData.Achievements)
        {
            if (AchievementData.levelId != -99)
            {
                // Starts locked for each achievement; once a record qualifies it stays unlocked
                // for the remaining records, because every match also requires locked to be true.
                bool locked = true;
                // Lock or unlock is applied after each record, not once after the loop, so one
                // pass may lock an achievement and then unlock it. The state left is the one set
                // after the last record, which is unlocked if any record matched; with no records
                // neither call happens.
                foreach (LevelCompleteionSaveInfo completeionSaveInfo in PlayerDataController.PDM.currentPlayerData.LevelSaveData)
                {
                    // && binds tighter than ||, so these are two whole alternatives, and a best
                    // time of 0 or less counts as no time. The level lookup runs only when the id
                    // and dungeon flag already match. Example with timeReq 120: an insane best of
                    // 95 unlocks, while an insane best of 0 with a normal best of 100 unlocks only
                    // on a HoK level.
                    if (completeionSaveInfo.LevelId == AchievementData.levelId &&
                    completeionSaveInfo.isDungeon == AchievementData.isDungeon &&
                    completeionSaveInfo.insaneBestTime > 0 && completeionSaveInfo.insaneBestTime <= AchievementData.timeReq && locked == true
                    ||
                    completeionSaveInfo.LevelId == AchievementData.levelId &&
                    completeionSaveInfo.isDungeon == AchievementData.isDungeon &&
                    LevelDataController.LDM.getLevelbyId(completeionSaveInfo.LevelId).isHoK &&
                    completeionSaveInfo.normalBestTime > 0 && completeionSaveInfo.normalBestTime <= AchievementData.timeReq && locked == true
                    )
                    {
                        locked = false;
                    }

                    if (locked)
                    {
                        PlayerDataController.PDM.LockAchievement(AchievementData.Key);
                    }
                    else
                    {
                        PlayerDataController.PDM.UnlockAchievement(AchievementData.Key);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Redeemed state lives only in the player's redeemedAchievementKeys and is matched by key, so
    /// entries sharing a key share that state.
    /// </summary>
    public bool isAchievementRedeemed(Achievement achievement)
    {
        return PlayerDataController.PDM.currentPlayerData.redeemedAchievementKeys.Contains(achievement.Key);
    }


    /// <summary>
    /// Runs the entry's own Redeem step, then records the key, and a second call for the same key
    /// returns before Redeem, so the step does not run twice. Because Redeem runs first, the key is
    /// not recorded if it throws.
    /// </summary>
    public void redeemAchievement(Achievement achievement)
    {
        if (isAchievementRedeemed(achievement))
            return;
        achievement.Redeem(achievement);
        PlayerDataController.PDM.currentPlayerData.redeemedAchievementKeys.Add(achievement.Key);
    }

    /// <summary>
    /// Linear search in file order that returns the first entry with exactly this key, deleted
    /// entries included; it returns null when nothing matches, so callers must check the result.
    /// </summary>
    public Achievement getAchievementByKey(string key)
    {
        foreach (Achievement AchievementData in AchievementDataController.ACHIDM.achievementData.Achievements)
        {
            if (AchievementData.Key == key)
            {
                return AchievementData;
            }
        }
        return null;
    }


    public Achievement[] getAchievementDataByType(Achievement.AchievementType achievementType)
    {
        // Filters by type, drops entries flagged deleted and keeps file order; a new array is
        // built on each call and is empty, not null, when nothing matches.
        Achievement[] temp = ACHIDM.achievementData.Achievements.Where(x => x.type == achievementType && x.deleted == false).ToArray();
        return temp;
    }
}

/// <summary>
/// Serializable so Unity and JsonUtility can save and load its two public fields; the class holds
/// no logic of its own.
/// </summary>
[System.Serializable]
public class ArtifactMutationSeed
{
    public ArtifactAttribute.AttriubteType type;
    public int qal;
}
