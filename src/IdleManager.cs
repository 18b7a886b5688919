/*
 * Grants chaos crystals over real time, both while the game runs and for time spent away, and
 * prices the EXP and gold chest upgrades. The first instance becomes IDM, survives scene loads and
 * loads idle data on creation. If the Sanguine Province save is cleared on insane and a last tick
 * is stored, it pays out crystals for the time away and then starts a once-a-second Tick. Each
 * tick writes the current UTC time into the player data, counts down chaosCrystalTimeLeft and
 * saves now and then, so the next launch can measure time away from that stamp. All state lives in
 * PlayerDataController.PDM.currentPlayerData, which must exist before these methods run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class IdleManager : MonoBehaviour
{
    public static IdleManager IDM;

    public bool ticking = false;

    // save configurations
    private int currentSave = 0;

    // idle and chest configurations
    public static int MAX_CHAOS_CRYSTAL_SECONDS = 1200;
    public static int MAXItemTime = 7200;
    private int maxOfflineEXP = 96;
    private int maxOfflineGold = 160;
    private int maxOfflineCC = 24;
    private int saveThreshold = 300;

    public static float EXPChestBaseCost = 10000;
    public static float EXPChestCostGrowth = 1.9f;

    public static float GoldChestBaseCost = 8000;
    public static float GoldChestCostGrowth = 1.5f;

    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (IDM == null)
        {
            DontDestroyOnLoad(gameObject);
            IDM = this;

            // also load player data
            LoadPlayerIdleData();
        }
        else if (IDM != this)
        {
            Destroy(gameObject);
        }
    }

    public void LoadPlayerIdleData()
    {
        // __If popup for Idle Exploring is enabled, not let user use this feature
        // __!!! if this piece of code moved to the awake reference to PlayerDataController will end up in null pointer exception
        if (PlayerDataController.PDM.getLevelSaveInfoByid((int)Constants.LevelIds.SANGUINE_PROVINCE) == null ||
            !PlayerDataController.PDM.getLevelSaveInfoByid((int)Constants.LevelIds.SANGUINE_PROVINCE).InsaneDone)
        {
            return;
        }

        // If the stored tick is later than now, the difference is negative and the method stops
        // here: nothing is granted and the ticker stays off.
        if (PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt != null &&
            PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt != string.Empty)
        {
            DateTime now = DateTime.UtcNow;
            DateTime lastTick = (DateTime)JsonUtility.FromJson<JsonDateTime>(PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt);
            double timeDiff = (now - lastTick).TotalSeconds;
            if (timeDiff < 0)
            {
                return;
            }
        }


        // A missing or empty stamp means there was no earlier tick, so neither the offline payout
        // nor the ticker starts from here.
        if (PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt != null &&
            PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt != String.Empty)
        {
            // backfill the old value
            backFillOldTick();
            
            startTick();
        }
    }

    private void backFillOldTick()
    {
        if (PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt == null)
        {
            return;
        }

        DateTime now = DateTime.UtcNow;
        DateTime lastTick = (DateTime)JsonUtility.FromJson<JsonDateTime>(PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt);
        double timeDiff = (now - lastTick).TotalSeconds;

        // now get computed
        int numChaosCrystal = Mathf.RoundToInt((float)timeDiff) / MAX_CHAOS_CRYSTAL_SECONDS;


        // Elapsed seconds are rounded, then integer-divided by 1200, so 5000 s gives 4 crystals.
        // The cap of 24 equals 8 hours away.
        if (numChaosCrystal > maxOfflineCC)
        {
            numChaosCrystal = maxOfflineCC;
        }

        if (numChaosCrystal > 0)
        {
            // reset is false so the running countdown is not refilled here; it is shortened
            // further down instead.
            giveChaosCrystal(numChaosCrystal, false);

            // pop the fugging message
            Scene scene = SceneManager.GetActiveScene();
            GameObject[] roots = scene.GetRootGameObjects();
            // Only root objects named ModalCanvas are searched. If that canvas has no
            // IdleExploreModal, the loop stops without showing anything, although the crystals
            // have already been granted.
            foreach (GameObject root in roots)
            {
                if (root.name == "ModalCanvas")
                {
                    if (!root.transform.Find("IdleExploreModal"))
                    {
                        break;
                    }
                    root.transform.Find("IdleExploreModal").transform.Find("ChaosCrystalContainer").transform.Find("Text").GetComponent<Text>()
                        .text = numChaosCrystal.ToString();
                    root.transform.Find("IdleExploreModal").gameObject.SetActive(true);
                    root.transform.Find("ModalDisabledOverlay").gameObject.SetActive(true);
                }
            }
        }

        // subtract the current player's time left
        int timeDiffModulo = Mathf.RoundToInt((float)timeDiff) % MAX_CHAOS_CRYSTAL_SECONDS;
        // The seconds left over past the last full 1200 come off the countdown, even when no
        // crystal was granted. For example, 5000 s leaves 200, so a countdown of 1200 becomes
        // 1000. If the countdown drops to 0 or below, the next Tick grants a crystal.
        PlayerDataController.PDM.currentPlayerData.chaosCrystalTimeLeft = PlayerDataController.PDM.currentPlayerData.chaosCrystalTimeLeft - timeDiffModulo;

    }

    #region Player tick logic 
    public void startTick()
    {
        // This guard stops Tick from being scheduled twice, which would run it twice per second.
        if (ticking)
        {
            return;
        }
        // The first call comes one second from now, then one every second. InvokeRepeating finds
        // Tick by its name, so renaming the method stops the ticks.
        InvokeRepeating("Tick", 1, 1);
        ticking = true;
    }

    public void Tick()
    {
        // __If popup for Idle Exploring is enabled, not let user use this feature
        // __!!! if this piece of code moved to the awake reference to PlayerDataController will end up in null pointer exception
        if (PlayerDataController.PDM.getLevelSaveInfoByid((int)Constants.LevelIds.SANGUINE_PROVINCE) == null ||
            !PlayerDataController.PDM.getLevelSaveInfoByid((int)Constants.LevelIds.SANGUINE_PROVINCE).InsaneDone)
        {
            return;
        }

        // Written on every tick that passes the gate; this stamp is what the next launch reads to
        // work out the time away.
        PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt = JsonUtility.ToJson((JsonDateTime)DateTime.UtcNow);


        PlayerDataController.PDM.currentPlayerData.chaosCrystalTimeLeft -= 1;
        // When the countdown reaches 0, one crystal is granted and the countdown is refilled to
        // 1200.
        if (PlayerDataController.PDM.currentPlayerData.chaosCrystalTimeLeft <= 0)
        {
            giveChaosCrystal(1, true);
        }

        // and save at every 300
        if (currentSave == saveThreshold)
        {
            PlayerDataController.PDM.SavePlayerData();
            currentSave = 0;
        } else
        {
            currentSave++;
        }
    }
    #endregion

    /// <summary>
    /// Adds the crystals through PDM and, when reset is true, restarts the countdown at the full
    /// 1200 seconds.
    /// </summary>
    public void giveChaosCrystal(int count= 1, bool reset= true)
    {
        PlayerDataController.PDM.addChaosCrystal(count);
        if (reset)
        {
            PlayerDataController.PDM.currentPlayerData.chaosCrystalTimeLeft = MAX_CHAOS_CRYSTAL_SECONDS;
        }
    }

    #region EXP related
    public float getEXPExploreRewardMultiplier()
    {
        int currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        // Grows linearly with level: level 10 gives 8.6 + 9 = 17.6.
        return (float)(8.6 + 0.9f * currentLevel);
    }

    public long getEXPExploreRewardForCurrentLevel()
    {
        int currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        // The multiplier times the level, less 13 per level: level 10 gives 176 - 130 = 46.
        return Convert.ToInt64(getEXPExploreRewardMultiplier() * currentLevel - 13 * currentLevel);
    }

    public float getGoldExploreRewardMultiplier()
    {
        int currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        // The level plus 1.56: level 10 gives 11.56.
        return (float)(1.56 + currentLevel);
    }

    public long getEXPChestUpgradeCost()
    {
        // Grows by a factor of 1.9 per chest level and is rounded: level 0 costs 10000, and level
        // 2 costs 10000 × 3.61 = 36100.
        long finalCost = Convert.ToInt64(Mathf.Round(IdleManager.EXPChestBaseCost * Mathf.Pow(EXPChestCostGrowth, PlayerDataController.PDM.currentPlayerData.expChestLevel)));
        return finalCost;
    }

    public long getGoldChestUpgradeCost()
    {
        // Same shape with base 8000 and growth 1.5: level 3 costs 8000 × 3.375 = 27000.
        long finalCost = Convert.ToInt64(Mathf.Round(IdleManager.GoldChestBaseCost * Mathf.Pow(GoldChestCostGrowth, PlayerDataController.PDM.currentPlayerData.goldChestLevel)));
        return finalCost;
    }
    #endregion
}
