/*
 * Holds serializable data classes for single levels, their per-difficulty settings, and dungeons
 * that group levels by id, with LevelData holding arrays of them. Level and Dungeon expose events
 * that other code subscribes to for environment setup, loot and material rewards, and level
 * completion. Their wrapper methods raise these only when there are subscribers and return empty
 * lists otherwise. Dungeon's getters look up each id in containedLevels through
 * LevelDataController.LDM to add up loot, experience and gold. The experience totals are scaled by
 * a hardcore multiplier based on the dungeon's chaos tier.
 */
using System;
using System.Collections.Generic;


/*
    Summary: This data class is for description of a single level or floor in dungeon.
*/

[Serializable]
public class Level
{
    public int Id;
    public int Zone=1;
    public string Title;
    public string Description;
    public EnvBkg EnvBackGround;
    public float bonusGoldGain = 1;
    public bool isHoK;
    public bool isGuardian;
    public int maximumChaosLevel = 5;
    public bool isDepthRoom;
    public DepthRoom depthRoom;
    public bool isTrainingDummy;
    public bool useSuggestedLevelToRollRE;
    /// <summary>
    /// The Dungeon getters index this array with (int)DifficultyData, so entries must follow the
    /// order Normal, Brutal, Insane.
    /// </summary>
    public LevelDifficultyData[] Difficulties = new LevelDifficultyData[0];
    public List<ArtifactAttribute> levelAttributes = new List<ArtifactAttribute>();
    public bool loseHardcoreOnDeath=true;
    public bool tracksTime = true;
    public bool traksNumOfKills = true;
    public bool displayEXPReward = true;
    public bool displayGoldReward = true;
    public bool canChaos = true;
    public bool hasLoot = true;
    public bool canRestart = true;
    public List<ArtifactSaveInfo> enemyArtifacts = new List<ArtifactSaveInfo>();


    public enum DifficultyData { Normal, Brutal, Insane }
    public enum EnvBkg { DEFAULT, SOUL, BIO };

    public delegate void OnEnvironementSetup(Level currentLevel, BattleManager battlemanager);
    public event OnEnvironementSetup OnEnvSetup;
    public void EnvironmentSetupHandler(Level currentLevel, BattleManager battleManager)
    {
        // The null check is needed because raising an event with no subscribers throws a
        // NullReferenceException.
        if (OnEnvSetup != null)
        {
            OnEnvSetup(currentLevel, battleManager);
        }
    }

    public delegate List<ArtifactSaveInfo> OnAcquireArtifactHandler(DifficultyData difficulty);
    public event OnAcquireArtifactHandler OnAcquireArtifactEvent;
    public List<ArtifactSaveInfo> OnAcquireArtifact(DifficultyData difficulty)
    {
        if (OnAcquireArtifactEvent != null)
        {
            // With several subscribers, C# returns only the last handler's list, so the earlier
            // handlers' results are discarded.
            return OnAcquireArtifactEvent(difficulty);
        }
        // An empty list rather than null lets callers loop over the result without checking.
        return new List<ArtifactSaveInfo>();
    }
    public delegate List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterialHandler(DifficultyData difficulty);
    public event OnAcquireMaterialHandler OnAcquireMaterialEvent;
    public List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterial(DifficultyData difficulty)
    {
        if (OnAcquireMaterialEvent != null)
        {
            return OnAcquireMaterialEvent(difficulty);
        }
        return new List<OtherGameDataController.MaterialAcquiredData>();
    }

    public delegate void OnFinishHandler(DifficultyData difficulty);
    public event OnFinishHandler OnFinishEvent;

    public void OnFinish(DifficultyData difficulty)
    {
        if (OnFinishEvent != null)
        {
            OnFinishEvent(difficulty);
        }
    }
}

[Serializable]
public class LevelDifficultyData
{
    public Level.DifficultyData Difficulty;
    public List<string> Loot = new List<string>();
    public int suggestedLevel;
    public List<string> Bosses = new List<string>();
    public List<string> Minions = new List<string>();
    public List<string> EnvironmentalEffects = new List<string>();
    public List<string> EnvironmentalEffectsDesc = new List<string>();
    public List<string> EnvironmentalItems = new List<string>();
    public bool Completed = false;
    public List<Boss> BossesObj = new List<Boss>();
    public List<Boss> MinionsObj = new List<Boss>();
}
[Serializable]
public class Coordinates
{
    public float x;
    public float y;
}
[Serializable]
public class LevelData
{
    public Level[] Levels;
    public Level[] DungeonLevels;
    public Dungeon[] Dungeons;

}
[Serializable]
public class Dungeon
{
    public int Id;
    public int Zone=4;
    public string Title;
    public string Key;
    public int maximumChaosLevel = 5;
    public EnvBkg EnvBackGround;
    public bool canChaos = true;
    public List<int> attributeTierWeight = new List<int> { 100 };
    /// <summary>
    /// Level ids in floor order. A floor index is a zero-based position in this list, and
    /// getMaxFloor is its count.
    /// </summary>
    public List<int> containedLevels=new List<int>();
    public List<string> Loot;
    public int suggestedLevel;

    /// <summary>
    /// This enum is a separate type from Level.EnvBkg despite having the same names, so moving a
    /// value between the two needs a cast.
    /// </summary>
    public enum EnvBkg { DEFAULT, SOUL, BIO }
    public delegate void OnEnvironementSetup(Dungeon currentDungeon, BattleManager battlemanager);
    public event OnEnvironementSetup OnEnvSetup;

    public void EnvironmentSetupHandler(Dungeon currentDungeon, BattleManager battleManager)
    {
        if (OnEnvSetup != null)
        {
            OnEnvSetup(currentDungeon, battleManager);
        }
    }

    /* Utility function of Leveldatacontroller LDM*/
    public int getMaxFloor()
    {
        return containedLevels.Count;
    }
    public List<string> getAllLoots()
    {
        List<string> Loots = new List<string> { };
        // Dungeons with Id 3 or lower take loot from the Insane entry, index 2, and all others
        // from Normal, index 0. For example, Id 2 reads Difficulties[2] and Id 5 reads
        // Difficulties[0].
        Level.DifficultyData baseDifficulty = Level.DifficultyData.Insane;
        if (Id > 3)
        {
            baseDifficulty = Level.DifficultyData.Normal;
        }
        // The result lists the dungeon's own loot first, then each floor's loot in floor order.
        // Duplicate keys are kept.
        foreach (string s in Loot)
        {
            Loots.Add(s);
        }
        foreach (int i in containedLevels)
        {
            foreach (string s2 in LevelDataController.LDM.getLevelbyId(i).Difficulties[(int)baseDifficulty].Loot)
            {
                Loots.Add(s2);
            }
        }
        return Loots;
    }
    public List<string> getLootsByFloorIndex(int floorIndex)
    {
        List<string> Loots = new List<string> { };
        Level.DifficultyData baseDifficulty = Level.DifficultyData.Insane;
        if (Id > 3)
        {
            baseDifficulty = Level.DifficultyData.Normal;
        }

        // floorIndex is zero-based, and an index outside containedLevels throws. The difficulty is
        // chosen by the same Id rule as getAllLoots.
        foreach (string s2 in LevelDataController.LDM.getLevelbyId(containedLevels[floorIndex]).Difficulties[(int)baseDifficulty].Loot)
        {
            Loots.Add(s2);
        }
        return Loots;
    }
    public long getAllEXP()
    {
        long baseEXP = 0;
        foreach (int i in containedLevels)
        {
            // For each floor, BaseExperience comes from the last entry of the main boss's
            // Difficulties array.
            baseEXP += LevelDataController.LDM.getMainBossByLevelId(i).Difficulties[LevelDataController.LDM.getMainBossByLevelId(i).Difficulties.Length-1].BaseExperience;
        }
        int CurrentTier = MonsterModManager.MMC.getChaosTierByLevelId(Id, isDungeon: true);

        // The hardcore multiplier is applied once to the sum, and Convert.ToInt64 rounds to the
        // nearest whole number. For example, a sum of 1000 with a multiplier of 1.25 gives 1250.
        baseEXP = Convert.ToInt64(baseEXP * UtilsManager.getHardcoreExpMulti(suggestedLevel,CurrentTier));

        

        return baseEXP;
    }
    /// <summary>
    /// Gives one floor's raw value without the hardcore multiplier that getAllEXP applies, so the
    /// floor values don't add up to getAllEXP.
    /// </summary>
    public long getBaseEXPByLevelIndex(int levelIndex)
    {
        long baseEXP = 0;
        int levelId = containedLevels[levelIndex];
        baseEXP += LevelDataController.LDM.getMainBossByLevelId(levelId).Difficulties[LevelDataController.LDM.getMainBossByLevelId(levelId).Difficulties.Length-1].BaseExperience;
        return baseEXP;
    }
    public long getAllEssenceEXP()
    {
        long baseEXP = 0;
        foreach (int i in containedLevels)
        {
            // Each floor's essence is BaseExperience times EssenceExpMulti, rounded before it is
            // added. For example, 1000 × 0.5 adds 500.
            baseEXP += Convert.ToInt64(LevelDataController.LDM.getMainBossByLevelId(i).Difficulties[LevelDataController.LDM.getMainBossByLevelId(i).Difficulties.Length - 1].BaseExperience * LevelDataController.LDM.getMainBossByLevelId(i).Difficulties[LevelDataController.LDM.getMainBossByLevelId(i).Difficulties.Length - 1].EssenceExpMulti);
        }
         int CurrentTier = MonsterModManager.MMC.getChaosTierByLevelId(Id, isDungeon: true);

            baseEXP = Convert.ToInt64(baseEXP * UtilsManager.getHardcoreExpMulti(suggestedLevel,CurrentTier));


        return baseEXP;
    }
    public long getBaseEssenceEXPByLevelIndex(int levelIndex)
    {
        long baseEXP = 0;
        int levelId = containedLevels[levelIndex];
        // Like getBaseEXPByLevelIndex, this floor value has no hardcore multiplier, unlike
        // getAllEssenceEXP.
        baseEXP += Convert.ToInt64(LevelDataController.LDM.getMainBossByLevelId(levelId).Difficulties[LevelDataController.LDM.getMainBossByLevelId(levelId).Difficulties.Length-1].BaseExperience * LevelDataController.LDM.getMainBossByLevelId(levelId).Difficulties[LevelDataController.LDM.getMainBossByLevelId(levelId).Difficulties.Length-1].EssenceExpMulti);
        return baseEXP;
    }

    public long getAllGold()
    {
        long baseGoldReturn = 0;
        foreach (int i in containedLevels)
        {
            // The gold amount comes from this dungeon's suggested level and is the same for
            // every floor; the total is floor count times that amount.
            int baseGold = OtherGameDataController.getBaseGoldRewardBySuggestedLevel(suggestedLevel);
            baseGoldReturn += baseGold;
        }

        return baseGoldReturn;
    }
    public long getGoldByLevelIndex(int levelIndex)
    {
        // The amount depends only on the dungeon's suggestedLevel, not on levelIndex. This matches
        // getAllGold, where each floor adds the same sum.
        int baseGold = OtherGameDataController.getBaseGoldRewardBySuggestedLevel(suggestedLevel);
        return baseGold;
    }
}
