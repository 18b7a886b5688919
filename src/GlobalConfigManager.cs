/*
 * Holds game-wide tuning values as public static fields and a few per-object debug flags, and
 * turns lookup tables into loot and chaos odds in static helpers. The first instance becomes GCM
 * and survives scene loads, and later copies are destroyed in Awake. The static fields and helpers
 * need no instance. The attribute tier helpers work as a chain: the per-tier weight function feeds
 * the table builder, which keeps only tiers 1 to 12 whose weight is above zero. The attribute
 * count helpers likewise build the maximum from the minimum.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GlobalConfigManager : MonoBehaviour
{
    /// <summary>
    /// Assigned by the first instance to run Awake and null before that, so the instance flags
    /// below can only be read through it after that point.
    /// </summary>
    public static GlobalConfigManager GCM;

    // Screen Dimensions
    public static float originalWidth = 1366;
    public static float originalHeight = 768;

    // Base Crit Multi
    public static float BASE_CRIT_MULTI = 0.4f;

    public static int DINING_HALL_UNLOCK_LEVEL = 33;

    // Skill Related
    // Skill Slot Configuration
    public static int MAXIMUM_SKILL_SLOT = 8;


    // Monster Level Range
    public static int MONSTER_LEVEL_RANGE = 20;

    // Monster Level Chaotic Level Event Weight
    public static float MONSTER_LEVEL_CHAOS_EVENT_WEIGHT = 2f;

    // ================++ Guardians Chaos
    
    // Guardians Level Id
    public static List<int> GUARDIANS_LEVEL_IDS = new List<int>(new int[] {
        29,
        30,
        31,
        32,
        33
    });




    // Number of item generated
    public static Dictionary<int, float> NUM_OF_GENERATED_ITEMS = new Dictionary<int, float>()
    {
        { 4, 20f},
        { 5, 30f},
        { 6, 50f},
        { 7, 20f},
        { 8, 10f},
    };

    // Dice Legendary Chance Multi
    public static Dictionary<int, float> DICE_LEGENDARY_CHANCE = new Dictionary<int, float>()
    {
        { (int)Constants.ConstSuccessOutcome.NEGAITVE_ONE, 1 },
        { (int)Constants.ConstSuccessOutcome.ZERO, 99 }
    };

    // Merchant Restock Cost Multi
    public static float PURCHASE_GOLD_MULTI_MIN = 4;
    public static float PURCHASE_GOLD_MULTI_MAX = 15;

    // Legendary Item Level Range
    public static float LEGENDARY_ITEMLEVEL_RANGE = 30;

    // Legendary Quest Level
    public static int TRIO_QUEST_1_LEVEL = 33;
    public static int TRIO_QUEST_2_LEVEL = 45;
    public static int TRIO_QUEST_3_LEVEL = 55;
    public static int TRIO_QUEST_4_LEVEL = 63;
    public static int TRIO_QUEST_5_LEVEL = 69;


    public static int MAXIMUM_ATTRIBUTE_UPGRADE_TIMES = 5;
    public static int MAXIMUM_SOCKETS = 3;
    public static int MAXIMUM_CURSED_UPGRADABLE_QUALITY = 15;
    public static int MAXIMUM_RE_TIER = 13;

    public static int ARTIFACT_ATLAS_PURCHASE_PRICE = 10;
    public static int ARTIFACT_ATLAS_PURCHASE_PRICE_CURSED_SOUL = 3;
    public static int ARTIFACT_ATLAS_UNLOCK_PRICE = 4;

    // Chaotic Level spawn configuration
    public static int CHAOS_SLOT_TRIO_TIER = 7;
    public static int MERCILESS_PRESENCE_TRIGGER_STACK = 20;
    public static float MERCILESS_PRESENCE_DEBUFF_AMOUNT = 70f;
    public static float MERCILESS_PRESENCE_DEBUFF_DURATION = 3;

    // Chaos Drop Multi
    public static float CHAOS_DROP_MULTI = 0.25f;

    // Chaos Crystal Min/Max range
    public static int CHAOS_CRYSTAL_MIN_I = 0;
    public static int CHAOS_CRYSTAL_MAX_I = 2;


    public static int CHAOS_CRYSTAL_MIN_II = 1;
    public static int CHAOS_CRYSTAL_MAX_II = 3;


    public static int CHAOS_CRYSTAL_MIN_III = 2;
    public static int CHAOS_CRYSTAL_MAX_III = 4;
           

    public static int CHAOS_CRYSTAL_MIN_IV = 3;
    public static int CHAOS_CRYSTAL_MAX_IV = 5;


    public static int CHAOS_CRYSTAL_MIN_V = 4;
    public static int CHAOS_CRYSTAL_MAX_V = 6;

    // Depth configuration
    public static int MAXIMUM_ALTAR_PER_DEPTH = 3;
    public static int MAXIMUM_WEALTH_PER_DEPTH = 5;
    public static int MAXIMUM_CURSED_POTION_PER_DEPTH = 3;

    public static int DEPTH_BASE_MONSTER_LEVEL = 69;

    public static float DEPTH_ML_HEALTH_GROWTH = 0.25f;
    public static float DEPTH_ML_DMG_MULTI = 0.205f;
    public static float DEPTH_ML_SP_MULTI = 0.18f;
    public static float DEPTH_ML_XP_MULTI = 0.2f;
    public static float DEPTH_ML_DROP_MULTI = 0.01f;
    public static float DEPTH_ML_GOLD_MULTI = 0.05f;
    public static float DEPTH_ML_MAT_MULTI = 0.03f;
    /// <summary>
    /// The factor is 0.7 for two monsters and 0.6 for three, so the larger group gets the smaller
    /// factor.
    /// </summary>
    public static float DEPTH_MULTIPLE_MONSTER_STRENGTH_REDUCTION_TWO = 0.7f;
    public static float DEPTH_MULTIPLE_MONSTER_STRENGTH_REDUCTION_THREE = 0.6f;

    public static int DEPTH_CURSED_ROOM_SOUL_BONUS_PER_TIER = 5;
    public static int DEPTH_BOSS_ROOM_SOUL_BONUS_PER_TIER = 10;

    // Player Settings
    #region
    public static float EXPLORER_HEALTH_MULTI = 0.75f;
    /// <summary>
    /// The explorer factors are all below 1, while the hardcore set further down are all above 1.
    /// </summary>
    public static float EXPLORER_DMG_MULTI = 0.8f;
    public static float EXPLORER_SPELLPOWER_MULTI = 0.75f;
    #endregion

    // Hardcore Settings
    #region
    public static float HARDCORE_HEALTH_MULTI = 1.25f;
    public static float HARDCORE_DMG_MULTI = 1.2f;
    public static float HARDCORE_SPELLPOWER_MULTI = 1.25f;
    #endregion

    // Tooltip Profile Type
    public static string TOOLTIP_TALENT_TOOLTIP = "TALENT_";
    public static string TOOLTIP_SKILL_TOOLTIP = "SKILL_";
    public static string TOOLTIP_OTHER_TOOLTIP = "OTHER_";

    // DO NOT TOUCH ANY FLAGS BELOW
    // !DANGER!

    public bool DUMMY_BOSSES = false;
    /// <summary>
    /// Unlike the statics above, these are per-object fields, so they are set on the component, for
    /// example in the Inspector, and read through GCM.
    /// </summary>
    public bool FULL_ATLAS = false;
    public bool IS_TEST_SERVER = false;
    public bool IS_BETA_BRANCH = false;

    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        // The first instance wins: it survives scene changes and becomes GCM. A copy loaded with a
        // later scene finds GCM already set and destroys its own GameObject.
        if (GCM == null)
        {
            DontDestroyOnLoad(gameObject);
            GCM = this;
        }
        else if (GCM != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Gives the chance of another chaotic level from how many already exist. A count of 0 gives
    /// 0.8, falling to 0.05 at 5. Any other count, including a negative one, gives 0, so the
    /// starting value of 1 is always overwritten.
    /// </summary>
    public static float getChaoticLevelChance(int existingChaoticLevels)
    {
        float d = 1;
        switch (existingChaoticLevels)
        {
            case 0:
                d = 0.8f;
                break;
            case 1:
                d = 0.6f;
                break;
            case 2:
                d = 0.55f;
                break;
            case 3:
                d = 0.3f;
                break;
            case 4:
                d = 0.1f;
                break;
            case 5:
                d = 0.05f;
                break;
            default:
                d = 0f;
                break;
        }
        return d;
    }

    /// <summary>
    /// Builds a new dictionary on every call, so a caller can change its copy without affecting
    /// other callers. Keys 1, 2 and 3 hold 50, 50 and 10.
    /// </summary>
    public static Dictionary<int, float> getAddChaosTimes()
    {
        Dictionary<int, float> chaosMulti = new Dictionary<int, float>();
        chaosMulti.Add(1, 50f);
        chaosMulti.Add(2, 50f);
        chaosMulti.Add(3, 10f);
        return chaosMulti;
    }

    /// <summary>
    /// Starts at 2 and adds 1 to 4 according to the highest PlayerLevelWithMaxMonsterLevel
    /// threshold (TWO to FIVE) the level reaches, so the result runs from 2 to 6. The checks go
    /// from FIVE downward, so the first match is the highest threshold reached.
    /// </summary>
    public static int getNumOfAttrMinByPlayerLevel(int currentLevel)
    {
        int result = 2;
        if (currentLevel >= (int)Constants.PlayerLevelWithMaxMonsterLevel.FIVE)
        {
            result = result + 4;
        }
        else if (currentLevel >= (int)Constants.PlayerLevelWithMaxMonsterLevel.FOUR)
        {
            result = result + 3;
        }
        else if (currentLevel >= (int)Constants.PlayerLevelWithMaxMonsterLevel.THREE)
        {
            result = result + 2;
        }
        else if (currentLevel >= (int)Constants.PlayerLevelWithMaxMonsterLevel.TWO)
        {
            result++;
        }
        return result;
    }

    /// <summary>
    /// Always one more than the minimum, so 3 to 7.
    /// </summary>
    public static int getNumOfAttrMaxByPlayerLevel(int currentLevel)
    {
        int result = getNumOfAttrMinByPlayerLevel(currentLevel);
        return result + 1;
    }

    /// <summary>
    /// Each tier from 1 to 12 has a start, peak and end level. The weight climbs toward 100 at the
    /// peak and falls after it, forming a triangle over player level. An end of -1 keeps the weight
    /// at 100 from the peak upward.
    /// </summary>
    public static float getAttributeTierWeightByPlayerLevel(int currentLevel,
        int tier)
    {
        List<float> weightAttr = new List<float>();
        switch (tier)
        {
            case 1:
                weightAttr = new List<float>(new float[] { 1, 8, 17 });
                break;
            case 2:
                weightAttr = new List<float>(new float[] { 3, 15, 25 });
                break;
            case 3:
                weightAttr = new List<float>(new float[] { 17, 25, 30 });
                break;
            case 4:
                weightAttr = new List<float>(new float[] { 19, 30, 37 });
                break;
            case 5:
                weightAttr = new List<float>(new float[] { 29, 37, 45 });
                break;
            case 6:
                weightAttr = new List<float>(new float[] { 37, 45, 50 });
                break;
            case 7:
                weightAttr = new List<float>(new float[] { 49, 55, 62 });
                break;
            case 8:
                weightAttr = new List<float>(new float[] { 62, 65, 69 });
                break;
            case 9:
                weightAttr = new List<float>(new float[] { 66, 69, 72 });
                break;
            case 10:
                weightAttr = new List<float>(new float[] { 72, 75, 77 });
                break;
            case 11:
                weightAttr = new List<float>(new float[] { 77, 81, -1 });
                break;
            case 12:
                weightAttr = new List<float>(new float[] { 81, 85, -1 });
                break;
        }

        float weightedChance = 0;
        // Only a list of exactly three entries is used. A tier outside 1 to 12 keeps the empty
        // list and scores 0.
        if (weightAttr.Count != 3)
        {
            return weightedChance;
        }
        float start = weightAttr[0];
        float peak = weightAttr[1];
        float end = weightAttr[2];
        // A level outside the window scores 0. An end of -1 removes the upper bound.
        if (currentLevel < start || (end != -1 && currentLevel > end))
        {
            weightedChance = 0;
        }
        else if (currentLevel == peak ||
            (currentLevel >= peak && end == -1))
        {
            weightedChance = 100;
        }
        else if (currentLevel >= start && currentLevel < peak)
        {
            // On the rising edge, tier 1 (1, 8, 17) at level 5 gives 100/7 ≈ 14.29 per step times
            // (5 - 1 + 1), which is about 71.4. Because of the +1, the start level itself already
            // scores one step instead of 0.
            float pR = 100 / (peak - start);
            weightedChance = (currentLevel - start + 1) * pR;
        }
        else
        {
            // Descending
            float pR = 100 / (end - peak);
            // On the falling edge, tier 1 at level 12 gives 100/9 ≈ 11.11 times (17 - 12 + 1),
            // which is about 66.7. The end level itself still scores one step.
            weightedChance = (end - currentLevel + 1) * pR;
        }

        return weightedChance;
    }

    public static LootTableManager.AttributeTierTable getAttributeTierTableByPlayerLevel(int currentLevel)
    {
        LootTableManager.AttributeTierTable result = new LootTableManager.AttributeTierTable();

        // Walks tiers 1 to 12 in order and leaves out tiers with weight 0. For example, at level 8
        // tier 1 scores 100, tier 2 (3, 15, 25) scores 6 × 100/12 = 50, and tier 3 is left out.
        for (int x = 1; x < 13; x++)
        {
            float weight = GlobalConfigManager.getAttributeTierWeightByPlayerLevel(currentLevel, x);
            if (weight > 0)
            {
                LootTableManager.AttributeTierItem temp = new LootTableManager.AttributeTierItem();
                temp.item = x;
                temp.probabilityWeight = weight;
                result.lootDropItems.Add(temp);
            }
        }

        return result;
    }
}
