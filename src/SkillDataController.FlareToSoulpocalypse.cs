/*
 * Implements the callbacks behind a set of enemy and boss skills. OnCast_ handlers run when a boss
 * casts: each sets a trigger on the boss model's Animator, then deals damage through
 * BEHAVIOUR_damageTargetBasedOnDamage, applies effects through BEHAVIOUR_affectTargetsWithEffects
 * or Skill.Consume, or works with spawned prefabs. OnConsume_ handlers build an EffectData, mostly
 * via UtilsManager.getGenericSkillEffect with an option dictionary, and attach delegates that
 * change a stat on begin and reverse it on end before adding the effect to the consumer. The
 * ManaBurn and HushZone skills are split into a CastStart handler, which instantiates prefabs and
 * registers them in battleManager.AllCurrentSkillPrefabs, and a Cast handler, which later finds
 * those prefabs in that list, detonates them and unregisters them. Drought changes the static
 * OtherGameDataController.globalManaCostMulti, so it affects the whole battle and not only its
 * consumer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using OPT_EFF_DICTIONARY = System.Collections.Generic.Dictionary<string, object>;
using OPT_DMG_DICTIONARY = System.Collections.Generic.Dictionary<string, object>;

public partial class SkillDataController : MonoBehaviour {

    /// <summary>
    /// Builds a timed, dispelable, non-stackable debuff that raises the damage the consumer takes
    /// by 0.2 for as long as it lasts.
    /// </summary>
    public static void OnConsume_Flare(Character consumer,Character caster, Skill parentSkill, int currentHealPower = 0) {
        
        // This integer is cast to EffectData.EffectType when the effect is created below.
        int mType = 1;

        // UtilsManager.getGenericSkillEffect reads these keys to set permanence, stack tracking,
        // dispelability, stacking and the sound played when the effect begins.
        OPT_EFF_DICTIONARY opt = new OPT_EFF_DICTIONARY();
        opt.Add(UtilsManager.OPT_EFF_ISPERMANENT ,false);
        opt.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT,false);
        opt.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        opt.Add(UtilsManager.OPT_EFF_ISTACKABLE,false);
        opt.Add(UtilsManager.OPT_EFF_SFX_BEGIN,"ENEMY_DEBUFF_FIRE_ONE");

        EffectData FlareEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) mType,opt);

        FlareEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_COMMON_DEBUFF_FIRE, -1, effect);
            // OnEndEffect subtracts the same 0.2, so a damageTakenPercent of x becomes x + 0.2
            // while Flare is active and returns to x afterwards.
            character.damageTakenPercent += 0.2f;
        };

        FlareEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.damageTakenPercent -= 0.2f;
        };

        // The implicit bool check skips a missing or destroyed consumer, so the effect is built
        // but never attached.
        if (consumer)
            consumer.AddOngoingEffect(FlareEffect);
        
    }

    /// <summary>
    /// Plays the boss's skill_3 animation, then passes the targets to
    /// BEHAVIOUR_affectTargetsWithEffects.
    /// </summary>
    public static void OnCast_OrbOfNight_N(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);


    }

    /// <summary>
    /// Builds a non-dispelable, non-stackable effect that damages its holder on every tick, with a
    /// tick sound in place of a begin sound.
    /// </summary>
    public static void OnConsume_OrbofNight(Character consumer, Character caster, Skill parentSkill,
        int currentHealPower = 0) {
        int mType = 1;
        OPT_EFF_DICTIONARY opt = new OPT_EFF_DICTIONARY();
        opt.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        opt.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        opt.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        opt.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        opt.Add(UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_IMPACT_NEM_SMALL");
        EffectData OrbOfNightEffect =
            UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) mType,opt);
        // The delegate captures caster and parentSkill, so the caster's spell power is read again
        // on each tick, and a change to it between ticks changes the damage that follows.
        OrbOfNightEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager) {
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_COMMON_NEM_IMPACT, 0.7f, effect);
            // Per-tick damage is BaseEffectNumber + round(spellPower * BaseEffectMulti). For
            // example, 10 + round(50 * 0.4) = 30, which splitDamageDatabyElements then divides
            // across the skill's element composition.
            List<DamageData> modifiedDamageData =
                OtherGameDataController.splitDamageDatabyElements(
                    new DamageData() {
                        Amount = parentSkill.BaseEffectNumber +
                                 Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti)
                    }, parentSkill.damageElementCompo);
            // Each element portion is applied to the holder of the effect, not to the caster.
            OtherGameDataController.damageCharacterByListOfDamageData(character, modifiedDamageData);
        };

        if (consumer)
            consumer.AddOngoingEffect(OrbOfNightEffect);
        
    }


    /// <summary>
    /// Plays idle_2, a fixed impact sound, then damages the targets with character shake and a
    /// medium vertical screen shake. Setting ISNOTICIBALE to false is passed through to the damage
    /// behaviour.
    /// </summary>
    public static void OnCast_CresentSweep_N(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");
        AudioManager.PlayOneShotAudio("ENEMY_IMPACT_ICE_TWO");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager,
            new OPT_DMG_DICTIONARY() {
                {SkillDataController.OPT_DMG_ISNOTICIBALE, false},
                {SkillDataController.OPT_DMG_CHARACTERSHAKE, true},
                {SkillDataController.OPT_DMG_SCREENSHAKE, true},
                {SkillDataController.OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.VERTICAL_MEDIUM}
            }
        );
    }


    /// <summary>
    /// Looks up the SOLARIA and LUNARIA boss containers. When SOLARIA is fully present, a coin flip
    /// picks either SOLARIA as the consumer or the casting boss itself. When SOLARIA is absent, the
    /// casting boss always consumes the skill.
    /// </summary>
    public static void OnCast_MirrorOfTheMoon_I(Character caster, List<Character> targets, Skill parentSkill,BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");
        EnemyContainer solaria = battleManager.getEnemyContaineByBossKey("SOLARIA");
        EnemyContainer lunaria = battleManager.getEnemyContaineByBossKey("LUNARIA");

        // Clearing the list first leaves only the single character chosen below in
        // parentSkill.targets.
        parentSkill.targets.Clear();
        if (solaria != null && solaria.BossCharacterObj != null && solaria.BossObj != null) {
            // Random.value lies in [0, 1], so this branch is taken in about half of the casts.
            if (Random.value > 0.5f) {
                parentSkill.targets.Add(solaria.BossCharacterObj);
                // SOLARIA receives the effect, and the casting boss's character is passed as the
                // caster.
                parentSkill.Consume(solaria.BossCharacterObj, bossContainer.BossCharacterObj);
            }
            else {
                // In this branch and the one below, targets records LUNARIA's character while
                // Consume applies the effect to the casting boss's own character.
                parentSkill.targets.Add(lunaria.BossCharacterObj);
                parentSkill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
            }
        }
        else {
            parentSkill.targets.Add(lunaria.BossCharacterObj);
            parentSkill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
        }

    }

    /// <summary>
    /// Builds a non-dispelable, non-stackable effect with only a begin sound and no delegates, so
    /// its behaviour comes entirely from what getGenericSkillEffect sets up from parentSkill.
    /// </summary>
    public static void OnConsume_MirrorOfTheMoon(Character consumer, Character caster, Skill parentSkill,
        int currentHealPower = 0) {
        int mType = 0;
        OPT_EFF_DICTIONARY opt = new OPT_EFF_DICTIONARY();
        opt.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        opt.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        opt.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        opt.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        opt.Add(UtilsManager.OPT_EFF_SFX_BEGIN,"ENEMY_SHIELD_TWO");
        EffectData effect =
            UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)mType,opt);
        // Unlike the other consume handlers here, this call has no check on consumer.
        consumer.AddOngoingEffect(effect);


    }

    /// <summary>
    /// For each target, spawns a ManaBurn prefab under the parent of that character's model, at the
    /// model's local x and y, while keeping the prefab's own z.
    /// </summary>
    public static void OnCastStart_ManaBurn(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        foreach (Character character in targets) {
            Vector3 currentPos = character.characterModel.transform.localPosition;
            GameObject mbObj =
                Instantiate(SkillDataController.SDM.ManaBurnPrefab, character.characterModel.transform.parent.transform);
            mbObj.transform.localPosition = new Vector3(currentPos.x,
                currentPos.y, mbObj.transform.localPosition.z);
            // The object is switched off while caster and skill are assigned and then switched on
            // again. Unity runs the components' OnEnable on reactivation, which therefore happens
            // only after both fields are set.
            mbObj.SetActive(false);
            mbObj.GetComponent<ManaBurn>().caster = caster;
            mbObj.GetComponent<ManaBurn>().skill = parentSkill;
            mbObj.SetActive(true);
            // Registering the object here is the only way OnCast_ManaBurn can find it later.
            battleManager.AllCurrentSkillPrefabs.Add(mbObj);
        }
    }

    /// <summary>
    /// Detonates every registered object that has a ManaBurn component and drops it from the shared
    /// list. Objects without that component are left in place.
    /// </summary>
    public static void OnCast_ManaBurn(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        // Walking the list from the end keeps the indices still to be visited valid after each
        // Remove.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--) {
            GameObject currentGameObject = battleManager.AllCurrentSkillPrefabs[i];
            if (currentGameObject.GetComponent<ManaBurn>() != null) {
                battleManager.AllCurrentSkillPrefabs.Remove(currentGameObject);
                currentGameObject.GetComponent<ManaBurn>().detonate();
            }
        }
    }

    /// <summary>
    /// Removes SUMMON_CRYSTAL from the context of the boss's data for the currently selected
    /// difficulty (the enum is used as an index), spawns a minion, strips the boss's BARRIER
    /// effect, and marks the crystals.
    /// </summary>
    public static void OnCast_SummonCrystal(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.BossObj.Difficulties[(int) LevelDataController.LDM.currentSelectedDifficulty].context.Remove("SUMMON_CRYSTAL");
        
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON");
        battleManager.spawnMinion();
        bossContainer.BossCharacterObj.removeEffectByKey("BARRIER");
        // Every container whose boss key is SEPITUS_CRYSTAL at this moment receives a generic
        // minion effect built from the caster's name.
        foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
            if (enemyContainer.BossObj != null && enemyContainer.BossObj.Key == "SEPITUS_CRYSTAL") {
                enemyContainer.BossCharacterObj.AddOngoingEffect(
                    UtilsManager.getGenericMinionEffect(caster.characterName));
            }
        }
    }

    /// <summary>
    /// Applies the shared silence effect for the skill's duration. Effects applied through this
    /// path are always dispelable.
    /// </summary>
    public static void OnConsume_Silent(Character consumer, Character caster, Skill parentSkill,
        int currentHealPower = 0) {
        if (consumer)
            consumer.AddOngoingEffect(getSilenceEffect(parentSkill.duration, true));

    }

    /// <summary>
    /// Builds the silence effect from the skill registered under SILENT, whichever skill triggered
    /// it. Here duration decides only the permanent flag: -1 makes the effect permanent, and any
    /// other value leaves it timed.
    /// </summary>
    public static EffectData getSilenceEffect(float duration, bool isDispelable) {
        Skill mySkill = SDM.getSkillByKey("SILENT");
        int mType = 1;

        OPT_EFF_DICTIONARY opt = new OPT_EFF_DICTIONARY();
        opt.Add(UtilsManager.OPT_EFF_ISPERMANENT, duration == -1f);
        opt.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        opt.Add(UtilsManager.OPT_EFF_ISDISPELABLE, isDispelable);
        opt.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        opt.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_THREE");

        EffectData SilentEffect =
            UtilsManager.getGenericSkillEffect(mySkill, (EffectData.EffectType) mType,opt);


        SilentEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_COMMON_DEBUFF_SILENCE, -1, effect);
            // While the effect is active, the battle's healing skills are disabled. The healer's
            // current cast is also interrupted unless either SOLITUDE artifact is equipped.
            battleManager.disableAllHealingSkills();
            if (!PlayerDataController.PDM.isArtifactEquipped("SOLITUDE") &&
                !PlayerDataController.PDM.isArtifactEquipped("SOLITUDE_DIVINE"))
                battleManager.Healer.CastBar.interruptCurrentCastInerface();
        };

        SilentEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // Ending the effect turns the healing skills back on, the reverse of the begin
            // handler.
            battleManager.enableAllHealingSkills();
        };

        // If the holder is the healer and is about to die, healing skills are re-enabled at that
        // point as well.
        SilentEffect.OnCharacterPreDeath += delegate (Character character, EffectData effect,
            BattleManager battleManager) {
            if (character.characterType == OtherGameDataController.CharacterType.Healer) {
                battleManager.enableAllHealingSkills();
            }
        };


        SilentEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };
        return SilentEffect;
    }

    /// <summary>
    /// Gives the invigorate effect to every other living enemy character, never to the caster. It
    /// goes through the SDM instance because getInvigorateEffect reads an instance field.
    /// </summary>
    public static void OnCast_Invigorate(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
            if (enemyContainer.BossCharacterObj && enemyContainer.BossCharacterObj != caster) {
                enemyContainer.BossCharacterObj.AddOngoingEffect(SDM.getInvigorateEffect(parentSkill, caster));
            }
        }
    }

    /// <summary>
    /// Lowers skillCooldownMulti by InvigorateCDPercent on begin and restores it on end. With an
    /// assumed value of 0.25, a multiplier of 1.0 becomes 0.75 and then 1.0 again. Each call
    /// returns a new dispelable, non-stackable effect with a blue buff VFX.
    /// </summary>
    public EffectData getInvigorateEffect(Skill parentSkill, Character caster) {
        int mType = 0;
        OPT_EFF_DICTIONARY opt = new OPT_EFF_DICTIONARY();
        opt.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        opt.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        opt.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        opt.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        opt.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_SHORT" );
        opt.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_BLUE );
        
        
        EffectData InvigorateEffect =
            UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) mType,opt);

        InvigorateEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.skillCooldownMulti -= InvigorateCDPercent;
        };

        InvigorateEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.skillCooldownMulti += InvigorateCDPercent;
        };
        return InvigorateEffect;
    }

    /// <summary>
    /// Applies the skill to every enemy whose boss key differs from the caster's. If the caster has
    /// no BossObj, no enemy receives it.
    /// </summary>
    public static void OnCast_Crystalize(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
            if (enemyContainer.BossCharacterObj != null && enemyContainer.BossObj != null && caster.BossObj != null &&
                enemyContainer.BossObj.Key != caster.BossObj.Key) {
                parentSkill.Consume(enemyContainer.BossCharacterObj, caster);
            }
        }
    }

    /// <summary>
    /// Builds a permanent, stackable buff whose begin handler raises the holder's base damage and
    /// base spell power. OnEndEffect is empty, so these gains are never taken back.
    /// </summary>
    public static void OnConsume_Crystalize(Character consumer, Character caster, Skill parentSkill,
        int currentHealPower = 0) {
        int mType = 0;
        OPT_EFF_DICTIONARY opt = new OPT_EFF_DICTIONARY();
        opt.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        opt.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        opt.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        opt.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        opt.Add(UtilsManager.OPT_EFF_SFX_BEGIN,"ENEMY_BUFF");
        EffectData CrystalizeEffect =
            UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) mType,opt);

        CrystalizeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            SpriteManager.SPM.SpawnVFXInterface(character,SpriteManager.SPM.VFX_COMMON_EMPOWER_TEAL, 2f);
            // Both bonuses use the holder's own spell power, read before baseSpellPower is raised.
            // For example, with BaseEffectNumber 5, spell power 100 and multi 0.5, damage rises by
            // 5 + round(20) = 25 and spell power by 5 + round(80) = 85.
            character.baseDamage +=
                parentSkill.BaseEffectNumber +
                Mathf.RoundToInt( character.getPlayerSpellPowerValue()   * parentSkill.BaseEffectMulti/2.5f);
            character.baseSpellPower += 
                parentSkill.BaseEffectNumber + 
                Mathf.RoundToInt(character.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti * 1.6f) ;
        };

        
        CrystalizeEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        if (consumer)
            consumer.AddOngoingEffect(CrystalizeEffect);
        
    }

    
    /// <summary>
    /// Plays the skill animation and hands the targets to BEHAVIOUR_affectTargetsWithEffects.
    /// </summary>
    public static void OnCast_ElementalInfusion(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);

    }

    

    /// <summary>
    /// Builds the buff by hand rather than with getGenericSkillEffect, and keeps its own countdown
    /// in OnUpdate instead of relying on a duration set by a helper.
    /// </summary>
    public static void OnConsume_ElementalInfustion(Character consumer, Character caster, Skill parentSkill,
        int currentHealPower = 0) {
        
        
        EffectData ElementalInfusionEffect = new EffectData();
        ElementalInfusionEffect.ParentSkill = parentSkill;
        ElementalInfusionEffect.isDispelable = false;
        ElementalInfusionEffect.isStackable = false;
        ElementalInfusionEffect.type = EffectData.EffectType.Buff;
        ElementalInfusionEffect.EffectIcon = parentSkill.Icon;
        // The delegate captures this local, so each effect instance counts down its own copy of
        // the skill's duration.
        float duration = parentSkill.duration;
        ElementalInfusionEffect.OnUpdate += delegate (Character character, float deltaTime,
            GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int duration2 = Mathf.FloorToInt(duration);

            duration -= deltaTime;
            Image remainingTimeOverlay =
                statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
            // The overlay fill is the fraction of time elapsed. With a total of 10 and 4 left,
            // |0.4 - 1| = 0.6. The status icon must have a child named RemainingTimeOverlay that
            // carries an Image.
            remainingTimeOverlay.fillAmount = Mathf.Abs((duration / parentSkill.duration) - 1);
            // Once the countdown reaches zero or less, the effect removes itself from its holder.
            if (duration <= 0)
                character.RemoveOngoingEffect(ElementalInfusionEffect);
        };

        ElementalInfusionEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        ElementalInfusionEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { };

        ElementalInfusionEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { };

        if (consumer)
            consumer.AddOngoingEffect(ElementalInfusionEffect);
        
    }

    /// <summary>
    /// Plays the skill animation and hands the targets to BEHAVIOUR_affectTargetsWithEffects.
    /// </summary>
    public static void OnCast_Drought(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);
    }


    /// <summary>
    /// Builds a dispelable debuff that raises the static, battle-wide mana cost multiplier by
    /// BaseEffectMulti while active. For example, 1.0 becomes 1.5 with a multi of 0.5, and two
    /// overlapping copies add their amounts together.
    /// </summary>
    public static void OnConsume_Drought(Character consumer, Character caster, Skill parentSkill,
        int currentHealPower = 0) {
        int mType = 1;

        OPT_EFF_DICTIONARY opt = new OPT_EFF_DICTIONARY();
        opt.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        opt.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        opt.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        opt.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        opt.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_FOUR");

        EffectData DroughtEffect =
            UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) mType,opt);

        DroughtEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_COMMON_DEBUFF_VIRUS_BLUE, -1, effect);
            OtherGameDataController.globalManaCostMulti += parentSkill.BaseEffectMulti;
        };

        DroughtEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies,
            List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // The end handler reads BaseEffectMulti again, so the global multiplier returns
            // exactly to its previous value only if that field has not changed while the effect
            // was active.
            OtherGameDataController.globalManaCostMulti -= parentSkill.BaseEffectMulti;
        };

        if (consumer)
            consumer.AddOngoingEffect(DroughtEffect);
    }

    /// <summary>
    /// Ignores the targets parameter and consumes the skill on each entry of parentSkill.targets,
    /// with the boss's character as the caster.
    /// </summary>
    public static void OnCast_Haunt(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        foreach (Character target in parentSkill.targets) {
            parentSkill.Consume(target, bossContainer.BossCharacterObj);
        }
    }

    /// <summary>
    /// Works the same way as Haunt: it consumes the skill on each character in parentSkill.targets,
    /// not on the targets argument.
    /// </summary>
    public static void OnCast_Nightmare(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        foreach (Character target in parentSkill.targets) {
            parentSkill.Consume(target, bossContainer.BossCharacterObj);
        }
    }

    /// <summary>
    /// Heals every enemy character, and each RETURNED_SOUL stack on the caster adds 5%.
    /// </summary>
    public static void OnCast_SoulWeave(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        AudioManager.PlayOneShotAudio("ENEMY_HEAL_SHORT");

        // The stack count is read once, before the loop and before the removal at the end, so
        // every heal in this cast uses the same bonus.
        int stacksNumber = caster.getNumOfStacksByEffectKey("RETURNED_SOUL");
        foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
            if (enemyContainer.BossCharacterObj != null) {
                // The heal is round((BaseEffectNumber + spellPower * multi) * (1 + 0.05 *
                // stacks)). For example, (20 + 100 * 0.3) * 1.15 = 57.5, which Mathf.RoundToInt
                // rounds to the even neighbour, 58.
                int healPower = Mathf
                    .RoundToInt((parentSkill.BaseEffectNumber + caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti) *
                                (1f + (stacksNumber *  0.05f)) );
                enemyContainer.BossCharacterObj.heal(healPower, associatedSkillKey: parentSkill.Key);
                SpriteManager.SPM.SpawnVFXInterface(enemyContainer.BossCharacterObj, SpriteManager.SPM.VFX_BOSS_HEAL, 2f);
            }
        }

        // After the heals, removeEffectByKey is called on RETURNED_SOUL with true and 1.
        caster.removeEffectByKey("RETURNED_SOUL", true, 1);
    }

    /// <summary>
    /// Plays skill_3 and damages the targets, with a fixed sound and a small VFX on each hit.
    /// </summary>
    public static void OnCast_Reap_N(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager,
            new OPT_DMG_DICTIONARY() {
                {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_NEM_MEDIUM"},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_NEM_IMPACT_SMALL}
            }
        );
    }

    /// <summary>
    /// Spawns a HushZone under the party's ground spawn area, a quarter of the area's width from
    /// its centre on a randomly chosen side. For example, a width of 800 gives an x of 200 or -200.
    /// </summary>
    public static void OnCastStart_HushZone(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        float desiredPos =  battleManager.BattlePartyPositionManager.PartyGroundSpawnArea.rect.width /4f;
        if (Random.value < 0.5f) {
            desiredPos = -desiredPos;
        }
        
        GameObject hzObj =
            Instantiate(SkillDataController.SDM.HushZonePrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea.transform);
        // Only x is set, so the prefab keeps its own local y and z.
        hzObj.transform.localPosition = new Vector3(desiredPos, hzObj.transform.localPosition.y,
            hzObj.transform.localPosition.z);
        battleManager.AllCurrentSkillPrefabs.Add(hzObj);
    }

    /// <summary>
    /// Detonates every registered HushZone and unregisters it, walking the shared list from the end
    /// so removal does not skip entries.
    /// </summary>
    public static void OnCast_HushZone(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--) {
            GameObject currentGameObject = battleManager.AllCurrentSkillPrefabs[i];
            if (currentGameObject.GetComponent<HushZone>() != null) {
                currentGameObject.GetComponent<HushZone>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(currentGameObject);
            }
        }
    }

    /// <summary>
    /// Ignores targets and hits every current party character, with character shake but no screen
    /// shake.
    /// </summary>
    public static void OnCast_WhirlWind(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, battleManager.currentCharacters, parentSkill, battleManager,
            new OPT_DMG_DICTIONARY() {
                {SkillDataController.OPT_DMG_ISNOTICIBALE, false},
                {SkillDataController.OPT_DMG_CHARACTERSHAKE, true},
                {SkillDataController.OPT_DMG_SCREENSHAKE, false},
                {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_METAL"},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT_SLASH}
            }
        );
    }

    /// <summary>
    /// Damages the whole party with a hit that cannot be blocked or dodged, then stuns each
    /// character for the skill's duration.
    /// </summary>
    public static void OnCast_Stomp(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("jump");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, battleManager.currentCharacters, parentSkill, battleManager,
            new OPT_DMG_DICTIONARY() {
                {SkillDataController.OPT_DMG_ISNOTICIBALE, false},
                {SkillDataController.OPT_DMG_CHARACTERSHAKE, true},
                {SkillDataController.OPT_DMG_SCREENSHAKE, true},
                {SkillDataController.OPT_DMG_ISBLOCKABLE, false},
                {SkillDataController.OPT_DMG_ISDOGEABLE, false}
            }
        );
        // The stun is added after the damage call, and to every current character, whether or not
        // that character was hit.
        foreach (Character battleManagerCurrentCharacter in battleManager.currentCharacters) {
            battleManagerCurrentCharacter.AddOngoingEffect(
                OtherGameDataController.GDM.getStunnedEffect(parentSkill.duration) );
        }

        
    }

    /// <summary>
    /// Damages the targets with a small horizontal shake, then applies the skill's effects to the
    /// same list. Damage always comes first.
    /// </summary>
    public static void OnCast_HeavyStrike(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager,
            new OPT_DMG_DICTIONARY() {
                {OPT_DMG_ISNOTICIBALE, false}, {OPT_DMG_CHARACTERSHAKE, true},
                {OPT_DMG_SCREENSHAKE, true}, {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
                {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_PUNCH"},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT}
            }
        );
        
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager );
        
    }

    /// <summary>
    /// Adds souls to the battlefield and then sets all of them moving toward the caster's side.
    /// Brutal keeps 2 souls with a speed time of 6, Insane uses 3 souls with 6, and every other
    /// difficulty uses 2 souls with 7.
    /// </summary>
    public static void OnCast_Soulpocalypse(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        AudioManager.PlayOneShotAudio("ENEMY_CAST_LONG");
        int numOfSouls = 2;
        float speedTime = 7f;
        if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Brutal) {
            numOfSouls = 2;
            speedTime = 6f;
        }
        else if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Insane) {
            numOfSouls = 3;
            speedTime = 6f;
        }

        // The souls are added before moveAllSouls runs, so the movement call also covers the ones
        // just created.
        for (int i = 0; i < numOfSouls; i++) {
            battleManager.BattleFieldItemManager.addSoul();
        }

        battleManager.BattleFieldItemManager.moveAllSouls(speedTime,caster);
    }
}
