using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// PlayerData is a serializable class holding all saved progress and settings of the player.
/// </summary>
[System.Serializable]
public class PlayerData
{
    #region PlayerData field
    /// <summary>
    /// PlayerData version (a PlayerData with different version may not compatible with the current version of the code)
    /// </summary>
    public float version;
    
    /// <summary>
    /// Used for difference mechanism going from one version to another
    /// </summary>
    public bool isNewVersion;
    
    #region Save Slot Data
    /// <summary>
    /// Current save slot.
    /// </summary>
    public int saveSlot;

    /// <summary>
    /// Current save slot name.
    /// </summary>
    public string saveSlotName;
    #endregion

    #region Start of the game
    #region Current stats
    /// <summary>
    /// Current character level
    /// </summary>
    public int currentLevel;

    /// <summary>
    /// Current character experience
    /// </summary>
    public long currentExperience;

    public int highestLevel;

    public enum GameMode
    {
        Normal,
        Hardcore,
        Explorer
    }
    #endregion

    #region Skill/upgrade stats
    /// <summary>
    /// Number of points available for upgrading the character/unlocking skills
    /// </summary>
    public int unspentSkillTreePoint;

    /// <summary>
    /// MAX number of points available for upgrading the character/unlocking skills
    /// </summary>
    public int maxSkillTreePoint;

    public float healPower;
    #endregion

    #region Character attributes
    /// <summary>
    /// Tree upgrade on each level to save space
    /// </summary>
    public List<string> UnlockedSkills;

    /// <summary>
    /// TreeUpgrade: upgrade the character attributes on each level
    /// </summary>
    public List<SkillTreeSaveInfo> SkillTreeSaveData;
    #endregion
    
    #region LevelData Quests
    /// <summary>
    /// Store all progress to all quests
    /// </summary>
    public List<QuestSaveInfo> QuestSaveInfos;
    #endregion

    #region Level completion data
    /// <summary>
    /// Level data completion of each level, help to track progression on each level.
    /// </summary>
    public List<LevelCompleteionSaveInfo> LevelSaveData;
    public List<DepthBossCompletionSaveInfo> DepthBossCompletionSaveInfo;

    /// <summary>
    /// Equipable artifacts that the player has earned
    /// </summary>
    public List<ArtifactSaveInfo> ArtifactSaveData;

    public List<ArtifactEquippedSaveIds> artifactEquippedInfo;
    #endregion

    public int selectedEquipmentSaveSlot;
    public long gold;

    #region Ascend Data
    /// <summary>
    /// All the ascend quest attribute
    /// </summary>
    public List<AscendSaveInfo> AscendSaveData;

    /// <summary>
    /// Materials
    /// </summary>
    public int mutationCrystal;
    public long accumulatedEssenceEXP;

    /// <summary>
    /// Essence data
    /// </summary>
    public int currentEssenseLevel = 1;
    public long currentEssenseExperience;

    public int highestDarkAltarFloor;
    #endregion

    #region Achievements
    public List<string> unLockedAchievementKeys;
    public List<string> redeemedAchievementKeys;

    public int numMutated;
    public int numAugmented;
    #endregion

    #region Ascension
    public int unspentAscensionPoint;
    #endregion
    #endregion

    #region Idle Chest Variable
    public int expTimeLeft;
    public int goldTimeLeft;
    public int chaosCrystalTimeLeft;
    public System.DateTime lastTickDateTime;
    public string lastTickDateTimeInt;
    #endregion

    #region Macro feature
    /// <summary>
    /// prestige list
    /// </summary>
    public List<int> Ascendedlevel;
    /// <summary>
    /// show milli second
    /// </summary>
    public bool showMiliSecond;
    #endregion

    #region Store
    /// <summary>
    /// list of items we still have in the store
    /// </summary>
    public List<string> currentItems;
    /// <summary>
    /// items that we have equipped
    /// </summary>
    public List<string> equippedItems;
    /// <summary>
    /// Item inventory refresh time left, -1 deactivate, 0 out of stock, any other number counts down and refresh the item slot at 0
    /// </summary>
    public int itemTimeLeft;
    #endregion

    #region StartPackage
    public int expChestLevel;
    public int goldChestLevel;
    public int chaosCrystalCount;

    /// <summary>
    /// saves the values of our chest seed (gold / mut_crystal / chaos_cystal)
    /// </summary>
    public IdleChestSeed IdleChestSeed;
    public int keyCnt;
    public float keyTimeLeft;

    public IdleExpChestSeed IC_XP_S;
    public IdleCurrencyChestSeed IC_CUR_S;

    public int highestOrraFloor;
    public int highestEdwinFloor;
    public int highestMevorFloor;
    #endregion

    #region WeaponSlot
    /// <summary>
    /// Bonus weapon slot adaquire by player
    /// </summary>
    public int bonusWeaponSlot;
    /// <summary>
    /// Bonus armor slot adaquire by player
    /// </summary>
    public int bonusArmorSlot;
    /// <summary>
    /// Bonus accessory slot adaquire by player
    /// </summary>
    public int bonusAccessorySlot;
    #endregion

    public bool firstChaosCrystalAcquried;

    #region Custom Hotkey
    /// <summary>
    /// Toggle exp bar
    /// </summary>
    public KeyCode SELECTKEYT = KeyCode.Q;
    /// <summary>
    /// Toggle quest list
    /// </summary>
    public KeyCode SELECTKEYB = KeyCode.W;
    /// <summary>
    /// Toggle skill tree window
    /// </summary>
    public KeyCode SELECTKEYH = KeyCode.E;
    /// <summary>
    /// Toggle damage tooltip
    /// </summary>
    public KeyCode SELECTKEYR = KeyCode.R;
    /// <summary>
    /// Cast skill/weapon slot 0
    /// </summary>
    public KeyCode SELECTKEYS1 = KeyCode.Alpha1;
    /// <summary>
    /// Cast skill/weapon slot 1
    /// </summary>
    public KeyCode SELECTKEYS2 = KeyCode.Alpha2;
    /// <summary>
    /// Cast skill/weapon slot 2
    /// </summary>
    public KeyCode SELECTKEYS3 = KeyCode.Alpha3;
    /// <summary>
    /// Cast skill/weapon slot 3
    /// </summary>
    public KeyCode SELECTKEYS4 = KeyCode.Alpha4;
    /// <summary>
    /// Cast skill/weapon slot 4
    /// </summary>
    public KeyCode SELECTKEYS5 = KeyCode.Alpha5;
    /// <summary>
    /// Cast skill/weapon slot 5
    /// </summary>
    public KeyCode SELECTKEYS6 = KeyCode.Alpha6;

    #endregion

    #region Tutorial
    public List<MasterySaveInfo> masteryInfo = new List<MasterySaveInfo>
    {
        new MasterySaveInfo(Talent.ClassType.Druid),
        new MasterySaveInfo(Talent.ClassType.Priest),
        new MasterySaveInfo(Talent.ClassType.Occultist)
    };

    public List<TalentMasterySaveInfo> TalentMasterySaveInfo = new List<TalentMasterySaveInfo>();

    public int masteryResetTotal;
    
    public bool hasSeenLevelTUT;
    public bool hasSeenSkillSetUpTUT;
    public bool hasSeenTalentTUT;
    public bool hasSeenMasteryTut;
    public bool hasSeenStatsTUT;
    public bool hasSeenSkillTUT;
    public bool hasSeenSkillSetupIntroTUT;
    public bool hasSeenArmoryIntroTUT;
    public bool hasSeenDiceIntroTUT;
    public bool hasSeenArmoryTUT;
    public bool hasSeenAtlasTUT;
    public bool hasSeenInfiniteTut;
    public bool hasSeenCursedTut;
    public bool hasSeenAtlasUnlockTUT;
    public bool hasSeenAtlasInfoTUT;
    #endregion

    #region DepthArtifact
    public List<string> seenDepthArtifact;
    public List<string> unlockedDepthArtifact;
    public float depthUnseenArtifactDropRateBonus;
    #endregion

    #region TaroCards
    public List<TaroCardSaveInfo> taroCards;
    #endregion

    #region StackableMaterials

    public List<MaterialSaveInfo> stackableMaterials;

    #endregion

    #region InfiniteSeed
    /// <summary>
    /// The data for current Blessing
    /// </summary>
    public List<string> savedBlessingInfo;//saveData of current blessing

    /// <summary>
    /// data that has been saved but unused in infinite seed
    /// </summary>
    public List<ArtifactSaveAttribute> infinitySeedAttributes;
    #endregion

    #region SkillTreeLoadOut

    /// <summary>
    /// Skills Lot info
    /// </summary>
    public List<SkillTreeLoadOutInfo> SkillTreeLoadOutInfo = new List<SkillTreeLoadOutInfo>();

    /// <summary>
    /// Save/Load binding
    /// </summary>
    public List<string> skillBindingInfo = new List<string>{"NONE", "NONE", "NONE", "NONE", "NONE", "NONE", "NONE", "NONE"};
    #endregion

    #region Skill upgrade Data

    public List<SkillUpgradeSaveInfo> SkillUpgradeSaveInfo = new List<SkillUpgradeSaveInfo>();

    #endregion

    #region RuneWordHint
    public List<RunewordHintSaveInfo> RunewordHintSaveInfo = new List<RunewordHintSaveInfo>();
    #endregion

    #region Settings
    /// <summary>
    /// Sfx boolean
    /// </summary>
    public bool SFXOn;
    /// <summary>
    /// Music boolean
    /// </summary>
    public bool MusicOn;
    /// <summary>
    /// SFX Volume
    /// </summary>
    public float SFXlevel;
    /// <summary>
    /// Music Volume
    /// </summary>
    public float Musiclevel;
    /// <summary>
    /// Stat Extra Info
    /// </summary>
    public bool showExtraInfo;
    /// <summary>
    /// Enable summon button
    /// </summary>
    public bool usedCheat;
    /// <summary>
    /// Auto explore
    /// </summary>
    public bool autoEngage;
    /// <summary>
    /// ShowTotalQuality Damage
    /// </summary>
    public bool showTotalQuality;
    public bool showOnlySignificantDamage;
    /// <summary>
    /// Selected game mode
    /// </summary>
    public GameMode gameMode;
    /// <summary>
    /// True if the character is dead
    /// </summary>
    public bool isDead;
    #endregion
    #endregion

    // Unlocked runeword recipes
    public List<string> unlockedRunewords;

    #region DepthSaveInfo
    public List<DepthSaveInfo> DepthSaveInfo;
    #endregion

    /// <summary>
    /// Constructor of the PlayerData
    /// </summary>
    public PlayerData()
    {
        // The constructor sets every list to a non-null value, so code can add to them straight
        // away on a fresh save.
        version                      = PlayerDataController.latestVersion;
        isNewVersion                 = true;
        saveSlotName                 = "Default Save";
        currentLevel                 = 1;
        UnlockedSkills               = new List<string>();
        SkillTreeSaveData            = new List<SkillTreeSaveInfo>();
        QuestSaveInfos               = new List<QuestSaveInfo>();
        LevelSaveData                = new List<LevelCompleteionSaveInfo>();
        DepthBossCompletionSaveInfo  = new List<DepthBossCompletionSaveInfo>();
        ArtifactSaveData             = new List<ArtifactSaveInfo>();
        // Seven equipped-artifact entries are created up front, giving indexes 0 to 6.
        artifactEquippedInfo         = new List<ArtifactEquippedSaveIds> { new ArtifactEquippedSaveIds(), new ArtifactEquippedSaveIds(), new ArtifactEquippedSaveIds(), new ArtifactEquippedSaveIds(), new ArtifactEquippedSaveIds(), new ArtifactEquippedSaveIds(), new ArtifactEquippedSaveIds() };
        AscendSaveData               = new List<AscendSaveInfo>();
        currentEssenseLevel          = 1;
        unLockedAchievementKeys      = new List<string>();
        redeemedAchievementKeys      = new List<string>();
        Ascendedlevel                = new List<int>();
        expChestLevel                = 1;
        goldChestLevel               = 1;
        IdleChestSeed                = new IdleChestSeed();
        IC_XP_S                      = new IdleExpChestSeed();
        IC_CUR_S                     = new IdleCurrencyChestSeed();
        SELECTKEYT                   = KeyCode.Q;
        SELECTKEYB                   = KeyCode.W;
        SELECTKEYH                   = KeyCode.E;
        SELECTKEYR                   = KeyCode.R;
        SELECTKEYS1                  = KeyCode.Alpha1;
        SELECTKEYS2                  = KeyCode.Alpha2;
        SELECTKEYS3                  = KeyCode.Alpha3;
        SELECTKEYS4                  = KeyCode.Alpha4;
        SELECTKEYS5                  = KeyCode.Alpha5;
        SELECTKEYS6                  = KeyCode.Alpha6;
        // Exactly one mastery entry for each of the three class types, in this order.
        masteryInfo                  = new List<MasterySaveInfo>{new MasterySaveInfo(Talent.ClassType.Druid), new MasterySaveInfo(Talent.ClassType.Priest), new MasterySaveInfo(Talent.ClassType.Occultist)};
        TalentMasterySaveInfo        = new List<TalentMasterySaveInfo>();
        seenDepthArtifact            = new List<string>();
        unlockedDepthArtifact        = new List<string>();
        taroCards                    = new List<TaroCardSaveInfo>();
        stackableMaterials           = new List<MaterialSaveInfo>();
        savedBlessingInfo            = new List<string>();
        infinitySeedAttributes       = new List<ArtifactSaveAttribute>();
        SkillTreeLoadOutInfo         = new List<SkillTreeLoadOutInfo>();
        // Eight binding slots, each set to "NONE" when empty. Code that indexes this list relies
        // on all eight being present.
        skillBindingInfo             = new List<string>{"NONE", "NONE", "NONE", "NONE", "NONE", "NONE", "NONE", "NONE"};
        SkillUpgradeSaveInfo         = new List<SkillUpgradeSaveInfo>();
        RunewordHintSaveInfo         = new List<RunewordHintSaveInfo>();
        SFXOn                        = true;
        MusicOn                      = true;
        SFXlevel                     = 1f;
        Musiclevel                   = 1f;
        unlockedRunewords            = new List<string>();
        DepthSaveInfo                = new List<DepthSaveInfo>();
    }

    /// <summary>
    /// Add upgrade node or level up the node if it is alraedy there, with unspentSkillTreePoint check
    /// </summary>
    public void UpgradeTalent(string key, bool isAscension = false)
    {
        if (!isAscension && unspentSkillTreePoint == 0)
        {
            return;
        }

        if (isAscension && (unspentAscensionPoint == 0 || unspentAscensionPoint < TalentDataController.TDM.getTalentUpgrateReq(key)))
        {
            return;
        }

        // A node that already exists is levelled up in place, so each key should appear at most
        // once in SkillTreeSaveData.
        foreach (SkillTreeSaveInfo skillTreeSaveInfo in SkillTreeSaveData)
        {
            if (skillTreeSaveInfo.skillTreeNodekey == key)
            {
                if (!isAscension)
                {
                    unspentSkillTreePoint--;
                }
                
                if (isAscension)
                {
                    // Ascension cost comes per key from TalentDataController, so one level may
                    // cost several points.
                    unspentAscensionPoint -= TalentDataController.TDM.getTalentUpgrateReq(key);
                }

                skillTreeSaveInfo.currentLevel++;
                return;
            }
        }

        // if it does not exist in the SkillTreeSaveData list
        var skillTreeNode = new SkillTreeSaveInfo();
        skillTreeNode.skillTreeNodekey = key;
        skillTreeNode.currentLevel = 1;
        SkillTreeSaveData.Add(skillTreeNode);
        
        if (!isAscension)
        {
            unspentSkillTreePoint--;
        }
                
        if (isAscension)
        {
            unspentAscensionPoint -= TalentDataController.TDM.getTalentUpgrateReq(key);
        }
    }

    /// <summary>
    /// Add downgrade node or level down the node if it is alraedy there
    /// </summary>
    public void DowngradeTalent(string key, bool isAscension = false)
    {
        foreach (SkillTreeSaveInfo skillTreeSaveInfo in SkillTreeSaveData)
        {
            if (skillTreeSaveInfo.skillTreeNodekey == key)
            {
                if (!isAscension)
                {
                    unspentSkillTreePoint++;
                }
                
                if (isAscension)
                {
                    // Ascension refund uses getTalentDowngradePoint, the cost paid for the level
                    // that is removed.
                    unspentAscensionPoint += TalentDataController.TDM.getTalentDowngradePoint(key);
                }
                
                skillTreeSaveInfo.currentLevel--;

                // Removing the entry at level 0 keeps only purchased nodes in the list. Removing
                // during foreach is allowed here only because the method returns straight after.
                if (skillTreeSaveInfo.currentLevel == 0)
                {
                    SkillTreeSaveData.Remove(skillTreeSaveInfo);
                }

                return;
            }
        }
    }

    /// <summary>
    /// Refunds one regular point per level above 1, read from PDM.currentPlayerData rather than
    /// this instance. For example, level 12 gives 11 points. unspentAscensionPoint is left
    /// unchanged, yet ascension nodes are wiped with the rest.
    /// </summary>
    public void ResetTalents()
    {
        // Takes the level from the active save, not this object; calling it on another PlayerData
        // mixes the two.
        unspentSkillTreePoint = PlayerDataController.PDM.currentPlayerData.currentLevel - 1;
        SkillTreeSaveData     = new List<SkillTreeSaveInfo>();
    }

    /// <summary>
    /// Removes every level of one node and refunds them into the pool chosen by isAscension. A node
    /// whose talent type does not match that pool is still removed, but refunds nothing.
    /// </summary>
    public void ResetTalent(string key, bool isAscension = false)
    {
        int growthPoints = 0;

        foreach (SkillTreeSaveInfo skillTreeSaveInfo in SkillTreeSaveData)
        {
            if (skillTreeSaveInfo.skillTreeNodekey == key && skillTreeSaveInfo.currentLevel > 0)
            {
                // regular talent
                if (!isAscension)
                {
                    if (TalentDataController.TDM.FindTalentByKey(skillTreeSaveInfo.skillTreeNodekey).Type != Talent.ClassType.Ascension)
                    {
                        // A regular talent refunds one point per level, so level 4 returns 4
                        // points.
                        growthPoints += skillTreeSaveInfo.currentLevel;
                    }
                }
                // ascension talent
                else
                {
                    if (TalentDataController.TDM.FindTalentByKey(skillTreeSaveInfo.skillTreeNodekey).Type == Talent.ClassType.Ascension)
                    {
                        // Ascension levels are refunded one at a time, summing
                        // getTalentDowngradePoint for each level before the entry is dropped.
                        while (skillTreeSaveInfo.currentLevel > 0)
                        {
                            growthPoints += TalentDataController.TDM.getTalentDowngradePoint(skillTreeSaveInfo.skillTreeNodekey);
                            skillTreeSaveInfo.currentLevel--;
                        }
                    }
                }

                // break is required: the list was changed inside foreach, and continuing the loop
                // would throw.
                SkillTreeSaveData.Remove(skillTreeSaveInfo);
                break;
            }
        }
        
        if (!isAscension)
        {
            unspentSkillTreePoint += growthPoints;
        }
        
        if (isAscension)
        {
            unspentAscensionPoint += growthPoints;
        }
    }

    /// <summary>
    /// Serializes only the public and [Serializable] fields that JsonUtility supports. Fields of
    /// types JsonUtility cannot write are left out of the string.
    /// </summary>
    public string SaveToString()
    {
        string serializedData = JsonUtility.ToJson(this);
        
        // Strip out all \t and \n for better formatting. 
        serializedData = Regex.Replace(serializedData, @"\t|\n|\r", string.Empty);
        
        return serializedData;
    }
}
