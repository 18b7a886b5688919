/*
 * Loads the blessing definitions from a JSON resource into a single persistent manager and
 * attaches each known blessing's behaviour to its events by key. The player's chosen blessings are
 * kept as a list of keys in saved player data. Awake makes the first instance the shared
 * BLESSING_M and starts loading; getBlessingByKey and the save-list helpers all read that shared
 * instance, so they depend on the load having run. The static OnEquip_ methods shift global
 * multipliers in OtherGameDataController by fixed amounts, while the OnPostEngage_ methods change
 * the bosses of the BattleManager passed in.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlessingManager : MonoBehaviour
{
    /// <summary>
    /// Filled by loadBlessingCO and read through BLESSING_M by every lookup.
    /// </summary>
    public BlessingData blessingData;
    /// <summary>
    /// Shared instance; the first manager to wake claims it and survives scene loads.
    /// </summary>
    public static BlessingManager BLESSING_M;

    public Sprite AngelicBlessingSprite;
    public Sprite DemonicBlessingSprite;
    public Sprite RevitalizeIcon;


    /// <summary>
    /// Stored on each Blessing and used to pick, count or remove saved blessings by side.
    /// </summary>
    public enum BlessingCategory { ANGEL, DEVIL };


    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// The first manager claims BLESSING_M, is kept across scene loads and starts loading; any
    /// later copy destroys its own GameObject, so loading happens once. StartCoroutine runs the
    /// body up to its only yield at once, so the data is loaded and wired before Awake returns.
    /// </summary>
    private void MakeThisTheOnlyGameManager()
    {
        if (BLESSING_M == null)
        {
            DontDestroyOnLoad(gameObject);
            BLESSING_M = this;
            StartCoroutine(loadBlessingCO());
        }
        else if (BLESSING_M != this)
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {

   
    }

    public IEnumerator loadBlessingCO()
    {
        // Resources.Load returns the TextAsset at this path, and its ToString gives the file text;
        // if no asset exists the call returns null and this line throws.
        string dataAsJson = Resources.Load("GameData/Blessing/BlessingData").ToString();

        // Assigned through BLESSING_M, which is this instance when called from
        // MakeThisTheOnlyGameManager.
        BLESSING_M.blessingData = JsonUtility.FromJson<BlessingData>(dataAsJson);


        // Keys are compared exactly, case included; a blessing whose key matches none of these
        // branches keeps empty events.
        foreach (Blessing blessingItem in this.blessingData.Blessings)
        {
            if (blessingItem.Key == "FORTITUDE")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_B_A_FORTITUDE(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "SWIFT")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_B_A_SWIFT(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "RUTHLESS")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_B_A_RUTHLESS(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "BLESSED")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_B_A_BLESSED(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "REVITALIZE")
            {
                // REVITALIZE and BEASTLY also subscribe to OnPostEngage, which changes the bosses
                // of the battle passed in rather than global values.
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_REVITALIZE(blessingInput, battleManager);
                });
                blessingItem.OnPostEngage += new Blessing.OnPostEngageEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnPostEngage_REVITALIZE(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "DARKNESS")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_DARKNESS(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "FEAR")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_FEAR(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "BANEFUL")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_BANEFUL(blessingInput, battleManager);
                });
            }
            else if (blessingItem.Key == "BEASTLY")
            {
                blessingItem.OnEquip += new Blessing.OnEquipEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnEquip_BEASTLY(blessingInput, battleManager);
                });
                blessingItem.OnPostEngage += new Blessing.OnPostEngageEventHandler((Blessing blessingInput, BattleManager battleManager) =>
                {
                    OnPostEngage_BEASTLY(blessingInput, battleManager);
                });
            }
        }
            // The single yield only ends the coroutine; all the work is done before it.
            yield return null;
    }

    /// <summary>
    /// Linear search returning the first blessing with this key, or null; it reads BLESSING_M
    /// rather than this instance.
    /// </summary>
    public Blessing getBlessingByKey(string key)
    {


        foreach (Blessing blessingItem in BLESSING_M.blessingData.Blessings)
        {
            if (blessingItem.Key == key)
            {
                return blessingItem;
            }
        }
        return null;
    }

    /// <summary>
    /// Shuffles the array DeepClone returns, then returns the first blessing of the given category
    /// in that order, or null if the category has none.
    /// </summary>
    public Blessing getRandomBlessingByCategory(BlessingCategory category)
    {
        Blessing[] COPYBlessings = PlayerDataController.DeepClone(BLESSING_M.blessingData.Blessings);
        IListExtensions.Shuffle<Blessing>(COPYBlessings);
        foreach (Blessing blessingItem in COPYBlessings)

        {
            if (blessingItem.Category == category)
            {
                return blessingItem;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts saved keys whose blessing is in the category; a key saved twice counts twice. Every
    /// saved key must exist in the loaded data: for an unknown key getBlessingByKey returns null
    /// and reading Category throws.
    /// </summary>
    public int getNumSavedBlessingByCategory(BlessingCategory category)
    {
        int count = 0;
        foreach (string blessingKey in PlayerDataController.PDM.currentPlayerData.savedBlessingInfo)
        {
            if (getBlessingByKey(blessingKey).Category == category)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Builds a new list holding only keys from other categories, in their saved order, then
    /// replaces the saved list and writes it. With saved keys [A1, D1, A2] where A1 and A2 are
    /// ANGEL, removing ANGEL leaves [D1]. Every saved key must exist in the loaded data, as in
    /// getNumSavedBlessingByCategory.
    /// </summary>
    public void removeAllBlessingByCategory(BlessingCategory category)
    {
        List<string> blessingsToSave = new List<string>();

        foreach (string blessingKey in PlayerDataController.PDM.currentPlayerData.savedBlessingInfo)
        {
            if (getBlessingByKey(blessingKey).Category != category)
            {
                blessingsToSave.Add(blessingKey);
            }
        }

        PlayerDataController.PDM.currentPlayerData.savedBlessingInfo = blessingsToSave;
        PlayerDataController.PDM.SavePlayerData();

    }

    /// <summary>
    /// Empties the saved list in place and writes player data.
    /// </summary>
    public void cleanseALLBlessings()
    {
        PlayerDataController.PDM.currentPlayerData.savedBlessingInfo.Clear();
        PlayerDataController.PDM.SavePlayerData();
    }

    /// <summary>
    /// Appends without checking for duplicates, so the same key can be saved more than once; each
    /// call writes player data.
    /// </summary>
    public void saveBlessing(string key)
    {

        PlayerDataController.PDM.currentPlayerData.savedBlessingInfo.Add(key);
        PlayerDataController.PDM.SavePlayerData();

    }

    /// <summary>
    /// Each OnEquip_ method adds fixed amounts to global multipliers and does not check whether
    /// they were already applied, so calls stack: with expMulti at 1.0, two FORTITUDE calls leave
    /// 1.1. FORTITUDE raises every class's HP multiplier and lowers its Fire, Ice and Lightning
    /// DmgTaken, all by 0.05.
    /// </summary>
    public static void OnEquip_B_A_FORTITUDE(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.currentTankHPMulti = OtherGameDataController.currentTankHPMulti + 0.05f;
        OtherGameDataController.currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti + 0.05f;
        OtherGameDataController.currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti + 0.05f;
        OtherGameDataController.currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti + 0.05f;
        OtherGameDataController.TankFireDmgTaken = OtherGameDataController.TankFireDmgTaken - 0.05f;
        OtherGameDataController.BerzerkerFireDmgTaken = OtherGameDataController.BerzerkerFireDmgTaken - 0.05f;
        OtherGameDataController.RangerFireDmgTaken = OtherGameDataController.RangerFireDmgTaken - 0.05f;
        OtherGameDataController.HealerFireDmgTaken = OtherGameDataController.HealerFireDmgTaken - 0.05f;
        OtherGameDataController.TankIceDmgTaken = OtherGameDataController.TankIceDmgTaken - 0.05f;
        OtherGameDataController.BerzerkerIceDmgTaken = OtherGameDataController.BerzerkerIceDmgTaken - 0.05f;
        OtherGameDataController.RangerIceDmgTaken = OtherGameDataController.RangerIceDmgTaken - 0.05f;
        OtherGameDataController.HealerIceDmgTaken = OtherGameDataController.HealerIceDmgTaken - 0.05f;
        OtherGameDataController.TankLightningDmgTaken = OtherGameDataController.TankLightningDmgTaken - 0.05f;
        OtherGameDataController.BerzerkerLightningDmgTaken = OtherGameDataController.BerzerkerLightningDmgTaken - 0.05f;
        OtherGameDataController.RangerLightningDmgTaken = OtherGameDataController.RangerLightningDmgTaken - 0.05f;
        OtherGameDataController.HealerLightningDmgTaken = OtherGameDataController.HealerLightningDmgTaken - 0.05f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.05f;

    }
    /// <summary>
    /// Same HP and exp steps as FORTITUDE, but with a 0.05 cut to every class's AttackSpdMulti
    /// instead of the damage-taken changes.
    /// </summary>
    public static void OnEquip_B_A_SWIFT(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.currentTankHPMulti = OtherGameDataController.currentTankHPMulti + 0.05f;
        OtherGameDataController.currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti + 0.05f;
        OtherGameDataController.currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti + 0.05f;
        OtherGameDataController.currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti + 0.05f;
        OtherGameDataController.currentTankAttackSpdMulti = OtherGameDataController.currentTankAttackSpdMulti - 0.05f;
        OtherGameDataController.currentBerzerkerAttackSpdMulti = OtherGameDataController.currentBerzerkerAttackSpdMulti - 0.05f;
        OtherGameDataController.currentHealerAttackSpdMulti = OtherGameDataController.currentHealerAttackSpdMulti - 0.05f;
        OtherGameDataController.currentRangerAttackSpdMulti = OtherGameDataController.currentRangerAttackSpdMulti - 0.05f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.05f;

    }
    /// <summary>
    /// Crit chance rises by 0.03 and the crit damage multiplier by 0.2 for all four classes; a base
    /// crit chance of 0.05 becomes 0.08.
    /// </summary>
    public static void OnEquip_B_A_RUTHLESS(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.baseCritChanceTank = OtherGameDataController.baseCritChanceTank + 0.03f;
        OtherGameDataController.baseCritChanceBerzerker = OtherGameDataController.baseCritChanceBerzerker + 0.03f;
        OtherGameDataController.baseCritChanceRanger = OtherGameDataController.baseCritChanceRanger + 0.03f;
        OtherGameDataController.baseCritChanceHealer = OtherGameDataController.baseCritChanceHealer + 0.03f;
        OtherGameDataController.baseCritDamangeMultiTank = OtherGameDataController.baseCritDamangeMultiTank + 0.2f;
        OtherGameDataController.baseCritDamangeMultiBerzerker = OtherGameDataController.baseCritDamangeMultiBerzerker + 0.2f;
        OtherGameDataController.baseCritDamangeMultiRanger = OtherGameDataController.baseCritDamangeMultiRanger + 0.2f;
        OtherGameDataController.baseCritDamangeMultiHealer = OtherGameDataController.baseCritDamangeMultiHealer + 0.2f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.05f;

    }
    /// <summary>
    /// Only HP multipliers and heal power change, each by 0.05, along with the 0.05 exp step.
    /// </summary>
    public static void OnEquip_B_A_BLESSED(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.currentTankHPMulti = OtherGameDataController.currentTankHPMulti + 0.05f;
        OtherGameDataController.currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti + 0.05f;
        OtherGameDataController.currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti + 0.05f;
        OtherGameDataController.currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti + 0.05f;
        OtherGameDataController.currentHealPowerMulti = OtherGameDataController.currentHealPowerMulti + 0.05f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.05f;

    }

    /// <summary>
    /// Adds 0.1 to each class's Fire, Ice and Lightning damage multiplier on top of the 0.05 HP and
    /// exp steps.
    /// </summary>
    public static void OnEquip_B_A_FURY(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.currentTankHPMulti = OtherGameDataController.currentTankHPMulti + 0.05f;
        OtherGameDataController.currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti + 0.05f;
        OtherGameDataController.currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti + 0.05f;
        OtherGameDataController.currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti + 0.05f;
        OtherGameDataController.TankFireDmgMulti += 0.1f;
        OtherGameDataController.BerzerkerFireDmgMulti += 0.1f;
        OtherGameDataController.RangerFireDmgMulti += 0.1f;
        OtherGameDataController.HealerFireDmgMulti += 0.1f;
        OtherGameDataController.TankIceDmgMulti += 0.1f;
        OtherGameDataController.BerzerkerIceDmgMulti += 0.1f;
        OtherGameDataController.RangerIceDmgMulti += 0.1f;
        OtherGameDataController.HealerIceDmgMulti += 0.1f;
        OtherGameDataController.TankLightningDmgMulti += 0.1f;
        OtherGameDataController.BerzerkerLightningDmgMulti += 0.1f;
        OtherGameDataController.RangerLightningDmgMulti += 0.1f;
        OtherGameDataController.HealerLightningDmgMulti += 0.1f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.05f;
    }

    /// <summary>
    /// Builds a fresh buff that cannot be dispelled or stacked. Its OnUpdate heals the bearer a
    /// small fraction of max health once per elapsed second. Each call makes its own effect and its
    /// own countdown, so effects given to different bosses do not share timing.
    /// </summary>
    public EffectData getRevitalizedEffect()
    {
        EffectData effectData = new EffectData();

        // A Skill built here supplies the name, key and icon the effect shows.
        Skill parentSkill = new Skill();

        parentSkill.SkillName = "Revitalized";
        parentSkill.Key = "REVITALIZED";
        parentSkill.Icon = BLESSING_M.RevitalizeIcon;


        effectData.ParentSkill = parentSkill;


        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Buff;


        effectData.EffectIcon = parentSkill.Icon;


        // Countdown captured by the OnUpdate closure; only its whole-second boundaries matter, and
        // the reset at zero starts it again from 999.
        float MaxTickDuration = 999f;
        float tickDuration = MaxTickDuration;

        effectData.OnUpdate += new EffectData.UpdateEventHandler((Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {

            // A heal happens when the floor of the countdown drops. From 998.02 with deltaTime
            // 0.05 it falls to 997.97, the floor goes from 998 to 997, and one heal fires. A frame
            // longer than a second still heals only once.
            int n = Mathf.FloorToInt(tickDuration);
            tickDuration -= deltaTime;
            if (Mathf.FloorToInt(tickDuration) < n)
            {
                // maxHealth * 0.01 / 100 is 0.01% of max health, so maxHealth 2,000,000 heals 200.
                // Convert.ToInt64 rounds to a whole number, so a boss below 5,000 max health heals
                // nothing.
                long healAmount = System.Convert.ToInt64(character.maxHealth * 0.01f / 100f);
                character.heal(healAmount, false);
            }

            // Restarts the countdown so healing continues past 999 seconds.
            if (tickDuration <= 0)
            {
                tickDuration = MaxTickDuration;
            }
        });

        // The begin and end handlers are empty; the effect acts only through OnUpdate.
        effectData.OnBeginEffect += new EffectData.StateEventHandler((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
        });

        effectData.OnEndEffect += new EffectData.StateEventHandler((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
        });


        return effectData;
    }
    /// <summary>
    /// REVITALIZE, DARKNESS, FEAR, BANEFUL and BEASTLY each add 0.15 exp and 0.1 gold. REVITALIZE
    /// changes nothing else at equip time; its effect on enemies comes from
    /// OnPostEngage_REVITALIZE.
    /// </summary>
    public static void OnEquip_REVITALIZE(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.15f;
        OtherGameDataController.goldMulti = OtherGameDataController.goldMulti + 0.1f;

    }
    /// <summary>
    /// Gives the boss of each enemy container a new effect from getRevitalizedEffect; containers
    /// without a boss are skipped.
    /// </summary>
    public static void OnPostEngage_REVITALIZE(Blessing blessing, BattleManager battleManager)
    {
        foreach (EnemyContainer en in battleManager.allEnemiesContainers)
        {
            if (en.BossCharacterObj != null)
            {
                en.BossCharacterObj.AddOngoingEffect(BLESSING_M.getRevitalizedEffect(), false);
            }

        }


    }
    /// <summary>
    /// Raises every class's Fire, Ice and Lightning DmgTaken by 0.1 and lowers the matching
    /// DmgMulti values by 0.1, the reverse of FURY's damage step.
    /// </summary>
    public static void OnEquip_DARKNESS(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.TankFireDmgTaken = OtherGameDataController.TankFireDmgTaken + 0.1f;
        OtherGameDataController.BerzerkerFireDmgTaken = OtherGameDataController.BerzerkerFireDmgTaken + 0.1f;
        OtherGameDataController.RangerFireDmgTaken = OtherGameDataController.RangerFireDmgTaken + 0.1f;
        OtherGameDataController.HealerFireDmgTaken = OtherGameDataController.HealerFireDmgTaken + 0.1f;
        OtherGameDataController.TankIceDmgTaken = OtherGameDataController.TankIceDmgTaken + 0.1f;
        OtherGameDataController.BerzerkerIceDmgTaken = OtherGameDataController.BerzerkerIceDmgTaken + 0.1f;
        OtherGameDataController.RangerIceDmgTaken = OtherGameDataController.RangerIceDmgTaken + 0.1f;
        OtherGameDataController.HealerIceDmgTaken = OtherGameDataController.HealerIceDmgTaken + 0.1f;
        OtherGameDataController.TankLightningDmgTaken = OtherGameDataController.TankLightningDmgTaken + 0.1f;
        OtherGameDataController.BerzerkerLightningDmgTaken = OtherGameDataController.BerzerkerLightningDmgTaken + 0.1f;
        OtherGameDataController.RangerLightningDmgTaken = OtherGameDataController.RangerLightningDmgTaken + 0.1f;
        OtherGameDataController.HealerLightningDmgTaken = OtherGameDataController.HealerLightningDmgTaken + 0.1f;
        OtherGameDataController.TankFireDmgMulti = OtherGameDataController.TankFireDmgMulti - 0.1f;
        OtherGameDataController.BerzerkerFireDmgMulti = OtherGameDataController.BerzerkerFireDmgMulti - 0.1f;
        OtherGameDataController.RangerFireDmgMulti = OtherGameDataController.RangerFireDmgMulti - 0.1f;
        OtherGameDataController.HealerFireDmgMulti = OtherGameDataController.HealerFireDmgMulti - 0.1f;
        OtherGameDataController.TankIceDmgMulti = OtherGameDataController.TankIceDmgMulti - 0.1f;
        OtherGameDataController.BerzerkerIceDmgMulti = OtherGameDataController.BerzerkerIceDmgMulti - 0.1f;
        OtherGameDataController.RangerIceDmgMulti = OtherGameDataController.RangerIceDmgMulti - 0.1f;
        OtherGameDataController.HealerIceDmgMulti = OtherGameDataController.HealerIceDmgMulti - 0.1f;
        OtherGameDataController.TankLightningDmgMulti = OtherGameDataController.TankLightningDmgMulti - 0.1f;
        OtherGameDataController.BerzerkerLightningDmgMulti = OtherGameDataController.BerzerkerLightningDmgMulti - 0.1f;
        OtherGameDataController.RangerLightningDmgMulti = OtherGameDataController.RangerLightningDmgMulti - 0.1f;
        OtherGameDataController.HealerLightningDmgMulti = OtherGameDataController.HealerLightningDmgMulti - 0.1f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.15f;
        OtherGameDataController.goldMulti = OtherGameDataController.goldMulti + 0.1f;
    }
    /// <summary>
    /// Lowers HP multipliers by 0.05 and heal power by 0.1; with currentHealPowerMulti at 1.0 the
    /// result is 0.9.
    /// </summary>
    public static void OnEquip_FEAR(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.currentTankHPMulti = OtherGameDataController.currentTankHPMulti - 0.05f;
        OtherGameDataController.currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti - 0.05f;
        OtherGameDataController.currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti - 0.05f;
        OtherGameDataController.currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti - 0.05f;
        OtherGameDataController.currentHealPowerMulti = OtherGameDataController.currentHealPowerMulti - 0.1f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.15f;
        OtherGameDataController.goldMulti = OtherGameDataController.goldMulti + 0.1f;

    }
    /// <summary>
    /// Lowers HP multipliers by 0.1 and base block and dodge chances by 0.05 for every class, so a
    /// 0.05 base dodge chance becomes 0.
    /// </summary>
    public static void OnEquip_BANEFUL(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.currentTankHPMulti = OtherGameDataController.currentTankHPMulti - 0.1f;
        OtherGameDataController.currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti - 0.1f;
        OtherGameDataController.currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti - 0.1f;
        OtherGameDataController.currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti - 0.1f;
        OtherGameDataController.baseBlockChanceTank = OtherGameDataController.baseBlockChanceTank - 0.05f;
        OtherGameDataController.baseBlockChanceBerzerker = OtherGameDataController.baseBlockChanceBerzerker - 0.05f;
        OtherGameDataController.baseBlockChanceRanger = OtherGameDataController.baseBlockChanceRanger - 0.05f;
        OtherGameDataController.baseBlockChanceHealer = OtherGameDataController.baseBlockChanceHealer - 0.05f;
        OtherGameDataController.baseDodgeChanceTank = OtherGameDataController.baseDodgeChanceTank - 0.05f;
        OtherGameDataController.baseDodgeChanceBerzerker = OtherGameDataController.baseDodgeChanceBerzerker - 0.05f;
        OtherGameDataController.baseDodgeChanceRanger = OtherGameDataController.baseDodgeChanceRanger - 0.05f;
        OtherGameDataController.baseDodgeChanceHealer = OtherGameDataController.baseDodgeChanceHealer - 0.05f;
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.15f;
        OtherGameDataController.goldMulti = OtherGameDataController.goldMulti + 0.1f;

    }
    /// <summary>
    /// Equipping changes only exp and gold; the stronger bosses come from OnPostEngage_BEASTLY.
    /// </summary>
    public static void OnEquip_BEASTLY(Blessing blessing, BattleManager battleManager)
    {
        OtherGameDataController.expMulti = OtherGameDataController.expMulti + 0.15f;
        OtherGameDataController.goldMulti = OtherGameDataController.goldMulti + 0.1f;

    }
    /// <summary>
    /// Only bosses change. Each boss gets +0.1 on its Fire, Ice, Lightning and Nemesis damage
    /// multipliers and -0.1 on its Fire, Ice and Lightning damage taken, while Nemesis damage taken
    /// drops by only 0.05. The changes add to current values, so a second call stacks.
    /// </summary>
    public static void OnPostEngage_BEASTLY(Blessing blessing, BattleManager battleManager)
    {
        foreach (EnemyContainer en in battleManager.allEnemiesContainers)
        {
            if (en.BossCharacterObj != null)
            {
                en.BossCharacterObj.FireDmgMulti = en.BossCharacterObj.FireDmgMulti + 0.1f;
                en.BossCharacterObj.IceDmgMulti = en.BossCharacterObj.IceDmgMulti + 0.1f;
                en.BossCharacterObj.LightningDmgMulti = en.BossCharacterObj.LightningDmgMulti + 0.1f;
                en.BossCharacterObj.NemesisDmgMulti = en.BossCharacterObj.NemesisDmgMulti + 0.1f;
                en.BossCharacterObj.FireDmgTaken = en.BossCharacterObj.FireDmgTaken - 0.1f;
                en.BossCharacterObj.IceDmgTaken = en.BossCharacterObj.IceDmgTaken - 0.1f;
                en.BossCharacterObj.LightningDmgTaken = en.BossCharacterObj.LightningDmgTaken - 0.1f;
                en.BossCharacterObj.NemesisDmgTaken = en.BossCharacterObj.NemesisDmgTaken - 0.05f;

            }
        }
    }

}
