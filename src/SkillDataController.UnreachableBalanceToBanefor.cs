/*
 * Boss and enemy skill handlers for battle. The OnCast_ methods start an animator trigger on the
 * boss model, then deal damage through the shared BEHAVIOUR_ helpers, add effects, or spawn
 * prefabs. Spawned prefabs go into battleManager.AllCurrentSkillPrefabs, and some handlers swap
 * marker strings in each BossDifficultyData context. OnConsume_ methods attach an EffectData from
 * a matching get...Effect factory. Those factories keep timers and health state in captured local
 * variables, so each built effect carries its own state, and every global multiplier changed on
 * begin must be reversed on end. Some skills are split across calls: BaneFulBlast zones are
 * spawned by OnCastStart_ and detonated by OnCast_, and SunRay animates on cast and spawns its ray
 * on channel start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Builds a dispelable, non-stackable debuff whose penalty depends on which side of 50% health
    /// the target is on. Above 50 it lowers the shared heal power multiplier by 0.25. At 50 or
    /// below it lowers that character's attack speed multiplier by 0.5. Only one penalty is active
    /// at a time, and it swaps when health crosses the threshold.
    /// </summary>
    public EffectData getUnreachableBalanceEffect(Skill parentSkill)
    {
        EffectData UnreachableBalanceEffect = new EffectData();
        UnreachableBalanceEffect.ParentSkill = parentSkill;

        UnreachableBalanceEffect.isDispelable = true;
        UnreachableBalanceEffect.isStackable = false;

        UnreachableBalanceEffect.type = EffectData.EffectType.Debuff;
        UnreachableBalanceEffect.EffectIcon = parentSkill.Icon;
        float originalDuration = parentSkill.duration;
        // currentDuration is captured by the OnUpdate closure, so every call to this factory gets
        // its own countdown instead of a shared one.
        float currentDuration = originalDuration;
        float attackspeedReduction = 0.5f;
        float healpowerReduction = 0.25f;
        // Records which penalty branch is currently applied. The starting value of 100 is replaced
        // in OnBeginEffect. It must always match the last branch applied, or OnEndEffect would
        // undo a penalty that was never added.
        float prevPercentage = 100f;

        UnreachableBalanceEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
            int previousSecond = Mathf.FloorToInt(currentDuration);
            // Counts down by the frame time passed in with each update.
            currentDuration -= deltaTime;

            //remaning duration indicator updates
            if (statusIcon)
            {
                Image circleRemainingTime = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // Shows the elapsed fraction as |remaining/total - 1|. With a duration of 10 and
                // 7.5 left, this is |0.75 - 1| = 0.25, so the overlay fills as the effect runs
                // out. The total is read from parentSkill.duration on every update.
                circleRemainingTime.fillAmount = Mathf.Abs(currentDuration / parentSkill.duration - 1);
            }

            //expiration
            if (currentDuration <= 0)
            {
                // Removes this exact instance, which the closure captures, once the countdown
                // reaches zero or goes below it.
                character.RemoveOngoingEffect(UnreachableBalanceEffect, true, true);

            }
        };

        UnreachableBalanceEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // Health is sampled once at the start to choose the penalty. Exactly 50% falls into
            // the attack speed branch.
            prevPercentage = character.getHPPercentage();
            if (prevPercentage > 50f)
            {
                // The heal power multiplier is a shared static value, so it is changed by deltas
                // that must be reversed exactly.
                OtherGameDataController.currentHealPowerMulti -= healpowerReduction;
            }
            else
            {
                // This is called with a negative value here and the same positive value on end, so
                // it acts as an offset on that character type's attack speed.
                OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -attackspeedReduction);
            }
        };

        UnreachableBalanceEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // Relies on prevPercentage being kept current by OnHealthChange, so the end step
            // reverses whichever penalty is active at that moment, not the one chosen at start.
            if (prevPercentage > 50f)
            {
                OtherGameDataController.currentHealPowerMulti += healpowerReduction;
            }
            else
            {
                OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, attackspeedReduction);
            }
        };

        UnreachableBalanceEffect.OnHealthChange += (Character character, BattleManager battleManager) =>
        {
            // Example: going from 60% to 40% restores heal power by 0.25 and removes 0.5 attack
            // speed. Going from 40% to 70% does the reverse. Moving within one side, such as 80%
            // to 60%, changes nothing except the stored percentage.
            float currentPercentage = character.getHPPercentage();
            if (currentPercentage > 50f && prevPercentage <= 50f)
            {
                OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, attackspeedReduction);

                OtherGameDataController.currentHealPowerMulti -= healpowerReduction;
            }
            else if (currentPercentage <= 50f && prevPercentage > 50f)
            {
                OtherGameDataController.currentHealPowerMulti += healpowerReduction;

                OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -attackspeedReduction);
            }
            // Updated after every health change so the next comparison uses the most recent value.
            prevPercentage = currentPercentage;
        };


        return UnreachableBalanceEffect;
    }

    /// <summary>
    /// Plays the boss animation, then lets the shared helper apply this skill's effect to the
    /// targets.
    /// </summary>
    public static void OnCast_Nullify(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);
    }

    public static void OnConsume_Nullify(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        // A Unity object test, which is false for both null and destroyed characters, so no effect
        // is attached to a dead reference.
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getNullifyEffect(parentSkill));
        }
    }

    public EffectData getNullifyEffect(Skill parentSkill)
    {

        // A permanent debuff with no custom callbacks. Only the sound and visual played when it
        // begins are set.
        return UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            {UtilsManager.OPT_EFF_ISPERMANENT,true},

            {UtilsManager.OPT_EFF_SFX_BEGIN,"ENEMY_DEBUFF_FIVE"},
            {UtilsManager.OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE_GREY}
        });
    }


    public static void OnCast_NumbingStrike(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        // Damage, shake and hit feedback are applied first. The effect helper then runs with 45
        // passed as an extra argument.
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_CHARACTERSHAKE,true},
            {OPT_DMG_SCREENSHAKE,true},
            {OPT_DMG_SHAKETYPE,CameraManager.CameraShakeType.HORIZONTAL_SMALL},
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_NEMESIS},
            {OPT_DMG_SFX_ONHIT,"ENEMY_ICE_SLASH"}
        });

        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 45);

    }

    public static void OnConsume_NumbingStrike(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getNumbingStrikeEffect(parentSkill));
        }
    }

    /// <summary>
    /// Same countdown and remaining-time overlay pattern as the 50% debuff above, but with a fixed
    /// 0.4 reduction to the character type's attack speed for its whole duration.
    /// </summary>
    public EffectData getNumbingStrikeEffect(Skill parentSkill)
    {
        EffectData NumbingStrikeEffect = new EffectData();
        NumbingStrikeEffect.ParentSkill = parentSkill;

        NumbingStrikeEffect.isDispelable = true;
        NumbingStrikeEffect.isStackable = false;

        NumbingStrikeEffect.type = EffectData.EffectType.Debuff;
        NumbingStrikeEffect.EffectIcon = parentSkill.Icon;
        float originalDuration = parentSkill.duration;
        float currentDuration = originalDuration;

        NumbingStrikeEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
            int previousSecond = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;

            //remaning duration indicator updates
            if (statusIcon)
            {
                Image circleRemainingTime = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                circleRemainingTime.fillAmount = Mathf.Abs(currentDuration / parentSkill.duration - 1);
            }

            //expiration
            if (currentDuration <= 0)
            {
                character.RemoveOngoingEffect(NumbingStrikeEffect, true, true);
            }
        };

        NumbingStrikeEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // Paired with the +0.4 on end, so the offset cancels out once the effect ends.
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -0.4f);
        };

        NumbingStrikeEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, 0.4f);
        };

        return NumbingStrikeEffect;
    }

    public static void OnCast_ManaSpark(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);
    }

    public static void OnConsume_ManaSpark(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getManaSparkEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// Builds a non-dispelable, non-stackable damage-over-time debuff. Its tick damage grows with
    /// how much mana the healer is missing when each tick runs.
    /// </summary>
    public EffectData getManaSparkEffect(Skill parentSkill, Character caster)
    {
        EffectData manaSparkEff = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            {UtilsManager.OPT_EFF_ISDISPELABLE,false},

            {UtilsManager.OPT_EFF_ISTACKABLE,false},

            {UtilsManager.OPT_EFF_SFX_BEGIN,"ENEMY_NEGATIVE_DEBUFF_ONE"},
            {UtilsManager.OPT_EFF_SFX_TICK,"ENEMY_DOT_VENOM"},
            {UtilsManager.OPT_EFF_VFX_TICK,SpriteManager.SPM.VFX_COMMON_CHARACTER_DEBUFF_BUBBLE_DOT_BLUE}
        });

        manaSparkEff.OnTick += (Character character, EffectData effect, BattleManager battleManager) =>
        {

            DamageData damage = new DamageData();
            // Every tick bypasses block and dodge.
            damage.isBlockable = false;
            damage.isDodgeable = false;
            // The base is the skill's flat number plus the caster's spell power times the skill
            // multiplier, rounded to an integer.
            damage.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

            //MANA AMOUNT MULTIPLIER
            //get missing left mana amount
            float missingManaPercentageLeft = 100f - ((float)battleManager.ManaManager.healerCurrentMana / (float)OtherGameDataController.getCurrentHealerMaxMana()) * 100f;
            float multiplierPower = 0.1f; //10%
            // Each missing mana percentage point adds 10% damage. With 40 of 100 mana, 60% is
            // missing, so the factor is 1 + 60 × 0.1 = 7 and a base of 20 becomes 140. At full
            // mana the factor is 1 and the base is unchanged.
            damage.Amount = Mathf.RoundToInt(damage.Amount * (1 + (missingManaPercentageLeft * multiplierPower)));

            // The total is split by the skill's element composition, and each part is applied to
            // the character separately.
            List<DamageData> splittedDamages = OtherGameDataController.splitDamageDatabyElements(damage, parentSkill.damageElementCompo);

            OtherGameDataController.damageCharacterByListOfDamageData(character, splittedDamages);
        };

        return manaSparkEff;
    }
    /// <summary>
    /// Starts the mana siphon phase. It strips the boss's barrier effects and clears the
    /// SIPHON_MANA marker from every difficulty's context. It then spawns a beam and a mana spring
    /// on the party ground area and registers both in AllCurrentSkillPrefabs.
    /// </summary>
    public static void OnCast_SiphonMana(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        //remove shield for boss on start
        caster.removeAllEffectByKey("BARRIER");

        // The marker is removed from all difficulties, not only the selected one.
        foreach (BossDifficultyData diff in bossContainer.BossObj.Difficulties)
        {
            diff.context.Remove("SIPHON_MANA");
        }

        //spawn
        GameObject siphonBeam = Instantiate(SDM.SiphonManaPrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
        siphonBeam.GetComponent<SiphonManaRay>().caster = caster;
        siphonBeam.GetComponent<SiphonManaRay>().skill = parentSkill;
        // The beam starts 2.5 units above the caster's world position.
        siphonBeam.GetComponent<SiphonManaRay>().rayStart.position = new Vector3(caster.transform.position.x, caster.transform.position.y + 2.5f, caster.transform.position.z);

        GameObject manaSpringContainer = Instantiate(SDM.ManaSpringPrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
        manaSpringContainer.GetComponent<ManaSpring>().caster = caster;
        // The spring gets a random local x inside the spawn area and keeps the prefab's y and z.
        manaSpringContainer.transform.localPosition = new Vector3(battleManager.BattlePartyPositionManager.getRandomLocalXfromArea(battleManager.BattlePartyPositionManager.PartyGroundSpawnArea),
        manaSpringContainer.transform.localPosition.y,
        manaSpringContainer.transform.localPosition.z);

        //Add Into AllCurrentSkillPrefabs
        battleManager.AllCurrentSkillPrefabs.Add(siphonBeam);
        // Registering these objects puts them in the same list that the BanefulBlast detonation
        // scans. That scan only touches objects that have a BanefulBlast component.
        battleManager.AllCurrentSkillPrefabs.Add(manaSpringContainer);
    }

    /// <summary>
    /// Ends the mana deficiency phase. It removes that global effect, sets the healer's mana to
    /// half the maximum (a maximum of 150 gives 75 after rounding), and adds the mana surplus
    /// global effect. It then swaps the REVERSE! marker for REVERSE!_DONE in each difficulty.
    /// </summary>
    public static void OnCast_Reverse(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        //play sfx
        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_THIRDTEEN");

        battleManager.RemoveGlobalOngoingEffectByKey("MANA_DEFICIENCY");

        // Mana is assigned directly, not adjusted, so any current value is overwritten.
        battleManager.ManaManager.healerCurrentMana = Mathf.RoundToInt(OtherGameDataController.getCurrentHealerMaxMana() / 2f);

        battleManager.addOngoingGlobalEffect(BossDataController.getManaSurplusEffect());

        //remove shield for boss on start
        caster.removeAllEffectByKey("BARRIER");

        foreach (BossDifficultyData diff in bossContainer.BossObj.Difficulties)
        {
            diff.context.Remove("REVERSE!");
            // The DONE marker is added after the removal in every difficulty, so the phase reads
            // as finished whichever difficulty is checked.
            diff.context.Add("REVERSE!_DONE");
        }

    }

    public static void OnCast_SwingOfDarkNess(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // A basic attack: the plain attack trigger plus slash damage with horizontal camera shake.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");

        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_CHARACTERSHAKE,true},
            {OPT_DMG_SCREENSHAKE,true},
            {OPT_DMG_SHAKETYPE,CameraManager.CameraShakeType.HORIZONTAL_SMALL},
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_NEMESIS},
            {OPT_DMG_SFX_ONHIT,"ENEMY_ICE_SLASH"}
        });
    }

    #region MUTUAL A&B GOOD FIGHT
    /// <summary>
    /// Opens the rune chamber. It clears the phase marker and strips the boss's barrier. It then
    /// places three rune zones, one of each type, in shuffled order, and ties all three to a single
    /// global rune effect.
    /// </summary>
    public static void OnCast_SummonRunes(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        //play sfx
        AudioManager.PlayOneShotAudio("ENEMY_SHADOW_LONG");

        //remove shield for boss on start
        caster.removeAllEffectByKey("BARRIER");

        foreach (BossDifficultyData diff in bossContainer.BossObj.Difficulties)
        {
            diff.context.Remove("RUNE_CHAMBER_PHASE");
        }

        //random the 3 types for 3 runes
        List<RuneZone.RuneType> randomlyList = new List<RuneZone.RuneType>() {
                RuneZone.RuneType.Brittle,
                RuneZone.RuneType.Sloth,
                RuneZone.RuneType.Limp
        };

        // Shuffling the types while the positions stay fixed means each slot gets a random rune
        // type each time.
        randomlyList.Shuffle();

        // One effect instance is shared by all three zones, and each zone is added to its VFXs
        // list.
        EffectData runeBooster = BossDataController.getRuneChamberEffect();

        for (int i = 0; i < randomlyList.Count; i++)
        {
            GameObject newRunes = Instantiate(SDM.RuneZonePrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
            // The zone stays inactive while its type and position are set, and is activated only
            // once both are set.
            newRunes.SetActive(false);
            newRunes.GetComponent<RuneZone>().type = randomlyList[i];


            //add into all available skillPrefabs
            float xCor = -380f;
            // Slot positions by index: 0 goes to x = -380, 1 to x = 0, and 2 to x = -190.
            if (i == 1)
            {
                xCor = 00f;
            }
            if (i == 2)
            {
                xCor = -190f;
            }

            newRunes.transform.localPosition = new Vector3(xCor, newRunes.transform.localPosition.y, newRunes.transform.localPosition.z);

            battleManager.AllCurrentSkillPrefabs.Add(newRunes);

            newRunes.SetActive(true);

            runeBooster.VFXs.Add(newRunes);
        }


        battleManager.addOngoingGlobalEffect(runeBooster);
    }
    /// <summary>
    /// Swaps the MUMP_CALLING marker for MUMP_CALLING_DONE in every difficulty, then has the
    /// battlefield item manager spawn the eye interface for this caster and skill.
    /// </summary>
    public static void OnCast_MumpCalling(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        //play sfx
        AudioManager.PlayOneShotAudio("ENEMY_SHADOW_MEDIUM");

        //remove shield for boss on start
        caster.removeAllEffectByKey("BARRIER");

        foreach (BossDifficultyData diff in bossContainer.BossObj.Difficulties)
        {
            diff.context.Remove("MUMP_CALLING");
            diff.context.Add("MUMP_CALLING_DONE");
        }



        //spawn eye
        battleManager.BattleFieldItemManager.SpawnEyeInterface(caster, parentSkill);
    }
    #endregion

    #region SKILLS FOR BANEFOR
    /// <summary>
    /// Runs when the cast starts. It places one blast zone at each target model's local x and y,
    /// keeping the prefab's own z, under the model's parent. Each zone is registered so
    /// OnCast_BaneFulBlast can detonate it later.
    /// </summary>
    public static void OnCastStart_BaneFulBlast(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        foreach (Character target in targets)
        {
            Vector3 currentLocalPos = target.characterModel.transform.localPosition;
            GameObject blastForm = Instantiate(SDM.BanefulBlastPrefab, target.characterModel.transform.parent.transform);
            blastForm.transform.localPosition = new Vector3(currentLocalPos.x,
            currentLocalPos.y,
             blastForm.transform.localPosition.z);

            // The caster and skill are assigned while the object is inactive, and the object is
            // reactivated afterwards.
            blastForm.SetActive(false);
            blastForm.GetComponent<BanefulBlast>().caster = caster;
            blastForm.GetComponent<BanefulBlast>().skill = parentSkill;
            blastForm.SetActive(true);
            //add into CurrentSkillPrefab
            battleManager.AllCurrentSkillPrefabs.Add(blastForm);
        }
    }
    /// <summary>
    /// Detonates every registered object that has a BanefulBlast component and removes it from the
    /// list. Other skill prefabs in the list are left alone.
    /// </summary>
    public static void OnCast_BaneFulBlast(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        //detone all bane zone
        for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            // The loop runs backwards so that removing an entry does not shift the indices still
            // to be visited.
            GameObject currentSkillPrefab = battleManager.AllCurrentSkillPrefabs[i];
            if (currentSkillPrefab.GetComponent<BanefulBlast>() != null)
            {
                currentSkillPrefab.GetComponent<BanefulBlast>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(currentSkillPrefab);
            }
        }
    }
    public static void OnCast_IceCrush(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Uses the idle_2 trigger, unlike the other handlers here.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");

        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_CHARACTERSHAKE,true},
            {OPT_DMG_SFX_ONHIT,"ENEMY_IMPACT_ICE_FOUR"},
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_ICE}
        });
    }
    /// <summary>
    /// Deals immediate fire damage, then gives each target its own delayed burst debuff.
    /// </summary>
    public static void OnCast_HellfireBurst(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_CHARACTERSHAKE,true},
            {OPT_DMG_SFX_ONHIT,"ENEMY_IMPACT_FIRE"},
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_FIRE_IMPACT_SPIKE_MULTI}
        });


        foreach (Character target in targets)
        {
            target.AddOngoingEffect(getHellfireBurstEffect(caster, parentSkill));
        }

    }

    /// <summary>
    /// Builds a temporary, non-dispelable, non-stackable debuff that does nothing until it expires.
    /// On expiry it deals fire damage that bypasses block and dodge and scales with the target's
    /// missing health at that moment.
    /// </summary>
    public static EffectData getHellfireBurstEffect(Character caster, Skill parentSkill)
    {
        EffectData hellFireEff = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            {UtilsManager.OPT_EFF_ISPERMANENT,false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT,false},



            {UtilsManager.OPT_EFF_ISDISPELABLE,false},
            {UtilsManager.OPT_EFF_ISTACKABLE,false},
            {UtilsManager.OPT_EFF_SFX_EXPIRE,"ENEMY_IMPACT_FIRE"},
            {UtilsManager.OPT_EFF_VFX_EXPIRE,SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_FIRE}
        });

        hellFireEff.OnExpire += (Character character, EffectData effect, BattleManager battleManager) =>
        {
            DamageData damage = new DamageData();
            damage.element = DamageData.DamageElement.Fire;
            damage.isBlockable = false;
            damage.isDodgeable = false;
            float amount = parentSkill.BaseEffectNumber + (caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            float missingHealthMulti = (100f - character.getHPPercentage()) / 100f;
            // Example: a base of 100 against a target at 30% health gives a factor of 1 + 0.7, so
            // 170. At full health the damage stays at 100. Only the final result is rounded.
            damage.Amount = Mathf.RoundToInt(amount * (1 + missingHealthMulti));
            character.damage(damage);
        };
        return hellFireEff;
    }
    public static void OnCast_Stiffen(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        // The damage here cannot be blocked or dodged, unlike the other damage casts in this file.
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_ISBLOCKABLE,false},
            {OPT_DMG_ISDOGEABLE,false},
            {OPT_DMG_SFX_ONHIT,"ENEMY_IMPACT_ICE_SIX"},
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_ICE_IMPACT}
        });


        foreach (Character target in targets)
        {
            // Each target gets a separately built stiffen effect.
            target.AddOngoingEffect(BossDataController.getStiffenEffect());
        }
    }

    public static void OnCast_SunRay(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Only animates. The ray itself is spawned in OnChannelStart_SunRay.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
    }

    public static void OnChannelStart_SunRay(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        GameObject ray = Instantiate(SDM.SunRayPrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
        ray.GetComponent<SunRay>().skill = parentSkill;
        ray.GetComponent<SunRay>().caster = caster;

        //record in battle Manager
        battleManager.AllCurrentSkillPrefabs.Add(ray);
        //displaye
        ray.SetActive(true);

        // Unlike the other phase markers, SUN_RAY is removed only from the currently selected
        // difficulty, indexed by casting the difficulty enum to int.
        bossContainer.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Remove("SUN_RAY");
    }

    public static void OnCast_CombustingMist(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        // BaseEffectNumber is used as a count here. A value of 3 adds three burn effects to every
        // target, and zero or less adds none.
        for (int i = 0; i < parentSkill.BaseEffectNumber; i++)
        {
            foreach (Character target in targets)
            {
                target.AddOngoingEffect(BossDataController.getBurnEffect());
            }
        }
            
    }

    /// <summary>
    /// Gives each boss its walker effect by key: ARNEY gets the ice walker and BRNEY gets the fire
    /// walker. Containers with no boss object, and any other key, are skipped. No animation is
    /// triggered.
    /// </summary>
    public static void OnCast_ElementalShield(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        foreach (EnemyContainer enemyCon in battleManager.allEnemiesContainers)
        {
            if(enemyCon.BossObj != null)
            {
                if(enemyCon.BossObj.Key == "ARNEY")
                {
                    enemyCon.BossCharacterObj.AddOngoingEffect(BossDataController.BDM.getIceWalkerEffect());
                }
                if(enemyCon.BossObj.Key == "BRNEY")
                {
                    enemyCon.BossCharacterObj.AddOngoingEffect(BossDataController.BDM.getFireWalkerEffect());
                }
            }
            
        }
    }

    /// <summary>
    /// Same damage setup as BRUTAL: the ISNOTICIBALE option is set to false and the character
    /// shakes.
    /// </summary>
    public static void OnCast_Slam_NORMAL(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_ISNOTICIBALE,false},
            {OPT_DMG_CHARACTERSHAKE,true}
        });
    }
    public static void OnCast_Slam_BRUTAL(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_ISNOTICIBALE,false},
            {OPT_DMG_CHARACTERSHAKE,true}
        });
    }
    /// <summary>
    /// Same hit as the other slam variants, with one extra bleed added to a single random member of
    /// the skill's own target list.
    /// </summary>
    public static void OnCast_Slam_INSANE(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>()
        {
            {OPT_DMG_ISNOTICIBALE,false},
            {OPT_DMG_CHARACTERSHAKE,true}
        });

        // Shuffles parentSkill.targets in place, not the targets parameter, so the order change
        // persists on the skill.
        parentSkill.targets.Shuffle();

        // Reads index 0, so the skill's target list must hold at least one character. The bleed
        // gets that same character as its target argument.
        parentSkill.targets[0].AddOngoingEffect(getBleedEffect(parentSkill, 0, 0.1f, 16, caster, parentSkill.targets[0], true, true));
    }
    public static void OnCast_SwordToss(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("swordToss");
        // The coroutine runs on battleManager because this static method has no MonoBehaviour of
        // its own to start it. Normal difficulty drops one sword.
        battleManager.StartCoroutine(spawnSwordToss(1, caster, targets, parentSkill, battleManager,bossContainer));
    }

    public static void OnCast_SwordTossInsane(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("swordToss");
        // The insane variant drops three swords one second apart.
        battleManager.StartCoroutine(spawnSwordToss(3, caster, targets, parentSkill, battleManager,bossContainer));
    }

    /// <summary>
    /// Drops numOfTimes swords, one per loop, each at the healer model's current local x and y
    /// under the model's parent. The position is read again on every loop, so later swords follow
    /// the healer's movement. Each drop is followed by a wait of delay seconds: 3 tosses give drops
    /// at 0, 1 and 2 seconds, then one last wait.
    /// </summary>
    public static IEnumerator spawnSwordToss(int numOfTimes, Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager,EnemyContainer bossContainer, float delay = 1f)
    {

        int tossTime = 0;
        while (tossTime < numOfTimes)
        {

            Vector3 localPt = battleManager.Healer.characterModel.transform.localPosition;
            float xPos = localPt.x;
            GameObject tossedSword = Instantiate(SDM.SwordTossPrefab, battleManager.Healer.characterModel.transform.parent.transform);

            tossedSword.GetComponent<SwordDrop>().caster = caster;
            tossedSword.GetComponent<SwordDrop>().skill = parentSkill;
            // The sword gets the caster, skill and boss container before its position is set.
            tossedSword.GetComponent<SwordDrop>().bossContainer = bossContainer;

            tossedSword.transform.localPosition = new Vector3(xPos,
            localPt.y, tossedSword.transform.localPosition.z);
            yield return new WaitForSeconds(delay);
            tossTime++;
        }
    }

    public static void OnCast_BleedTut(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // If RENEW is still locked, a coroutine on battleManager unlocks it the first time this
        // tutorial skill is used.
        bool isSkillUnlheallocked = PlayerDataController.PDM.isSkillUnlocked("RENEW");

        if (!isSkillUnlheallocked)
        {
            battleManager.StartCoroutine(SDM.unlockRenewFirstTime(battleManager));
        }

        foreach (Character target in targets)
        {
            // Every target gets its own bleed, built with the same arguments.
            target.AddOngoingEffect(getBleedEffect(parentSkill, 10, 0.05f, 10, caster, target, true, true));
        }
    }
    #endregion

}
