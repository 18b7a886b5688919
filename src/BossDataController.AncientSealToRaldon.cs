/*
 * Holds the boss-fight scripting for BossDataController: factory methods that build EffectData
 * objects, and static hooks that battle code calls at pre-engage, health-change, pre-death, spawn
 * and death. Each factory builds a Skill for the name, key and icon, then attaches delegates that
 * change stats on begin and undo them on end, or that rewrite casts and incoming damage. Most
 * hooks share state through each boss's difficulty context list of string flags. Pre-engage hooks
 * seed these flags. Health-change hooks set a phase flag, add a barrier and set health to the
 * threshold. Minion death hooks then strip the barrier and swap the flag for a DONE flag, so each
 * phase fires once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class BossDataController : MonoBehaviour
{
    //Ancient Seal!
    public EffectData getAncientSealEffect()
    {
        // Builds the permanent-looking Ancient Seal debuff, which is not dispelable or stackable.
        // Its work happens in two handlers: it reroutes healing casts and dispels, and it blocks
        // all damage that does not come from an enemy.
        EffectData effectData = new EffectData();

        Skill skill = new Skill();
        skill.SkillName = "Ancient Seal";
        skill.Key = "ANCIENT_SEAL";
        skill.Icon = this.AncientSealIcon;
        effectData.ParentSkill = skill;
        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Debuff;
        effectData.EffectIcon = skill.Icon;

        float maxDuration = 999.0f;
        float duration = maxDuration;

        effectData.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        // Runs when the debuffed character finishes a cast and returns the cast skill, possibly
        // changed. A healing spell gets the seal holder added to its targets, so a heal always
        // reaches the holder as well. A cast keyed DISPEL removes DECAYING_STRIKE from the boss
        // container keyed AURDON, which must be in the battle.
        effectData.OnPreCastFinishedEffect += delegate (Character character, Skill castedSkill, EffectData effect, BattleManager battleManager)
        {
            if(castedSkill.isHealingspell)
            {
                castedSkill.targets.Add(character);
            }
            else if(castedSkill.Key == "DISPEL")
            {
                EnemyContainer aurdon = battleManager.getEnemyContaineByBossKey("AURDON");
                aurdon.BossCharacterObj.removeEffectByKey("DECAYING_STRIKE", true, -1);
            }
            return castedSkill;
        };
        effectData.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
        {
            // Damage whose source is an enemy passes through untouched, so only enemies can hurt
            // the sealed character.
            if (damageData.DamageSource && damageData.DamageSource.isEnemy)
            {
                return damageData;
            }
            // Any other damage, including damage with no source, is cut to zero. The minimumOne
            // flag is cleared too; the active variant below clears only the amount.
            damageData.Amount = 0;
            damageData.minimumOne = false;
            return damageData;
        };
        return effectData;
    }

    /// <summary>
    /// Builds the Ancient Seal Active debuff through the generic effect builder instead of wiring
    /// EffectData by hand. The options dictionary sets it to permanent, non-stackable and
    /// non-dispelable, with a red shield VFX raised 120 units on begin.
    /// </summary>
    public EffectData getAncientSealActiveEffect()
    {

        Skill skill = new Skill()
        {
            SkillName = "Ancient Seal Active",
            Key = "ANCIENT_SEAL_ACTIVE",
            Icon = this.AncientSealIcon
        };

        EffectData effectData;

        Dictionary<string, object> optionalargs = new Dictionary<string, object>();
        optionalargs.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        optionalargs.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        optionalargs.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        optionalargs.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_ENEMY_SHIELD_FLAKE_RED);
        optionalargs.Add(UtilsManager.OPT_EFF_VFX_BEGIN_OFFSET_Y, 120f);

        effectData = UtilsManager.getGenericSkillEffect(
            skill, EffectData.EffectType.Debuff, optionalargs
        );

        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // While this effect is on, the character cannot be healed. The end handler sets
            // canBeHealed back to true no matter what its value was before begin.
            character.canBeHealed = false;
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.canBeHealed = true;
        };
        effectData.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
        {
            // Every incoming hit is zeroed, whatever its source, unlike the plain Ancient Seal,
            // which lets enemy damage through.
            damageData.Amount = 0;
            return damageData;
        };
        return effectData;
    }

    /// <summary>
    /// Builds the Seal's Guardian buff, which is not dispelable or stackable. All its handlers are
    /// empty, so it changes no stats; it adds only its presence under the key SEAL_GUARDIAN and its
    /// icon.
    /// </summary>
    public EffectData getSealGuardianEffect()
    {
        EffectData effectData = new EffectData();

        Skill skill = new Skill();
        skill.SkillName = "Seal's Guardian";
        skill.Key = "SEAL_GUARDIAN";
        skill.Icon = this.SealGuardianIcon;
        effectData.ParentSkill = skill;
        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Buff;
        effectData.EffectIcon = skill.Icon;

        float maxDuration = 999.0f;
        float duration = maxDuration;

        effectData.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        return effectData;
    }

    //Focused
    public EffectData getFocusedEffect()
    {
        // Builds the Focused buff. Like Seal's Guardian, it has empty handlers and adds only its
        // key, FOCUSED, and its icon.
        EffectData effectData = new EffectData();

        Skill skill = new Skill();
        skill.SkillName = "Focused";
        skill.Key = "FOCUSED";
        skill.Icon = this.FocusedIcon;
        effectData.ParentSkill = skill;
        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Buff;
        effectData.EffectIcon = skill.Icon;

        float maxDuration = 999.0f;
        float duration = maxDuration;

        effectData.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        return effectData;
    }

    #region sepitus crystal
    /// <summary>
    /// Death hook for the crystal enemy; it only unlocks the MANA_OVERLOAD achievement through the
    /// player data controller.
    /// </summary>
    public static void OnDeath_SepitusCrystal(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        PlayerDataController.PDM.UnlockAchievement("MANA_OVERLOAD");
    }
    #endregion

    #region boss mump
    /// <summary>
    /// Runs before the Mump fight. It goes over every enemy container that has a BossObj and gives
    /// each one a barrier and a fresh phase state.
    /// </summary>
    public static void OnPreEngage_Mump(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if(ec.BossObj != null)
            {
                // Only the context of the currently selected difficulty is cleared, so
                // RUNE_CHAMBER_PHASE added below ends up as the only flag for that difficulty.
                // Clearing must come before the add.
                ec.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Clear();
                ec.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
                ec.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Add("RUNE_CHAMBER_PHASE");
            }
        }
    }

    public static void OnHealthChange_Mump(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        #region rune swapper
        // The ratio is scaled to 0–100 here, so it is compared against a percentage constant. The
        // Rusherrox and Lom hooks work with 0–1 fractions instead.
        float currentHPPercentage = (float)character.currentHealth / (float)character.maxHealth * 100.0f;
        EnemyContainer boss;

        boss = battlemanager.getEnemyContaineByBossKey("MUMP");
        var context = boss.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context;
        // The phase fires once. MUMP_CALLING blocks a repeat while the phase runs, and
        // MUMP_CALLING_DONE blocks it afterward. Health is read from the character passed in, but
        // the changes go to the container found by the key MUMP.
        if (currentHPPercentage < MUMP_CALLING_THRESHOLD && !context.Contains("MUMP_CALLING") && !context.Contains("MUMP_CALLING_DONE"))
        {
            boss.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
            context.Add("MUMP_CALLING");
            // Health is set to exactly the threshold, so overkill past it is discarded. For
            // example, with maxHealth 10000 and a threshold of 50, health becomes 10000 * 50 / 100
            // = 5000, whatever the hit took it down to.
            boss.BossCharacterObj.currentHealth = Convert.ToInt64(boss.BossCharacterObj.maxHealth * MUMP_CALLING_THRESHOLD / 100.0f);
        }
        #endregion
    }

    /// <summary>
    /// stops all active respawning 
    /// </summary>
    /// <param name="character"></param>
    /// <param name="battlemanager"></param>
    /// <param name="modSaveAttribute"></param>
    public static void OnDeath_Mump(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // StopAllCoroutines halts every coroutine running on the battlefield item manager
        // MonoBehaviour, not just one chosen routine.
        battlemanager.BattleFieldItemManager.StopAllCoroutines();
    }
    #endregion

    #region boss zix
    /// <summary>
    /// Gives every boss container a barrier at engage. Unlike Mump, it adds SIPHON_MANA to the
    /// context of every difficulty entry, not only the selected one.
    /// </summary>
    public static void OnPreEngage_Zix(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null)
            {
                ec.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
                foreach (BossDifficultyData d in ec.BossObj.Difficulties)
                {
                    d.context.Add("SIPHON_MANA");
                }
            }
        }
    }

    public static void OnHealthChange_Zix(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        float currentHPPercentage = (float)character.currentHealth / (float)character.maxHealth * 100.0f;
        EnemyContainer boss;

        boss = battlemanager.getEnemyContaineByBossKey("ZIX");
        var context = boss.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context;
        // Trigger and reset share ZIX_REVERSE_EFFECT, so health lands exactly on the trigger
        // percentage.
        if (currentHPPercentage < ZIX_REVERSE_EFFECT && !context.Contains("REVERSE!") && !context.Contains("REVERSE!_DONE"))
        {
            boss.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
            context.Add("REVERSE!");
            boss.BossCharacterObj.currentHealth = Convert.ToInt64(boss.BossCharacterObj.maxHealth * BossDataController.ZIX_REVERSE_EFFECT / 100.0f);
        }
    }

    /// <summary>
    /// destroy magic circles
    /// </summary>
    /// <param name="character"></param>
    /// <param name="battlemanager"></param>
    /// <param name="modSaveAttribute"></param>
    public static void OnDeath_Zix(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // The loop walks the list from the end because matching prefabs are removed during the
        // loop. Going backward keeps the indices of entries not yet visited valid.
        for (var i = battlemanager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            GameObject prefab = battlemanager.AllCurrentSkillPrefabs[i];
            // Only skill prefabs that carry a ManaSpring or a SiphonManaRay component are removed
            // from the tracked list and destroyed; all other skill prefabs stay.
            if (prefab.GetComponent<ManaSpring>() != null || prefab.GetComponent<SiphonManaRay>() != null)
            {
                battlemanager.AllCurrentSkillPrefabs.Remove(prefab);
                GameObject.Destroy(prefab);
            }
        }
    }
    #endregion

    #region boss beezt
    /// <summary>
    /// Works the same way as the Mump and Zix hooks. Below BEEZT_DISRUPTION_EFFECT percent, and
    /// only if neither DISRUPTION nor DISRUPTION_DONE is set, the boss gets a barrier and the
    /// DISRUPTION flag, and its health is set to that percentage of maxHealth.
    /// </summary>
    public static void OnHealthChange_Beezt(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        float currentHPPercentage = (float)character.currentHealth / (float)character.maxHealth * 100.0f;
        EnemyContainer boss;

        boss = battlemanager.getEnemyContaineByBossKey("BEEZT");
        var context = boss.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context;
        if (currentHPPercentage < BEEZT_DISRUPTION_EFFECT && !context.Contains("DISRUPTION") && !context.Contains("DISRUPTION_DONE"))
        {
            boss.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
            context.Add("DISRUPTION");
            boss.BossCharacterObj.currentHealth = Convert.ToInt64(boss.BossCharacterObj.maxHealth * BossDataController.BEEZT_DISRUPTION_EFFECT / 100.0f);
        }
    }
    #endregion

    #region boss rusherrox
    public static void OnHealthChange_Rusherrox(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // This ratio is a fraction from 0 to 1, with no times 100. RusherroxEnrageThreshold is
        // therefore compared as a fraction, and it multiplies maxHealth directly. This hook always
        // uses Difficulties[0], not the selected difficulty.
        float currentHPPercentage = (float)character.currentHealth / (float)character.maxHealth;
        EnemyContainer boss;

        boss = battlemanager.getEnemyContaineByBossKey("RUNSHERROX");
        // If a hit brings the boss to zero or below during LYCAN_CURSE_PHASE, its health is raised
        // back to the enrage threshold, so it cannot die before enraging. For example, with
        // maxHealth 20000 and a threshold of 0.3, health is set to 6000.
        if (currentHPPercentage <= 0.0f && boss.BossObj.Difficulties[0].context.Contains("LYCAN_CURSE_PHASE") && !boss.BossObj.Difficulties[0].context.Contains("ENRAGE_PHASE"))
        {
            boss.BossCharacterObj.currentHealth = Mathf.RoundToInt(boss.BossCharacterObj.maxHealth * RusherroxEnrageThreshold);
        }
        // This test still uses the ratio computed before the health reset above. A killing blow
        // during the curse phase therefore also passes this test, and it switches the phase in the
        // same call. LYCAN_CURSE_PHASE is removed, so neither branch fires again.
        if (currentHPPercentage <= RusherroxEnrageThreshold && boss.BossObj.Difficulties[0].context.Contains("LYCAN_CURSE_PHASE") && !boss.BossObj.Difficulties[0].context.Contains("ENRAGE_PHASE"))
        {
            boss.BossObj.Difficulties[0].context.Remove("LYCAN_CURSE_PHASE");
            boss.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
            boss.BossObj.Difficulties[0].context.Add("ENTER_ENRAGE_PHASE");
        }
    }

    public static void OnPreEngage_Rusherrox(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null)
            {
                // Each boss container starts with a barrier and the CAST_LYCAN_CURSE flag in
                // Difficulties[0]. How this flag later becomes LYCAN_CURSE_PHASE is not done in
                // this file.
                ec.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
                ec.BossObj.Difficulties[0].context.Add("CAST_LYCAN_CURSE");
            }
        }
    }

    public static void OnCharacterPreDeath_Rusherrox(Character deadCharacter, Character boss, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // When a character carrying LYCAN_CURSE is about to die, the curse passes on rather than
        // ending. The new curse effect is built with the boss as its argument.
        if (deadCharacter.effectExist("LYCAN_CURSE"))
        {
            // Only the first character in currentCharacters order with health above zero receives
            // the curse, and break stops the loop there. If no character has health left, the
            // curse is dropped.
            foreach (Character ch in battlemanager.currentCharacters)
            {
                if(ch.currentHealth > 0)
                {
                    ch.AddOngoingEffect(SkillDataController.SDM.getLycanCurseEffect(boss), false);
                    break;
                }
            }
        }
    }

    public static void OnSpawn_RusherroxFollower(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

    }

    public static void OnDeath_RusherroxFollower(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // The barrier is removed only when the dying follower is the last one. Any other container
        // keyed RUNSHERROX_FOLLOWER that still has a character object keeps should_stop_cycle
        // false. For example, with two followers, the first death changes nothing, and the second
        // strips the barrier.
        bool should_stop_cycle = true;
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null && ec.BossObj.Key == "RUNSHERROX_FOLLOWER" && ec.BossCharacterObj != null && ec.BossCharacterObj != character)
            {
                should_stop_cycle = false;
            }
        }
        // Every enemy character loses all its BARRIER effects, including the boss and not only the
        // followers.
        if (should_stop_cycle)
        {
            foreach (EnemyContainer ec2 in battlemanager.allEnemiesContainers)
            {
                if (ec2.BossCharacterObj != null)
                {
                    ec2.BossCharacterObj.removeAllEffectByKey("BARRIER", true);
                }
            }
        }
    }
    #endregion

    #region boss lom
    public static void OnHealthChange_Lom(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        float currentHPPercentage = (float)character.currentHealth / (float)character.maxHealth;
        EnemyContainer boss;

        boss = battlemanager.getEnemyContaineByBossKey("LOM");
        // The three thresholds are checked in a fixed order, Cass then Grunzar then Gorl, and at
        // most one branch fires per call. While CASS_PHASE is set, the first branch is skipped, so
        // a further drop can reach the Grunzar branch. Each phase ends only when the matching
        // OnDeath_Reanimated hook adds its DONE flag.
        if (currentHPPercentage <= LomCassThreshold && !boss.BossObj.Difficulties[0].context.Contains("CASS_PHASE") && !boss.BossObj.Difficulties[0].context.Contains("CASS_PHASE_DONE"))
        {
            // Health is set to the threshold fraction of maxHealth before the barrier goes up. For
            // example, with maxHealth 50000 and a threshold of 0.75, health becomes 37500.
            boss.BossCharacterObj.currentHealth = Mathf.RoundToInt(boss.BossCharacterObj.maxHealth * LomCassThreshold);
            boss.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
            boss.BossObj.Difficulties[0].context.Add("CASS_PHASE");
        }
        else if (currentHPPercentage <= LomGrunzarThreshold && !boss.BossObj.Difficulties[0].context.Contains("GZ_PHASE") && !boss.BossObj.Difficulties[0].context.Contains("GZ_PHASE_DONE"))
        {
            boss.BossCharacterObj.currentHealth = Mathf.RoundToInt(boss.BossCharacterObj.maxHealth * LomGrunzarThreshold);
            boss.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
            boss.BossObj.Difficulties[0].context.Add("GZ_PHASE");
        }
        else if (currentHPPercentage <= LomGorlThreshold && !boss.BossObj.Difficulties[0].context.Contains("GORL_PHASE") && !boss.BossObj.Difficulties[0].context.Contains("GORL_PHASE_DONE"))
        {
            boss.BossCharacterObj.currentHealth = Mathf.RoundToInt(boss.BossCharacterObj.maxHealth * LomGorlThreshold);
            boss.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
            boss.BossObj.Difficulties[0].context.Add("GORL_PHASE");
        }
    }

    /// <summary>
    /// Each boss container starts with a barrier and SUMMON_SK in Difficulties[0], which seeds the
    /// first minion phase.
    /// </summary>
    public static void OnPreEngage_Lom(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null)
            {
                ec.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
                ec.BossObj.Difficulties[0].context.Add("SUMMON_SK");
            }
        }
    }

    /// <summary>
    /// When the reanimated minion dies, the LOM boss loses its barrier and gains Puppet Master I.
    /// The SK flags are swapped for SK_DEATH_PHASE, and no SK DONE flag is used.
    /// </summary>
    public static void OnDeath_ReanimatedSK(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null && ec.BossObj.Key == "LOM")
            {
                ec.BossCharacterObj.removeAllEffectByKey("BARRIER", true);
                ec.BossCharacterObj.AddOngoingEffect(BDM.getPuppetMasterIEffect(), false);
                // BLACKOUT_SLASH's cooldown is lowered by 2 seconds on the stored skill object.
                // Each call lowers it again, so the change adds up if this hook runs more than
                // once.
                ec.BossObj.Difficulties[0].SkillListObj.Find(skill => skill.Key == "BLACKOUT_SLASH").baseCooldownWhenUsed -= 2.0f;
                battlemanager.StartCoroutine(SpriteManager.SpawnVFX(ec.ModelCreated.transform, BDM.GeneralEnpowerPrefab_PURPLE));
                ec.BossObj.Difficulties[0].context.Remove("HAS_MINION");
                ec.BossObj.Difficulties[0].context.Remove("SUMMON_SK");
                ec.BossObj.Difficulties[0].context.Add("SK_DEATH_PHASE");
            }
        }
    }

    public static void OnDeath_ReanimatedCass(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null && ec.BossObj.Key == "LOM")
            {
                ec.BossCharacterObj.removeAllEffectByKey("BARRIER", true);
                ec.BossCharacterObj.AddOngoingEffect(BDM.getPuppetMasterIIEffect(), false);
                // Grows BLACKOUT_SLASH by one target. CASS_PHASE is then replaced by
                // CASS_PHASE_DONE, which keeps the Cass branch of the health hook from firing
                // again, and SUMMON_GRUNZAR queues the next minion.
                ec.BossObj.Difficulties[0].SkillListObj.Find(skill => skill.Key == "BLACKOUT_SLASH").numOfTarget++;
                battlemanager.StartCoroutine(SpriteManager.SpawnVFX(ec.ModelCreated.transform, BDM.GeneralEnpowerPrefab_PURPLE));
                ec.BossObj.Difficulties[0].context.Remove("HAS_MINION");
                ec.BossObj.Difficulties[0].context.Remove("CASS_PHASE");
                ec.BossObj.Difficulties[0].context.Add("SUMMON_GRUNZAR");
                ec.BossObj.Difficulties[0].context.Add("CASS_PHASE_DONE");
            }
        }
    }

    public static void OnDeath_ReanimatedGrunzar(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null && ec.BossObj.Key == "LOM")
            {
                ec.BossCharacterObj.removeAllEffectByKey("BARRIER", true);
                ec.BossCharacterObj.AddOngoingEffect(BDM.getPuppetMasterIIIEffect(), false);
                battlemanager.StartCoroutine(SpriteManager.SpawnVFX(ec.ModelCreated.transform, BDM.GeneralEnpowerPrefab_PURPLE));
                ec.BossObj.Difficulties[0].context.Remove("HAS_MINION");
                ec.BossObj.Difficulties[0].context.Remove("GZ_PHASE");
                ec.BossObj.Difficulties[0].context.Add("SUMMON_GORL");
                ec.BossObj.Difficulties[0].context.Add("GZ_PHASE_DONE");
            }
        }
        // After the LOM bookkeeping, every party character loses its IMPAIR_REGRUNZAR effects, so
        // this debuff does not outlast the minion.
        foreach (Character ch in battlemanager.currentCharacters)
        {
            ch.removeAllEffectByKey("IMPAIR_REGRUNZAR", true);
        }
    }

    /// <summary>
    /// This is the last minion death. The LOM boss loses its barrier and is marked GORL_PHASE_DONE
    /// with no new summon flag. Every party character then gets its own Decaying Skin effect.
    /// </summary>
    public static void OnDeath_ReanimatedGorl(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null && ec.BossObj.Key == "LOM")
            {
                ec.BossCharacterObj.removeAllEffectByKey("BARRIER", true);
                battlemanager.StartCoroutine(SpriteManager.SpawnVFX(ec.ModelCreated.transform, BDM.GeneralEnpowerPrefab_PURPLE));
                ec.BossObj.Difficulties[0].context.Remove("HAS_MINION");
                ec.BossObj.Difficulties[0].context.Remove("GORL_PHASE");
                ec.BossObj.Difficulties[0].context.Add("GORL_PHASE_DONE");
            }
        }
        foreach (Character ch in battlemanager.currentCharacters)
        {
            ch.AddOngoingEffect(BDM.getDecayingSkinEffect(), false);
        }
    }

    /// <summary>
    /// Builds Puppet Master I, which adds 0.3 attack speed multiplier and 0.15 spell power
    /// multiplier on begin. The end handler subtracts the same amounts, so the two handlers must
    /// change together.
    /// </summary>
    public EffectData getPuppetMasterIEffect()
    {
        EffectData effectData = new EffectData();

        Skill skill = new Skill();
        skill.SkillName = "Puppet Master I";
        skill.Key = "PUPPET_MASTER_I";
        skill.Icon = PuppetMasterIcon;
        effectData.ParentSkill = skill;
        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Buff;
        effectData.EffectIcon = skill.Icon;

        effectData.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.attackSpeedMulti += 0.3f;
            character.baseSpellPowerMulti += 0.15f;
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.attackSpeedMulti -= 0.3f;
            character.baseSpellPowerMulti -= 0.15f;
        };

        return effectData;
    }

    public EffectData getPuppetMasterIIEffect()
    {
        EffectData effectData = new EffectData();

        Skill skill = new Skill();
        skill.SkillName = "Puppet Master II";
        skill.Key = "PUPPET_MASTER_II";
        skill.Icon = PuppetMasterIcon;
        effectData.ParentSkill = skill;
        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Buff;
        effectData.EffectIcon = skill.Icon;

        // Both handlers read these captured locals, which keeps the add on begin and the subtract
        // on end equal. Resist bonuses are flat, 15 each for fire, ice and lightning.
        float spellPowerIncrease = 0.3f;
        float eleResIncrease = 15f;
        effectData.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.FireResist += eleResIncrease;
            character.IceResist += eleResIncrease;
            character.LightningResist += eleResIncrease;
            character.baseSpellPowerMulti += spellPowerIncrease;
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.FireResist -= eleResIncrease;
            character.IceResist -= eleResIncrease;
            character.LightningResist -= eleResIncrease;
            character.baseSpellPowerMulti -= spellPowerIncrease;
        };

        return effectData;
    }

    public EffectData getPuppetMasterIIIEffect()
    {
        EffectData effectData = new EffectData();

        Skill skill = new Skill();
        skill.SkillName = "Puppet Master III";
        skill.Key = "PUPPET_MASTER_III";
        skill.Icon = PuppetMasterIcon;
        effectData.ParentSkill = skill;
        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Buff;
        effectData.EffectIcon = skill.Icon;

        effectData.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        // Puppet Master III adds a flat 1700 base damage and 0.25 spell power multiplier, and its
        // end handler takes back exactly the same amounts.
        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.baseDamage += 1700f;
            character.baseSpellPowerMulti += 0.25f;
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.baseDamage -= 1700f;
            character.baseSpellPowerMulti -= 0.25f;
        };

        return effectData;
    }

    /// <summary>
    /// Builds a debuff that lowers the holder's healthMulti a little each second and recomputes max
    /// HP each time. Each call makes a new closure over duration, so each character given a copy
    /// keeps its own timer.
    /// </summary>
    public EffectData getDecayingSkinEffect()
    {
        EffectData effectData = new EffectData();

        Skill skill = new Skill();
        skill.SkillName = "Decaying Skin";
        skill.Key = "DECAYING_SKIN";
        skill.Icon = DecayingSkinIcon;
        effectData.ParentSkill = skill;
        effectData.isDispelable = false;
        effectData.isStackable = false;
        effectData.type = EffectData.EffectType.Debuff;
        effectData.EffectIcon = skill.Icon;

        float maxduration = 9999.0f;
        float duration = maxduration;

        effectData.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // The debuff ticks once per whole second crossed. The floor of the countdown is taken
            // before and after subtracting deltaTime, and a drop in the floor means a second
            // boundary was crossed. For example, going from 9998.3 to 9997.8 drops the floor from
            // 9998 to 9997, and healthMulti loses 0.008.
            float oldduration = Mathf.FloorToInt(duration);
            duration -= deltaTime;
            // A single frame that crosses two or more whole seconds still applies the reduction
            // only once, because only the fact that the floor dropped is checked.
            if (Mathf.FloorToInt(duration) < oldduration)
            {
                character.healthMulti -= 0.008f;
                character.updateMaxHP();
            }
            // When the countdown reaches zero, it goes back to 9999, so the ticks continue for as
            // long as the effect stays on.
            if (duration <= 0.0f)
            {
                duration = maxduration;
            }
        };

        effectData.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        effectData.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        return effectData;
    }
    #endregion

    #region boss thogg and mhogg
    /// <summary>
    /// Only the container whose boss key is THOGG gets the Giant's Blessing. Any other boss in the
    /// fight is left alone.
    /// </summary>
    public static void OnPreEngage_Thogg(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null)
            {
                if (ec.BossObj.Key == "THOGG")
                {
                    ec.BossCharacterObj.AddOngoingEffect(getGiantBlessingEffect(), false);
                }
            }
        }
    }

    /// <summary>
    /// a mogg entered a new body, adding blessing of giants
    /// </summary>
    /// <param name="character"></param>
    /// <param name="battlemanager"></param>
    /// <param name="modSaveAttribute"></param>
    public static void OnPreEngage_Mhogg(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null)
            {
                if (ec.BossObj.Key == "MHOGG")
                {
                    ec.BossCharacterObj.AddOngoingEffect(getGiantBlessingEffect(), false);
                }
            }
        }
    }

    /// <summary>
    /// ECB: no damage done to a mogg can be higher than 5% of it's max life
    /// </summary>
    /// <returns></returns>
    public static EffectData getGiantBlessingEffect()
    {
        // The Skill here only carries metadata and the cap fraction. BaseEffectMulti, 0.05, is
        // read again by the damage handler below, so changing it changes the cap. The method is
        // static, so the icon comes from a resource path instead of a serialized field.
        Skill dummySkill = new Skill();

        dummySkill.SkillName = "Giant's Blessing";
        dummySkill.Key = "BLESSING_GIANT";
        dummySkill.useImgResourcePath = true;
        dummySkill.Description = "All damage can not exceed 5% of Thogg or Mhogg's maximum life";
        dummySkill.BaseEffectMulti = 0.05f;

        EffectData effectData;

        Dictionary<string, object> optionalargs = new Dictionary<string, object>();
        optionalargs.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        optionalargs.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        optionalargs.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        optionalargs.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_LONG");
        optionalargs.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_LIFE_GREEN);

        effectData = UtilsManager.getGenericSkillEffect(
            dummySkill, EffectData.EffectType.Buff, optionalargs
        );

        effectData.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
        {
            // Damage above 5% of the holder's maxHealth is cut to that amount, and smaller hits
            // pass unchanged. For example, with maxHealth 200000 the cap is 10000, so a 15000 hit
            // becomes 10000. A hit of exactly 10000 is not changed, because the test is strictly
            // greater.
            if (damageData.Amount > character.maxHealth * dummySkill.BaseEffectMulti)
            {
                damageData.Amount = Mathf.RoundToInt(character.maxHealth * dummySkill.BaseEffectMulti);
            }
            return damageData;
        };

        return effectData;
    }
    #endregion

    #region boss sid / raldon / minor bosses
    /// <summary>
    /// Adds DESECRATE to the Difficulties[0] context of every boss container, with no barrier. This
    /// differs from most other pre-engage hooks here.
    /// </summary>
    public static void OnPreEngage_Sid(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null)
            {
                ec.BossObj.Difficulties[0].context.Add("DESECRATE");
            }
        }
    }

    /// <summary>
    /// Every boss container starts with a barrier and ACTIVATE_TOTEM_I in its Difficulties[0]
    /// context. This follows the same pattern as the Zix, Lom and Rusherrox openers.
    /// </summary>
    public static void OnPreEngage_Raldon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer ec in battlemanager.allEnemiesContainers)
        {
            if (ec.BossObj != null)
            {
                ec.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")), false);
                ec.BossObj.Difficulties[0].context.Add("ACTIVATE_TOTEM_I");
            }
        }
    }
    #endregion
}
