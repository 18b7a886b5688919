/*
 * Holds the singleton that loads monster modifier definitions from a JSON resource, rolls random
 * modifier sets for chaos tiers, and turns those modifiers into boss stat changes, timed effects,
 * hero penalties and reward bonuses. On load, applyOnEffects hooks a handler onto each
 * definition's OnBossModification, OnEngage or OnPreEngage event, and those handlers read their
 * strength from getTotalModNumber, which scales a definition's MIN to MAX range by tier and
 * quality. A chaos level keeps two lists in its save info: chaosMods, the active set, and seedCM,
 * the set rolled in advance for the next tier. addChaosToLevel promotes the seed and rolls a new
 * one, and cleanseChaosAttributesForLevel resets both. Definition lookups go through
 * getBaseAttributeByType on the loaded data, so LoadMonsterModData must have run on the static MMC
 * instance before the other calls.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lives on a GameObject kept across scene loads. Scene code reaches it through the static MMC, and
/// the static effect handlers below also call back through MMC rather than through an instance they
/// are given.
/// </summary>
public class MonsterModManager : MonoBehaviour
{
    /// <summary>
    /// The one surviving instance, set in Awake by the first MonsterModManager to wake.
    /// LoadMonsterModData and the static handlers write and read through it, so it must be set
    /// before either runs.
    /// </summary>
    public static MonsterModManager MMC;
    /// <summary>
    /// Definitions parsed from the JSON resource. Each LoadMonsterModData replaces this object as a
    /// whole, which also drops every handler attached to the previous definitions.
    /// </summary>
    public MonsterModData monsterModData;

    /// <summary>
    /// Icons assigned in the Unity inspector and copied onto the Skill and EffectData of the
    /// Vigorous, Blaze, Inferno, Icy and Shocking effects built further down.
    /// </summary>
    public Sprite VigorousIcon;
    public Sprite BlazeIcon;
    public Sprite InfernoIcon;
    public Sprite IcyIcon;
    public Sprite ShockingIcon;

    /// <summary>
    /// Unity runs Awake once per instance, before Start. Doing the singleton check here means MMC
    /// and its data are ready before other components use them in their own Start.
    /// </summary>
    private void Awake()
    {
       
        MakeThisTheOnlyGameManager();

    }

    /// <summary>
    /// Keeps a single instance alive across scenes. The first instance to wake becomes MMC, is
    /// exempted from scene unloading and loads the data. Any later instance, such as a copy placed
    /// in the next scene, makes the surviving MMC reload its data and then destroys its own
    /// GameObject. Each scene that carries a copy therefore refreshes the definitions without
    /// creating a second manager.
    /// </summary>
    private void MakeThisTheOnlyGameManager()
    {
        // First container
        if (MMC == null)
        {
            DontDestroyOnLoad(gameObject);
            MMC = this;
            // Called only after MMC is assigned, because LoadMonsterModData stores into
            // MMC.monsterModData; with MMC still null that write would throw.
            LoadMonsterModData();
        }
        else
        {
            // The reload runs on the existing singleton, not on this copy, so the fresh data and
            // its newly attached handlers land on the instance that stays alive.
            MMC.LoadMonsterModData();
            if (MMC != this)
            {
                // Destroy takes the whole GameObject, so every other component on this copy's
                // object goes with it.
                Destroy(gameObject);
            }
        }
    }

   



    /// <summary>
    /// Reads the text asset at GameData/MonsterMod/MonsterModData under a Resources folder, parses
    /// it with JsonUtility into a new MonsterModData, then attaches the effect handlers. The parsed
    /// object goes into MMC's field while applyOnEffects works on this instance's field. The two
    /// line up only when this is called on MMC itself, as every call in this class does. If no
    /// asset exists at that path, Resources.Load returns null and the ToString call throws.
    /// </summary>
    public void LoadMonsterModData()
    {

        string jsonString = Resources.Load("GameData/MonsterMod/MonsterModData").ToString();
        MMC.monsterModData = JsonUtility.FromJson<MonsterModData>(jsonString);

        // Handlers are attached right after the replacement, so each fresh definition receives
        // them once. Running applyOnEffects again on the same data without reloading would add a
        // second copy of every handler.
        applyOnEffects();
    }

    #region Class specific methods

   

    /// <summary>
    /// Returns a new list of offense definitions that are neither marked depreciated nor depth
    /// mods, in the order they appear in the loaded data. getRolledAttributes relies on that order
    /// when it strips the leading entries. The elements are the shared definition objects.
    /// </summary>
    public List<MonsterModAttribute> getAllAttackMods()
    {
        List<MonsterModAttribute> list = monsterModData.MonsterModAttributes.Where(item => item.modeCategory == MonsterModAttribute.ModeCategory.OFFENSE && !item.depreciated && !item.isDepthMod).ToList();
        return list;
    }
    /// <summary>
    /// Defense counterpart of getAllAttackMods, with the same filters and data order.
    /// getRolledAttributes drops its first entry from the random pool.
    /// </summary>
    public List<MonsterModAttribute> getAllDefenseMods()
    {
        List<MonsterModAttribute> list = monsterModData.MonsterModAttributes.Where(item => item.modeCategory == MonsterModAttribute.ModeCategory.DEFENSE && !item.depreciated && !item.isDepthMod).ToList();
        return list;
    }
    /// <summary>
    /// Special counterpart with the same filters. getRolledAttributes uses this pool in full,
    /// without removals.
    /// </summary>
    public List<MonsterModAttribute> getAllSpeicalMods()
    {
        List<MonsterModAttribute> list = monsterModData.MonsterModAttributes.Where(item => item.modeCategory == MonsterModAttribute.ModeCategory.SPECIAL && !item.depreciated && !item.isDepthMod).ToList();

        return list;
    }

    /// <summary>
    /// Counts the saved mods, across all inner lists, whose definition belongs to the given depth
    /// category. Example: inner lists of three and two mods, two of them with STRONGER definitions,
    /// give 2 for STRONGER. A modType with no definition makes getBaseAttributeByType return null,
    /// and reading its category then throws.
    /// </summary>
    public int getNumOfAttributesByCategory(List<List<MonsterModSaveAttribute>> list, MonsterModAttribute.DepthModCategory category)
    {
        int num = 0;

        foreach (List<MonsterModSaveAttribute> levelList in list)
        {
            foreach (MonsterModSaveAttribute modSave in levelList)
            {
                MonsterModAttribute att = getBaseAttributeByType(modSave.modType);
                if (att.depthModCategory == category)
                {
                    num++;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Returns depth mods of every category that are not marked depreciated. Unlike the three pools
    /// above, no category filter applies.
    /// </summary>
    public List<MonsterModAttribute> getAllDepthMods()
    {
        List<MonsterModAttribute> list = monsterModData.MonsterModAttributes.Where(item => !item.depreciated && item.isDepthMod ).ToList();

        return list;
    }

    /// <summary>
    /// Maps a depth category to its fixed player-facing line. Any other category yields an empty
    /// string.
    /// </summary>
    public string getDepthModDescriptionByCategory(MonsterModAttribute.DepthModCategory category)
    {

        switch(category)
        {
            case MonsterModAttribute.DepthModCategory.STRONGER:
                return "Contains stronger monsters";
            case MonsterModAttribute.DepthModCategory.ENHANCED:
                return "Contains enhanced monsters";
            case MonsterModAttribute.DepthModCategory.ENCHANTED:
                return "Contains enchanted monsters";
            default:
                return string.Empty;
        } 
    }

    /// <summary>
    /// Returns a color string for a depth mod color. RED, YELLOW, BLUE and PURPLE reuse the element
    /// colors held by OtherGameDataController.GDM, and GREEN uses a literal value. Any unlisted
    /// color falls back to the fire color.
    /// </summary>
    public string getDepthModColorByColor(MonsterModAttribute.DepthModeColor color)
    {
        switch (color)
        {
            case MonsterModAttribute.DepthModeColor.RED:
                return OtherGameDataController.GDM.FireElementColor;
            case MonsterModAttribute.DepthModeColor.YELLOW:
                return OtherGameDataController.GDM.LightningElementColor;
            case MonsterModAttribute.DepthModeColor.GREEN:
                return "6DFF74";
            case MonsterModAttribute.DepthModeColor.BLUE:
                return OtherGameDataController.GDM.IceElementColor;
            case MonsterModAttribute.DepthModeColor.PURPLE:
                return OtherGameDataController.GDM.NemesisElementColor;
            default:
                return OtherGameDataController.GDM.FireElementColor;
        }
    }

    /// <summary>
    /// Binds the generic loot types to MonsterModAttribute so depth mods can be stored in the
    /// shared loot-table types.
    /// </summary>
    public class MonsterModItem : GenericLootDropItem<MonsterModAttribute> { }

    public class MonsterModTable : GenericLootDropTable<MonsterModItem, MonsterModAttribute> { }

    /// <summary>
    /// Builds a fresh table from the current depth mods, one entry per mod, using the mod's weight
    /// as probabilityWeight. Each entry holds a new MonsterModAttribute object constructed from the
    /// definition, not the definition itself. A depth mod with weight zero still gets an entry.
    /// </summary>
    public MonsterModTable getDepthModsTable()
    {
        MonsterModTable depthModsTable = new MonsterModTable();

        foreach (MonsterModAttribute mod in getAllDepthMods())
        {
            MonsterModItem monsterModItem = new MonsterModItem();
            monsterModItem.item = new MonsterModAttribute(mod);
            monsterModItem.probabilityWeight = mod.weight;

            depthModsTable.lootDropItems.Add(monsterModItem);
        }

        return depthModsTable;
    }



    /// <summary>
    /// Rolls one modifier set for a chaos tier. First the per-category counts are chosen. Each tier
    /// branch draws a number from 1 to 100 and takes its first option when the draw is below 50,
    /// which is 49 chances in 100. Then FORMIDABLE, CRUEL and WICKED are always added, followed by
    /// numOfAttackMods − 2 attack mods, numOfDefenseMods − 1 defense mods and numOfSpecialMods
    /// special mods. Each drawn mod comes from the front of its shuffled pool and gets a quality
    /// from 1 to 10.
    /// </summary>
    public List<MonsterModSaveAttribute> getRolledAttributes(int tier)
    {
        // These defaults apply when tier is not 1 to 5. In that case the attack and defense loops
        // add nothing, so the set is the three fixed mods plus one special.
        int numOfAttackMods = 1;
        int numOfDefenseMods = 1;
        int numOfSpecialMods = 1;

        // Tier 1: the attack and defense counts come out as 2 on either draw, and special is 2 or
        // 1. The result is the three fixed mods, one defense mod and two or one special, so 6 or 5
        // entries.
        if(tier == 1)
        {
            int prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfAttackMods = 2;
            }
            else
            {
                numOfAttackMods = 2;
            }

            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfDefenseMods = 2;
            }
            else
            {
                numOfDefenseMods = 2;
            }


            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfSpecialMods = 2;
            }
            else
            {
                numOfSpecialMods = 1;
            }
        }

        // Tier 2: attack is 2, defense is 3 or 2, and special is 2. That gives 3 fixed + 2 or 1
        // defense + 2 special, so 7 or 6 entries.
        if (tier == 2)
        {
            int prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfAttackMods = 2;
            }
            else
            {
                numOfAttackMods = 2;
            }

            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfDefenseMods = 3;
            }
            else
            {
                numOfDefenseMods = 2;
            }


            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfSpecialMods = 2;
            }
            else
            {
                numOfSpecialMods = 2;
            }
        }

        // Tier 3: attack is 3 or 2, defense is 3 or 2, and special is 3. That gives 3 fixed + 1 or
        // 0 attack + 2 or 1 defense + 3 special, so between 7 and 9 entries.
        if (tier == 3)
        {
            int prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfAttackMods = 3;
            }
            else
            {
                numOfAttackMods = 2;
            }

            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfDefenseMods = 3;
            }
            else
            {
                numOfDefenseMods = 2;
            }


            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfSpecialMods = 3;
            }
            else
            {
                numOfSpecialMods = 3;
            }
        }

        // Tier 4: every count is 3, so the set is always 3 fixed + 1 attack + 2 defense + 3
        // special = 9 entries.
        if (tier == 4)
        {
            int prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfAttackMods = 3;
            }
            else
            {
                numOfAttackMods = 3;
            }

            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfDefenseMods = 3;
            }
            else
            {
                numOfDefenseMods = 3;
            }


            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfSpecialMods = 3;
            }
            else
            {
                numOfSpecialMods = 3;
            }
        }

        // Tier 5: attack and defense are 4, and special is 4 or 5. That gives 3 fixed + 2 attack +
        // 3 defense + 4 or 5 special = 12 or 13 entries. After the removals below, the pools must
        // still hold that many entries, or the indexing throws.
        if (tier == 5)
        {
            int prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfAttackMods = 4;
            }
            else
            {
                numOfAttackMods = 4;
            }

            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfDefenseMods = 4;
            }
            else
            {
                numOfDefenseMods = 4;
            }


            prob = UnityEngine.Random.Range(1, 101);
            if (prob < 50)
            {
                numOfSpecialMods = 4;
            }
            else
            {
                numOfSpecialMods = 5;
            }
        }

        

        List<MonsterModSaveAttribute> rolledAttributes = new List<MonsterModSaveAttribute>();
        // Each filtered pool is passed through PlayerDataController.DeepClone. RemoveAt and
        // Shuffle below act only on these local lists, and the order of the loaded definitions
        // stays as it was.
        List<MonsterModAttribute> attackMods = PlayerDataController.DeepClone<List<MonsterModAttribute>>(getAllAttackMods());
        List<MonsterModAttribute> defenseMods = PlayerDataController.DeepClone<List<MonsterModAttribute>>(getAllDefenseMods());
        List<MonsterModAttribute> specialMods = PlayerDataController.DeepClone<List<MonsterModAttribute>>(getAllSpeicalMods());

        // The two leading offense entries come out of the random pool because CRUEL and WICKED are
        // added unconditionally below. This depends on those two being first among the filtered
        // offense definitions in the JSON, and on the pool holding at least two entries.
        attackMods.RemoveAt(0); // Remove CRUEL
        attackMods.RemoveAt(0); // Remove WICKED
        attackMods.Shuffle(); // shuffle attack mods

        // Dropping the first defense entry keeps it out of the random picks entirely; the pool
        // must hold at least one entry.
        defenseMods.RemoveAt(0); // Remove THORN
        defenseMods.Shuffle(); // shuffle defense mods

        // Special mods keep their full pool, so any non-depreciated, non-depth special definition
        // can be picked.
        specialMods.Shuffle(); // shuffle special mods

        // Always roll FORMIDABLE
        int qualityOffset = UnityEngine.Random.Range(1, 11);
        
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so each quality
        // drawn with (1, 11) lies from 1 to 10. Each fixed or drawn mod is its own new
        // MonsterModSaveAttribute.
        MonsterModSaveAttribute crueltyGeneratedAttribute = PlayerDataController.DeepClone<MonsterModSaveAttribute>(new MonsterModSaveAttribute());
       
        crueltyGeneratedAttribute.tier = tier;
        crueltyGeneratedAttribute.modType = MonsterModAttribute.ModType.FORMIDABLE;
        crueltyGeneratedAttribute.quality = qualityOffset;

        // The fixed mods are added first and in this order, FORMIDABLE, CRUEL, WICKED, so they
        // always occupy the first three slots of the returned list.
        rolledAttributes.Add(crueltyGeneratedAttribute);

        // Always roll CRUEL
        qualityOffset = UnityEngine.Random.Range(1, 11);

        MonsterModSaveAttribute cruelGeneratedAttribute = PlayerDataController.DeepClone<MonsterModSaveAttribute>(new MonsterModSaveAttribute());
        
        cruelGeneratedAttribute.tier = tier;
        cruelGeneratedAttribute.modType = MonsterModAttribute.ModType.CRUEL;
        cruelGeneratedAttribute.quality = qualityOffset;

        rolledAttributes.Add(cruelGeneratedAttribute);

        // Always roll Wicked
        qualityOffset = UnityEngine.Random.Range(1, 11);

        
        MonsterModSaveAttribute wickedGeneratedAttribute = PlayerDataController.DeepClone<MonsterModSaveAttribute>(new MonsterModSaveAttribute());

        wickedGeneratedAttribute.tier = tier;
        wickedGeneratedAttribute.modType = MonsterModAttribute.ModType.WICKED;
        wickedGeneratedAttribute.quality = qualityOffset;

        rolledAttributes.Add(wickedGeneratedAttribute);
        // CRUEL and WICKED already cover two of the attack count, so only the excess is drawn. For
        // example, numOfAttackMods 3 adds attackMods[0] only.
        if (numOfAttackMods > 2)
        {
            for (int i = 0; i < numOfAttackMods - 2; i++)
            {
                // add one attack mod
                qualityOffset = UnityEngine.Random.Range(1, 11);

                MonsterModSaveAttribute generatedAttribute = PlayerDataController.DeepClone<MonsterModSaveAttribute>(new MonsterModSaveAttribute());
               
                generatedAttribute.tier = tier;
                generatedAttribute.modType = attackMods[i].modType;
                generatedAttribute.quality = qualityOffset;

                rolledAttributes.Add(generatedAttribute);
            }
        }

        // One of the defense count is not drawn from the pool. For example, numOfDefenseMods 3
        // adds defenseMods[0] and defenseMods[1].
        if (numOfDefenseMods > 1)
        {
            for (int i = 0; i < numOfDefenseMods - 1; i++)
            {
                // add one defense mod
                qualityOffset = UnityEngine.Random.Range(1, 11);

                MonsterModSaveAttribute generatedAttribute = PlayerDataController.DeepClone<MonsterModSaveAttribute>(new MonsterModSaveAttribute());
                
                generatedAttribute.tier = tier;
                generatedAttribute.modType = defenseMods[i].modType;
                generatedAttribute.quality = qualityOffset;

                rolledAttributes.Add(generatedAttribute);
            }
        }

        

        // Special mods use their count in full, so even the default tier adds one.
        for (int i = 0; i < numOfSpecialMods; i++)
        {
            // add one special mod
            qualityOffset = UnityEngine.Random.Range(1, 11);

            MonsterModSaveAttribute generatedAttribute = PlayerDataController.DeepClone<MonsterModSaveAttribute>(new MonsterModSaveAttribute());
            
            generatedAttribute.tier = tier;
            generatedAttribute.modType = specialMods[i].modType;
            generatedAttribute.quality = qualityOffset;

            rolledAttributes.Add(generatedAttribute);
        }



        

        // Only tier, modType and quality are set on each entry. The actual strengths are derived
        // later from the definition through getTotalModNumber.
        return rolledAttributes;
    }
    #region Get total gold and exp increase 

    /// <summary>
    /// Sums the EXP bonus of one flat mod list. For each mod, the level multiplier is TierMulti ×
    /// tier, except that tier 1 uses 1. The base value comes from getQualityDeltaFloat over
    /// EXP_REWARD_MIN..EXP_REWARD_MAX at the mod's quality. Their product is rounded to two
    /// decimals and added, and the sum is rounded to an int. Example: TierMulti 1.5 at tier 3 gives
    /// 4.5, so a base of 2.2 adds 9.9. A null or empty list gives 0.
    /// </summary>
    public int getTotalEXPIncreaseBySaveAttributes(List<MonsterModSaveAttribute> saveAttributes)
    {
        if (saveAttributes == null)
        {
            return 0;
        }

        float baseEXP = 0;
        foreach(MonsterModSaveAttribute mod in saveAttributes)
        {
            MonsterModAttribute attribute = getBaseAttributeByType(mod.modType);

            float levelMod = attribute.TierMulti * mod.tier;
            // Tier 1 is forced to a multiplier of 1. Otherwise a TierMulti of 1.5 would make tier
            // 1 pay 1.5 times its base.
            if(mod.tier == 1)
            {
                levelMod = 1;
            }

            float generatedAttKey = ArtifactDataController.getQualityDeltaFloat(attribute.EXP_REWARD_MIN, attribute.EXP_REWARD_MAX, mod.quality);

            baseEXP = baseEXP + Mathf.Round((levelMod * generatedAttKey) * 100f) / 100f;
        }
        // Mathf.RoundToInt rounds halves to the even integer, so a sum of 2.5 returns 2.
        return Mathf.RoundToInt(baseEXP);
    }

    /// <summary>
    /// Same calculation as the EXP version, over GOLD_REWARD_MIN..GOLD_REWARD_MAX. Example:
    /// TierMulti 2 at tier 2 gives a multiplier of 4, so a base of 3.25 adds 13.
    /// </summary>
    public int getTotalGoldIncreaseBySaveAttributes(List<MonsterModSaveAttribute> saveAttributes)
    {
        if(saveAttributes == null)
        {
            return 0;
        }

        float baseGold = 0;
        foreach (MonsterModSaveAttribute mod in saveAttributes)
        {
            MonsterModAttribute attribute = getBaseAttributeByType(mod.modType);

            float levelMod = attribute.TierMulti * mod.tier;
            if (mod.tier == 1)
            {
                levelMod = 1;
            }

            float generatedAttKey = ArtifactDataController.getQualityDeltaFloat(attribute.GOLD_REWARD_MIN, attribute.GOLD_REWARD_MAX, mod.quality);

            baseGold = baseGold + Mathf.Round((levelMod * generatedAttKey) * 100f) / 100f;
        }
        return Mathf.RoundToInt(baseGold);
    }

    /// <summary>
    /// Sums EXP bonuses over a nested list of mod lists. Unlike the flat version there is no tier
    /// multiplier and no null check. Each base value from getQualityDeltaFloat is rounded to two
    /// decimals and added as is, and a null outer or inner list throws. Example: bases 1.234 and
    /// 2.5 add 1.23 + 2.5 = 3.73, returned as 4.
    /// </summary>
    public int getTotalEXPIncreaseByAttributes(List<List<MonsterModSaveAttribute>> monsterModList)
    {
        float baseEXP = 0;
        foreach (List<MonsterModSaveAttribute> level in monsterModList)
        {
            foreach (MonsterModSaveAttribute mod in level)
            {
                MonsterModAttribute attribute = getBaseAttributeByType(mod.modType);

                // The quality is passed through Mathf.RoundToInt before use, so only a
                // whole-number quality reaches getQualityDeltaFloat.
                float generatedAttKey = ArtifactDataController.getQualityDeltaFloat(attribute.EXP_REWARD_MIN, attribute.EXP_REWARD_MAX, Mathf.RoundToInt(mod.quality));

                baseEXP = baseEXP + Mathf.Round(generatedAttKey * 100f) / 100f;

            }
        }


        return Mathf.RoundToInt(baseEXP);
    }

    /// <summary>
    /// Gold counterpart of the nested EXP sum, with the same rounding: each base to two decimals,
    /// the total to the nearest int.
    /// </summary>
    public int getTotalGOLDIncreaseByAttributes(List<List<MonsterModSaveAttribute>> monsterModList)
    {
        float baseGOLD = 0;
        foreach (List<MonsterModSaveAttribute> level in monsterModList)
        {
            foreach (MonsterModSaveAttribute mod in level)
            {
                MonsterModAttribute attribute = getBaseAttributeByType(mod.modType);

                float generatedAttKey = ArtifactDataController.getQualityDeltaFloat(attribute.GOLD_REWARD_MIN, attribute.GOLD_REWARD_MAX, Mathf.RoundToInt(mod.quality));

                baseGOLD = baseGOLD + Mathf.Round(generatedAttKey * 100f) / 100f;

            }
        }


        return Mathf.RoundToInt(baseGOLD);
    }

    /// <summary>
    /// Drop-rate counterpart over DROP_RATE_REWARD_MIN..DROP_RATE_REWARD_MAX. Because the total is
    /// rounded to an int, a summed rate below 0.5 returns 0.
    /// </summary>
    public int getTotalDROPRATEIncreaseByAttributes(List<List<MonsterModSaveAttribute>> monsterModList)
    {
        float dropRate = 0;
        foreach (List<MonsterModSaveAttribute> level in monsterModList)
        {
            foreach (MonsterModSaveAttribute mod in level)
            {
                MonsterModAttribute attribute = getBaseAttributeByType(mod.modType);

                float generatedAttKey = ArtifactDataController.getQualityDeltaFloat(attribute.DROP_RATE_REWARD_MIN, attribute.DROP_RATE_REWARD_MAX, Mathf.RoundToInt(mod.quality));

                dropRate = dropRate + Mathf.Round(generatedAttKey * 100f) / 100f;
            }
        }


        return Mathf.RoundToInt(dropRate);
    }

    #endregion
    /// <summary>
    /// Builds one display line as name, colon, sign, pre-text, number and effect text, plus a
    /// literal [1] when includeTooltipColor is true. The sign is + or, for a negative definition,
    /// -. It is blanked when shouldShowMod is false; that check comes last, so it wins over
    /// isNegative. The number is the non-percentage getTotalModNumber value, rounded to an int when
    /// roundToInt is set. Example: name Cruel, empty pre-text, value 12.46 with roundToInt and
    /// effect text "% damage" give "Cruel: +12% damage".
    /// </summary>
    public string getAttributeDescByType(MonsterModSaveAttribute saveAttribute, int quality, bool includeTooltipColor = false)
    {
        MonsterModAttribute attribute = getBaseAttributeByType(saveAttribute.modType);

        
        string modLengthSign = "+";
        if (attribute.isNegative)
        {
            modLengthSign = "-";
        }
        if (!attribute.shouldShowMod)
        {
            modLengthSign = string.Empty;
        }


        float totalModNum = getTotalModNumber(saveAttribute, false);
        if (attribute.roundToInt)
        {
            totalModNum = Mathf.RoundToInt(getTotalModNumber(saveAttribute, false));
        }
        // float.ToString uses the current culture, so a value such as 12.5 can print with a comma
        // separator on some systems.
        string modNum = totalModNum.ToString();
        if (!attribute.shouldShowNumber)
        {
            modNum = string.Empty;
        }




        return string.Format("{0}: {1}{2}{3}{4}{5}", attribute.nameText, modLengthSign, attribute.preEffectText, modNum, attribute.effectText, includeTooltipColor ? "[1]" : string.Empty);
    }


    /// <summary>
    /// Linear search of the loaded definitions that returns the first one whose modType matches, or
    /// null when none does. The returned object is the shared definition that applyOnEffects
    /// attached handlers to, so changes made through it show up in every later lookup until the
    /// next reload.
    /// </summary>
    public MonsterModAttribute getBaseAttributeByType(MonsterModAttribute.ModType modType)
    {
        foreach(MonsterModAttribute attribute in monsterModData.MonsterModAttributes)
        {
            if(attribute.modType == modType)
            {
                return attribute;
            }
        }

        return null;
    }

    #region Chaos Attributes

    /// <summary>
    /// True only when the level or dungeon has save info and at least one chaos crystal has been
    /// fed. A level that was never saved returns false.
    /// </summary>
    public bool levelHasChaosAttributes(int levelId, bool isDungeon = false)
    {
        LevelCompleteionSaveInfo saveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
        if (saveInfo == null)
        {
            return false;
        }

        return (saveInfo.numOfChaosCrystalFed > 0);
    }

    /// <summary>
    /// Returns the active chaos list from the level's save info, or null when the level has no save
    /// info.
    /// </summary>
    public List<MonsterModSaveAttribute> getChaosAttributesByLevelId(int levelId, bool isDungeon = false)
    { 
        if(PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon) == null)
        {
            return null;
        }
        return PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).chaosMods;
    }

    /// <summary>
    /// Returns the current chaos tier. Inside a depth room with a current depth, levelId and
    /// isDungeon are ignored. The tier then comes from the DepthSaveInfo whose tier matches
    /// currentDepth.currentTier, or 0 when none matches. Elsewhere it is the level's
    /// numOfChaosCrystalFed, or 0 without save info, so for ordinary levels the tier is simply the
    /// number of crystals fed.
    /// </summary>
    public int getChaosTierByLevelId(int levelId, bool isDungeon = false)
    {
        if(LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom && DepthDataManager.currentDepth != null)
        {
            int id = DepthDataManager.currentDepth.currentTier;
            foreach(DepthSaveInfo info in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
            {
                if(info.tier == id)
                {
                    return info.currentChaosTier;
                }
            }

            return 0;

        }
        else
        {
            LevelCompleteionSaveInfo saveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
            if (saveInfo == null)
            {
                return 0;
            }

            return saveInfo.numOfChaosCrystalFed;
        }


       
    }

    /// <summary>
    /// Raises a level or dungeon by one chaos tier. It returns early when there is no save info or
    /// the tier has reached the level's maximumChaosLevel. Otherwise it increments the crystal
    /// count and rolls a tier-1 seed if seedCM is empty. It then promotes the seed to chaosMods and
    /// rolls a new seed one tier above the new tier, or at the same tier once MAX_CHAOS_TIER is
    /// reached. Example: at tier 1 with a tier-2 seed, feeding gives tier 2, activates that seed
    /// and rolls a tier-3 seed.
    /// </summary>
    public void addChaosToLevel(int levelId, bool isDungeon = false)
    {
        int currentChaosTier = getChaosTierByLevelId(levelId, isDungeon);
        LevelCompleteionSaveInfo saveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
        int maximumPossibleChaosTier = 0;

        if (isDungeon)
        {
            // The cap comes from the dungeon or level definition. This lookup runs before the
            // save-info check, so the id must exist there.
            maximumPossibleChaosTier = LevelDataController.LDM.getDungeonbyId(levelId).maximumChaosLevel;
        }
        else
        {
            maximumPossibleChaosTier = LevelDataController.LDM.getLevelbyId(levelId).maximumChaosLevel;
        }

        if (saveInfo == null || currentChaosTier >= maximumPossibleChaosTier)
        {
            return;
        }

        // ADD TO CURRENT TIER
        PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).numOfChaosCrystalFed++;

        // Local copy of the incremented count, used only to pick the tier of the next seed.
        currentChaosTier = currentChaosTier + 1;

        int tierForNextSeed = currentChaosTier + 1;

        // A level whose seed list is null or empty gets a tier-1 seed first.
        // addChaosAttributesToLevel writes it through a new lookup, and saveInfo.seedCM below
        // reads it back, which works only if getLevelSaveInfoByid hands back the same save object
        // each time.
        if (saveInfo.seedCM == null || saveInfo.seedCM.Count == 0)
        {
            List<MonsterModSaveAttribute> rolledAttributes = MMC.getRolledAttributes(1);
            MMC.addChaosAttributesToLevel(levelId, rolledAttributes, isDungeon);
        }

        // The active set is the seed rolled on an earlier feed, so what the player faces at the
        // new tier was fixed in advance. The seed goes through DeepClone before being stored as
        // chaosMods.
        PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).chaosMods = PlayerDataController.DeepClone<List<MonsterModSaveAttribute>>(saveInfo.seedCM);

        // if max tier make max = same
        if (currentChaosTier == OtherGameDataController.MAX_CHAOS_TIER)
        {
            tierForNextSeed = currentChaosTier;
        }

        // Replaces seedCM with the set for the following tier, ready for the next feed.
        List<MonsterModSaveAttribute> newRolledAttributes = MMC.getRolledAttributes(tierForNextSeed);

        MMC.addChaosAttributesToLevel(levelId, newRolledAttributes, isDungeon);

        
    }

    /// <summary>
    /// Rolls a modifier set at chaosTier for a depth tier and records it. If a DepthSaveInfo for
    /// depthTier exists, its attributes and chaos tier are overwritten and the set is returned.
    /// Otherwise a new entry storing the tier and chaos tier is appended, and the rolled set is
    /// returned to the caller. The roll happens before the search, so it runs in both cases.
    /// </summary>
    public List<MonsterModSaveAttribute> addChaosToDepth(int depthTier, int chaosTier)
    {
        List<MonsterModSaveAttribute> newRolledAttributes = MMC.getRolledAttributes(chaosTier);
        
        foreach(DepthSaveInfo info in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
        {
            if(info.tier == depthTier)
            {
                info.chaosAttributes = newRolledAttributes;
                info.currentChaosTier = chaosTier;
                return newRolledAttributes;
            }
        }

        // first time this depth tier has been entered se just add it.
        DepthSaveInfo depthInfo = new DepthSaveInfo();
        depthInfo.tier = depthTier;
        depthInfo.currentChaosTier = chaosTier;

        PlayerDataController.PDM.currentPlayerData.DepthSaveInfo.Add(depthInfo);
        return newRolledAttributes;
    }

    /// <summary>
    /// Stores the given list as the level's seed for its next tier, and does nothing when the level
    /// has no save info. addChaosToLevel later moves the seed into chaosMods when a crystal is fed.
    /// </summary>
    public void addChaosAttributesToLevel(int levelId, List<MonsterModSaveAttribute> rolledAttributes, bool isDungeon = false)
    {
        LevelCompleteionSaveInfo saveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);

        if(saveInfo == null)
        {
            return;
        }

        PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).seedCM = rolledAttributes;
    }

    /// <summary>
    /// Resets chaos on whichever level is current: the current dungeon when one is set with a
    /// non-zero Id, otherwise the current level. With save info and a non-zero crystal count, it
    /// clears the active mods and zeros the count. It then rolls a fresh tier-1 seed, saves player
    /// data and reloads the definitions. A level at tier 0 is left untouched, including its seed.
    /// </summary>
    public void cleanseChaosAttributesForLevel()
    {
        // A dungeon with Id 0 counts as no dungeon, so the current level is used instead;
        // CurrentLevel must then be set.
        bool isDungeon = (LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0);
        int levelId = -1;
        if (isDungeon)
        {
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        else
        {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }
        LevelCompleteionSaveInfo saveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon);
        if (saveInfo == null)
        {
            return;
        }
        int currentChaosTier = saveInfo.numOfChaosCrystalFed;

        if (currentChaosTier == 0)
        {
            return;
        }

        // chaosMods is cleared in place, so it must not be null once a crystal has been fed. Every
        // successful feed in addChaosToLevel sets it.
        saveInfo.chaosMods.Clear();
        saveInfo.numOfChaosCrystalFed = 0;

        // ADD SEED FOR TIER 1
        List<MonsterModSaveAttribute> rolledAttributes = MMC.getRolledAttributes(1);
        // The new seed is tier 1, so the next feed starts the level again from the first chaos
        // tier.
        MMC.addChaosAttributesToLevel(levelId, rolledAttributes, isDungeon);

        PlayerDataController.PDM.SavePlayerData(false);
        // Reloading replaces every definition object and reattaches the handlers through
        // applyOnEffects.
        MMC.LoadMonsterModData();
    }


    /// <summary>
    /// Returns the quality bonus for a chaos tier, from 0 to 5. Dungeons map tiers 1–5 directly to
    /// 1–5. A level with maxChaosTier 1 gives 5 at tier 1, and one with maxChaosTier 3 gives 1, 3,
    /// 5 for tiers 1, 2, 3; any other level uses the direct mapping. The last tier of a one- or
    /// three-tier level, and tier 5 elsewhere, therefore yields 5, and any other tier, including 0,
    /// returns 0. Example: a three-tier level at tier 2 gets 3, while a five-tier level at tier 2
    /// gets 2.
    /// </summary>
    public static int getMinMaxQualityIncreaseByLevelAndTier(int chaosTier, int maxChaosTier, bool isDungeon)
    {
        if (isDungeon)
        {
            switch (chaosTier)
            {
                case 1:
                    // TIER 1 DUNGEON
                    return 1;
                case 2:
                    // TIER 2 DUNGEON
                    return 2;
                case 3:
                    // TIER 3 DUNGEON
                    return 3;
                case 4:
                    // TIER 4 DUNGEON
                    return 4;
                case 5:
                    // TIER 5 DUNGEON
                    return 5;
                default:
                    return 0;
            }
        }



        if (maxChaosTier == 1)
        {
            // LEVEL with a single tier
            if (chaosTier == 1)
            {
                return 5;
            }

            return 0;
        }


        if (maxChaosTier == 3)
        {
            switch (chaosTier)
            {
                case 1:
                    // TIER 1 LEVEL
                    return 1;
                case 2:
                    // TIER 2 LEVEL
                    return 3;
                case 3:
                    // TIER 3 LEVEL
                    return 5;
                default:
                    return 0;
            }

        }



        // LEVEL REGULAR NUM OF TIERS
        switch (chaosTier)
        {
            case 1:
                // TIER 1
                return 1;
            case 2:
                // TIER 2
                return 2;
            case 3:
                // TIER 3
                return 3;
            case 4:
                // TIER 4
                return 4;
            case 5:
                // TIER 5
                return 5;
            default:
                return 0;
        }
    }



    #endregion

    #region LOGIC

    /// <summary>
    /// Attaches handlers to each definition according to its modType. Most become
    /// OnBossModification handlers that change the boss or its difficulties. INFERNO hooks
    /// OnEngage, and the hero-side penalties hook OnPreEngage. The else-if chain gives each
    /// definition at most one handler from here, and a type not listed gets none. Handlers are
    /// added with +=, so this must run once per freshly loaded data set, as LoadMonsterModData
    /// does.
    /// </summary>
    public void applyOnEffects()
    {
        foreach (MonsterModAttribute attribute in monsterModData.MonsterModAttributes)
        {
            if(attribute.modType == MonsterModAttribute.ModType.CRUEL)
            {
                // Each lambda forwards its arguments unchanged to the matching static method
                // below; every branch follows this pattern.
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_CRUEL(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.WICKED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_WICKED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.RABID)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_RABID(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.FEROCIOUS)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_FEROCIOUS(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.DISPIRITING)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_DISPIRITING(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.BLAZING)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_BLAZING(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.INFERNO)
            {
                // INFERNO is the only type attached to OnEngage, and its handler takes just the
                // attribute and the battle manager.
                attribute.OnEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnEngage_INFERNO(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.GLACIAL)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_GLACIAL(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.ICY)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_ICY(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.SHOCKING)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_SHOCKING(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.ELECTRIC)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_ELECTRIC(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.FORMIDABLE)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_FORMIDABLE(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.IMPOSING)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_IMPOSING(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.DECAY)
            {
                // DECAY and the types from DROUGHT to LETHARGY hook OnPreEngage. Their handlers
                // act on the heroes or on shared stats instead of the boss.
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_DECAY(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.DAUNTING)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_DAUNTING(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.NIMBLE)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_NIMBLE(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.VIGOROUS)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_VIGOROUS(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.UNYIELDING)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_UNYIELDING(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.THORN)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_THRON(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.DROUGHT)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_DROUGHT(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.RUST)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_RUST(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.HEAVY)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_HEAVY(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.INFECTION)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_INFECTION(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.WEAKEN)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_WEAKEN(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.BAD_BLOOD)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_BAD_BLOOD(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.MISERY)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_MISERY(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.TORMENT)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_TORMENT(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.DESOLATION)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_DESOLATION(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.LETHARGY)
            {
                attribute.OnPreEngage += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager) => {
                    OnPreEngage_LETHARGY(saveAttribute, battlemanager);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.FIRE_WALKER)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_FIREWALKER(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.ICE_WALKER)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_ICEWALKER(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.LIGHTNING_WALKER)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_LIGHTNINGWALKER(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.ELEMENTAL)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_ELEMENTAL(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.BEASTLY)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_BEASTLY(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.WISE)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_WISE(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.TOUGH_SKINNED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_TOUGH_SKINNED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.TITANIC)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_TITANIC(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.FIRE_ENCHANTED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_FIRE_ENCHANTED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.ICE_ENCHANTED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_ICE_ENCHANTED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.LIGHTNING_ENCHANTED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_LIGHTNING_ENCHANTED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.HOLY_ENCHANTED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_HOLY_ENCHANTED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.AURA_ENCHANTED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_AURA_ENCHANTED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.RELENTLESS)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_RELENTLESS(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.CLEAVE)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_CLEAVE(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.EXPLOSIVE)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_EXPLOSIVE(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
            else if (attribute.modType == MonsterModAttribute.ModType.PACIFIED)
            {
                attribute.OnBossModification += (MonsterModSaveAttribute saveAttribute, BattleManager battlemanager, Character bossCharacterObj, Boss bossObj) => {
                    OnBossModification_PACIFIED(saveAttribute, battlemanager, bossCharacterObj, bossObj);
                };
            }
        }
    }

    /// <summary>
    /// Raises base damage by the percentage form of the mod; base 100 with a value of 0.15 becomes
    /// 115. It adds to the current base, so running it twice on the same boss compounds.
    /// </summary>
    public static void OnBossModification_CRUEL(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        BossCharacterObj.baseDamage = BossCharacterObj.baseDamage + (BossCharacterObj.baseDamage * MMC.getTotalModNumber(saveAttribute));
    }

    /// <summary>
    /// Adds the spell-power share rounded to an int: a base of 200 with 0.125 gains 25, for 225.
    /// </summary>
    public static void OnBossModification_WICKED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.baseSpellPower = BossCharacterObj.baseSpellPower + Mathf.RoundToInt(BossCharacterObj.baseSpellPower * modAmount);
    }

    /// <summary>
    /// Adds the percentage value directly to attackSpeedMulti, so 1.0 plus 0.1 gives 1.1.
    /// </summary>
    public static void OnBossModification_RABID(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.attackSpeedMulti = BossCharacterObj.attackSpeedMulti + modAmount;
    }

    /// <summary>
    /// Makes the same change as RABID, raising attackSpeedMulti by the percentage value.
    /// </summary>
    public static void OnBossModification_FEROCIOUS(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.attackSpeedMulti = BossCharacterObj.attackSpeedMulti + modAmount;
    }

    /// <summary>
    /// Hooks every difficulty's OnPreAttack. The closure passes the saveAttribute captured here,
    /// not the one the event supplies, so the chance comes from this boss's rolled mod.
    /// </summary>
    public static void OnBossModification_DISPIRITING(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        foreach (BossDifficultyData diff in BossObj.Difficulties)
        {
            diff.OnPreAttack += (Character character, DamageData damageData, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute, Character target) => {
                OnBossPreAttack_DISPIRITING(character, damageData, battleManagerInput, saveAttribute, target);
            };
        }
    }

    /// <summary>
    /// Random.value lies between 0 and 1, so a value of 0.2 drains 5 mana on about one attack in
    /// five.
    /// </summary>
    public static void OnBossPreAttack_DISPIRITING(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute, Character target)
    {
        float modAmount = MMC.getTotalModNumber(modSaveAttribute);
        if (UnityEngine.Random.value < modAmount)
        {
            battlemanager.ManaManager.removeMana(5, false, false);
        }
    }

    /// <summary>
    /// Uses the same hooking pattern as DISPIRITING, passing the captured saveAttribute on to each
    /// attack.
    /// </summary>
    public static void OnBossModification_BLAZING(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        foreach (BossDifficultyData diff in BossObj.Difficulties)
        {
            diff.OnPreAttack += (Character character, DamageData damageData, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute, Character target) => {
                OnBossPreAttack_BLAZING(character, damageData, battleManagerInput, saveAttribute, target);
            };
        }
    }

    /// <summary>
    /// On each boss attack, picks as the Blaze caster the boss character with the highest spell
    /// power among the enemy containers; ties keep the first one found. Then, with the mod's
    /// chance, it puts a Blaze stack on the first living hero after shuffling the hero list. The
    /// caster is looked up at attack time rather than taken from the attacker, so Blaze damage
    /// follows the strongest boss present.
    /// </summary>
    public static void OnBossPreAttack_BLAZING(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute, Character target)
    {
        float modAmount = MMC.getTotalModNumber(modSaveAttribute);

        Character BossChar = null;
        foreach (EnemyContainer boss in battlemanager.allEnemiesContainers)
        {
            // The implicit bool test skips containers without a boss character.
            if (boss.BossCharacterObj)
            {
                if (BossChar == null)
                {
                    BossChar = boss.BossCharacterObj;
                }
                else if (boss.BossCharacterObj.getPlayerSpellPowerValue() > BossChar.getPlayerSpellPowerValue())
                {
                    BossChar = boss.BossCharacterObj;
                }
            }
        }

        // At least one container must hold a boss character, since the Blaze ticks read the
        // caster's spell power.
        if (UnityEngine.Random.value < modAmount)
        {
            // Shuffling before the scan makes the first living hero a random one; the scan stops
            // at that hero.
            battlemanager.currentCharacters.Shuffle();
            foreach (Character heroCharacter in battlemanager.currentCharacters)
            {
                if (!heroCharacter.isDead)
                {
                    heroCharacter.AddOngoingEffect(MMC.getBlazeEffect(BossChar, modSaveAttribute));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Creates a stackable, non-dispellable 6-second fire debuff. Each instance keeps its own
    /// duration in the closure, so stacks tick and expire independently. A tick happens whenever
    /// the whole-second part of the remaining time drops. The first update already crosses from 6
    /// to 5.x, then one tick follows per second, and one more when the time passes below zero. That
    /// makes about seven ticks of 0.7% of the caster's spell power, or 7 each for 1000 spell power.
    /// </summary>
    public EffectData getBlazeEffect(Character caster, MonsterModSaveAttribute modSaveAttribute)
    {
        EffectData BlazeEffect = new EffectData();

        Skill BlazeSkill = new Skill();
        BlazeSkill.SkillName = "Blaze";
        BlazeSkill.Key = "BLAZE";
        BlazeSkill.Icon = BlazeIcon;

        BlazeEffect.ParentSkill = BlazeSkill;
        BlazeEffect.isDispelable = false;
        BlazeEffect.isStackable = true;

        BlazeEffect.type = EffectData.EffectType.Debuff;
        BlazeEffect.EffectIcon = BlazeSkill.Icon;

        float modValue = MMC.getTotalModNumber(modSaveAttribute) * 1.2f;

        float maxDuration = 6f;

        float duration = maxDuration;

        BlazeEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {

            int prevSecond = Mathf.FloorToInt(duration);
            duration = duration - deltaTime;

            // The icon can be absent, so the overlay is updated only when one is passed.
            if (statusIcon)
            {
                // slowly reduce the status icon remaining time indicator
                Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The fill goes from 0 at the start to 1 at expiry; with 3 of 6 seconds left, |0.5
                // − 1| = 0.5.
                remainingTimeImage.fillAmount = Mathf.Abs(duration / maxDuration - 1);
            }

            // every second tick the spell.
            int curSecond = Mathf.FloorToInt(duration);
            if (curSecond < prevSecond)
            {
                DamageData damage = new DamageData();
                damage.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * 0.007f);
                damage.element = DamageData.DamageElement.Fire;
                character.damage(damage);
            }

            // The effect removes itself once its own timer runs out; nothing else in this method
            // ends it.
            if (duration <= 0)
            {
                character.RemoveOngoingEffect(BlazeEffect);
            }
        };

        BlazeEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            


        };

        BlazeEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            
        };


        return BlazeEffect;

    }

    /// <summary>
    /// Run from OnEngage. Picks the strongest boss by spell power as the caster, the same way
    /// BLAZING does, and gives every living hero at that moment an Inferno effect of their own.
    /// </summary>
    public static void OnEngage_INFERNO(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        Character BossChar = null;
        foreach (EnemyContainer boss in battleManager.allEnemiesContainers)
        {
            if (boss.BossCharacterObj)
            {
                if (BossChar == null)
                {
                    BossChar = boss.BossCharacterObj;
                }
                else if (boss.BossCharacterObj.getPlayerSpellPowerValue() > BossChar.getPlayerSpellPowerValue())
                {
                    BossChar = boss.BossCharacterObj;
                }
            }
        }

        foreach (Character heroCharacter in battleManager.currentCharacters)
        {
            if (!heroCharacter.isDead)
            {
                // A new effect is built per hero, so each hero keeps a separate duration counter.
                EffectData infernoEffect = MMC.getInfernoEffect(BossChar, saveAttribute);
                heroCharacter.AddOngoingEffect(infernoEffect);
            }
        }
    }


    /// <summary>
    /// Builds a non-stackable fire debuff that deals caster spell power × mod value every second,
    /// unblockable and undodgeable. The mod value is read once here, and the 999-second counter
    /// only paces the ticks. There is no removal step, so the debuff lasts until something else
    /// removes it. Example: 1000 spell power with a value of 0.02 deals 20 per second.
    /// </summary>
    public EffectData getInfernoEffect(Character caster, MonsterModSaveAttribute modSaveAttribute)
    {

        float modValue = MMC.getTotalModNumber(modSaveAttribute);

        EffectData InfernoEffect = new EffectData();

        Skill InfernoSkill = new Skill();
        InfernoSkill.SkillName = "Inferno";
        InfernoSkill.Key = "INFERNO";
        InfernoSkill.Icon = InfernoIcon;

        InfernoEffect.ParentSkill = InfernoSkill;
        InfernoEffect.isDispelable = false;
        InfernoEffect.isStackable = false;

        InfernoEffect.type = EffectData.EffectType.Debuff;
        InfernoEffect.EffectIcon = InfernoSkill.Icon;

        float duration = 999;

        InfernoEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {

            int prevSecond = Mathf.FloorToInt(duration);
            duration = duration - deltaTime;


            // every second tick the spell.
            int curSecond = Mathf.FloorToInt(duration);
            if (curSecond < prevSecond)
            {
                DamageData damage = new DamageData();
                damage.isBlockable = false;
                damage.isDodgeable = false;
                damage.element = DamageData.DamageElement.Fire;
                damage.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * modValue);
                character.damage(damage, false);
            }
        };

        InfernoEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

        };

        InfernoEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

        };


        return InfernoEffect;

    }

    /// <summary>
    /// Hooks OnPreAttack on every difficulty with the captured saveAttribute, like the other
    /// on-attack mods.
    /// </summary>
    public static void OnBossModification_GLACIAL(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        
        foreach (BossDifficultyData diff in BossObj.Difficulties)
        {
            diff.OnPreAttack += (Character character, DamageData damageData, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute, Character target) => {
                OnBossPreAttack_GLACIAL(character, damageData, battleManagerInput, saveAttribute, target);
            };
        }
    }

    /// <summary>
    /// With the mod's chance, hits one random living hero with ice damage of half the attacking
    /// character's spell power, 400 for 800. Here the attacker supplied by the event is the damage
    /// source, unlike BLAZING, which looks up the strongest boss.
    /// </summary>
    public static void OnBossPreAttack_GLACIAL(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute, Character target)
    {
        float modAmount = MMC.getTotalModNumber(modSaveAttribute);
        if (UnityEngine.Random.value < modAmount)
        {
            battlemanager.currentCharacters.Shuffle();
            foreach (Character heroCharacter in battlemanager.currentCharacters)
            {
                if (!heroCharacter.isDead)
                {
                    // Deal Dmg
                    DamageData glacialDmg = new DamageData();
                    glacialDmg.Amount = Mathf.RoundToInt(character.getPlayerSpellPowerValue() * 0.5f);
                    glacialDmg.element = DamageData.DamageElement.Ice;
                    heroCharacter.damage(glacialDmg);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same hooking as GLACIAL, routing each attack to ICY's pre-attack roll.
    /// </summary>
    public static void OnBossModification_ICY(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        foreach (BossDifficultyData diff in BossObj.Difficulties)
        {
            diff.OnPreAttack += (Character character, DamageData damageData, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute, Character target) => {
                OnBossPreAttack_ICY(character, damageData, battleManagerInput, saveAttribute, target);
            };
        }
    }

    /// <summary>
    /// With the mod's chance, adds an Icy stack to one random living hero, using the attacking
    /// character as the caster.
    /// </summary>
    public static void OnBossPreAttack_ICY(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute, Character target)
    {
        float modAmount = MMC.getTotalModNumber(modSaveAttribute);
        if (UnityEngine.Random.value < modAmount)
        {
            battlemanager.currentCharacters.Shuffle();
            foreach (Character heroCharacter in battlemanager.currentCharacters)
            {
                if (!heroCharacter.isDead)
                {
                    // Deal Slow Effect
                    heroCharacter.AddOngoingEffect(MMC.getIcyEffect(character, modSaveAttribute));

                    break;
                }
            }
        }
    }


    /// <summary>
    /// Builds a stackable 7-second ice debuff. It ticks 0.5% of the caster's spell power on the
    /// same whole-second rule as Blaze and removes itself at zero. Begin passes −0.12 and end
    /// passes 0.12 to setCurrentAttackSpdMultiByChar for the target's class, so each stack makes
    /// its own pair of calls. Unlike Blaze, it does not update the status icon's overlay.
    /// </summary>
    public EffectData getIcyEffect(Character caster, MonsterModSaveAttribute modSaveAttribute)
    {
        EffectData IcyEffect = new EffectData();

        Skill IcySkill = new Skill();
        IcySkill.SkillName = "Icy";
        IcySkill.Key = "ICY";
        IcySkill.Icon = IcyIcon;

        IcyEffect.ParentSkill = IcySkill;
        IcyEffect.isDispelable = false;
        IcyEffect.isStackable = true;

        IcyEffect.type = EffectData.EffectType.Debuff;
        IcyEffect.EffectIcon = IcySkill.Icon;

        float maxDuration = 7f;
        float duration = maxDuration;

        IcyEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {
            int prevSecond = Mathf.FloorToInt(duration);
            duration = duration - deltaTime;

            // every second tick the spell.
            int curSecond = Mathf.FloorToInt(duration);
            if (curSecond < prevSecond)
            {
                DamageData damage = new DamageData();
                damage.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * 0.005f);
                damage.element = DamageData.DamageElement.Ice;
                character.damage(damage);
            }

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(IcyEffect);
            }
        };

        IcyEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -0.12f);

        };

        IcyEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, 0.12f);
        };


        return IcyEffect;

    }

    public static void OnBossModification_SHOCKING(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        foreach (BossDifficultyData diff in BossObj.Difficulties)
        {
            diff.OnPreAttack += (Character character, DamageData damageData, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute, Character target) => {
                OnBossPreAttack_SHOCKING(character, damageData, battleManagerInput, saveAttribute, target);
            };
        }
    }

    public static void OnBossPreAttack_SHOCKING(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute, Character target)
    {
        float modAmount = MMC.getTotalModNumber(modSaveAttribute);
        if (UnityEngine.Random.value < modAmount)
        {
            battlemanager.currentCharacters.Shuffle();
            foreach (Character heroCharacter in battlemanager.currentCharacters)
            {
                if (!heroCharacter.isDead)
                {
                    break;
                }
            }
        }
    }

    public EffectData getShockingEffect(Character caster, MonsterModSaveAttribute modSaveAttribute)
    {
        EffectData ShockingEffect = new EffectData();

        Skill ShockingSkill = new Skill();
        ShockingSkill.SkillName = "Shocking";
        ShockingSkill.Key = "SHOCKING";
        ShockingSkill.Icon = ShockingIcon;

        ShockingEffect.ParentSkill = ShockingSkill;
        ShockingEffect.isDispelable = false;
        ShockingEffect.isStackable = true;

        ShockingEffect.type = EffectData.EffectType.Debuff;
        ShockingEffect.EffectIcon = ShockingSkill.Icon;

        float modValue = MMC.getTotalModNumber(modSaveAttribute) * 3;

        float maxDuration = 4f;

        float duration = maxDuration;

        ShockingEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {

            int prevSecond = Mathf.FloorToInt(duration);
            duration = duration - deltaTime;

            Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
            remainingTimeImage.fillAmount = Mathf.Abs(duration / maxDuration - 1);

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(ShockingEffect);
            }
        };

        ShockingEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {


            character.damageTakenPercent = character.damageTakenPercent + 0.1f;

        };

        ShockingEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            character.damageTakenPercent = character.damageTakenPercent - 0.1f;
        };


        return ShockingEffect;

    }

    /// <summary>
    /// Hooks OnPreAttack on every difficulty with the captured saveAttribute.
    /// </summary>
    public static void OnBossModification_ELECTRIC(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);


        foreach (BossDifficultyData diff in BossObj.Difficulties)
        {
            diff.OnPreAttack += (Character character, DamageData damageData, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute, Character target) => {
                OnBossPreAttack_ELECTRIC(character, damageData, battleManagerInput, saveAttribute, target);
            };
        }
    }

    /// <summary>
    /// With the mod's chance, deals blockable lightning damage of 75% of the attacker's spell power
    /// to one random living hero, 600 for 800.
    /// </summary>
    public static void OnBossPreAttack_ELECTRIC(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute, Character target)
    {
        float modAmount = MMC.getTotalModNumber(modSaveAttribute);
        if (UnityEngine.Random.value < modAmount)
        {
            battlemanager.currentCharacters.Shuffle();
            foreach (Character heroCharacter in battlemanager.currentCharacters)
            {
                if (!heroCharacter.isDead)
                {
                    // Deal Dmg
                    DamageData electricDmg = new DamageData();
                    electricDmg.isBlockable = true;
                    electricDmg.element = DamageData.DamageElement.Lightning;
                    electricDmg.Amount = Mathf.RoundToInt(character.getPlayerSpellPowerValue() * 0.75f);

                    heroCharacter.damage(electricDmg);

                    break;
                }
            }
        }
    }


    /// <summary>
    /// Multiplies max health by 1 plus the mod's percentage value and sets current health to the
    /// new max, so the boss also starts full. Example: 10000 with 0.25 becomes 12500.
    /// Convert.ToInt64 rounds the float to the nearest integer, with halves going to even.
    /// </summary>
    public static void OnBossModification_FORMIDABLE(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        modAmount++;
        BossCharacterObj.currentHealth = BossCharacterObj.maxHealth = System.Convert.ToInt64(BossCharacterObj.maxHealth * modAmount);
    }

    /// <summary>
    /// Adds the non-percentage value straight to PhysicalResist, so a value of 5 adds 5.
    /// TOUGH_SKINNED below uses a much smaller scale for the same stat.
    /// </summary>
    public static void OnBossModification_IMPOSING(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false);
        BossCharacterObj.PhysicalResist = BossCharacterObj.PhysicalResist + modAmount;
    }

    /// <summary>
    /// Adds the percentage value to the boss's block chance, so 0.1 plus 0.05 gives 0.15.
    /// </summary>
    public static void OnBossModification_DAUNTING(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.enemyBlockChance = BossCharacterObj.enemyBlockChance + modAmount;
    }

    /// <summary>
    /// Adds the percentage value to the boss's dodge chance in the same way.
    /// </summary>
    public static void OnBossModification_NIMBLE(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.enemyDodgeChance = BossCharacterObj.enemyDodgeChance + modAmount;
    }

    /// <summary>
    /// Hooks each difficulty's OnPreEngage to put a Vigorous regeneration buff on the boss captured
    /// here. The buff is built when the event fires, so its heal amount uses the boss's max health
    /// at that moment.
    /// </summary>
    public static void OnBossModification_VIGOROUS(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        foreach (BossDifficultyData diff in BossObj.Difficulties)
        {
            diff.OnPreEngage += (Character character, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute) => {
                BossCharacterObj.AddOngoingEffect(MMC.getVigorousEffect(BossCharacterObj, saveAttribute));
            };
        }   
    }

    /// <summary>
    /// Builds a shown, non-stackable buff that heals caster max health × mod value, rounded, each
    /// time the whole-second part of its 9999-second counter drops. The heal amount is fixed when
    /// the buff is built. Example: 50000 max health and 0.01 heal 500 per tick.
    /// </summary>
    public EffectData getVigorousEffect(Character caster, MonsterModSaveAttribute modSaveAttribute)
    {
        EffectData VigorousEffect = new EffectData();

        Skill VigorousSkill = new Skill();
        VigorousSkill.SkillName = "Vigorous";
        VigorousSkill.Key = "Vigorous";
        VigorousSkill.Icon = VigorousIcon;

        VigorousEffect.ParentSkill = VigorousSkill;
        VigorousEffect.isDispelable = false;
        VigorousEffect.isStackable = false;
        VigorousEffect.shouldShowIcon = true;

        VigorousEffect.type = EffectData.EffectType.Buff;
        VigorousEffect.EffectIcon = VigorousSkill.Icon;

        float modValue = MMC.getTotalModNumber(modSaveAttribute);
        modValue = caster.maxHealth * modValue;

        float duration = 9999;

        VigorousEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {

            int prevSecond = Mathf.FloorToInt(duration);
            duration = duration - deltaTime;

            if (Mathf.FloorToInt(duration) < prevSecond)
            {
                character.heal(Mathf.RoundToInt(modValue));
            }
        };

        VigorousEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {


        };

        VigorousEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

        };


        return VigorousEffect;

    }


    /// <summary>
    /// Lowers critDmgReduction by the percentage value, so 0 minus 0.2 gives −0.2.
    /// </summary>
    public static void OnBossModification_UNYIELDING(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.critDmgReduction = BossCharacterObj.critDmgReduction - modAmount;
    }

    /// <summary>
    /// Raises the boss's reflect multiplier by the percentage value.
    /// </summary>
    public static void OnBossModification_THRON(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.enemyReflectMulti = BossCharacterObj.enemyReflectMulti + modAmount;
    }

    /// <summary>
    /// The OnPreEngage penalties from here to LETHARGY change static values on
    /// OtherGameDataController for each class or for the healer, not fields of one character.
    /// DROUGHT lowers the healer's mana regen multiplier, then calls setRegenMP after the change.
    /// </summary>
    public static void OnPreEngage_DROUGHT(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        OtherGameDataController.healerManaRegenPSMulti = OtherGameDataController.healerManaRegenPSMulti - modAmount;

        battleManager.ManaManager.setRegenMP();
    }

    /// <summary>
    /// Scales every class's base block chance by 1 / (1 + value/100), using the non-percentage
    /// value. Example: a value of 25 gives 1 / 1.25 = 0.8, so 0.30 becomes 0.24. For any
    /// non-negative value the factor stays between 0 and 1, and because it multiplies the current
    /// base, repeated runs compound.
    /// </summary>
    public static void OnPreEngage_RUST(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false) / 100f;
        modAmount = 1 / (modAmount + 1);

        OtherGameDataController.baseBlockChanceTank = OtherGameDataController.baseBlockChanceTank * modAmount;
        OtherGameDataController.baseBlockChanceBerzerker = OtherGameDataController.baseBlockChanceBerzerker * modAmount;
        OtherGameDataController.baseBlockChanceRanger = OtherGameDataController.baseBlockChanceRanger * modAmount;
        OtherGameDataController.baseBlockChanceHealer = OtherGameDataController.baseBlockChanceHealer * modAmount;

    }

    /// <summary>
    /// Applies the same divisor as RUST to the base dodge chances; a value of 50 cuts each by a
    /// third, so 0.3 becomes 0.2.
    /// </summary>
    public static void OnPreEngage_HEAVY(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false) / 100f;
        modAmount = 1 / (modAmount + 1);

        OtherGameDataController.baseDodgeChanceTank = OtherGameDataController.baseDodgeChanceTank * modAmount;
        OtherGameDataController.baseDodgeChanceBerzerker = OtherGameDataController.baseDodgeChanceBerzerker * modAmount;
        OtherGameDataController.baseDodgeChanceRanger = OtherGameDataController.baseDodgeChanceRanger * modAmount;
        OtherGameDataController.baseDodgeChanceHealer = OtherGameDataController.baseDodgeChanceHealer * modAmount;
    }

    /// <summary>
    /// Subtracts the percentage value from the shared heal-power multiplier, so 1.0 becomes 0.85
    /// for 0.15.
    /// </summary>
    public static void OnPreEngage_INFECTION(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        OtherGameDataController.currentHealPowerMulti = OtherGameDataController.currentHealPowerMulti - modAmount;
    }

    /// <summary>
    /// Subtracts the same amount from each class's physical damage multiplier.
    /// </summary>
    public static void OnPreEngage_WEAKEN(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        OtherGameDataController.TankPhysicalDmgMulti = OtherGameDataController.TankPhysicalDmgMulti - modAmount;
        OtherGameDataController.BerzerkerPhysicalDmgMulti = OtherGameDataController.BerzerkerPhysicalDmgMulti - modAmount;
        OtherGameDataController.RangerPhysicalDmgMulti = OtherGameDataController.RangerPhysicalDmgMulti - modAmount;
        OtherGameDataController.HealerPhysicalDmgMulti = OtherGameDataController.HealerPhysicalDmgMulti - modAmount;
    }

    /// <summary>
    /// Subtracts the percentage value from every class's heal-received percentage.
    /// </summary>
    public static void OnPreEngage_BAD_BLOOD(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        OtherGameDataController.TankHealReceivePercent = OtherGameDataController.TankHealReceivePercent - modAmount;
        OtherGameDataController.BerzerkerHealReceivePercent = OtherGameDataController.BerzerkerHealReceivePercent - modAmount;
        OtherGameDataController.RangerHealReceivePercent = OtherGameDataController.RangerHealReceivePercent - modAmount;
        OtherGameDataController.HealerHealReceivePercent = OtherGameDataController.HealerHealReceivePercent - modAmount;

    }

    /// <summary>
    /// Lowers every class's damage multiplier by the percentage value.
    /// </summary>
    public static void OnPreEngage_MISERY(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        OtherGameDataController.currentTankDamageMulti = OtherGameDataController.currentTankDamageMulti - modAmount;
        OtherGameDataController.currentBerzerkerDamageMulti = OtherGameDataController.currentBerzerkerDamageMulti - modAmount;
        OtherGameDataController.currentRangerDamageMulti = OtherGameDataController.currentRangerDamageMulti - modAmount;
        OtherGameDataController.currentHealerDamageMulti = OtherGameDataController.currentHealerDamageMulti - modAmount;
    }

    /// <summary>
    /// Lowers every class's HP multiplier by the percentage value.
    /// </summary>
    public static void OnPreEngage_TORMENT(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        OtherGameDataController.currentTankHPMulti = OtherGameDataController.currentTankHPMulti - modAmount;
        OtherGameDataController.currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti - modAmount;
        OtherGameDataController.currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti - modAmount;
        OtherGameDataController.currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti - modAmount;

    }

    /// <summary>
    /// Shrinks the healer's max mana by 1 / (1 + value/100), rounded to an int, then refreshes the
    /// mana manager. Example: 100 with a value of 25 becomes 80.
    /// </summary>
    public static void OnPreEngage_DESOLATION(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false) / 100f;
        modAmount = 1 / (modAmount + 1);

        OtherGameDataController.healerMaxMana = Mathf.RoundToInt(OtherGameDataController.healerMaxMana * modAmount);

        battleManager.ManaManager.Refresh();
    }

    /// <summary>
    /// Lowers the healer's cast-speed multiplier by the percentage value.
    /// </summary>
    public static void OnPreEngage_LETHARGY(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        OtherGameDataController.healerCastSpeedMulti = OtherGameDataController.healerCastSpeedMulti - modAmount;

    }

    /// <summary>
    /// Lowers the fire, ice and lightning resist of every character in currentCharacters by the
    /// non-percentage value, dead ones included since there is no isDead check. Unlike the
    /// penalties above, it changes the characters' own fields.
    /// </summary>
    public static void OnPreEngage_DECAY(MonsterModSaveAttribute saveAttribute, BattleManager battleManager)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false);

        foreach (Character item in battleManager.currentCharacters)
        {
            item.FireResist = item.FireResist - modAmount;
            item.IceResist = item.IceResist - modAmount;
            item.LightningResist = item.LightningResist - modAmount;
        }
    }

    /// <summary>
    /// Adds the non-percentage value to the boss's fire resist; the ice and lightning walkers below
    /// do the same for their element.
    /// </summary>
    public static void OnBossModification_FIREWALKER(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false);
        BossCharacterObj.FireResist = BossCharacterObj.FireResist + modAmount;
    }

    public static void OnBossModification_ICEWALKER(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false);
        BossCharacterObj.IceResist = BossCharacterObj.IceResist + modAmount;
    }

    public static void OnBossModification_LIGHTNINGWALKER(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute, false);
        BossCharacterObj.LightningResist = BossCharacterObj.LightningResist + modAmount;
    }

    /// <summary>
    /// Raises the boss's fire, ice and lightning damage multipliers by the same percentage value.
    /// </summary>
    public static void OnBossModification_ELEMENTAL(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.FireDmgMulti = BossCharacterObj.FireDmgMulti + modAmount;
        BossCharacterObj.IceDmgMulti = BossCharacterObj.IceDmgMulti + modAmount;
        BossCharacterObj.LightningDmgMulti = BossCharacterObj.LightningDmgMulti + modAmount;
    }

    /// <summary>
    /// Adds the percentage value to the boss's general damage multiplier.
    /// </summary>
    public static void OnBossModification_BEASTLY(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.damageMulti = BossCharacterObj.damageMulti + modAmount;
    }

    /// <summary>
    /// Adds the percentage value to the boss's spell-power multiplier.
    /// </summary>
    public static void OnBossModification_WISE(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.baseSpellPowerMulti = BossCharacterObj.baseSpellPowerMulti + modAmount;
    }

    /// <summary>
    /// Adds the percentage value divided by 100 again, so a raw value of 20 becomes 0.2 and then
    /// 0.002.
    /// </summary>
    public static void OnBossModification_TOUGH_SKINNED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.PhysicalResist = BossCharacterObj.PhysicalResist + (modAmount / 100f);
    }

    /// <summary>
    /// Applies the same health scaling as FORMIDABLE. With both mods present the multipliers stack,
    /// so 1.25 × 1.2 = 1.5.
    /// </summary>
    public static void OnBossModification_TITANIC(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        modAmount++;
        BossCharacterObj.currentHealth = BossCharacterObj.maxHealth = System.Convert.ToInt64(BossCharacterObj.maxHealth * modAmount);
    }

    /// <summary>
    /// The fire damage multiplier and fire resist each gain the percentage value divided by 100;
    /// the ice and lightning enchanted mods below mirror this.
    /// </summary>
    public static void OnBossModification_FIRE_ENCHANTED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.FireDmgMulti = BossCharacterObj.FireDmgMulti + (modAmount / 100f);
        BossCharacterObj.FireResist = BossCharacterObj.FireResist + (modAmount/100f);
    }

    public static void OnBossModification_ICE_ENCHANTED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.IceDmgMulti = BossCharacterObj.IceDmgMulti + (modAmount / 100f);
        BossCharacterObj.IceResist = BossCharacterObj.IceResist + (modAmount / 100f);
    }

    public static void OnBossModification_LIGHTNING_ENCHANTED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);
        BossCharacterObj.LightningDmgMulti = BossCharacterObj.LightningDmgMulti + (modAmount / 100f);
        BossCharacterObj.LightningResist = BossCharacterObj.LightningResist + (modAmount / 100f);
    }

    /// <summary>
    /// Adds a lesser heal to the boss's first difficulty only, putting both its key and the Skill
    /// object in so SkillList and SkillListObj stay in step. The key must exist in
    /// SkillDataController, otherwise lesserHeal is null and reading its Key throws.
    /// </summary>
    public static void OnBossModification_HOLY_ENCHANTED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        // Add lesser heal
        Skill lesserHeal = SkillDataController.SDM.getSkillByKey("LESSER_HEAL_HOLY_ENCHANTED", false);
        BossObj.Difficulties[0].SkillList.Add(lesserHeal.Key);
        BossObj.Difficulties[0].SkillListObj.Add(lesserHeal);
    }

    public static void OnBossModification_AURA_ENCHANTED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {


        
    }

    /// <summary>
    /// Shortens each skill cooldown of the first difficulty by the percentage value, so 10 seconds
    /// with 0.2 becomes 8. Only skills already in SkillListObj when this runs are changed.
    /// </summary>
    public static void OnBossModification_RELENTLESS(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        float modAmount = MMC.getTotalModNumber(saveAttribute);

        foreach (Skill skillObj in BossObj.Difficulties[0].SkillListObj)
        {
            skillObj.baseCooldownWhenUsed = skillObj.baseCooldownWhenUsed * (1 - modAmount);
        }
    }

    /// <summary>
    /// Lets the boss hit one more target; each CLEAVE mod on the boss adds one.
    /// </summary>
    public static void OnBossModification_CLEAVE(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {

        BossObj.cleaveTargets++;
        
    }

    /// <summary>
    /// Hooks OnDeath of the first difficulty. Unlike the pre-attack mods, it forwards the attribute
    /// the event supplies instead of capturing saveAttribute, so the explosion depends on the event
    /// passing one.
    /// </summary>
    public static void OnBossModification_EXPLOSIVE(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        BossObj.Difficulties[0].OnDeath += (Character character, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute) => {
            OnBeforeDeath_Explosive(character, battleManagerInput, modSaveAttribute);
        };
    }

    /// <summary>
    /// Deals unblockable, undodgeable damage of the dying character's spell power × mod value to
    /// every character in currentCharacters, with the dying character as the source. There is no
    /// isDead filter. Example: 2000 spell power with 0.3 deals 600 to each. A null attribute means
    /// no damage.
    /// </summary>
    public static void OnBeforeDeath_Explosive(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        if (modSaveAttribute == null)
        {
            return;
        }

        float modAmount = MMC.getTotalModNumber(modSaveAttribute);

        foreach (Character heroCharacter in battlemanager.currentCharacters)
        {
            // Deal Dmg
            DamageData explosiveDmg = new DamageData();
            explosiveDmg.isBlockable = false;
            explosiveDmg.isDodgeable = false;
            explosiveDmg.Amount = Mathf.RoundToInt(character.getPlayerSpellPowerValue() * modAmount);
            explosiveDmg.DamageSource = character;

            heroCharacter.damage(explosiveDmg, false);
        }
    }

    /// <summary>
    /// Hooks OnPreEngage of the first difficulty to OnPreEngage_PACIFIED.
    /// </summary>
    public static void OnBossModification_PACIFIED(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        BossObj.Difficulties[0].OnPreEngage += (Character character, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute) => {
            OnPreEngage_PACIFIED(character, battleManagerInput, modSaveAttribute);
        };
    }

    /// <summary>
    /// Puts a Pacified debuff on the character the event supplies. Its closure counts down from 10
    /// seconds. Each time the count reaches zero it resets to 10 and gives every character in
    /// currentCharacters the effect from getStunnedEffect(4). The first stun therefore lands after
    /// about 10 seconds, then one follows every 10. The debuff has no removal step of its own.
    /// </summary>
    public static void OnPreEngage_PACIFIED(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        Skill pacifiedSkill = new Skill();
        pacifiedSkill.SkillName = "Pacified";
        pacifiedSkill.Key = "PACIFIED";
        pacifiedSkill.Icon = DepthDataManager.DDM.depthLevelSprite;

        EffectData pacifiedEffect = UtilsManager.getGenericSkillEffect(pacifiedSkill, EffectData.EffectType.Debuff, true, true);

        float maxPacifiedDuration = 10;
        float currentPacifiedDuration = maxPacifiedDuration;

        pacifiedEffect.OnUpdate += (Character characterInput, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect) => {
            currentPacifiedDuration = currentPacifiedDuration - deltaTime;
            if(currentPacifiedDuration <= 0)
            {
                // The counter is reset to the full period rather than having the period added,
                // which drops any overshoot; a frame ending at −0.05 restarts at exactly 10.
                currentPacifiedDuration = maxPacifiedDuration;
                foreach (Character heroCharacter in battleManagerInput.currentCharacters)
                {
                    heroCharacter.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(4));
                }
            }
            
        };

        character.AddOngoingEffect(pacifiedEffect);
    }

    
    #endregion


    #endregion

    #region Util methods

    /// <summary>
    /// Turns a saved mod into its numeric strength. The definition's MIN..MAX range is cut into
    /// TierQuality × 4 + rollQuality quality steps. Each tier above 1 moves the band up by
    /// TierQuality steps and scales it by TierMulti^(tier−1). Tiers above 1 start
    /// TierQualityOverlap steps lower, and tiers below 5 end that many steps higher, so
    /// neighbouring tiers overlap. getQualityDeltaFloat then places the quality inside that band.
    /// As a percentage, the result is divided by 100 and kept to three decimals; otherwise it is
    /// kept to two.
    /// </summary>
    public float getTotalModNumber(MonsterModSaveAttribute saveAttribute, bool isPercentage = true)
    {

        MonsterModAttribute attribute = getBaseAttributeByType(saveAttribute.modType);

        // qualityTotalRange must be above 1, or qualityIncrease divides by zero.
        float qualityTotalRange = (attribute.TierQuality * 4) + attribute.rollQuality;
        float qualityIncrease = (attribute.MAX - attribute.MIN) / (qualityTotalRange - 1);

        float minMod = attribute.MIN;

        // Example: MIN 10, MAX 20, TierQuality 2, rollQuality 3, overlap 1 and TierMulti 1 give 11
        // steps of 1. Tier 2 gives a minMod of 10 + 2 − 1 = 11, and with TierMulti 1 the power
        // term adds nothing.
        minMod = minMod + (attribute.TierQuality * qualityIncrease * (saveAttribute.tier - 1));
        minMod = minMod - (qualityIncrease * attribute.TierQualityOverlap * ((saveAttribute.tier > 1) ? 1 : 0));
        // With TierMulti 1.5 at tier 3, the bound also gains MIN × (2.25 − 1), which is 12.5 for
        // MIN 10.
        minMod = minMod + (attribute.MIN * (float)(Math.Pow(attribute.TierMulti, saveAttribute.tier - 1) - 1));

        float maxMod = attribute.MAX;

        // In the same example, tier 2 gives a maxMod of 20 + 2 + 1 = 23, so tier 2 spans 11..23
        // while tier 1 spans 10..21.
        maxMod = maxMod + (attribute.TierQuality * (saveAttribute.tier - 1) * qualityIncrease);
        maxMod = maxMod + (attribute.TierQualityOverlap * qualityIncrease * ((saveAttribute.tier < 5) ? 1 : 0));
        maxMod = maxMod + (attribute.MAX * (float)(Math.Pow(attribute.TierMulti, saveAttribute.tier - 1) - 1));

        float modAmount = ArtifactDataController.getQualityDeltaFloat(minMod, maxMod, saveAttribute.quality);

        
        
        // In percentage form, 15.42 becomes 0.1542 and rounds to 0.154; in plain form, 15.427
        // rounds to 15.43.
        if (isPercentage)
        {
            modAmount = modAmount / 100f;
            return Mathf.Round(modAmount * 1000f) / 1000f;
        }

        return Mathf.Round(modAmount * 100f) / 100f;
    }


    #endregion
}
