/*
 * Drives a depth run through static state: generateNewDepthBase builds a Depth for a tier,
 * RollDepthFloor decides which rooms a floor gets, and CompleteDepthRoom applies the current
 * room's attributes and effects, spends its materials and marks it done. ExitDepth resets the
 * tier's chaos save data and drops the run. Ongoing effects live in currentDepth.currentEffects,
 * and several helpers return early when no run is active. The Darkness and Infinite Corridor
 * effects shift the shared multipliers in OtherGameDataController through begin, stack-change and
 * end handlers that must stay balanced, and they read sprites from the DDM instance.
 */
using System.Collections.Generic;
using UnityEngine;

// How to add a new room type
// 1. Add a new type into DepthRoom.RoomType
// 2. Create a prefab for the new room type
// 3. Initialize prefab in DepthDataManager
// 4. Mapping the new room type to the prefab
// 5. At least one room entry in DepthFloor
public class DepthDataManager : MonoBehaviour
{
    /// <summary>
    /// Persistent singleton set in Awake; the effect builders read its sprites, so it must exist
    /// before they run.
    /// </summary>
    public static DepthDataManager DDM;
    /// <summary>
    /// The active run, or null when no depth is in progress; several static methods below return
    /// early or return null while it is null.
    /// </summary>
    public static Depth currentDepth;
    public Depth currentDepthDebug;

    public static int lastSelectedDepthTier = -1;

    public GameObject depthRoomPrefab;
    public GameObject depthAltarPrefab;
    public GameObject depthAbandonedWealthPrefab;
    public GameObject depthCursedPoitionPrefab;
    public GameObject depthEntrancePrefab;
    public GameObject depthExitPrefab;

    public Sprite depthInfiniteLevelSprite;
    public Sprite depthLevelSprite;
    public Sprite altarSprite;
    public Sprite abandonedWealthSprite;

    /// <summary>
    /// Default floor caps per tier, read by generateNewDepthBase; every tier other than 2 uses the
    /// Lowmore value.
    /// </summary>
    public static int LOWMORE_DEFAULT_MAX_DEPTH_FLOOR = 4;
    public static int ABYSS_DEFAULT_MAX_DEPTH_FLOOR = 4;

    /// <summary>
    /// Int-keyed specialisations of the generic loot drop item and table types.
    /// </summary>
    private class DepthFloorLootItem : GenericLootDropItem<int>
    {
    }

    private class DepthFloorDropTable : GenericLootDropTable<DepthFloorLootItem, int>
    {
    }

    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// Keeps the first instance alive across scene loads and destroys any later duplicate, so DDM
    /// points at one object.
    /// </summary>
    private void MakeThisTheOnlyGameManager()
    {
        if (DDM == null)
        {
            DontDestroyOnLoad(gameObject);
            DDM = this;
        }
        else if (DDM != this)
        {
            Destroy(gameObject);
        }
    }

    // Add a depth modifier
    public static void addOngoingDepthEffect(EffectData effect)
    {
        if (currentDepth == null)
        {
            return;
        }
        // Get rid of other effects with the same key...
        if (!effect.isStackable)
        {
            removeAllDepthEffectByKey(effect.ParentSkill.Key);
        }

        // Add a key
        currentDepth.currentEffects.Add(effect);
        effect.AppliedTime = System.DateTime.Now;
    }

    //removing a type of effect
    public static void removeAllDepthEffectByKey(string effectKey)
    {
        if (currentDepth == null)
        {
            return;
        }
        // Walks from the newest entry backwards looking for a matching skill key.
        for (int i = currentDepth.currentEffects.Count - 1; i >= 0; i--)
        {
            var effect = currentDepth.currentEffects[i];
            if (effect.ParentSkill.Key == effectKey)
            {
                currentDepth.currentEffects.Remove(effect);
                break;
            }
        }
    }

    public static Depth generateNewDepthBase(int tier)
    {
        // Any current dungeon or level is cleared so the new run starts outside both.
        var depth = new Depth();
        // Resume last ones
        LevelDataController.LDM.CurrentDungeon = null;
        LevelDataController.LDM.CurrentLevel = null;
        
        depth.currentTier = tier;
        depth.mosnterLevel = getMonsterLevelByDepthTier(tier);

        var maxDepthFloor = DepthDataManager.LOWMORE_DEFAULT_MAX_DEPTH_FLOOR;
        // Tier 2 takes the Abyss cap and every other tier the Lowmore cap; with both set to 4,
        // each tier starts with currentMaxDepthFloor 4.
        switch(depth.currentTier)
        {
            case 1:
                maxDepthFloor = DepthDataManager.LOWMORE_DEFAULT_MAX_DEPTH_FLOOR;
                break;
            case 2:
                maxDepthFloor = DepthDataManager.ABYSS_DEFAULT_MAX_DEPTH_FLOOR;
                break;
            default:
                maxDepthFloor = DepthDataManager.LOWMORE_DEFAULT_MAX_DEPTH_FLOOR;
                break;
        }

        // Tiers above 3 start with the Infinite Corridor effect at tier - 3 stacks; tier 5, for
        // example, gets 2 stacks.
        if (depth.currentTier > 3)
        {
            depth.currentEffects.Add(getDepthInfiniteCorridorEffect(depth.currentTier, depth.currentTier - 3));
        }
        
        depth.currentMaxDepthFloor = maxDepthFloor;
        return depth;
    }

    /// <summary>
    /// Tier 2 gives 77, tiers 3 and up give 75 + (tier + 1) * 3, and every other tier, including 1,
    /// uses the configured base level. Example: tier 3 gives 75 + 4 * 3 = 87 and tier 5 gives 93.
    /// </summary>
    public static int getMonsterLevelByDepthTier(int tier)
    {
        var monsterLevel = GlobalConfigManager.DEPTH_BASE_MONSTER_LEVEL;
        if(tier == 2)
        {
            monsterLevel = 77;
        } else if (tier >= 3)
        {
            monsterLevel = 75 + (tier + 1) * 3;
        }
        return monsterLevel;
    }

    /// <summary>
    /// Returns the first save entry for the tier, creating and storing an empty one when none
    /// exists, so callers always get an entry and repeated calls share it.
    /// </summary>
    public static DepthSaveInfo getDepthSaveInfoByTier(int depthTier)
    {
        foreach (var info in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
        {
            if (info.tier == depthTier)
            {
                return info;
            }
        }

        //If there is not depthSaveInfo, create one.
        var newInfo = new DepthSaveInfo();
        newInfo.tier = depthTier;
        PlayerDataController.PDM.currentPlayerData.DepthSaveInfo.Add(newInfo);
        
        return newInfo;
    }

    /// <summary>
    /// Tiers other than 1 and 2 share one name.
    /// </summary>
    public static string getDepthNameByTier(int tier)
    {
        switch (tier)
        {
            case 1:
                return "The Lowmore";
            case 2:
                return "The Abyss";
            default:
                return string.Format("Infinite Corridor");
        }
    }

    /// <summary>
    /// Builds the room list for one floor. Rooms on every floor of the run are gathered first so
    /// the per-depth caps on altars, abandoned wealth and cursed potion rooms count what earlier
    /// floors already spawned. The last floor, where currentFloorNum equals currentMaxDepthFloor,
    /// gets only a normal battle room plus, above tier 2, a boss room; other floors get the rolled
    /// battle rooms followed by any allowed altar, abandoned wealth and cursed potion rooms, in
    /// that order.
    /// </summary>
    public static List<DepthRoom> RollDepthFloor(Depth depth, int currentFloorNum)
    {
        var rooms = new List<DepthRoom>();

        // Collect all rooms that are alredy there on this depth
        var allRooms = new List<DepthRoom>();
        foreach (var floor in depth.floors)
        {
            foreach (var obj in floor.spawnedObject)
            {
                allRooms.Add(obj.depthRoom);
            }
        }

        //Considering the common factor
        bool isLastFloor = currentFloorNum == depth.currentMaxDepthFloor;

        // Each map pairs a possible outcome with a float passed to UtilsManager; here 2 battle
        // rooms go with 40 and 3 with 10.
        int numOfBattleRoom = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>()
        {
            { 2, 40},
            { 3, 10}
        });

        //Allow: Altar
        bool allowAltar = UtilsManager.rollGenericBooleanMap(new Dictionary<bool, float>()
        {
            { true, 20},
            { false, 90}
        });
        var numOfRoomAldreayExist = allRooms.FindAll(room => room.roomType == DepthRoom.RoomType.Altar).Count;
        // Altars are dropped once the depth cap is reached and never appear on the last floor.
        if(numOfRoomAldreayExist >= GlobalConfigManager.MAXIMUM_ALTAR_PER_DEPTH || isLastFloor)
        {
            allowAltar = false;
        }
        
        int numOfAWRoom = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>()
        {
            { 0, 80},
            { 1, 15},
            { 2, 5}
        });
        var numOfAWRoomAldreayExist = allRooms.FindAll(room => room.roomType == DepthRoom.RoomType.AbandonedWealth).Count;
        // Floor 0 never gets abandoned wealth rooms, and the roll is trimmed so the total stays
        // within the cap: with 1 existing and a cap of 2, a roll of 2 becomes 2 - 1 = 1.
        if(numOfAWRoomAldreayExist >= GlobalConfigManager.MAXIMUM_WEALTH_PER_DEPTH || currentFloorNum == 0)
        {
            numOfAWRoom = 0;
        }else if(numOfAWRoomAldreayExist + numOfAWRoom >= GlobalConfigManager.MAXIMUM_WEALTH_PER_DEPTH)
        {
            numOfAWRoom = GlobalConfigManager.MAXIMUM_WEALTH_PER_DEPTH - numOfAWRoomAldreayExist;
        }

        //Cursed Potion Room
        bool allowCursedPotion = UtilsManager.rollGenericBooleanMap(new Dictionary<bool, float>()
        {
            { true, 13},
            { false, 87}
        });
        // A cursed potion room needs tier 3 or above, a count below the depth cap and a floor
        // other than the last.
        var numOfCPRoomAldreayExist = allRooms.FindAll(room => room.roomType == DepthRoom.RoomType.CursedPotion).Count;
        if (numOfCPRoomAldreayExist >= GlobalConfigManager.MAXIMUM_CURSED_POTION_PER_DEPTH || isLastFloor)
        {
            allowCursedPotion = false;
        }
        //Not higher than tier 3, set to false
        if(depth.currentTier < 3)
        {
            allowCursedPotion = false;
        }

        if (isLastFloor)
        {
            // The argument 3 is passed only for the last floor's battle room; other floors pass
            // -1.
            var normalBattle = DepthBattleDataManager.RollDepthNormalBattleRoom(depth, isLastFloor, 3);
            rooms.Add(normalBattle);

            if (depth.currentTier > 2)
            {
                var depthBoss = DepthBattleDataManager.RollDepthBossBattleRoom(depth);
                // The boss room is tagged DepthBoss on top of whatever tags
                // RollDepthBossBattleRoom set.
                depthBoss.battleRoomType.Add(DepthRoom.BattleRoomType.DepthBoss);

                rooms.Add(depthBoss);
            }
        }
        else
        {
            for (int i = 0; i < numOfBattleRoom; i++)
            {
                rooms.Add(DepthBattleDataManager.RollDepthNormalBattleRoom(depth, isLastFloor, -1));
            }

            if (allowAltar)
            {
                rooms.Add(DepthAltarDataManager.RollDepthAltarRoom());
            }

            for (int i = 0; i < numOfAWRoom; i++)
            {
                rooms.Add(DepthAbadonwealthDataManager.RollDepthAbandonWealthRoom(depth));
            }

            if (allowCursedPotion)
            {
                rooms.Add(DepthCursedPotionDataManager.RollDepthCursedPotionRoom());
            }
        }

        return rooms;
    }

    /// <summary>
    /// Clears locked on the first Exit room of the current floor so its isValid check can pass; a
    /// floor with no Exit room is left unchanged.
    /// </summary>
    public static void UnlockCurrentFloor()
    {
        if (currentDepth == null)
        {
            return;
        }
        var currentFloor = getCurrentDepthFloor();
        var exitRoom = currentFloor.spawnedObject.Find(obj => obj.depthRoom.roomType == DepthRoom.RoomType.Exit);
        if(exitRoom != null)
        {
            exitRoom.depthRoom.locked = false;
        }
    }

    /// <summary>
    /// Applies the current room's outcome in order: each default attribute's DepthComplete, then
    /// the reward and negative effects, each added to the run with its attributes completed, then
    /// the material cost is spent and the room is marked completed, after which its isValid returns
    /// false.
    /// </summary>
    public static void CompleteDepthRoom()
    {
        if (currentDepth == null)
        {
            return;
        }

        //Update save and apply effect for depth level
        // 1) Modifiers for the default attrs
        foreach(var attr in currentDepth.currentRoom.defaultAttributes)
        {
            attr.DepthComplete(attr);
        }

        // 2) Modifiers for the reward attrs
        if (currentDepth.currentRoom.rewardEffect.ParentSkill != null && currentDepth.currentRoom.rewardEffect.ParentSkill.SkillName != null)
        {
            DepthDataManager.addOngoingDepthEffect(currentDepth.currentRoom.rewardEffect);
            foreach (var attr in currentDepth.currentRoom.rewardEffect.attributes)
            {
                attr.DepthComplete(attr);
            }
        }

        if (currentDepth.currentRoom.negativeEffect.ParentSkill != null && currentDepth.currentRoom.negativeEffect.ParentSkill.SkillName != null)
        {
            DepthDataManager.addOngoingDepthEffect(currentDepth.currentRoom.negativeEffect);
            foreach (var attr in currentDepth.currentRoom.negativeEffect.attributes)
            {
                attr.DepthComplete(attr);
            }
        }
        //Remove required mat
        foreach(var mat in currentDepth.currentRoom.requriedMats)
        {
            // The cost is spent by acquiring a negative amount of each required material.
            MaterialDataController.MATDM.acquireMaterial(mat.key, -mat.num, false);
        }

        currentDepth.currentRoom.completed = true;
    }

    /// <summary>
    /// Every save entry for the run's tier loses its chaos attributes and chaos tier; afterwards
    /// currentDepth is null, so the methods that check it return early.
    /// </summary>
    public static void ExitDepth()
    {
        //Blank out depth chaos tier, set back to 0
        foreach (var depthSaveInfo in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
        {
            if(depthSaveInfo.tier == currentDepth.currentTier)
            {
                depthSaveInfo.chaosAttributes.Clear();
                depthSaveInfo.currentChaosTier = 0;
            }
        }

        //Clear the current depth
        currentDepth = null;
    }

    /// <summary>
    /// CursedRoom, AbandonedSack and any other unmapped type fall back to the battle room prefab.
    /// </summary>
    public GameObject getRoomPrefabByRoomType(DepthRoom depthRoom)
    {
        switch (depthRoom.roomType)
        {
            case DepthRoom.RoomType.Battle:
                return depthRoomPrefab;
            case DepthRoom.RoomType.AbandonedWealth:
                return depthAbandonedWealthPrefab;
            case DepthRoom.RoomType.Altar:
                return depthAltarPrefab;
            case DepthRoom.RoomType.CursedPotion:
                return depthCursedPoitionPrefab;
            case DepthRoom.RoomType.Entrance:
                return depthEntrancePrefab;
            case DepthRoom.RoomType.Exit:
                return depthExitPrefab;
            default:
                return depthRoomPrefab;
        }
    }

    /// <summary>
    /// Returns the floor at currentDepthFloor, or null when no run is active.
    /// </summary>
    public static DepthFloor getCurrentDepthFloor()
    {
        if (currentDepth == null)
        {
            return null;
        }
        if (currentDepth.floors[currentDepth.currentDepthFloor] == null)
        {
            return null;
        }
        return currentDepth.floors[currentDepth.currentDepthFloor];
    }

    /// <summary>
    /// Builds one description line per attribute using the DEPTH added type; tooltip lines get the
    /// [s] prefix that the effect descriptions below also use.
    /// </summary>
    public static List<string> getDescriptionTextByAttributes(List<ArtifactAttribute> attributes, bool isTooltip = false)
    {
        var stringList = new List<string>();

        foreach (var attr in attributes)
        {
            // The call passes talentMasterMinMaxOverride as -9999 (no override).
            string text = AttributesManager.ATRM.getTextByAttribute(attr,
                attr.quality,
                false,
                1,
                false,
                AttributesManager.ATRM.isAttributeWeaponElemental(attr.attributeType),
                addedType:ArtifactAttribute.AddedType.DEPTH,
                talentMasterMinMaxOverride:-9999);
            if (isTooltip)
            {
                stringList.Add("[s]" + text);
            }
            else
            {
                stringList.Add(text);
            }
        }
        return stringList;
    }

    /// <summary>
    /// Adds another Darkness effect, then moves the run to the next floor index.
    /// </summary>
    public static void OnDepthComplete_DEPTH_LEVEL(ArtifactAttribute baseAttribute)
    {
        addOngoingDepthEffect(getDepthLevelEffect());
        currentDepth.currentDepthFloor++;
    }

    /// <summary>
    /// Raises the floor cap by one, which also moves the floor RollDepthFloor treats as the last.
    /// </summary>
    public static void OnDepthComplete_MAX_DEPTH_LEVEL(ArtifactAttribute baseAttribute)
    {
        currentDepth.currentMaxDepthFloor++;
    }

    /// <summary>
    /// Counts a completion for the run's tier on the first matching save entry, or on a new entry
    /// holding one completion when none exists.
    /// </summary>
    public static void OnDepthComplete_COMPLETE_DEPTH_TIER(ArtifactAttribute baseAttribute)
    {
        foreach (var depthSaveInfo in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
        {
            if (depthSaveInfo.tier == currentDepth.currentTier)
            {
                depthSaveInfo.numOfCompletion++;
                return;
            }
        }

        var newInfo = new DepthSaveInfo();
        newInfo.tier = currentDepth.currentTier;
        newInfo.numOfCompletion++;
        PlayerDataController.PDM.currentPlayerData.DepthSaveInfo.Add(newInfo);
    }

    //This function determines the level and stack of the level of all the shared depth
    public static EffectData getDepthLevelEffect()
    {
        // Builds the Darkness debuff keyed DEPTH_LEVEL; its handlers scale the shared EXP, gold
        // and drop multipliers by the current stack count, and bosses grow stronger per stack
        // through OnBossModification_DepthLevel.
        EffectData depthEffect = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Darkness",
            Key = "DEPTH_LEVEL",
            Icon = DDM.depthLevelSprite,
        } , EffectData.EffectType.Debuff,
        true, true, false, true, true, 1, -1);
        depthEffect.sortOrder = 1;

        depthEffect.OnBossModification += (EffectData effect,
            BattleManager battlemanager,
            Character bossCharacterObj,
            Boss bossObj) =>
        {
            OnBossModification_DepthLevel(effect, battlemanager, bossCharacterObj, bossObj);
        };
        
        depthEffect.OnBeginEffect += (Character character,
            List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters,
            BattleManager battleManager,
            EffectData effect) =>
        {
            OtherGameDataController.expMulti += effect.currentStack * DEPTH_EFFFECT_XP_RATE;
            OtherGameDataController.goldMulti += effect.currentStack * DEPTH_EFFFECT_GOLD_RATE;
            OtherGameDataController.dropRateMulti += effect.currentStack * DEPTH_EFFFECT_DROP_RATE;
        };

        // Removes the old stack count's share before adding the new one, so the multipliers track
        // the stack count: going from 2 to 3 stacks changes expMulti by -0.2 then +0.3, a net
        // +0.1.
        depthEffect.OnStackChanged += (effect, character, battleManager, oldNumOfStacks) =>
        {
            OtherGameDataController.expMulti -= oldNumOfStacks * DEPTH_EFFFECT_XP_RATE;
            OtherGameDataController.goldMulti -= oldNumOfStacks * DEPTH_EFFFECT_GOLD_RATE;
            OtherGameDataController.dropRateMulti -= oldNumOfStacks * DEPTH_EFFFECT_DROP_RATE;

            OtherGameDataController.expMulti += effect.currentStack * DEPTH_EFFFECT_XP_RATE;
            OtherGameDataController.goldMulti += effect.currentStack * DEPTH_EFFFECT_GOLD_RATE;
            OtherGameDataController.dropRateMulti += effect.currentStack * DEPTH_EFFFECT_DROP_RATE;
        };

        //Debuff section
        depthEffect.OnEndEffect += (Character character,
            List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters,
            BattleManager battleManager,
            EffectData effect) =>
        {
            // Undoes the current stack's share added by the begin and stack-change handlers; a
            // change to any of these three handlers must be mirrored in the other two.
            OtherGameDataController.expMulti -= effect.currentStack * DEPTH_EFFFECT_XP_RATE;
            OtherGameDataController.goldMulti -= effect.currentStack * DEPTH_EFFFECT_GOLD_RATE;
            OtherGameDataController.dropRateMulti -= effect.currentStack * DEPTH_EFFFECT_DROP_RATE;
        };
        // Lines show per-stack rates, for example 0.25 * 100 gives +25% monster health.
        depthEffect.descriptionOverride = new List<string>
        {
            string.Format("[s]+{0}% monster health",
            DEPTH_BOSS_BASE_HP_PER_LEVEL * (float)100),
            string.Format("[s]+{0}% monster basic attack damage",
            DEPTH_BOSS_BASE_DAMAGE_PER_LEVEL * (float)100),
            string.Format("[s]+{0}% monster spell power",
            DEPTH_BOSS_BASE_SPELLPOWER_PER_LEVEL * (float)100),
            string.Format("[s]+{0}% EXP gained",
            DEPTH_EFFFECT_XP_RATE * (float)100),
            string.Format("[s]+{0}% Gold gained",
            DEPTH_EFFFECT_GOLD_RATE * (float)100),
            string.Format("[s]+{0}% drop rate",
            DEPTH_EFFFECT_DROP_RATE * (float)100),
        };


        return depthEffect;
    }

    /// <summary>
    /// Per-stack rates for the Darkness effect; boss stats are multiplied by these, while rewards
    /// are added to the shared multipliers.
    /// </summary>
    private static float DEPTH_BOSS_BASE_HP_PER_LEVEL = 0.25f;
    private static float DEPTH_BOSS_BASE_DAMAGE_PER_LEVEL = 0.08f;
    private static float DEPTH_BOSS_BASE_SPELLPOWER_PER_LEVEL = 0.15f;
    private static float DEPTH_EFFFECT_XP_RATE = 0.1f;
    private static float DEPTH_EFFFECT_GOLD_RATE = 0.15f;
    private static float DEPTH_EFFFECT_DROP_RATE = 0.05f;
    /// <summary>
    /// Each stat is multiplied by 1 + stacks * rate. With 3 stacks: damage x1.24, spell power x1.45
    /// rounded to an int, and health x1.75, with current health set to the new maximum so the boss
    /// starts at full health.
    /// </summary>
    public static void OnBossModification_DepthLevel(EffectData effect, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        var modDamage = 1f + effect.currentStack * DEPTH_BOSS_BASE_DAMAGE_PER_LEVEL;
        BossCharacterObj.baseDamage = BossCharacterObj.baseDamage * modDamage;

        var modSpellPower = 1f + effect.currentStack * DEPTH_BOSS_BASE_SPELLPOWER_PER_LEVEL;
        BossCharacterObj.baseSpellPower = Mathf.RoundToInt(BossCharacterObj.baseSpellPower * modSpellPower);

        var modTotalHealth = 1f + effect.currentStack * DEPTH_BOSS_BASE_HP_PER_LEVEL;
        BossCharacterObj.currentHealth = BossCharacterObj.maxHealth = System.Convert.ToInt64((float)BossCharacterObj.maxHealth * (modTotalHealth));
    }

    /// <summary>
    /// Builds the Infinite Corridor buff keyed INFINITE_DEPTH with the given starting stack count
    /// and a limit of 99. Its bonuses grow with the monster level gap between the given tier and
    /// tier 3: tier 5 gives 93 - 87 = 6, so each percentage is 6 times its GlobalConfigManager
    /// growth value.
    /// </summary>
    public static EffectData getDepthInfiniteCorridorEffect(int tier, int numOfStacks = 1)
    {
        var skill = new Skill
        {
            SkillName = "Infinite Corridor",
            Key = "INFINITE_DEPTH",
            Icon = DDM.depthInfiniteLevelSprite,
        };
        EffectData depthEffect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Buff, new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            {UtilsManager.OPT_EFF_ISTACKABLE, true },
            {UtilsManager.OPT_EFF_MAXSTACK, 99 },
            {UtilsManager.OPT_EFF_INITSTACK, numOfStacks}
        });
        depthEffect.sortOrder = 1;

        //Determine the level of Money bonus...
        var baseLevel = DepthDataManager.getMonsterLevelByDepthTier(3);
        var tierLevel = DepthDataManager.getMonsterLevelByDepthTier(tier);
        var levelDiff = tierLevel - baseLevel;

        var INF_DEPTH_ML_HEALTH_MULTI = levelDiff * GlobalConfigManager.DEPTH_ML_HEALTH_GROWTH;
        var INF_DEPTH_ML_DMG_MULTI = levelDiff * GlobalConfigManager.DEPTH_ML_DMG_MULTI;
        var INF_DEPTH_ML_SP_MULTI = levelDiff * GlobalConfigManager.DEPTH_ML_SP_MULTI;
        var INF_DEPTH_ML_DROP_MULTI = levelDiff * GlobalConfigManager.DEPTH_ML_DROP_MULTI;
        var INF_DEPTH_ML_GOLD_MULTI = levelDiff * GlobalConfigManager.DEPTH_ML_GOLD_MULTI;
        var INF_DEPTH_ML_MAT_MULTI = levelDiff * GlobalConfigManager.DEPTH_ML_MAT_MULTI;

        // These handlers ignore the stack count and add or subtract the fixed values computed
        // above, so begin and end cancel out; the health, damage and spell power values are used
        // only in the description.
        depthEffect.OnBeginEffect += (Character character,
            List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters,
            BattleManager battleManager,
            EffectData effect) =>
        {
            OtherGameDataController.dropRateMulti += INF_DEPTH_ML_DROP_MULTI;
            OtherGameDataController.goldMulti += INF_DEPTH_ML_GOLD_MULTI;
            OtherGameDataController.matDropQuantityMulti += INF_DEPTH_ML_MAT_MULTI;
        };

        depthEffect.OnEndEffect += (Character character,
            List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters,
            BattleManager battleManager,
            EffectData effect) =>
        {
            OtherGameDataController.dropRateMulti -= INF_DEPTH_ML_DROP_MULTI;
            OtherGameDataController.goldMulti -= INF_DEPTH_ML_GOLD_MULTI;
            OtherGameDataController.matDropQuantityMulti -= INF_DEPTH_ML_MAT_MULTI;
        };
        depthEffect.descriptionOverride = new List<string>
        {
            string.Format("[s]+{0}% monster health",
            INF_DEPTH_ML_HEALTH_MULTI * (float)100),
            string.Format("[s]+{0}% monster basic attack damage",
            INF_DEPTH_ML_DMG_MULTI * (float)100),
            string.Format("[s]+{0}% monster spell power",
            INF_DEPTH_ML_SP_MULTI * (float)100),
            string.Format("[s]+{0}% drop rate",
            INF_DEPTH_ML_DROP_MULTI * (float)100),
            string.Format("[s]+{0}% gold gained",
            INF_DEPTH_ML_GOLD_MULTI * (float)100),
            string.Format("[s]+{0}% material drop amount",
            INF_DEPTH_ML_MAT_MULTI * (float)100),
        };


        return depthEffect;
    }


}
