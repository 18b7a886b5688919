/*
 * Artifact event callbacks and the effect factories they use. Static callbacks run on battle
 * events (heal, cast, attack, block, equip, mana spent, health change, timed proc). They filter on
 * a skill key, character type or damage type, then deal damage, restore mana, change shared values
 * in OtherGameDataController or skill data, or attach EffectData built by the instance factories,
 * which they reach through ADM. Most factory-built effects keep their own countdown in captured
 * locals inside an OnUpdate closure and fill the status icon overlay as time passes. OnBeginEffect
 * and OnEndEffect apply and then reverse the same stat change, so each pair must stay mirrored.
 * Cooldown effects with fixed keys block a callback from firing again while they exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class ArtifactDataController : MonoBehaviour {

    #region Artifact Specific Callbacks

    //vistage of truth
    public static EffectData getVisageOfTruthEffect(Artifact artifact) {

        // Builds the Visage of Truth buff entirely through UtilsManager.getGenericSkillEffect; no
        // callbacks are attached here, so its behaviour comes from the generic builder, the
        // options below and the skill duration set here.
        Skill skillBase = new Skill() {
            SkillName = "Visage of Truth",
            Key = artifact.Key,
            Icon = artifact.getIcon(null),
            duration = VISAGE_OF_TRUTH_LESSER_HEAL_DURATION
        };

        EffectData.EffectType type = EffectData.EffectType.Buff;

        // The generic builder reads these keys. Dictionary.Add throws on a duplicate key, so each
        // option may be added only once. The effect is temporary, not dispellable, and stacks up
        // to VISAGE_OF_TRUTH_LESSER_HEAL_STACK.
        Dictionary<string, object> optionsSettings = new Dictionary<string, object>();
        optionsSettings.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        optionsSettings.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        optionsSettings.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        optionsSettings.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        optionsSettings.Add(UtilsManager.OPT_EFF_MAXSTACK, VISAGE_OF_TRUTH_LESSER_HEAL_STACK);

        EffectData effect = UtilsManager.getGenericSkillEffect(skillBase, type, optionsSettings);

        return effect;
    }

    //tainted
    public static void OnHeal_Tainted(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager) {
        // Only heals tied to SPIRIT_ORB count. The heal is turned into fire damage by the ratio;
        // for example, a 200 heal with a ratio of 0.5 gives 100 damage. Divine artifacts use the
        // divine ratio.
        if (associatedSkillKey == "SPIRIT_ORB") {
            float dmgRatio = artifact.isDivine ? TAINTED_DMG_RATIO_DIVINE : TAINTED_DMG_RATIO;
            int damageDealt = Mathf.RoundToInt(healAmount * dmgRatio);

            // Every enemy container gets the same amount in a fresh DamageData, with the healer as
            // source. Containers with no boss, or with a dead boss, are skipped.
            foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
                DamageData data = new DamageData();
                data.element = DamageData.DamageElement.Fire;
                data.Amount = Mathf.RoundToInt(damageDealt);
                data.DamageSource = battleManager.Healer;
                if (enemyContainer.BossCharacterObj != null && !enemyContainer.BossCharacterObj.isDead) {
                    enemyContainer.BossCharacterObj.damage(data, true);
                }
            }
        }
    }

    //netherlight
    public static void OnCast_Netherlight(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
        // Only NEGATE casts trigger this, and only when a selected enemy with a boss exists. Both
        // the damage and the heal scale with that boss's POISON stack count.
        if (skill.Key == "NEGATE") {
            float healPowerBonus = artifact.isDivine ? NETHERLIGHT_HEALPOWER_HEAL_BONUS_DIVINE : NETHERLIGHT_HEALPOWER_HEAL_BONUS;
            float rangerDmgBonus = artifact.isDivine ? NETHERLIGHT_RANGER_DMG_BONUS_DIVINE : NETHERLIGHT_RANGER_DMG_BONUS;

            EnemyContainer enemyContainerTarget = battleManager.getSelectedEnemyContainer();
            if (enemyContainerTarget != null && enemyContainerTarget.BossCharacterObj != null) {
                // The stack count must be read before the next line clears the POISON effects,
                // because the count drives both the damage and the heal below.
                int numOfPoison = enemyContainerTarget.BossCharacterObj.getNumOfStacksByEffectKey("POISON");

                enemyContainerTarget.BossCharacterObj.removeAllEffectByKey("POISON", true);

                //deal damage
                DamageData data = new DamageData();
                data.element = DamageData.DamageElement.Nemesis;
                data.isBlockable = false;
                data.isDodgeable = false;
                // Unblockable, undodgeable nemesis damage equals DPS2's current damage times the
                // bonus times the stacks; for example, 1000 × 0.2 × 3 gives 600. With no poison
                // the amount is 0, but the damage and heal calls still run.
                data.Amount = Mathf.RoundToInt(battleManager.DPS2.getTotalCurrentDmg(false) * rangerDmgBonus * numOfPoison);
                data.DamageSource = battleManager.DPS2;
                enemyContainerTarget.BossCharacterObj.damage(data, true);

                //heal
                foreach (Character character in battleManager.currentCharacters) {
                    // The value is the same for every character: current heal power × bonus ×
                    // stacks. For example, 400 × 0.1 × 3 gives 120 for each character.
                    int healAmount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * healPowerBonus * numOfPoison);
                    character.heal(healAmount, false, true);
                }
            }
        }
    }

    //challenger
    public static EffectData getTheChallengerSelfEffect() {

        // Buff for the player's side that adds THE_CHALLENGER_PHY_RESIST_REDUCTION to
        // PhysicalResist for a fixed time. It uses the same key as the enemy effect below, because
        // both take their key from the THE_CHALLENGER artifact.
        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        Artifact artifact = ADM.getArtifactByKey("THE_CHALLENGER");
        skillBase.SkillName = "The Challenger Increase";
        skillBase.Key = artifact.Key;
        skillBase.Icon = artifact.Icon;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = skillBase.Icon;

        // The duration lives in this closure, so each call to the factory yields an independent
        // timer that starts full.
        float maxDuration = THE_CHALLENGER_DRUATION;
        float duration = maxDuration;

        // The timer counts down by deltaTime each update. The overlay fill is |remaining/max − 1|,
        // which rises from 0 to 1; for example, with max 10 and 7.5 remaining, the fill is 0.25.
        // When the timer reaches zero, the effect removes itself from the character it is on.
        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int lastDurationTick = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            // statusIcon may be absent, for example when no icon is shown. The Find call expects a
            // child named RemainingTimeOverlay that holds an Image.
            if (statusIcon) {
                Image overlayImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                overlayImage.fillAmount = Mathf.Abs(duration / maxDuration - 1f);
            }

            if (duration <= 0) {

                character.RemoveOngoingEffect(Effect, true, true);

            }

        };

        // Begin adds the amount and end takes the same amount back, so PhysicalResist returns to
        // its prior value only if both handlers run exactly once.
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            character.PhysicalResist += THE_CHALLENGER_PHY_RESIST_REDUCTION;

        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            character.PhysicalResist -= THE_CHALLENGER_PHY_RESIST_REDUCTION;

        };

        return Effect;
    }

    /// <summary>
    /// Mirror of the self effect: a debuff that subtracts the same amount from PhysicalResist on
    /// begin and adds it back on end, with its own countdown.
    /// </summary>
    public static EffectData getTheChallengerEnemyEffect() {

        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        Artifact artifact = ADM.getArtifactByKey("THE_CHALLENGER");
        skillBase.SkillName = "The Challenger Decrease";
        skillBase.Key = artifact.Key;
        skillBase.Icon = artifact.Icon;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skillBase.Icon;

        float maxDuration = THE_CHALLENGER_DRUATION;
        float duration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int lastDurationTick = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon) {
                Image overlayImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                overlayImage.fillAmount = Mathf.Abs(duration / maxDuration - 1f);
            }

            if (duration <= 0) {

                character.RemoveOngoingEffect(Effect, true, true);

            }

        };

        // The sign is the reverse of the self effect. Changing one of these four handlers without
        // the others breaks the symmetry between the two sides.
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            character.PhysicalResist -= THE_CHALLENGER_PHY_RESIST_REDUCTION;

        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            character.PhysicalResist += THE_CHALLENGER_PHY_RESIST_REDUCTION;

        };

        return Effect;
    }

    //WildFire:
    public static void OnEquip_WildFire(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
        // Adds the same fire penetration to all four class values in shared static state. The
        // change persists after the call, and each call adds it again.
        OtherGameDataController.TankFirePen += WILD_FIRE_FIRE_PEN;
        OtherGameDataController.BerzerkerFirePen += WILD_FIRE_FIRE_PEN;
        OtherGameDataController.RangerFirePen += WILD_FIRE_FIRE_PEN;
        OtherGameDataController.HealerFirePen += WILD_FIRE_FIRE_PEN;
    }

    //hopeless spiral
    public static void OnCast_HopelessSpiral(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
        // Only DEMONIC_CONTRACT casts trigger this. Each current character gets its own new effect
        // instance from the factory.
        if (skill.Key == "DEMONIC_CONTRACT") {

            foreach (Character character in battleManager.currentCharacters) {
                character.AddOngoingEffect(ADM.getHopelessSpiralEffect(artifact));
            }

        }
    }

    /// <summary>
    /// Stack-scaled nemesis damage buff made by the positional overload of getGenericSkillEffect.
    /// Each handler keeps the character's bonus equal to currentStack × HopelessSpiralDmgIncrease.
    /// </summary>
    public EffectData getHopelessSpiralEffect(Artifact artifact) {

        Skill skillBase = new Skill();
        skillBase.SkillName = artifact.ArtifactName;
        skillBase.Key = artifact.Key;
        skillBase.Icon = artifact.Icon;

        EffectData HopelessSpiralEffect = UtilsManager.getGenericSkillEffect(skillBase, EffectData.EffectType.Buff, true, true, false, true, true, 1, -1);

        HopelessSpiralEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.baseNemesisDamage += HopelessSpiralEffect.currentStack * HopelessSpiralDmgIncrease;
        };


        // The old stack's contribution is swapped for the new one. For example, with an increase
        // of 5 and stacks going from 2 to 3, the handler subtracts 10 and adds 15, leaving a total
        // bonus of 15.
        HopelessSpiralEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks) {
            character.baseNemesisDamage -= oldNumOfStacks * HopelessSpiralDmgIncrease;
            character.baseNemesisDamage += effect.currentStack * HopelessSpiralDmgIncrease;
        };

        // Removes whatever the current stack contributes, which matches what begin and the stack
        // changes have added, as long as every stack change went through OnStackChanged.
        HopelessSpiralEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.baseNemesisDamage -= effect.currentStack * HopelessSpiralDmgIncrease;
        };

        return HopelessSpiralEffect;
    }

    //gargoyle:
    public static void OnAttack_Gargoyle(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
        // Only ranger attacks trigger this. Below GargoyleMaxStack one stack is added. At the cap,
        // all stacks are cleared and one is re-added, so the count cycles; for example, with a cap
        // of 3 it goes 1, 2, 3, 1.
        if (attacker.characterType == OtherGameDataController.CharacterType.Ranger) {

            battleManager.spawnArtifactVFX(artifact, null);
            if (attacker.getNumOfStacksByEffectKey(artifact.Key) < GargoyleMaxStack) {
                attacker.AddOngoingEffect(ADM.getGargoyleEffect(artifact));
            } else {
                attacker.removeAllEffectByKey(artifact.Key, true);
                attacker.AddOngoingEffect(ADM.getGargoyleEffect(artifact));
            }

        }
    }

    /// <summary>
    /// Stackable debuff with no timer; its OnUpdate is empty, so it lasts until OnAttack_Gargoyle
    /// clears it at the cap. The key is the artifact key, which that callback counts and removes
    /// by.
    /// </summary>
    public EffectData getGargoyleEffect(Artifact artifact) {

        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        skillBase.SkillName = "Gargoyle";
        skillBase.Key = artifact.Key;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = true;
        Effect.maxStackSize = GargoyleMaxStack;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = artifact.getIcon();

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            // GargoyleAttackSpeedSlow is divided by 100, so a value of 20 passes −0.2 here on
            // begin and +0.2 on end, keyed by the character's type.
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -GargoyleAttackSpeedSlow / 100f);

        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, GargoyleAttackSpeedSlow / 100f);

        };

        return Effect;
    }

    //dispersion:
    public static void OnEquip_Dispersion(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
        // Changes the shared MIND_RUSH skill definition itself. Each call adds DispersionPenalty
        // to its cast time again.
        SkillDataController.SDM.getSkillByKey("MIND_RUSH", false).castTime += DispersionPenalty;
    }

    //earth barricade:
    public static void OnHealthChange_EarthBarricade(Character changedCharacter, Artifact artifact, BattleManager battleManagerInput) {
        // Only allies trigger the barricade; health changes on enemies return at once.
        if (changedCharacter.isEnemy) {
            return;
        }

        string Key = string.Format("EARTH_BARRICADE_CD");

        // The effect fires when health falls below EarthBarricadePercent and the cooldown effect
        // is absent. Adding the cooldown right after the Iron Vines effect is what stops the next
        // health change from firing again.
        if (changedCharacter.getHPPercentage() < EarthBarricadePercent && !changedCharacter.effectExist(Key)) {

            battleManagerInput.spawnArtifactVFX(ADM.getArtifactByKey("EARTH_BARRICADE"), changedCharacter);

            changedCharacter.AddOngoingEffect(SkillDataController.SDM.getIronVinesEffect(SkillDataController.SDM.getSkillByKey("IRON_VINES", false), 1));

            changedCharacter.AddOngoingEffect(ADM.getEarthBarricadeCDEffect(artifact, Key));
        }

    }

    /// <summary>
    /// Hidden cooldown marker. The skill key is set to the passed key rather than the artifact key,
    /// so effectExist and removal can find it by that key.
    /// </summary>
    public EffectData getEarthBarricadeCDEffect(Artifact artifact, string key) {

        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        skillBase.SkillName = artifact.ArtifactName;
        skillBase.Key = key;
        skillBase.Icon = artifact.Icon;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.shouldShowIcon = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skillBase.Icon;

        float maxDuration = EarthBarricadeCD;
        float duration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int lastDurationTick = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            // When the timer reaches zero, the cooldown is cleared through
            // battleManager.removeAllGlobalEffectByKey with the same key.
            if (duration <= 0) {

                battleManager.removeAllGlobalEffectByKey(key);

            }

        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

        };

        return Effect;
    }

    // minoutaru faceguard 
    public static void OnEquip_MinotaruFaceguard(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
        // Sets TOUGHEN's shared definition to single-target.
        SkillDataController.SDM.getSkillByKey("TOUGHEN", false).isAOE = false;
    }

    //merlin gift:
    public static void OnPostTakeDamage_MerlinGift(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
        // Fires only when the healer takes damage and no MERLIN_GIFT_CD global effect exists. The
        // cooldown is added last in this branch, so the restore and the effect happen once per
        // cooldown window.
        if (target.characterType == OtherGameDataController.CharacterType.Healer && !battleManagerInput.effectExist(string.Format("MERLIN_GIFT_CD"))) {
            battleManagerInput.spawnArtifactVFX(ADM.getArtifactByKey("MERLIN_GIFT"));

            battleManagerInput.ManaManager.addMana(Mathf.RoundToInt(MerlinGiftManaRestore), true);


            battleManagerInput.addOngoingGlobalEffect(ADM.getMerlinGiftCDEffect(artifact, string.Format("MERLIN_GIFT_CD")));

        }
    }

    /// <summary>
    /// Same shape as the Earth Barricade cooldown: a hidden, non-stacking marker whose key is the
    /// passed key. It clears itself by that key when MerlinGiftCD runs out.
    /// </summary>
    public EffectData getMerlinGiftCDEffect(Artifact artifact, string key) {

        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        skillBase.SkillName = artifact.ArtifactName;
        skillBase.Key = key;
        skillBase.Icon = artifact.Icon;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.shouldShowIcon = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skillBase.Icon;

        float maxDuration = MerlinGiftCD;
        float duration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int lastDurationTick = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (duration <= 0) {

                battleManager.removeAllGlobalEffectByKey(key);

            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

        };

        return Effect;
    }

    //Demonic Ring of the Healer
    public static void OnBattleProc_DemonicRing(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager) {

        // The cooldown resets before the dead check, so the proc uses up its cooldown even when
        // the healer is dead and nothing is healed.
        artifact.procCooldownRemaining = artifact.procCooldown;

        if (battleManager.Healer.isDead == true) {
            return;
        }

        // Convert.ToInt64 rounds to the nearest whole number, with ties going to the even value.
        // For example, 800 health × 0.1 gives 80 for each non-healer ally; the healer itself is
        // skipped.
        long healAmount = Convert.ToInt64(battleManager.Healer.currentHealth * DemonicRingHealerHealthMulit);
        foreach (Character characterTarget in battleManager.currentCharacters) {
            if (characterTarget.characterType != OtherGameDataController.CharacterType.Healer) {
                characterTarget.heal(healAmount, false, true);
            }
        }


    }

    //wicked wind:
    public static void OnAttack_WickedWing(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
        // Only AutoPhysical hits restore mana. The amount is round(healer max mana × multiplier);
        // for example, 500 × 0.02 gives 10.
        if (damageData.Type != DamageData.DamageType.AutoPhysical) {
            return;
        }
        battleManager.ManaManager.addMana(Mathf.RoundToInt(OtherGameDataController.getCurrentHealerMaxMana(false) * WickedWindManaRestoreMulti), true);
    }

    /// <summary>
    /// On engage, a global drain effect is added that offsets the per-hit mana gain.
    /// </summary>
    public static void OnEngage_WickedWing(List<Character> characters, Artifact artifact, BattleManager battleManager) {
        battleManager.addOngoingGlobalEffect(ADM.getWickedWingEffect(artifact));
    }

    /// <summary>
    /// A 999-second timer that resets to full instead of ending, so it drains mana for as long as
    /// it exists.
    /// </summary>
    public EffectData getWickedWingEffect(Artifact artifact) {

        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        skillBase.SkillName = artifact.ArtifactName;
        skillBase.Key = artifact.Key;
        skillBase.Icon = artifact.Icon;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skillBase.Icon;

        float MaxDuration = 999f;
        float duration = MaxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int lastDurationTick = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            // Mana drains once each time the floor of the timer drops, which is once per whole
            // second crossed. Because 999 becomes 998.x on the first frame, the first drain
            // happens at once. A frame longer than one second still drains only once.
            if (Mathf.FloorToInt(duration) < lastDurationTick) {
                battleManager.ManaManager.removeMana(Mathf.RoundToInt(OtherGameDataController.getCurrentHealerMaxMana(false) * WickedWindManaDecayPersec), false, false);
            }

            if (duration <= 0) {

                duration = MaxDuration;

            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

        };

        return Effect;
    }

    //divine tower of fear:
    public static void OnPostTakeDamage_TowerOfFearDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
        // Random.value is in [0, 1]. The callback returns when the roll is above the chance, so a
        // chance of 0.25 lets about a quarter of hits through. Hits with no attacker do nothing.
        if (UnityEngine.Random.value > TowerOfFearChanceDivine) {
            return;
        }
        if (attacker != null) {
            attacker.AddOngoingEffect(ADM.getTowerOfFearEffect(artifact, TowerOfFearDurationDivine, TowerOfFearReductionDivine));
        }
    }

    //tower of fear:
    public static void OnPostTakeDamage_TowerOfFear(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
        // Same roll and null check as the divine version, with the non-divine chance, duration and
        // reduction.
        if (UnityEngine.Random.value > TowerOfFearChance) {
            return;
        }
        if (attacker != null) {
            attacker.AddOngoingEffect(ADM.getTowerOfFearEffect(artifact, TowerOfFearDuration, TowerOfFearReduction));
        }
    }

    /// <summary>
    /// Stackable debuff with no maximum stack size set here. Each instance has its own timer and
    /// lowers the attacker's physical and nemesis damage multipliers by the given reduction while
    /// it is active.
    /// </summary>
    public EffectData getTowerOfFearEffect(Artifact artifact, float totalDuration, float reduciton) {

        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        skillBase.SkillName = artifact.ArtifactName;
        skillBase.Key = artifact.Key;
        skillBase.Icon = artifact.Icon;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = true;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skillBase.Icon;

        float MaxDuration = totalDuration;
        float duration = MaxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int lastDurationTick = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon) {
                Image overlayImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                overlayImage.fillAmount = Mathf.Abs(duration / MaxDuration - 1f);
            }

            if (duration <= 0) {

                character.RemoveOngoingEffect(Effect, true, true);

            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // Begin subtracts the reduction from both multipliers and end adds it back, so both
            // multipliers must stay paired with the same value.
            character.PhysicalDmgMulti -= reduciton;
            character.NemesisDmgMulti -= reduciton;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.PhysicalDmgMulti += reduciton;
            character.NemesisDmgMulti += reduciton;
        };

        return Effect;
    }

    //divine maelstrom
    public static void OnManaSpent_MaelStromDivine(int manaSpent, string associatedSkillKey, Artifact artifact, BattleManager battleManager) {

        // Every mana spend hits each container that has a boss. Damage is heal power × ratio ×
        // mana spent × multiplier; for example, 100 × 0.1 × 20 × 1 gives 200 lightning damage.
        foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
            if (enemyContainer.BossCharacterObj != null) {

                DamageData data = new DamageData();
                data.DamageSource = battleManager.Healer;
                data.element = DamageData.DamageElement.Lightning;
                data.Amount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * MaelStromHealpowerRatioDivine * manaSpent * MaelStromMultiDivine);
                data.Type = DamageData.DamageType.Skill;
                enemyContainer.BossCharacterObj.damage(data, true);
            }
        }


    }

    //maelstrom:
    public static void OnManaSpent_MaelStrom(int manaSpent, string associatedSkillKey, Artifact artifact, BattleManager battleManager) {

        // Same as the divine version, but with the non-divine ratio and multiplier.
        foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
            if (enemyContainer.BossCharacterObj != null) {

                DamageData data = new DamageData();
                data.DamageSource = battleManager.Healer;
                data.element = DamageData.DamageElement.Lightning;
                data.Amount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * MaelStromHealpowerRatio * manaSpent * MaelStromMulti);
                data.Type = DamageData.DamageType.Skill;
                enemyContainer.BossCharacterObj.damage(data, true);
            }
        }


    }

    //holy flame
    public static void OnEquip_HolyFlame(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
        // The tags array is copied into a list, Offensive is appended, and the result is written
        // back as a new array. Each call appends the tag again.
        List<Skill.Tag> tags = new List<Skill.Tag>(SkillDataController.SDM.getSkillByKey("FLASH_HEAL", false).tags);
        tags.Add(Skill.Tag.Offensive);
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL", false).tags = tags.ToArray();
    }

    public static void OnHeal_HolyFlame(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager) {
        // Each FLASH_HEAL heal adds a burn to the selected enemy's boss, with that heal's amount
        // captured in the effect.
        if (associatedSkillKey == "FLASH_HEAL") {
            EnemyContainer enemyContainerTarget = battleManager.getSelectedEnemyContainer();
            if (enemyContainerTarget != null && enemyContainerTarget.BossCharacterObj != null) {
                enemyContainerTarget.BossCharacterObj.AddOngoingEffect(ADM.getHolyFlameEffect(artifact, healAmount));
            }
        }
    }

    /// <summary>
    /// Damage over time built from a captured heal amount. Divine artifacts use the divine bonus,
    /// duration and stack cap, and their ticks can critically strike.
    /// </summary>
    public EffectData getHolyFlameEffect(Artifact artifact, int amountHealed) {
        float healAmountBonus = artifact.isDivine ? HolyFlameHealAmountDmg_DIVINE : HolyFlameHealAmountDmg;
        float duration = artifact.isDivine ? HolyFlameDuration_DIVINE : HolyFlameDuration;
        int stackSize = artifact.isDivine ? HolyFlameStacksize_DIVINE : HolyFlameStacksize;

        EffectData Effect = new EffectData();

        Skill skillBase = new Skill();
        skillBase.SkillName = artifact.ArtifactName;
        skillBase.Key = artifact.Key;
        skillBase.Icon = artifact.Icon;

        Effect.ParentSkill = skillBase;
        Effect.isDispelable = false;
        Effect.isStackable = true;
        Effect.maxStackSize = stackSize;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = skillBase.Icon;

        float MaxDuration = duration;
        float _duration = MaxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int lastDurationTick = Mathf.FloorToInt(_duration);
            _duration -= deltaTime;

            if (statusIcon) {
                Image overlayImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                overlayImage.fillAmount = Mathf.Abs(_duration / MaxDuration - 1f);
            }

            // A tick fires whenever the floor of the timer drops. The first tick therefore lands
            // on the first frame; for example, with 3 seconds and 300 healed at 0.1, a 30-damage
            // tick usually fires as the timer passes below 3, 2, 1 and 0, and the last tick comes
            // on the frame the effect is removed.
            if (Mathf.FloorToInt(_duration) < lastDurationTick) {
                DamageData data = new DamageData();
                data.DamageSource = battleManager.Healer;
                data.Amount = Mathf.RoundToInt(amountHealed * healAmountBonus);
                data.element = DamageData.DamageElement.Fire;
                data.isDodgeable = false;
                data.isBlockable = false;
                data.canCriticallyStrike = artifact.isDivine;
                character.damage(data, true);
            }

            if (_duration <= 0) {

                character.RemoveOngoingEffect(Effect, true, true);

            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

        };

        return Effect;
    }



    //the faithful:
    public static void OnBattleProc_TheFaithful(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager) {

        // The proc cooldown resets, then every current character gains a SPIRIT_ORB with the
        // healer as caster.
        artifact.procCooldownRemaining = artifact.procCooldown;

        foreach (Character characterTarget in battleManager.currentCharacters) {
            SkillDataController.SDM.gainSpiritOrb(SkillDataController.SDM.getSkillByKey("SPIRIT_ORB", false), battleManager.Healer, characterTarget);
        }

    }

    //divine honor:
    public static void OnBlock_HonorDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput) {
        // Only blocks by an allied tank trigger the divine honor stack.
        if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Tank) {
            return;
        }
        battleManager.addOngoingGlobalEffect(ADM.getHonorEffect(artifact, HonorBaseHealpowerDivine, HonorStackSizeDivine, HonorStackDurationDivine));
    }

    //honor:
    public static void OnBlock_Honor(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput) {
        // Same filter as the divine version, with the non-divine heal power, stack size and
        // duration.
        if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Tank) {
            return;
        }
        battleManager.addOngoingGlobalEffect(ADM.getHonorEffect(artifact, HonorBaseHealpower, HonorStackSize, HonorStackDuration));
    }

    /// <summary>
    /// Timed, stackable buff from the generic builder, with its duration overridden and its stacks
    /// capped by the arguments.
    /// </summary>
    public EffectData getHonorEffect(Artifact artifact, int healpowerGain, int stackSize, float totalDuration) {

        Skill skillBase = new Skill() {
            SkillName = artifact.ArtifactName,
            Key = artifact.Key,
            Icon = artifact.Icon
        };

        EffectData.EffectType type = EffectData.EffectType.Buff;

        Dictionary<string, object> optionsSettings = new Dictionary<string, object>();
        optionsSettings.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        optionsSettings.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        optionsSettings.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        optionsSettings.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        optionsSettings.Add(UtilsManager.OPT_EFF_MAXSTACK, stackSize);
        optionsSettings.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, totalDuration);

        EffectData effect = UtilsManager.getGenericSkillEffect(skillBase, type, optionsSettings);

        // Adds healpowerGain to the shared flat heal power while active, and end takes exactly
        // that amount back; for example, a gain of 10 raises flat heal power by 10 until the
        // effect ends.
        effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData e) {
            OtherGameDataController.currentFlatHealPower += healpowerGain;
        };

        effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData e) {
            OtherGameDataController.currentFlatHealPower -= healpowerGain;
        };

        return effect;
    }


    #endregion
}
