/*
 * Keeps the game's level catalogue in a persistent singleton. The first instance to wake survives
 * scene loads, parses the LevelData JSON from Resources and prepares every level and dungeon.
 * Preparation attaches an environment-setup handler to each Level and Dungeon; the handler clears
 * the battle manager's active background children and instantiates a prefab chosen by environment
 * type. It also resolves each difficulty's boss and minion keys into Boss objects from
 * BossDataController.BDM, and hooks a map-fragment reward onto one level. The other methods are
 * linear searches over the Levels, DungeonLevels and Dungeons arrays, plus the selected difficulty
 * and a guardian-progress check, mostly read and written through the static LDM.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using DG.Tweening;


// GameObject levelData
// Game Launch, setup the
// Script to stick on empty object
// Manager scripts that stores the levelData


public class LevelDataController : MonoBehaviour {

    /// <summary>
    /// Each LoadLevelData call replaces this catalogue wholesale. Any reference to its arrays taken
    /// earlier still points at the previous objects.
    /// </summary>
    public LevelData levelData;
    public Level CurrentLevel;
    public Dungeon CurrentDungeon;
    /// <summary>
    /// Written and read only through LDM, by setDifficultyOnCurrentLevel and getCurrentDifficulty.
    /// </summary>
    public Level.DifficultyData currentSelectedDifficulty;
    public ScreenManager ScreenManager;
    // THIS IS THE LEVEL DATA THAT WOULD BE USED THROUGH OUT THE GAME

    //debug stuff
    /// <summary>
    /// debugger to manually inject what the dark altar is
    /// </summary>
    public OtherGameDataController.DarkAltarType DAType = OtherGameDataController.DarkAltarType.Edwin;

    /// <summary>
    /// Singletons 
    /// </summary>
    // STATIC MANAGER
    public static LevelDataController LDM;

    /// <summary>
    /// The environment-setup handlers pick from these prefabs. DEFAULT is the fallback for any
    /// environment type other than SOUL and BIO.
    /// </summary>
    [Header("BACKGROUND PREFAB")]
    public GameObject SC_BackgroundPrefab;
    public GameObject CR_BackgroundPrefab;
    public GameObject DEFAULT_BackgroundPrefab;
    public GameObject SOUL_BackgroundPrefab;
    public GameObject BIO_BackgroundPrefab;

    static Level.OnEnvironementSetup onEnvironementSetup_Bytefang;
    static Level.OnAcquireMaterialHandler onAcquireMat_TombGuardian;

    static Dungeon.OnEnvironementSetup onEnvironementSetup_Dungeon;


    // Awake function from Unity's MonoBehavior
    [Obsolete]
    void Awake () {
        MakeThisTheOnlyGameManager ();
    }

    [Obsolete]
    void MakeThisTheOnlyGameManager () {
        // The first instance becomes LDM and is kept alive with DontDestroyOnLoad. LDM must be
        // assigned before LoadLevelData runs, because that method writes through LDM rather than
        // this.
        if (LDM == null) // if there is no value for the static manager
        {
            DontDestroyOnLoad(this.gameObject);
            LDM = this; // this becomes the static manager 
            LoadLevelData();
        }
        else if(LDM != this)
        {
            // A later duplicate first reloads the JSON into the surviving LDM and then destroys
            // itself. Each scene that holds another copy therefore rebuilds levelData, with
            // freshly parsed objects and newly attached handlers.
            LoadLevelData();
            Destroy(this.gameObject); // destroy game object because there's already an existing STATIC exists
        }

    }


    [Obsolete]
    public void LoadLevelData()
    {
        // Here Resources.Load yields a TextAsset, and its ToString gives the JSON text. If the
        // asset is absent, Load returns null and this line throws.
        string levelDataJson = Resources.Load("GameData/Level/LevelData").ToString();
        LDM.levelData = JsonUtility.FromJson<LevelData>(levelDataJson);

        
        // Regular and dungeon levels get the same preparation. Dungeons themselves only receive
        // the environment handler, in loadSingleDungeon.
        foreach (Level level in LDM.levelData.Levels)
        {
            loadSingleLevel(level);
        }

        foreach (Level level in LDM.levelData.DungeonLevels)
        {
            loadSingleLevel(level);
        }

        List<Dungeon> dRooms = new List<Dungeon>(LDM.levelData.Dungeons);
        LDM.levelData.Dungeons = dRooms.ToArray();

        foreach (Dungeon Dungeon in LDM.levelData.Dungeons)
        {
            loadSingleDungeon(Dungeon);
        }


        

    }


    public void loadSingleLevel(Level level)
    {

        // For a depth room whose current depth room has a level, that level replaces the catalogue
        // entry with the same Id in Levels. The method then returns without attaching handlers or
        // resolving bosses on either object.
        if (level.isDepthRoom && DepthDataManager.currentDepth != null && DepthDataManager.currentDepth.currentRoom != null
            && DepthDataManager.currentDepth.currentRoom.level != null)
        {
            LDM.setLevelbyId(level.Id, DepthDataManager.currentDepth.currentRoom.level);
            return;
        }


        // [ 2 ] setting up the Environment
        level.OnEnvSetup += (currentLevel, battleManager) =>
        {
            // Each call adds one more handler. LoadLevelData always works on freshly parsed
            // objects, so each Level ends up with exactly one from this line.
            OnEnvironmentSetup_General(currentLevel, battleManager);
        };


        foreach (LevelDifficultyData difficultySetting in level.Difficulties)
        {


            // Only level Id 1, and only while iterating its Normal difficulty entry, gets the Bone
            // Knight reward hook. The hook is subscribed once for each Normal entry found.
            if (level.Id == 1 && difficultySetting.Difficulty == Level.DifficultyData.Normal)
            {
                level.OnAcquireMaterialEvent += (Level.DifficultyData difficultyInput) =>
                {
                    return OnAcquireMat_BoneKnight(difficultyInput);
                };
            }






            // Every boss whose Key matches is appended, so a key matching several bosses adds all
            // of them and a key matching none adds nothing. BossesObj must already be a non-null
            // list. Example: Bosses ["A","B"] with only A defined gives BossesObj [A].
            foreach (string bossKeyInLevelArray in difficultySetting.Bosses)
            {
                foreach (Boss boss in BossDataController.BDM.bossData.Bosses)
                {
                    if (boss.Key == bossKeyInLevelArray)
                    {
                        difficultySetting.BossesObj.Add(boss);
                    }
                }
            }
            // Minions may be absent in the JSON, so it is checked for null. Resolution then
            // mirrors the boss loop, filling MinionsObj.
            if (difficultySetting.Minions != null && difficultySetting.Minions.Count > 0)
            {
                foreach (string bossKeyInLevelArray in difficultySetting.Minions)
                {
                    foreach (Boss boss in BossDataController.BDM.bossData.Bosses)
                    {
                        if (boss.Key == bossKeyInLevelArray)
                        {
                            difficultySetting.MinionsObj.Add(boss);
                        }
                    }
                }
            }


        }
    }

    void loadSingleDungeon(Dungeon dungeon)
    {
        // Dungeons only get the environment handler; no difficulty or boss resolution happens for
        // them here.
        dungeon.OnEnvSetup += (currentDungeon, battleManager) =>
        {
            OnEnvironmentSetup_GenderalDungeon(currentDungeon, battleManager);
        };
    }




    /// <summary>
    /// Static so it can serve as an event handler without an instance. It reaches the prefabs
    /// through LDM, so the singleton must exist when a battle sets up its environment.
    /// </summary>
    public static void OnEnvironmentSetup_General(Level currentLevel, BattleManager battlemanager)
    {
        //I will have to clean the battlemanager's
        foreach (Transform cleanBackGroundChild in battlemanager.EnvironmentBkg.transform)
        {
            // Inactive children of EnvironmentBkg are left in place; only active ones are
            // destroyed. Unity's Destroy takes effect at the end of the frame, so looping over the
            // children while calling it does not disturb the loop.
            if (!cleanBackGroundChild.gameObject.activeInHierarchy)
                continue;

            Destroy(cleanBackGroundChild.gameObject);
        }




        // Any EnvBackGround other than SOUL or BIO falls back to the default prefab.
        var prefab = LDM.DEFAULT_BackgroundPrefab;

        if (currentLevel.EnvBackGround == Level.EnvBkg.SOUL)
        {
            prefab = LDM.SOUL_BackgroundPrefab;
        }
        else if (currentLevel.EnvBackGround == Level.EnvBkg.BIO)
        {
            // BIO also starts LightManager.ChangeLightTo on the mainLight, with 0.3f and 3f. The
            // coroutine is owned by battlemanager, so it stops if that object is disabled or
            // destroyed.
            battlemanager.StartCoroutine(LightManager.ChangeLightTo(battlemanager.mainLight, 0.3f, 3f));
            prefab = LDM.BIO_BackgroundPrefab;
        }

        //create new one
        GameObject newBKG = Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
        // worldPositionStays false keeps the zero position as a local one, so the background sits
        // at the parent's origin rather than at world origin.
        newBKG.gameObject.transform.SetParent(battlemanager.EnvironmentBkg.transform, false);
    }

    /// <summary>
    /// Same steps as OnEnvironmentSetup_General, keyed on Dungeon.EnvBkg instead of Level.EnvBkg.
    /// Keep the two in step when changing either.
    /// </summary>
    public static void OnEnvironmentSetup_GenderalDungeon(Dungeon currentDungeon, BattleManager battlemanager)
    {
        //I will have to clean the battlemanager's
        foreach (Transform cleanBackGroundChild in battlemanager.EnvironmentBkg.transform)
        {
            if (!cleanBackGroundChild.gameObject.activeInHierarchy)
                continue;

            Destroy(cleanBackGroundChild.gameObject);
        }




        var prefab = LDM.DEFAULT_BackgroundPrefab;

        if (currentDungeon.EnvBackGround == Dungeon.EnvBkg.SOUL)
        {
            prefab = LDM.SOUL_BackgroundPrefab;
        }
        else if (currentDungeon.EnvBackGround == Dungeon.EnvBkg.BIO)
        {
            battlemanager.StartCoroutine(LightManager.ChangeLightTo(battlemanager.mainLight, 0.3f, 3f));
            prefab = LDM.BIO_BackgroundPrefab;
        }

        //create new one
        GameObject newBKG = Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
        newBKG.gameObject.transform.SetParent(battlemanager.EnvironmentBkg.transform, false);
    }

    


    /// <summary>
    /// Reward hook for level 1. It returns one MAP_FRAGMENT_HAVEN only for Normal difficulty and
    /// only while the player owns zero of them. In every other case it returns an empty list, so
    /// the fragment is never offered once one is held.
    /// </summary>
    public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMat_BoneKnight(Level.DifficultyData difficulty)
    {
        List<OtherGameDataController.MaterialAcquiredData> ListOfMaterial = new List<OtherGameDataController.MaterialAcquiredData>();

        if (difficulty == Level.DifficultyData.Normal)
        {
            if (MaterialDataController.MATDM.getMaterialOwnedByKey("MAP_FRAGMENT_HAVEN") == 0)
            {
                ListOfMaterial.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_HAVEN", 1)); //make a base function to do it
            }
        }



        return ListOfMaterial;
    }

    /// <summary>
    /// Both accessors go through LDM, so calling them on any instance reads or writes the
    /// singleton's selection.
    /// </summary>
    public void setDifficultyOnCurrentLevel(Level.DifficultyData difficulty)
    {
        LDM.currentSelectedDifficulty = difficulty;
    }

    public Level.DifficultyData getCurrentDifficulty()
    {
        return LDM.currentSelectedDifficulty;
    }



    /// <summary>
    /// Searches Levels only, not DungeonLevels. Returns the first match, or null.
    /// </summary>
    public Level getLevelbyId(int id)
    {
        foreach (Level level in LDM.levelData.Levels)
        {
            if (level.Id == id)
            {
                return level;
            }
        }

        return null;
    }

    /// <summary>
    /// Sets levelOverride
    /// </summary>
    /// <param name="id"></param>
    /// <param name="levelOverride"></param>
    public void setLevelbyId(int id, Level levelOverride)
    {
        // When no Id matches, currentIndex ends equal to Levels.Length and the bound check skips
        // the write. Example: ids [1,2,3] with id 5 gives index 3 and nothing is replaced; id 2
        // gives index 1.
        int currentIndex = 0;
        foreach (Level level in LDM.levelData.Levels)
        {
            if (level.Id == id)
            {
                break;
            }
            currentIndex++;
        }

        if (currentIndex < LDM.levelData.Levels.Length)
        {
            LDM.levelData.Levels[currentIndex] = levelOverride;
        }
    }

    /// <summary>
    /// getDungeonbyKey and getDungeonbyId are linear scans over Dungeons. Each returns the first
    /// match, or null when none matches.
    /// </summary>
    public Dungeon getDungeonbyKey(string key)
    {
        foreach (Dungeon Dungeon in LDM.levelData.Dungeons)
        {
            if (Dungeon.Key == key)
            {
                return Dungeon;
            }
        }

        return null;
    }

    public Dungeon getDungeonbyId(int id)
    {
        foreach (Dungeon Dungeon in LDM.levelData.Dungeons)
        {
            if (Dungeon.Id == id)
            {
                return Dungeon;
            }
        }

        return null;
    }

    /// <summary>
    /// Scans DungeonLevels, which getLevelbyId does not search.
    /// </summary>
    public Level getDungeonLevelbyId(int id)
    {
        foreach (Level level in LDM.levelData.DungeonLevels)
        {
            if (level.Id == id)
            {
                return level;
            }
        }

        return null;
    }

    /// <summary>
    /// isDungeon is not used as of right now, because there's no other way of finding duplicate keys in all different levelDatas (I assume all keys are unique)
    /// </summary>
    /// <param name="bossKey"></param>
    /// <param name="isDungeon"></param>
    /// <returns></returns>
    public Level getLevelContainingBoss(string bossKey, bool isDungeon = false)
    {
        // DungeonLevels are searched before Levels, so a key present in both returns the dungeon
        // level. Bosses must be non-null on every difficulty.
        foreach (Level level in levelData.DungeonLevels)
        {
            foreach (LevelDifficultyData levelDifficulty in level.Difficulties)
            {
                // Minions may be null in the data, so it is checked before being searched.
                if (levelDifficulty.Bosses.Contains(bossKey) || (levelDifficulty.Minions != null && levelDifficulty.Minions.Contains(bossKey)))
                {
                    return level;
                }
            }
        }

        foreach (Level level in levelData.Levels)
        {
            foreach (LevelDifficultyData levelDifficulty in level.Difficulties)
            {
                if (levelDifficulty.Bosses.Contains(bossKey) || (levelDifficulty.Minions != null && levelDifficulty.Minions.Contains(bossKey)))
                {
                    return level;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Only regular levels are searched, and Loot must be non-null on every difficulty.
    /// </summary>
    public Level getLevelContainingArtifact(string artifactKey)
    {
        foreach (Level level in levelData.Levels)
        {
            foreach (LevelDifficultyData levelDifficulty in level.Difficulties)
            {
                if (levelDifficulty.Loot.Contains(artifactKey))
                {
                    return level;
                }
            }
        }

        return null;
    }


    /// <summary>
    /// Dungeons hold Loot directly rather than per difficulty. The first dungeon listing the key is
    /// returned.
    /// </summary>
    public Dungeon getDungeonContainingArtifact(string artifactKey)
    {
        foreach (Dungeon d in levelData.Dungeons)
        {
            if (d.Loot.Contains(artifactKey))
            {
                return d;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first boss flagged UI_MAP_HEAD_IS_MAIN_BOSS, scanning difficulties in order. It
    /// reads BossesObj, which in the code shown is filled by loadSingleLevel, so a level whose
    /// bosses were not resolved there yields null.
    /// </summary>
    public Boss getMainBossByLevelId(int id, bool isDungeon = false, Level levelOverride = null)
    {
        if (isDungeon)
        {
            foreach (Level level in levelData.DungeonLevels)
            {
                if (level.Id == id)
                {
                    foreach (LevelDifficultyData difficulty in level.Difficulties)
                    {
                        foreach (Boss b in difficulty.BossesObj)
                        {
                            if (b.UI_MAP_HEAD_IS_MAIN_BOSS)
                            {
                                return b;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // For a non-dungeon lookup with levelOverride given, that level is searched instead of
            // the catalogue and id is ignored.
            if (levelOverride != null)
            {
                foreach (LevelDifficultyData difficulty in levelOverride.Difficulties)
                {
                    foreach (Boss b in difficulty.BossesObj)
                    {
                        if (b.UI_MAP_HEAD_IS_MAIN_BOSS)
                        {
                            return b;
                        }
                    }
                }
            }
            else
            {
                foreach (Level level in levelData.Levels)
                {
                    if (level.Id == id)
                    {
                        foreach (LevelDifficultyData difficulty in level.Difficulties)
                        {
                            foreach (Boss b in difficulty.BossesObj)
                            {
                                if (b.UI_MAP_HEAD_IS_MAIN_BOSS)
                                {
                                    return b;
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike getLevelContainingBoss, isDungeon here selects which single array is searched.
    /// </summary>
    public Level getLevelContainingBossSpecificType(string bossKey, bool isDungeon = false)
    {
        if (isDungeon)
        {
            foreach (Level level in levelData.DungeonLevels)
            {

                foreach (LevelDifficultyData levelDifficulty in level.Difficulties)
                {
                    if (levelDifficulty.Bosses.Contains(bossKey) || (levelDifficulty.Minions != null && levelDifficulty.Minions.Contains(bossKey)))
                    {
                        return level;
                    }
                }
            }
        }
        else
        {
            foreach (Level level in levelData.Levels)
            {

                foreach (LevelDifficultyData levelDifficulty in level.Difficulties)
                {
                    if (levelDifficulty.Bosses.Contains(bossKey) || (levelDifficulty.Minions != null && levelDifficulty.Minions.Contains(bossKey)))
                    {
                        return level;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Counts save entries whose LevelId is in GUARDIANS_LEVEL_IDS with NormalDone set; five or
    /// more returns true. Example: five distinct guardian levels completed on Normal gives 5, true;
    /// with one missing it gives 4, false. Two save entries for the same level would both count.
    /// </summary>
    public bool hasDefeatedAllGuardians()
    {
        int guardianCount = 0;

        // With no loaded player data the check reports false instead of throwing.
        if (PlayerDataController.PDM.currentPlayerData == null)
        {
            return false;
        }

        foreach (LevelCompleteionSaveInfo levelInfo in PlayerDataController.PDM.currentPlayerData.LevelSaveData)
        {
            if (GlobalConfigManager.GUARDIANS_LEVEL_IDS.Contains(levelInfo.LevelId) && levelInfo.NormalDone)
            {
                guardianCount += 1;
            }
        }
        if (guardianCount >= 5)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns a new list in catalogue order, empty when no level has that zone.
    /// </summary>
    public List<Level> getLevelsbyZoneId(int zoneId)
    {
        List<Level> listOfLevels = new List<Level>();

        foreach (Level level in levelData.Levels)
        {
            if (level.Zone == zoneId)
            {
                listOfLevels.Add(level);
            }
        }

        return listOfLevels;
    }

}
