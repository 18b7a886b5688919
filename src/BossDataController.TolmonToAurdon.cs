/*
 * Boss encounter rules for a series of bosses, in two kinds of member. The first kind is static
 * hooks named OnPreEngage_, OnPostEngage_, OnHealthChange_, OnPostTakeDamage_, OnBeforeDeath_ and
 * OnDeath_. The second kind is builders that return EffectData objects. Pre-engage hooks walk
 * battlemanager.allEnemiesContainers and attach barriers, challenge buffs or seals to boss
 * characters, often reaching the builders through BDM. Health-change hooks compute the boss's
 * health ratio and drive phases by pinning health to a threshold and adding string flags to
 * BossObj.Difficulties[...].context. A phase does not repeat while its flag stays in that list, so
 * a hook that writes a flag and a hook that reads it must use the same Difficulties index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;


public partial class BossDataController : MonoBehaviour
{
    // ==============================================================================
    // Utils
    // ==============================================================================
    public static void OnDeath_Despair(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

    }


    // ==============================================================================
    // Tolmon
    // ==============================================================================
    public EffectData getUnholyBlessingEffect()
    {
        // The boolean flags are passed by position to UtilsManager.getGenericSkillEffect, so their
        // meaning comes from that method's parameter order; keep the order when editing.
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Unholy Blessing",
            Key = "UNHOLY_BLESSING",
            Icon = BDM.UnholyBlessingIcon,
            Description = "Tolmon has significantly more health than the other bosses in the same quarter"
        }, EffectData.EffectType.Buff, true, true, false, true, true);

        return Effect;
    }
    /// <summary>
    /// Every boss gets a barrier and has CAST_STATIC_FIELD queued under the currently selected
    /// difficulty index, whereas the Ignatius, Sedok and Aurdon hooks use index 0.
    /// </summary>
    public static void OnPreEngage_Tolmon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            // Containers without a BossObj are skipped; the code then relies on BossCharacterObj
            // being set whenever BossObj is.
            if (enemy.BossObj != null)
            {
                enemy.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER"), null), false);
                enemy.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Add("CAST_STATIC_FIELD");
            }
        }
    }


    // ==============================================================================
    // AbilityCircle Bosses
    // ==============================================================================
    public static EffectData getStaticFieldEffect(Skill parentSkill, GameObject vfx)
    {
        // Static builder: the debuff wraps the given parentSkill and is permanent and not
        // dispelable.
        var Effect = UtilsManager.getGenericSkillEffect
        (
            parentSkill,
            EffectData.EffectType.Debuff,
            new Dictionary<string, System.Object>
            {
                { UtilsManager.OPT_EFF_ISPERMANENT, true },
                { UtilsManager.OPT_EFF_ISDISPELABLE, false }
            }
         );
        // The Environment characteristic is set after the generic builder returns, replacing
        // whatever value it assigned.
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;

        // vfx is optional; passing null simply attaches no visual.
        if (vfx != null)
        {
            Effect.VFXs.Add(vfx);
        }

        return Effect;
    }
    public EffectData getStressEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Stress";
        skill.Key = "STRESS";
        skill.Icon = StressIcon;
        // The percentages in this text must match the deltas applied in the begin and end handlers
        // below.
        skill.Description = string.Format("All party members receive 10% less healing. \n\nAll party members take and deal 15% more damage");

        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = true;
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        // Stackable up to 10 stacks; the stack limit is stored on the effect and not enforced in
        // this method.
        Effect.maxStackSize = 10;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skill.Icon;
        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Applies to every member of battleManager.currentCharacters, not only the bearer.
            // Each run adds 0.15 to damageTakenPercent and damageMulti and subtracts 0.1 from
            // healReceivePercent, so three runs leave +0.45, +0.45 and -0.3.
            foreach (Character characterInParty in battleManager.currentCharacters)
            {
                characterInParty.damageTakenPercent += 0.15f;
                characterInParty.damageMulti += 0.15f;
                characterInParty.healReceivePercent -= 0.1f;
            }
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Subtracts exactly what the begin handler added, so a begin followed by an end
            // returns each member to its previous values, provided currentCharacters holds the
            // same members at both calls.
            foreach (Character characterInParty in battleManager.currentCharacters)
            {
                characterInParty.damageTakenPercent -= 0.15f;
                characterInParty.damageMulti -= 0.15f;
                characterInParty.healReceivePercent += 0.1f;
            }
        };
        return Effect;
    }
    public EffectData getStoneFeetEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Stone Feet";
        skill.Key = "STONE_FEET";
        // Icon is never assigned in this builder, so the EffectIcon assignment below copies the
        // Skill's default Icon value.
        skill.useImgResourcePath = true;
        skill.Description = string.Format("You can not move in this fight");
        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skill.Icon;
        Effect.descriptionOverride = new List<string>() { "[s]You can not move in this fight" };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Moves the healer's model half a unit to the right of DPS2 on x, keeping DPS2's y and
            // z; DPS2 at (2, 0, 1) puts the healer at (2.5, 0, 1).
            battleManager.Healer.characterModel.gameObject.transform.position = new Vector3(battleManager.DPS2.characterModel.transform.position.x + 0.5f, battleManager.DPS2.characterModel.transform.position.y, battleManager.DPS2.characterModel.transform.position.z);
            // After the visual move, the healer is registered at party position index 0 through
            // BattlePartyPositionManager.
            battleManager.BattlePartyPositionManager.MoveCharacter(battleManager.Healer, 0, false);
        };
        return Effect;
    }
    public EffectData getMasterOfBeastsEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Master of Beasts";
        skill.Key = "MASTER_OF_BEASTS";
        skill.useImgResourcePath = true;
        skill.Description = string.Format("When Droto or Lockjaw dies, the other one will try to revive the dead partner");
        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skill.Icon;
        Effect.descriptionOverride = new List<string>() { "[s]When Droto or Lockjaw dies, the other one will try to revive the dead partner" };
        // No callbacks are attached; the effect carries only its name, key, icon and description
        // text.
        return Effect;
    }

    // ==============================================================================
    // Ignatius
    // ==============================================================================
    public static void OnPreEngage_Ignatius(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null)
            {
                // Ignatius flags are written to Difficulties[0] whatever difficulty is selected,
                // matching the index OnHealthChange_Ignatius reads.
                enemy.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER"), null), false);
                enemy.BossObj.Difficulties[0].context.Add("IGNITE_THE_ROOM");
                enemy.BossObj.Difficulties[0].context.Add("LIVING_BOMB");
            }
        }
    }

    public static void OnHealthChange_Ignatius(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Percentage on a 0 to 100 scale, so the IGNATIUS_ thresholds are compared as percents;
        // casting both operands to float avoids integer division.
        float currentHealthPercent = (float)character.currentHealth / (float)character.maxHealth * 100;
        // The container is looked up by the IGNATIUS boss key, so the phase logic acts on that
        // boss no matter which character raised the health change.
        EnemyContainer mevor = battlemanager.getEnemyContaineByBossKey("IGNATIUS");

        List<String> currentContext = mevor.BossObj.Difficulties[0].context;

        // Tested first: if one hit drops health past both thresholds, only this phase starts now
        // and the MAXIMUM_FIRE branch waits for a later health change. Either the running flag or
        // its _DONE form blocks the branch.
        if (currentHealthPercent < IGNATIUS_TURN_UP_THE_HEAT_THRESHOLD && !currentContext.Contains("TURN_UP_THE_HEAT") && !currentContext.Contains("TURN_UP_THE_HEAT_DONE"))
        {
            mevor.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER"), null), false);
            currentContext.Add("TURN_UP_THE_HEAT");
            // Pins health back to exactly the threshold, discarding any overshoot; with maxHealth
            // 200000 and a threshold of 60 the boss is set to 120000 behind a fresh barrier.
            mevor.BossCharacterObj.currentHealth = System.Convert.ToInt64(mevor.BossCharacterObj.maxHealth * IGNATIUS_TURN_UP_THE_HEAT_THRESHOLD / 100.0f);
        }
        else if (currentHealthPercent < IGNATIUS_MAXIMUM_FIRE_THRESHOLD && !currentContext.Contains("MAXIMUM_FIRE") && !currentContext.Contains("MAXIMUM_FIRE_DONE"))
        {
            mevor.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER"), null), false);
            currentContext.Add("MAXIMUM_FIRE");
            // The same pinning at the lower threshold; this branch is reached only when the
            // TURN_UP_THE_HEAT branch is skipped for this call.
            mevor.BossCharacterObj.currentHealth = System.Convert.ToInt64(mevor.BossCharacterObj.maxHealth * IGNATIUS_MAXIMUM_FIRE_THRESHOLD / 100.0f);
        }
    }


    // ==============================================================================
    // Septius
    // ==============================================================================
    public static void OnPreEngage_Septius(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            // Only the boss whose key is the literal "SEPITUS" gets the barrier and flag; every
            // other container is left alone.
            if (enemy.BossObj != null && enemy.BossObj.Key == "SEPITUS")
            {
                enemy.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER"), null), false);
                enemy.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Add("SUMMON_CRYSTAL");
            }
        }
    }

    public static void OnPostTakeDamage_ManaCrystal(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Only AutoPhysical hits on the crystal do anything; every other damage type is ignored.
        if (damageData.Type == DamageData.DamageType.AutoPhysical)
        {
            int maxumMana = OtherGameDataController.getCurrentHealerMaxMana();

            if (battlemanager.effectExist("MANAVOID"))
            {
                // With MANAVOID active, the base mana is scaled before the percentage below is
                // taken.
                maxumMana = Mathf.RoundToInt(maxumMana * MANA_VOID_MANA_MULTI);
            }
            // 3.5% of the (possibly scaled) healer max mana, rounded to an int; 2000 max mana
            // gives 70, and a MANA_VOID_MANA_MULTI of 0.5 would make it 35.
            int healAmount = Mathf.RoundToInt(maxumMana * 0.035f);

            battlemanager.ManaManager.addMana(healAmount);

            foreach (var enemy in battlemanager.allEnemiesContainers)
            {
                // Every other enemy that has a character heals 0.15% of its own max health per
                // hit; the crystal that was hit is excluded by reference, and 200000 max health
                // heals 300.
                if (enemy.BossCharacterObj != null && enemy.BossCharacterObj != character)
                {
                    enemy.BossCharacterObj.heal(Mathf.RoundToInt(enemy.BossCharacterObj.maxHealth * 0.0015f));
                }
            }
        }
    }
    // ==============================================================================
    // Sedok
    // ==============================================================================
    public static void OnHealthChange_Sedok(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Sedok's ratio is also on a 0 to 100 scale and is compared against the SEDOK_ and
        // SHADOW_CLONE_ percent constants.
        float currentHealthPercent = (float)character.currentHealth / (float)character.maxHealth * 100;
        EnemyContainer sedok = battlemanager.getEnemyContaineByBossKey("SEDOK");

        // The clone phase is tested first but requires DONE_SEDOK_PORTAL_PHASE, so it cannot start
        // before the portal phase is marked done, even when health is already below
        // SHADOW_CLONE_PHASE. Note <= here against < in the portal branch.
        if (currentHealthPercent <= SHADOW_CLONE_PHASE && sedok.BossObj.Difficulties[0].context.Contains("DONE_SEDOK_PORTAL_PHASE") && !sedok.BossObj.Difficulties[0].context.Contains("DONE_SHADOW_CLONE_PHASE"))
        {
            // The flag is added before the shadow is spawned, so a health change raised while
            // spawning already sees this phase as done.
            sedok.BossObj.Difficulties[0].context.Add("DONE_SHADOW_CLONE_PHASE");
            sedok.BossCharacterObj.currentHealth = System.Convert.ToInt64(sedok.BossCharacterObj.maxHealth * SHADOW_CLONE_PHASE / 100.0f);
            // The shadow boss is fetched from BDM by key and placed in the Left position; the
            // character returned by putBossInContainer is the one given reality protection.
            var sedok_shadow = battlemanager.putBossInContainer(BDM.getBossByKey("SEDOK_SHADOW"), Boss.Position.Left, true);
            sedok_shadow.AddOngoingEffect(SkillDataController.getRealityProtectionEffect(), false);
        }
        else if (currentHealthPercent < SEDOK_PORTAL_PHASE && !sedok.BossObj.Difficulties[0].context.Contains("SEDOK_PORTAL_PHASE") && !sedok.BossObj.Difficulties[0].context.Contains("DONE_SEDOK_PORTAL_PHASE"))
        {
            // Portal phase: barrier, then health pinned to SEDOK_PORTAL_PHASE percent of max, then
            // the running flag; either that flag or its DONE_ form blocks a repeat.
            sedok.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER"), null), false);
            sedok.BossCharacterObj.currentHealth = System.Convert.ToInt64(sedok.BossCharacterObj.maxHealth * SEDOK_PORTAL_PHASE / 100.0f);
            sedok.BossObj.Difficulties[0].context.Add("SEDOK_PORTAL_PHASE");
        }
    }

    /// <summary>
    /// Empty on purpose in effect: health changes of the shadow clone trigger no phase logic.
    /// </summary>
    public static void OnHealthChange_SedokShadow(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
    }



    // ==============================================================================
    // Edwin
    // ==============================================================================
    public static void OnPreEngage_Edwin(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null && enemy.BossObj.Key == "EDWIN_LIGHTWARDEN")
            {
                // Only EDWIN_LIGHTWARDEN gets the permanent, non-environment variant, which zeroes
                // every hit it takes.
                enemy.BossCharacterObj.AddOngoingEffect(BDM.getDivineProtectionEffect(true, false), false);
            }
        }

    }

    /// <summary>
    /// Unlike the other hooks this is an instance method, so it needs a BossDataController instance
    /// to be invoked.
    /// </summary>
    public void OnPostEngage_Edwin(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // The global copy is the environment variant and is not permanent; it carries only the VFX
        // behaviour, not damage immunity.
        battlemanager.addOngoingGlobalEffect(BDM.getDivineProtectionEffect(false, true));
        foreach (Character chara in battlemanager.currentCharacters)
        {
            // Each party member gets a non-permanent zero-damage copy, built with the same 30f
            // duration override.
            chara.AddOngoingEffect(BDM.getDivineProtectionEffect(false, false), false);
        }
    }


    // ==============================================================================
    // Toughness Golem
    // ==============================================================================
    public static void OnDeath_ToughnessGolem(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Calls allBossesDefeated as soon as this golem dies, without checking whether any other
        // enemy is still alive.
        battlemanager.allBossesDefeated();
    }

    // ==============================================================================
    // Mevor
    // ==============================================================================
    public static void OnPreEngage_Mevor(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null && enemy.BossObj.Key == "MEVOR_SHADOWGUARD")
            {
                // Mevor's challenge effect zeroes all damage to him, from any source.
                enemy.BossCharacterObj.AddOngoingEffect(BDM.getMevorChallengeEffect(), false);
            }
        }

    }


    // ==============================================================================
    // Hopeless Golem
    // ==============================================================================
    public static void OnPreEngage_HopelessGolem(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null && enemy.BossObj.Key == "HOPELESS_GOLEM")
            {
                // The Hopeless Golem effect lets only enemy-sourced damage through.
                enemy.BossCharacterObj.AddOngoingEffect(BDM.getHopelessGolemEffect(), false);
            }
        }
    }
    public static void OnDeath_HopelessGolem(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Like the Toughness Golem, this golem's death alone ends the encounter through
        // allBossesDefeated.
        battlemanager.allBossesDefeated();
    }




    // ==============================================================================
    // Orra
    // ==============================================================================
    public static void OnPreEngage_Orra(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null && enemy.BossObj.Key == "ORRA_HAMMERSTONE")
            {
                // Orra's challenge is attached with its icon hidden; it redirects heals and
                // filters damage.
                enemy.BossCharacterObj.AddOngoingEffect(BDM.getOrraChallengeEffect(), false);
            }
        }
    }

    public static void OnHealthChange_Orra(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
    }

    public static void OnDeath_Orra(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (Character eachPlayer in battlemanager.currentCharacters)
        {
            // Orra's death counts against the party: each living member has health set to 0 and
            // PlayerDie called. Members already dead are skipped, so PlayerDie is not repeated for
            // them.
            if (!eachPlayer.isDead)
            {
                eachPlayer.currentHealth = 0;
                eachPlayer.PlayerDie();
            }
        }
    }


    // ==============================================================================
    // Sourcery Golem
    // ==============================================================================
    public static void OnPreEngage_SourceryGolem(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            // Despite the hook's name, the boss matched here is the one keyed HEARTLESS_GOLEM.
            if (enemy.BossObj != null && enemy.BossObj.Key == "HEARTLESS_GOLEM")
            {
                enemy.BossCharacterObj.AddOngoingEffect(BDM.getHeartlessGolemEffect(), false);
            }
        }
    }

    public static void OnDeath_SourceryGolem(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // The same immediate end of the encounter on this golem's death as the other golems.
        battlemanager.allBossesDefeated();
    }

    public EffectData getHeartlessGolemEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Heartless Golem";
        skill.Key = "HEARTLESS_GOLEM";
        // The Heartless and Hopeless golem effects share TrioGolemBuffIcon.
        skill.Icon = TrioGolemBuffIcon;

        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = skill.Icon;

        float maxDuration = 999;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        Effect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
         {
             // Damage passes unchanged only when its source's characterName is exactly "Orra
             // Hammerstone". The Unity object test treats a missing or destroyed source as false,
             // so such damage is zeroed.
             if (damageData.DamageSource && damageData.DamageSource.characterName == "Orra Hammerstone")
             {
                 return damageData;
             }

             // Amount and minimumOne are cleared together, as in every zeroing hook in this class.
             damageData.Amount = 0;
             damageData.minimumOne = false;
             return damageData;
         };



        return Effect;
    }

    public EffectData getOrraChallengeEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Orra's Challenge";
        skill.Key = "ORRA_CHALLENGE";
        skill.useImgResourcePath = true;

        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        // The effect works in the background; shouldShowIcon false keeps it out of the status bar.
        Effect.shouldShowIcon = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = skill.Icon;

        float maxDuration = 999;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        Effect.OnPreCastFinishedEffect += delegate (Character character, Skill skill, EffectData effect, BattleManager battleManager)
        {
            // For a healing spell, the bearer of this effect is appended to the spell's targets,
            // so the heal also lands on it. A DISPEL falls into the empty branch, and the skill is
            // returned otherwise unchanged.
            if (skill.isHealingspell)
            {
                skill.targets.Add(character);
            }
            else if (skill.Key == "DISPEL")
            {
                //cannot cast DISPEL
            }

            return skill;
        };



        Effect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
        {
            // Only damage whose source is an enemy passes; hits from the party or with no source
            // are reduced to zero.
            if (damageData.DamageSource && damageData.DamageSource.isEnemy)
            {
                return damageData;
            }

            damageData.Amount = 0;
            damageData.minimumOne = false;
            return damageData;
        };



        return Effect;
    }


    // ==============================================================================
    // HopelessGolem
    // ==============================================================================
    public EffectData getHopelessGolemEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Hopeless Golem";
        skill.Key = "HOPELESS_GOLEM";
        skill.Icon = TrioGolemBuffIcon;

        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = skill.Icon;

        float maxDuration = 999;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        Effect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
                {
                    // The same enemy-only filter as Orra's challenge: party damage cannot hurt
                    // this golem.
                    if (damageData.DamageSource && damageData.DamageSource.isEnemy)
                    {
                        return damageData;
                    }

                    damageData.Amount = 0;
                    damageData.minimumOne = false;
                    return damageData;
                };

        return Effect;
    }


    // ==============================================================================
    // Mevor
    // ==============================================================================
    public EffectData getMevorChallengeEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Shadow Step";
        // The key SHADOW_STEP_GOLEM differs from the Mevor naming used by the builder; look it up
        // by this literal.
        skill.Key = "SHADOW_STEP_GOLEM";
        skill.useImgResourcePath = true;

        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = skill.Icon;

        float maxDuration = 999;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        Effect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
        {
            // There is no source check: every hit on the bearer is zeroed.
            damageData.Amount = 0;
            damageData.minimumOne = false;

            return damageData;
        };

        return Effect;
    }



    // ==============================================================================
    // Edwin
    // ==============================================================================
    public EffectData getDivineProtectionEffect(bool infinite = true, bool isEnv = false)
    {
        // infinite maps to the permanent option; the effect is never dispelable or stackable and
        // carries a 30f duration override.
        var Effect = UtilsManager.getGenericSkillEffect
        (
            new Skill { SkillName = "Divine Protection", Key = "EDWIN_CHALLENGE", useImgResourcePath = true },
            EffectData.EffectType.Buff,
            new Dictionary<string, System.Object>
            {
                { UtilsManager.OPT_EFF_ISPERMANENT, infinite },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                { UtilsManager.OPT_EFF_ISTACKABLE, false },
                { UtilsManager.OPT_EFF_DURATIONOVERRIDE, 30f }
            }
         );
        // isEnv picks one of two variants: an environment variant that only spawns a VFX, or a
        // damage-immunity variant. One instance never has both.
        if (isEnv)
        {
            Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                // When the effect begins, the VFX is spawned under the parent of DPS1's model and
                // added to the VFXs list of the EffectData built here.
                GameObject vfx_instance = GameObject.Instantiate(EdwinDivineProtectionVFX, battleManager.DPS1.characterModel.transform.parent);
                Effect.VFXs.Add(vfx_instance);
            };
            Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
            };
        }
        else
        {
            Effect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
                       {
                           // The non-environment variant zeroes every incoming hit for its bearer,
                           // whatever the source.
                           damageData.Amount = 0;
                           damageData.minimumOne = false;
                           return damageData;
                       };
        }
        return Effect;
    }


    // ==============================================================================
    // Gorogolem 
    // ==============================================================================
    public static void OnHealthChange_Aurdon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Ratio on a 0 to 1 scale, unlike the Ignatius and Sedok hooks, so the Aurdon phase
        // constants multiply maxHealth directly as fractions.
        float currentHealthPercent = (float)character.currentHealth / (float)character.maxHealth;
        EnemyContainer aurdon = battlemanager.getEnemyContaineByBossKey("AURDON");
        // Once Aurdon has died (the win), a heal over time the seal gave him still ticks: no container is found.
        if (aurdon == null) { return; }

        // Aurdon reaching zero loses the fight: every living party member is killed, exactly as in
        // OnDeath_Orra.
        if (currentHealthPercent <= 0.0f)
        {
            foreach (Character eachPlayer in battlemanager.currentCharacters)
            {
                if (!eachPlayer.isDead)
                {
                    eachPlayer.currentHealth = 0;
                    eachPlayer.PlayerDie();
                }
            }
        }
        else if (currentHealthPercent >= 0.05f && !aurdon.BossObj.Difficulties[0].context.Contains("SUMMON_SEAL_GUARDIAN") && !aurdon.BossObj.Difficulties[0].context.Contains("SUMMONED_SEAL_GUARDIAN"))
        {
            // Branches are tested in rising threshold order with >=, so healing from 1% straight
            // to 90% enters this 5% branch first. The 40% and 80% branches need later health
            // changes. With maxHealth 100000 and a SUMMONED_SEAL_GUARDIAN_THRESHHOLD of 0.05,
            // health is set to 5000.
            aurdon.BossCharacterObj.currentHealth = System.Convert.ToInt64(aurdon.BossCharacterObj.maxHealth * SUMMONED_SEAL_GUARDIAN_THRESHHOLD);
            aurdon.BossCharacterObj.AddOngoingEffect(BDM.getAncientSealActiveEffect(), false);
            aurdon.BossObj.Difficulties[0].context.Add("SUMMON_SEAL_GUARDIAN");
        }
        else if (currentHealthPercent >= 0.4f && !aurdon.BossObj.Difficulties[0].context.Contains("FOURTY_PERCENT_PHASE") && !aurdon.BossObj.Difficulties[0].context.Contains("DONE_FOURTY_PERCENT_PHASE"))
        {
            // The 40% phase pins health to FOURTY_PERCENT_PHASE of max and reapplies the active
            // seal; its running or DONE_ flag blocks a repeat.
            aurdon.BossCharacterObj.currentHealth = System.Convert.ToInt64(aurdon.BossCharacterObj.maxHealth * FOURTY_PERCENT_PHASE);
            aurdon.BossCharacterObj.AddOngoingEffect(BDM.getAncientSealActiveEffect(), false);
            aurdon.BossObj.Difficulties[0].context.Add("FOURTY_PERCENT_PHASE");
        }
        else if (currentHealthPercent >= 0.8f && !aurdon.BossObj.Difficulties[0].context.Contains("EIGHTY_PERCENT_PHASE") && !aurdon.BossObj.Difficulties[0].context.Contains("DONE_EIGHTY_PERCENT_PHASE"))
        {
            // The 80% phase follows the same pattern with EIGHTY_PERCENT_PHASE.
            aurdon.BossCharacterObj.currentHealth = System.Convert.ToInt64(aurdon.BossCharacterObj.maxHealth * EIGHTY_PERCENT_PHASE);
            aurdon.BossCharacterObj.AddOngoingEffect(BDM.getAncientSealActiveEffect(), false);
            aurdon.BossObj.Difficulties[0].context.Add("EIGHTY_PERCENT_PHASE");
        }
        else if (currentHealthPercent >= 1.0f)
        {
            // Full health wins: every other enemy loses SEAL_GUARDIAN before being killed, because
            // OnBeforeDeath_SealDemon revives only characters still holding that effect.
            foreach (var enemy in battlemanager.allEnemiesContainers)
            {
                // Other enemies are told apart from Aurdon by characterName rather than by
                // reference.
                if (enemy.BossCharacterObj && enemy.BossCharacterObj.characterName != character.characterName)
                {
                    enemy.BossCharacterObj.removeAllEffectByKey("SEAL_GUARDIAN");
                    enemy.BossCharacterObj.currentHealth = 0;
                    enemy.BossCharacterObj.EnemyDie();
                }
            }
            // Aurdon himself dies last through EnemyDie; his health is not set to zero first.
            character.EnemyDie();
        }
    }


    public static void OnPreEngage_Aurdon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null)
            {
                // Every boss in the fight, Aurdon included, is sealed, barred from attacking and
                // dropped to 1% health; 50000 max health leaves 500.
                enemy.BossCharacterObj.AddOngoingEffect(BDM.getAncientSealEffect(), false);
                enemy.BossCharacterObj.canAttack = false;
                enemy.BossCharacterObj.currentHealth = System.Convert.ToInt64(enemy.BossCharacterObj.maxHealth * 0.01f);
            }
        }
    }

    public static void OnBeforeDeath_SealDemon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Only a character still holding SEAL_GUARDIAN is revived; without it this hook does
        // nothing.
        if (character.effectExist("SEAL_GUARDIAN"))
        {
            // Max health grows by half and the character is fully healed, so 10000 becomes 15000.
            // Repeated revives compound: the next one gives 22500.
            character.maxHealth = System.Convert.ToInt64(character.maxHealth * 1.5f);
            character.currentHealth = character.maxHealth;
            // The revived demon is stunned for 25 and gets a purple empower VFX and a heal sound
            // as feedback.
            character.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(25.0f), false);
            battlemanager.StartCoroutine(SpriteManager.SpawnVFX(character.characterModel.transform, BDM.GeneralEnpowerPrefab_PURPLE));
            AudioManager.PlayOneShotAudio("ENEMY_HEAL_SIX");

            foreach (var enemy in battlemanager.allEnemiesContainers)
            {
                if (enemy.BossObj != null && enemy.BossCharacterObj != null && enemy.BossObj.Key == "AURDON")
                {
                    // Each AURDON container heals 6% of its max health, rounded; 80000 heals 4800.
                    // This raises the ratio that OnHealthChange_Aurdon measures.
                    int healAmount = Mathf.RoundToInt(enemy.BossCharacterObj.maxHealth * 0.06f);
                    enemy.BossCharacterObj.heal(healAmount);
                }
            }
        }
    }

    public EffectData getSaveTheSpiritEnvEffect()
    {
        EffectData Effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Save the spirit";
        skill.Key = "SAVE_THE_SPIRIT";
        skill.Icon = SaveTheSpiritIcon;
        // This text states the win and lose rules that OnHealthChange_Aurdon enforces at full and
        // zero health.
        skill.Description = string.Format("All your healing spells now also heals Aurdon if he is selected. \n\nYou win if Aurdon's health reaches full and lose if Aurdon's health reaches 0");

        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skill.Icon;

        float maxDuration = 999;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // currentDuration lives in the closure, so it is shared by every update of this effect
            // instance. It counts down from 999 by deltaTime and is reset to 999 on reaching zero,
            // so this counter never ends the effect.
            int currentDurationInSecond = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;

            if (statusIcon)
            {
                // The status icon must have a child named Border with an Image component; its
                // colour is set to the buff border colour on every update, even though the effect
                // is typed as a Debuff.
                var border = statusIcon.transform.Find("Border").gameObject.GetComponent<Image>();
                border.color = OtherGameDataController.GDM.buffBorderColor;
            }
            if (currentDuration <= 0)
            {
                currentDuration = maxDuration;
            }
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        return Effect;
    }


}
