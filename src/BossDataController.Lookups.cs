/*
 * Looks up boss definitions in a table parsed from a JSON resource, rescales a boss's
 * per-difficulty stats for the current game mode, and keeps one persistent controller instance in
 * BDM. On Awake the first instance registers itself, survives scene loads and loads the table. Any
 * later instance makes BDM reload the table and then destroys itself. The lookups scan this
 * instance's bossData, so they need the table loaded first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class BossDataController : MonoBehaviour
{
    public List<GameObject> ListOfBossModels = new List<GameObject>();

    /// <summary>
    /// Scans bosses in order and returns the first whose Key matches, or null if none does. With
    /// copy false the caller gets the stored object itself, so any change to it alters the loaded
    /// table. With copy true it gets a new Boss built from the stored one.
    /// </summary>
    public Boss getBossByKey(string Key, bool copy = false)
    {
        foreach (Boss item in bossData.Bosses)
        {
            if (item.Key == Key)
            {
                if (copy)
                {
                    return new Boss(item, true);
                }
                else
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first boss, in table order, whose depthLoot list holds the key; null when no
    /// boss lists it.
    /// </summary>
    public Boss getBossByArtifactKey(string artifactKey)
    {
        foreach (Boss item in bossData.Bosses)
        {
            foreach (string lootKey in item.depthLoot)
            {
                if (artifactKey == lootKey)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Changes every difficulty entry of inputBoss in place and returns the same object. Each call
    /// multiplies again, so two calls on one boss compound the scaling, and calling it on an
    /// uncopied boss also changes the table entry.
    /// </summary>
    public static Boss updateBossBaseStatsByGameMode(Boss inputBoss)
    {
        foreach (BossDifficultyData bdd in inputBoss.Difficulties)
        {
            // Base scaling for every mode, e.g. health 1000 becomes 800, spell power 100 becomes
            // 119, experience 100 becomes 117 and damage 200 becomes 213.
            bdd.BaseHealth = Convert.ToInt64(bdd.BaseHealth * 0.80f);
            bdd.BaseSpellPower = Mathf.RoundToInt(bdd.BaseSpellPower * 1.19f);
            bdd.BaseExperience = Mathf.RoundToInt(bdd.BaseExperience * 1.17f);
            var dmgMod = 1.065f;
            bdd.PhysicalDmg = Mathf.RoundToInt(bdd.PhysicalDmg * dmgMod);
            bdd.FireDmg = Mathf.RoundToInt(bdd.FireDmg * dmgMod);
            bdd.IceDmg = Mathf.RoundToInt(bdd.IceDmg * dmgMod);
            bdd.LightningDmg = Mathf.RoundToInt(bdd.LightningDmg * dmgMod);
            bdd.NemesisDmg = Mathf.RoundToInt(bdd.NemesisDmg * dmgMod);
            // Mode multipliers stack on the already scaled values. Modes other than these two keep
            // just the base scaling.
            if (PlayerDataController.PDM.currentPlayerData.gameMode == PlayerData.GameMode.Explorer)
            {
                bdd.BaseHealth = Convert.ToInt64(bdd.BaseHealth * GlobalConfigManager.EXPLORER_HEALTH_MULTI);
                bdd.BaseSpellPower = Mathf.RoundToInt(bdd.BaseSpellPower * GlobalConfigManager.EXPLORER_SPELLPOWER_MULTI);
                bdd.PhysicalDmg = Mathf.RoundToInt(bdd.PhysicalDmg * GlobalConfigManager.EXPLORER_DMG_MULTI);
                bdd.FireDmg = Mathf.RoundToInt(bdd.FireDmg * GlobalConfigManager.EXPLORER_DMG_MULTI);
                bdd.IceDmg = Mathf.RoundToInt(bdd.IceDmg * GlobalConfigManager.EXPLORER_DMG_MULTI);
                bdd.LightningDmg = Mathf.RoundToInt(bdd.LightningDmg * GlobalConfigManager.EXPLORER_DMG_MULTI);
                bdd.NemesisDmg = Mathf.RoundToInt(bdd.NemesisDmg * GlobalConfigManager.EXPLORER_DMG_MULTI);

            }
            else if (PlayerDataController.PDM.currentPlayerData.gameMode == PlayerData.GameMode.Hardcore)
            {
                bdd.BaseHealth = Convert.ToInt64(bdd.BaseHealth * GlobalConfigManager.HARDCORE_HEALTH_MULTI);
                bdd.BaseSpellPower = Mathf.RoundToInt(bdd.BaseSpellPower * GlobalConfigManager.HARDCORE_SPELLPOWER_MULTI);
                bdd.PhysicalDmg = Mathf.RoundToInt(bdd.PhysicalDmg * GlobalConfigManager.HARDCORE_DMG_MULTI);
                bdd.FireDmg = Mathf.RoundToInt(bdd.FireDmg * GlobalConfigManager.HARDCORE_DMG_MULTI);
                bdd.IceDmg = Mathf.RoundToInt(bdd.IceDmg * GlobalConfigManager.HARDCORE_DMG_MULTI);
                bdd.LightningDmg = Mathf.RoundToInt(bdd.LightningDmg * GlobalConfigManager.HARDCORE_DMG_MULTI);
                bdd.NemesisDmg = Mathf.RoundToInt(bdd.NemesisDmg * GlobalConfigManager.HARDCORE_DMG_MULTI);
            }
            // In the editor with DUMMY_BOSSES set, the test values from BDM's table replace the
            // scaled stats, but experience keeps its scaled value.
            if (Application.isEditor && GlobalConfigManager.GCM.DUMMY_BOSSES)
            {
                bdd.BaseHealth = BDM.bossData.BaseHealthTest;
                bdd.BaseAttackSpeed = BDM.bossData.BaseAttackSpeedTest;
                bdd.PhysicalDmg = BDM.bossData.BasePhysDamageTest;
                bdd.FireDmg = BDM.bossData.BaseFireDamageTest;
                bdd.IceDmg = BDM.bossData.BaseIceDamageTest;
                bdd.LightningDmg = BDM.bossData.BaseLightningDamageTest;
                bdd.NemesisDmg = BDM.bossData.BaseNemesisDamageTest;
                bdd.BaseSpellPower = BDM.bossData.BaseSpellPowerTest;
            }
        }
        return inputBoss;
    }

    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// Keeps a single controller alive across scene loads through the static BDM field.
    /// </summary>
    private void MakeThisTheOnlyGameManager()
    {
        //If there is no game manager...
        if (BDM == null)
        {
            //The next line keeps the game manager from being destroyed
            //when we load a new scene
            DontDestroyOnLoad(gameObject);

            BDM = this;
            RefreshBossData();
        }
        //if I'm not the main game manager...
        else if (BDM != this)
        {
            // The surviving instance reloads the data before this duplicate is destroyed.
            BDM.RefreshBossData();
            //Then destory me
            Destroy(gameObject);
        }
    }

    public void RefreshBossData()
    {
        /**
        *  Load the data from the resources folder
        *  and transfer the data to the current game
        *  manager so we can use it for the game
        */
        string jsonFileContentText = Resources.Load("GameData/Boss/BossData").ToString();

        // Replaces the whole table, so bosses returned earlier without copy no longer belong to
        // it.
        BDM.bossData = JsonUtility.FromJson<BossData>(jsonFileContentText);
        FillinBossInfo();
    }
}
