/*
 * Boss and enemy skill handlers, written as static callbacks that the skill system calls with the
 * caster, targets, skill data and battle manager. Most cast handlers fire an Animator trigger on
 * the boss model, so they need a non-null bossContainer with a created model. After that they deal
 * damage, summon a boss, place objects or attach effects. Consume handlers and the get...Effect
 * builders assemble an EffectData whose begin, end, tick, update and pre-heal or pre-damage
 * delegates do the work; values those delegates share, such as a stat bonus, an absorb pool or a
 * countdown, live in locals captured per effect instance. Freeze traps pass between handlers
 * through the battle manager's AllCurrentSkillPrefabs list, and several handlers add or remove
 * entries in the selected difficulty's context.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Linq;
using Random = UnityEngine.Random;

public partial class SkillDataController : MonoBehaviour {

    /// <summary>
    /// Builds a non-dispellable, non-stackable buff by hand that raises baseDamage and
    /// baseSpellPower by the same amount. For example, BaseEffectNumber 10, caster spell power 100
    /// and BaseEffectMulti 0.5 give 10 + 50 = 60 added to both stats.
    /// </summary>
    public static void OnConsume_UnholyMight(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        EffectData buffEffect = new EffectData();
        buffEffect.ParentSkill = parentSkill;
        
        buffEffect.isDispelable = false;
        buffEffect.isStackable = false;
        buffEffect.type = EffectData.EffectType.Buff;
        buffEffect.EffectIcon = parentSkill.Icon;
        buffEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
        };
        
        // Captured by both the begin and end delegates, and created fresh on each call, so every
        // buff instance undoes exactly its own amount.
        int appliedBonus = 0;
        buffEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // The bonus is computed once from the caster's spell power at begin and kept, so the
            // removal matches what was added.
            appliedBonus = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            character.baseDamage += appliedBonus;
            character.baseSpellPower += appliedBonus;
        };

        // Must subtract the same amount added on begin so base stats return to their starting
        // value.
        buffEffect.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.baseDamage -=  appliedBonus;
            character.baseSpellPower -= appliedBonus;
        };

        // The implicit bool test skips attaching the buff when the consumer tests false.
        if (consumer) {
            consumer.AddOngoingEffect(buffEffect);
        }
        
    }

    /// <summary>
    /// Every current party member gets its own TAUNTED debuff instance, and the caster gets the
    /// taunt buff. That buff's end handler is what clears TAUNTED, so the party's debuffs last as
    /// long as the caster's buff.
    /// </summary>
    public static void OnCast_Taunt(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        foreach (Character partyMember in battleManager.currentCharacters) {
            partyMember.AddOngoingEffect(SkillDataController.getTauntedEffect(bossContainer, parentSkill));
        }
        
        caster.AddOngoingEffect(SkillDataController.getTauntEffect(bossContainer, parentSkill));

    }

    /// <summary>
    /// The begin delegate points the battle selection at the caster's container position and then
    /// turns off selection, which pins the party's target to that boss. The end delegate strips
    /// TAUNTED from the whole party and turns selection back on.
    /// </summary>
    public static EffectData getTauntEffect(EnemyContainer casterEnemyContainer, Skill parentSkill) {
        
        EffectData tauntEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_FEAR_THREE"},
            {UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_TAUNT},
        });

        tauntEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
            battleManagerInput.selectBoss(casterEnemyContainer.position);
            battleManagerInput.canSelect = false;
        };

        tauntEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
            foreach (Character partyMember in battleManagerInput.currentCharacters) {
                // The key string here must match the Key set in getTauntedEffect, or the taunted
                // debuffs would be left behind when the taunt ends.
                partyMember.removeAllEffectByKey("TAUNTED", true);
            }
            battleManagerInput.canSelect = true;
        };

        return tauntEffect;
    }

    /// <summary>
    /// Copies the parent skill through the Skill copy constructor and overrides only the name and
    /// key, so the debuff keeps the parent's other data but is found under TAUNTED. It is marked
    /// permanent and not dispellable, and the taunt buff's end handler removes it by that key.
    /// </summary>
    public static EffectData getTauntedEffect(EnemyContainer casterEnemyContainer, Skill parentSkill) {
        return UtilsManager.getGenericSkillEffect(new Skill(parentSkill) {
        SkillName = "Taunted", Key = "TAUNTED"
    }, EffectData.EffectType.Debuff, new Dictionary<string, object> {
    { UtilsManager.OPT_EFF_ISPERMANENT, true},
    { UtilsManager.OPT_EFF_ISDISPELABLE, false},
    { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_TAUNTED },
    });
    }

    public static void OnCast_ReviveLockJaw(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        AudioManager.PlayOneShotAudio("ENEMY_REVIVE");
        // The summoned boss is placed on the right side, and its health is then cut to half of
        // what it came in with.
        Character lockjaw = battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("LOCKJAW"), Boss.Position.Right, true);
        // The product is a float, and Convert.ToInt64 rounds it to the nearest whole value: 80000
        // health becomes 40000.
        lockjaw.currentHealth = System.Convert.ToInt64(lockjaw.currentHealth * 0.5f);
        // Difficulties is indexed by the selected difficulty enum cast to int, so the boss needs
        // an entry for every difficulty value. This clears REVIVE_LOCKJAW from that entry's
        // context.
        bossContainer.BossObj.Difficulties[(int) LevelDataController.LDM.currentSelectedDifficulty].context.Remove("REVIVE_LOCKJAW");
    }

    /// <summary>
    /// Same flow as the LOCKJAW revive, but for DROTO on the left side and clearing REVIVE_DROTO.
    /// </summary>
    public static void OnCast_ReviveLDroto(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        AudioManager.PlayOneShotAudio("ENEMY_REVIVE");
        Character droto = battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("DROTO"), Boss.Position.Left, true);
        droto.currentHealth = System.Convert.ToInt64(droto.currentHealth * 0.5f);
        bossContainer.BossObj.Difficulties[(int) LevelDataController.LDM.currentSelectedDifficulty].context.Remove("REVIVE_DROTO");
    }

    //Skill one
    public static void OnCast_SlamDrotoPets(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        // All damage work goes to the shared BEHAVIOUR_damageTargetBasedOnDamage; the options only
        // add character shake, a hit sound and a physical impact effect.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object> {
            {OPT_DMG_CHARACTERSHAKE, true},
            {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_PUNCH"},
            {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT},
        });
    }

    public static void OnCast_RapidShotDroto(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        
        // Walks parentSkill.targets rather than the targets argument. Each target gets its own
        // coroutine of 4 ticks, 0.09 seconds apart.
        foreach (Character personObject in parentSkill.targets) {
            DamageData drotoRapidShotData = new DamageData();
            // The (int) cast truncates: BaseEffectNumber 20 plus spell power 150 times multi 0.3
            // gives 20 + 45 = 65, and 45.9 would also give 45.
            drotoRapidShotData.Amount = parentSkill.BaseEffectNumber + (int) (bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            drotoRapidShotData.DamageSource = bossContainer.BossCharacterObj;
            
            // The coroutine runs on the battle manager, so it follows that component's lifetime
            // rather than the target's.
            battleManager.StartCoroutine(personObject.animateMultiDamageTick(drotoRapidShotData, 4, .09f, "ENEMY_IMPACT_PUNCH_TWO", SpriteManager.SPM.VFX_COMMON_ENEMY_IMPACT_CIRCLE_GREEN, true));
        }

      
    }

    public static void OnConsume_DrainShot(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        EffectData drainShotEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},

            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_ONE"},
            {UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_DOT_VENOM"},
            {UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_COMMON_CHARACTER_DEBUFF_BUBBLE_DOT_BLUE}
        });

        // Every tick of the debuff takes 25 mana from the battle's shared mana pool, whichever
        // character carries it.
        drainShotEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager) {
            battleManager.ManaManager.removeMana(25, false, false, string.Empty);
        };
        float duration = parentSkill.duration;
        if (consumer) {
            consumer.AddOngoingEffect(drainShotEffect);
        }
    }

    public static void OnCast_FreezeTrap(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        AudioManager.PlayOneShotAudio("ENEMY_TRAP_SETUP");
        // Places three traps. Each one gets a random local x inside the party ground spawn area,
        // is parented to that area and keeps the prefab's local y and z.
        for(int i = 0; i < 3; i++) {
            
            float randomPartyPosition = battleManager.BattlePartyPositionManager.getRandomLocalXfromArea(battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);

            GameObject trap = Instantiate(SkillDataController.SDM.FreezeTrapPrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
            // The trap's FreezeTrap component keeps the caster and skill for its later detonation.
            trap.GetComponent<FreezeTrap>().caster = caster;
            trap.GetComponent<FreezeTrap>().skill = parentSkill;
            trap.transform.localPosition = new Vector3(randomPartyPosition, trap.transform.localPosition.y, trap.transform.localPosition.z);
            // Registering the trap here is how both detonate handlers find it later.
            battleManager.AllCurrentSkillPrefabs.Add(trap);
        }
        
        // Clears FREEZE_TRAP from the difficulty context; OnCast_DetonateTrap adds it back after
        // the traps go off.
        bossContainer.BossObj.Difficulties[(int) LevelDataController.LDM.currentSelectedDifficulty].context.Remove("FREEZE_TRAP");
    }

    public static void OnCastStart_DetonateTrap(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        // Only starts the detonation on each registered FreezeTrap and hands it the detonate
        // skill. Nothing is removed here, so the traps stay listed for OnCast_DetonateTrap.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count-1; i >= 0; i--) {
            GameObject trap = battleManager.AllCurrentSkillPrefabs[i];
 
            if (trap.GetComponent<FreezeTrap>() != null) {
               
                trap.GetComponent<FreezeTrap>().detonateSkill = parentSkill;
                trap.GetComponent<FreezeTrap>().startDetonate();
            }
        }

    }

    public static void OnCast_DetonateTrap(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        
        AudioManager.PlayOneShotAudio("ENEMY_IMPACT_FIRE_SHORT");

        // Iterates backwards because matching traps are removed inside the loop. With [trapA,
        // other, trapC], index 2 drops trapC, index 1 skips other and index 0 drops trapA; a
        // forward walk would skip the element after each removal.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count-1; i >= 0; i--) {
            GameObject trap = battleManager.AllCurrentSkillPrefabs[i];

            if (trap.GetComponent<FreezeTrap>() != null) {
                trap.GetComponent<FreezeTrap>().detonateSkill = parentSkill;
                trap.GetComponent<FreezeTrap>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(trap);
            }

        }
        // Restores the context entry that OnCast_FreezeTrap removed.
        bossContainer.BossObj.Difficulties[(int) LevelDataController.LDM.currentSelectedDifficulty].context.Add("FREEZE_TRAP");
    }

    public static void OnConsume_TearFlesh(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        // A stackable, non-dispellable debuff that deals damage on each tick and lowers incoming
        // healing while it lasts.
        EffectData buffEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
                { UtilsManager.OPT_EFF_ISPERMANENT, false },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                { UtilsManager.OPT_EFF_ISTACKABLE,  true },
                { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_SWORD_SHORT_TWO" },
                { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT_SLASH }
        });
        float duration = parentSkill.duration;
        buffEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager) {
            DamageData tearFleshData = new DamageData();
            // Computed at tick time, so it uses the caster's spell power as it is then, rounded
            // with Mathf.RoundToInt (halves go to the even integer).
            tearFleshData.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            character.damage(tearFleshData);
        };
        buffEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // With healReceivePercent at 1.0 this gives 0.85. The end delegate adds the same 0.15
            // back.
            character.healReceivePercent -= 0.15f;
        };

        buffEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.healReceivePercent += 0.15f;
        };
        if (consumer) {
            consumer.AddOngoingEffect(buffEffect);
        }

    }

    public static void OnCast_SoothingRoar(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        // Heals each enemy container whose boss key is DROTO and whose health is at least 0. The
        // null checks come first, so with short-circuit && the Key and health reads are never
        // reached on a missing object.
        foreach (EnemyContainer bosses in battleManager.allEnemiesContainers) {
            if (bosses.BossCharacterObj != null && bosses.BossObj != null && bosses.BossObj.Key == "DROTO" && bosses.BossCharacterObj.currentHealth >= 0) {
                // The heal is based on the roaring boss's spell power, not the healed Droto's.
                int healPower = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                bosses.BossCharacterObj.heal(healPower);

                //Effect
                SpriteManager.SPM.SpawnVFXInterface(bosses.BossCharacterObj, SpriteManager.SPM.VFX_COMMON_BOSS_HEAL_GREEN_SMALL, 1f);
                AudioManager.PlayOneShotAudio("ENEMY_HEAL_THREE");
            }
        }
    }

    //Imbue Poison One
    public static void OnCast_ImbuePoison(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // Both imbue handlers attach the same builder's effect to the caster; they differ only in
        // the bool passed as the second argument.
        caster.AddOngoingEffect(SDM.getPoisonedStaffEffect(parentSkill, false));
    }

    //Imbue Poison Two
    public static void OnCast_ImbuePoisonBrutalInsane(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        caster.AddOngoingEffect(SDM.getPoisonedStaffEffect(parentSkill, true));
    }

    public EffectData getPoisonedStaffEffect(Skill parentSkill, bool alsoPoison) {
        // Builds a 5 second SILENCED skill on the fly; its effect is held by the closures below
        // and only comes into play if the staff buff is dispelled.
        Skill SilenceSkill = new Skill()
        {
            SkillName = "Silenced",
            Key = "SILENCED",
            Icon = SDM.SilentIcon,
            duration = 5f
        };

        EffectData SilenceEffect = UtilsManager.getGenericSkillEffect(SilenceSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE,  false}
        });

        // While the silence lasts, healing skills are disabled for the battle, and its end turns
        // them back on.
        SilenceEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            battleManager.disableAllHealingSkills();
        };

        SilenceEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            battleManager.enableAllHealingSkills();
        };

        // A permanent, dispellable buff on the attacking boss; it is the effect this builder
        // returns.
        EffectData penaltyEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_ISTACKABLE,  false},
            {UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_ENEMY_MIST_GREEN },
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_VENOM_SHORT"}
        });

        // On every attack by the holder, each current party member whose type is Ranger or Healer
        // takes Nemesis damage, whichever target was hit. The amount is the attacker's spell power
        // times BaseEffectMulti with no BaseEffectNumber: spell power 200 and multi 0.25 give 50
        // per character per attack.
        penaltyEffect.OnCharacterAttack += delegate (Character attacker, Character target, EffectData effect, DamageData damageData, BattleManager battleManager) {
            foreach (Character character in battleManager.currentCharacters) {
                if (character.characterType == OtherGameDataController.CharacterType.Ranger || character.characterType == OtherGameDataController.CharacterType.Healer) {
                    DamageData silenceData = new DamageData();
                    silenceData.element = DamageData.DamageElement.Nemesis;
                    silenceData.Amount = Mathf.RoundToInt(attacker.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                    silenceData.DamageSource = attacker;
                    character.damage(silenceData);
                }
            }
        };

        // Dispelling the buff adds the silence as a global effect, so removing the poison costs
        // the party its healing skills for 5 seconds.
        penaltyEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            battleManager.addOngoingGlobalEffect(SilenceEffect);
        };

        return penaltyEffect;
    }

    public static void OnCast_DeathCalling(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // Unblockable, undodgeable damage with screen and character shake. This call comes before
        // the new Death's Calling stack is attached below; if it applies damage immediately, only
        // stacks from earlier casts scale it.
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object> {
            {OPT_DMG_ISNOTICIBALE, true},
            {OPT_DMG_CHARACTERSHAKE, true},
            {OPT_DMG_SCREENSHAKE, true},
            {OPT_DMG_ISBLOCKABLE, false},
            {OPT_DMG_ISDOGEABLE, false},
            {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_MEDIUM},
            {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_NEGATIVE_SHORT_TWO"},
            {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_RED_SKULL_IMPACT},
        });

        // Uses the targets argument here, while several other handlers walk parentSkill.targets.
        foreach (Character personObject in targets) {
            personObject.AddOngoingEffect(SDM.getDeathCallingEffect(parentSkill));
        }
    }

    public EffectData getDeathCallingEffect(Skill parentSkill) {

        // Stackable and non-dispellable, with stacks tracked on the target; each stack raises only
        // the damage of this same skill.
        EffectData deathCallingEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, true},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE,  true},
        });

        // The percentage shown is SecondaryEffectMulti times 100, and the [s] prefixes are left in
        // the text for the description renderer.
        deathCallingEffect.descriptionOverride = new List<string> { $"[s]Increase the damage taken from Death's Calling",
            $"[s]by {parentSkill.SecondaryEffectMulti * 100}% per stack"
        };

        deathCallingEffect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager) {
            // Only damage tagged DEATH_CALLING is scaled, by 1 + stacks × SecondaryEffectMulti.
            // With 3 stacks and multi 0.2, a 1000 hit becomes 1600.
            if (damageData.associatedSkillKey == "DEATH_CALLING") {
                damageData.Amount = Mathf.RoundToInt(damageData.Amount * (1 + effect.currentStack * parentSkill.SecondaryEffectMulti));
            }
            return damageData;
        };

        // Any change in stack count resets the remaining duration to the maximum, so each new
        // stack refreshes the whole debuff.
        deathCallingEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks) {
                effect.currentDuration = effect.maxDuration;
        };

        return deathCallingEffect;
    }

    public static void OnCast_DespairSwipe(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        if (bossContainer != null) {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        }
        
        // Each target in parentSkill.targets gets its own 4 tick coroutine, 0.1 seconds apart,
        // with claw sound and scratch visuals.
        foreach (Character personObject in parentSkill.targets) {
            DamageData despairSwipeData = new DamageData();
            despairSwipeData.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            despairSwipeData.DamageSource = bossContainer.BossCharacterObj;
            // Keeps a quarter of the computed amount, truncated: BaseEffectNumber 30 plus spell
            // power 200 times multi 0.5 gives 130, and 130 / 4 = 32.5 becomes 32.
            despairSwipeData.Amount = (int)(despairSwipeData.Amount / 4f);
            despairSwipeData.element = DamageData.DamageElement.Nemesis;
            despairSwipeData.causeShake = true;
            
            battleManager.StartCoroutine(personObject.animateMultiDamageTick(despairSwipeData, 4, .1f, "ENEMY_IMPACT_CLAW", SpriteManager.SPM.VFX_COMMON_SCRATCH, true));
        }

    }

    public static void OnCast_DefileAtiel(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // Deals no damage here; each target in parentSkill.targets is passed to
        // parentSkill.Consume with the boss's character as the caster.
        foreach (Character personObject in parentSkill.targets) {
            parentSkill.Consume(personObject, bossContainer.BossCharacterObj);
        }

    }

    public static void OnConsume_Defile(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {

        // A non-dispellable debuff that cuts the target's damage output and soaks up healing until
        // an absorb pool runs out.
        EffectData DefileEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_SHIELD"},
            {UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_CHARACTER_DEBUFF_SWIRL_PURPLE}
        });

        // The absorb pool is fixed when the debuff is consumed, from the caster's spell power at
        // that moment, and is shared by all pre-heal calls of this instance.
        int totalAbsorbAmount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
        float duration = parentSkill.duration;
        DefileEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // With damageMulti at 1.0 this gives 0.4; the end delegate adds the same 0.6 back.
            character.damageMulti -= 0.6f;
        };

        DefileEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.damageMulti += 0.6f;
        };

        DefileEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        // While the pool is positive, each heal is taken from it. If some pool remains the heal
        // becomes 0; otherwise the overshoot goes through and the debuff removes itself. With a
        // pool of 100, a 40 heal leaves 60 and heals nothing, and a 90 heal then leaves -30, heals
        // 30 and ends the debuff. A pool that starts at 0 lets every heal through.
        DefileEffect.OnCharacterPreHeal += delegate (Character character, int amount, string associatedSkillKey, BattleManager battleManager) {
            if (totalAbsorbAmount > 0) {
                totalAbsorbAmount -= amount;
                if (totalAbsorbAmount > 0) {
                    amount = 0;
                }
                else {
                    amount = -totalAbsorbAmount;
                    character.removeEffect(DefileEffect);
                }
            }
            return amount;
        };

        if (consumer) {
            consumer.AddOngoingEffect(DefileEffect);
        }

    }

    public static void OnConsume_Wither(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        // Built by hand rather than through getGenericSkillEffect, and it runs its own countdown
        // in OnUpdate, including its damage and its removal.
        EffectData WitherEffect = new EffectData();
        WitherEffect.ParentSkill = parentSkill;
        
        WitherEffect.isDispelable = false;
        WitherEffect.isStackable = false;
        WitherEffect.type = EffectData.EffectType.Debuff;
        WitherEffect.EffectIcon = parentSkill.Icon;
        // The absorb pool and the countdown below are locals captured per effect instance; the
        // update and pre-heal delegates change them in place.
        int totalAbsorbAmount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
        float duration = parentSkill.duration;
        WitherEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            // Damage lands each time the countdown's floor drops. Starting at 5.0 with small frame
            // steps, the floor goes 5 to 4 on the first frame, then drops below 4, 3, 2, 1 and 0,
            // usually six hits, the last on the frame the effect is removed.
            var oldDuration = Mathf.FloorToInt(duration);

            duration -= deltaTime;

            // The status icon must have a child named RemainingTimeOverlay with an Image, or Find
            // returns null and this line throws.
            Image durationOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
            // For durations between 0 and the maximum this equals 1 - remaining/maximum: 2 of 5
            // seconds left gives 0.6, so the overlay fills as time runs out.
            durationOverlay.fillAmount = Math.Abs(duration / parentSkill.duration - 1);

            if (Mathf.FloorToInt(duration) < oldDuration) {
                DamageData witherData = new DamageData();
                // Recomputed at each hit from the caster's current spell power.
                witherData.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                character.damage(witherData);
            }

            if (duration <= 0)
                character.RemoveOngoingEffect(WitherEffect);
        };

        WitherEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // Begin and end pass opposite amounts, -0.5 and +0.5, for the character's type rather
            // than for this one character.
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -0.5f);
        };

        WitherEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, 0.5f);
        };

        WitherEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
           
        };

        // The same absorb logic as Defile, but on exhaustion the effect is removed by the key
        // Wither, so it must be findable under that key.
        WitherEffect.OnCharacterPreHeal += delegate (Character character, int amount, string associatedSkillKey, BattleManager battleManager) {
            if (totalAbsorbAmount > 0) {
                totalAbsorbAmount -= amount;
                if (totalAbsorbAmount > 0) {
                    amount = 0;
                }
                else {
                    amount = -totalAbsorbAmount;
                    character.removeEffectByKey("Wither", true);
                }
            }
            return amount;
        };

        if (consumer) {
            consumer.AddOngoingEffect(WitherEffect);
        }

    }

    //different heal animation
    public static void OnChanneltick_Harmonize(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {
        // On each channel tick, plays the heal sound and a burst effect on the caster, then fires
        // the evade_1 trigger on the boss model.
        AudioManager.PlayOneShotAudio("ENEMY_HEAL_FOUR");
        SpriteManager.SPM.SpawnVFXInterface(caster, SpriteManager.SPM.VFX_COMMON_ENEMY_HEAL_GREEN_BURST, -1f);
        
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("evade_1");
        // Heals the caster by BaseEffectNumber plus its own spell power times BaseEffectMulti,
        // rounded. For example, 50 plus 300 times 0.2 gives a 110 heal.
        int healPower = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
        caster.heal(healPower);
    }
}
