/*
 * Static talent hooks that the battle and talent systems call at fixed moments: when a talent is
 * learned or its quality applied, on channel ticks, attacks, heal crits, health changes, effect
 * start and end, battle procs, casts and aura engagement. The learn hooks add their bonuses into
 * shared static totals in OtherGameDataController and InitalStatsDataController.ISM, and the
 * battle hooks read some of those totals back, such as the shield ratio, Soul Boost percentages,
 * vampirism ratio and Divine Purpose threshold. A learn hook must therefore run before the battle
 * hook that reads its value. Hooks that switch a bonus on and off pair every addition with a
 * matching subtraction, so the shared totals return to where they started.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public partial class TalentDataController : MonoBehaviour
{
    /// <summary>
    /// Runs on each tick of a channelled skill. For Cleansing Ray against a hostile boss it redraws
    /// the beam from the wheel to the boss and deals one hit of heal-power-scaled fire damage.
    /// </summary>
    public static void OnChannelTick_Judgement(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        // Every condition must hold: the skill is Cleansing Ray, an enemy container exists, it has
        // both a boss character and a boss object, and that boss is not friendly. Otherwise the
        // tick does nothing.
        if ((skill.Key == "CLEANSING_RAY") && battleManager.currentEnemyContainer != null && battleManager.currentEnemyContainer.BossCharacterObj != null && battleManager.currentEnemyContainer.BossObj != null && !battleManager.currentEnemyContainer.BossObj.isFriendly)
        {
            // The target list holds only the boss, so beam and damage loops below each run once
            // per tick.
            List<Character> enemyTargets = new List<Character>();
            enemyTargets.Add(battleManager.currentEnemyContainer.BossCharacterObj);

            //save wheel postition
            Transform wheelPosition = null;

            // Walks the list backwards so that removing an item does not shift later items into an
            // index the loop has already passed.
            for (int a = skill.spawnedVFX.Count - 1; a >= 0; a--)
            {
                GameObject objVFX = skill.spawnedVFX[a];

                // The previous tick's beam and end marker are destroyed and dropped from the list,
                // so each tick leaves only one fresh pair and the beam follows the boss if it
                // moves.
                if ((objVFX.tag == "CleansingRayEnemyLine") || (objVFX.tag == "CleansingRayEnemyEnd"))
                {
                    skill.spawnedVFX.Remove(objVFX);
                    Destroy(objVFX);
                } else if(objVFX.tag == "CleansingRayEnemyWheelCenter") {
                    // Keeps the "WheelCenter" child of the wheel VFX as the beam start; if no
                    // wheel VFX is in the list, the beam is not redrawn this tick, though damage
                    // below is still dealt.
                    wheelPosition = objVFX.transform.Find("WheelCenter");
                }
            }

            if (wheelPosition != null)
            {
                foreach (Character character in enemyTargets)
                {
                    if (character != null)
                    {
                        if (character.characterModel == null)
                        {
                            continue;
                        }

                        // Both new objects are parented under the parent of the healer's model, so
                        // they live in the same hierarchy as the party models.
                        GameObject beam = GameObject.Instantiate(SkillDataController.SDM.CleasningRayPrefabBeam, battleManager.Healer.characterModel.transform.parent.transform);
                        GameObject end = GameObject.Instantiate(SkillDataController.SDM.CleasningRayPrefabEnd, battleManager.Healer.characterModel.transform.parent.transform);

                        // The start uses the wheel's x and y with z forced to 100; the end point
                        // is raised one unit above the boss model's origin.
                        Vector3 startPoint = new Vector3(wheelPosition.position.x, wheelPosition.position.y, 100f);
                        Vector3 endPoint = new Vector3(character.characterModel.transform.position.x, character.characterModel.transform.position.y + 1, character.characterModel.transform.position.z);

                        // Both line points sit at z = 100 so the beam is drawn on one depth plane,
                        // while the end marker keeps the boss's own z.
                        Vector3[] OrigPos = { new Vector3(startPoint.x, startPoint.y, 100f), new Vector3(endPoint.x, endPoint.y, 100f) };

                        end.transform.position = endPoint;
                        beam.GetComponent<LineRenderer>().positionCount = 2;
                        beam.GetComponent<LineRenderer>().SetPositions(OrigPos);

                        // The tags are what the backward loop above matches to find and destroy
                        // this pair on the next tick.
                        beam.tag = "CleansingRayEnemyLine";
                        end.tag = "CleansingRayEnemyEnd";

                        // Registering the pair in the skill's VFX list is what lets the next tick
                        // remove them.
                        skill.spawnedVFX.Add(beam);
                        skill.spawnedVFX.Add(end);
                    }
                }
            }

            // Heal power times talent level times the ratio constant, then scaled and multiplied
            // by the Judgement bonus and rounded. For example, heal power 200, level 2 and a ratio
            // of 0.5 give 200 before scaling.
            float healpower = OtherGameDataController.getCurrentHealPower() * parentTalent.currentLevel * HOLY_FURY_HEALPOWER_RATIO_MULTI;
            int damage = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, true, healpower) * InitalStatsDataController.ISM.JUDGEMENT_BONUS_DMG);

            foreach (Character character in enemyTargets)
            {
                // The hit is fire, counts as skill damage, can't be blocked or dodged, and is
                // credited to the healer rather than to the passed caster.
                DamageData damageData = new DamageData();
                damageData.Type = DamageData.DamageType.Skill;
                damageData.element = DamageData.DamageElement.Fire;
                damageData.isBlockable = false;
                damageData.isDodgeable = false;
                damageData.Amount = damage;
                damageData.DamageSource = battleManager.Healer;
                damageData.associatedSkillKey = skill.Key;

                character.damage(damageData, true);
            }
        }
    }

    public static void OnChannelEnd_Judgement(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        // Only Cleansing Ray is of interest here; the method ends with no work for any skill.
        if (skill.Key != "CLEANSING_RAY")
        {
            return;
        }
    }

    //1 - Divine Purpose
    public static void OnLearn_DivinePurpose(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds the learned level times the health constant to each class's health multiplier.
        // These are += into shared totals, so each further call adds the amount again.
        OtherGameDataController.currentTankHPMulti += totallevel * DivinePurposeHealth;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * DivinePurposeHealth;
        OtherGameDataController.currentRangerHPMulti += totallevel * DivinePurposeHealth;
        OtherGameDataController.currentHealerHPMulti += totallevel * DivinePurposeHealth;

        // Needing level 3 and mastery 3, this lowers the health threshold the health-change hook
        // compares against by 0.15, for example from 0.5 to 0.35, making the heal-power bonus
        // easier to keep.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.DIVINE_PURPOSE_THRESHOLD -= 0.15f;
        }
    }
    /// <summary>
    /// Turns a heal-power bonus on while every party member is at or above the threshold share of
    /// health, and off as soon as one drops below it.
    /// </summary>
    public static void OnHealthChange_DivinePurpose(Character changedCharacter, Talent parentTalent, BattleManager battleManagerInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // Only health changes on allies that are neither Ranger nor Berzerker re-evaluate the
        // bonus; changes on enemies or those two classes leave it as it is.
        if (changedCharacter.isEnemy || changedCharacter.characterType == OtherGameDataController.CharacterType.Ranger || changedCharacter.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return;
        }

        // The bonus size is level times the heal-power constant; the same value is both added and
        // removed, so it comes from the current level each time.
        float damage = (float)parentTalent.currentLevel * DivinePurposeHealPower;
        float thresholdPercent = InitalStatsDataController.ISM.DIVINE_PURPOSE_THRESHOLD;
        bool isApplicable = true;

        // One member below the threshold is enough to disable the bonus, so the loop stops at the
        // first one. An empty party keeps it applicable. For example, with threshold 0.5, a member
        // at 40 of 100 health gives 0.4 and turns the bonus off.
        foreach (Character ch in battleManagerInput.currentCharacters)
        {
            float chHealthpercent = (float)ch.currentHealth / (float)ch.maxHealth;

            if (chHealthpercent < thresholdPercent)
            {
                isApplicable = false;

                break;
            }
        }

        if (isApplicable)
        {
            // The shared flag makes adding and removing idempotent: repeated health changes while
            // the state is unchanged don't stack or drain the multiplier.
            if (!OtherGameDataController.DivinePurposeHealPowerActive)
            {
                OtherGameDataController.currentHealPowerMulti += damage;
                OtherGameDataController.DivinePurposeHealPowerActive = true;
            }
        }
        else
        {
            if (OtherGameDataController.DivinePurposeHealPowerActive)
            {
                OtherGameDataController.currentHealPowerMulti -= damage;
                OtherGameDataController.DivinePurposeHealPowerActive = false;
            }
        }

    }

    //2 - Burning Justice
    public static void OnLearn_BurningJustice(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds to three separate fire stats for each class: a fire damage multiplier, a flat base
        // fire damage with its own per-class constant, and a base fire damage multiplier.
        OtherGameDataController.TankFireDmgMulti += totallevel * BurningJusticeDmgIncrease;
        OtherGameDataController.BerzerkerFireDmgMulti += totallevel * BurningJusticeDmgIncrease;
        OtherGameDataController.RangerFireDmgMulti += totallevel * BurningJusticeDmgIncrease;
        OtherGameDataController.HealerFireDmgMulti += totallevel * BurningJusticeDmgIncrease;

        OtherGameDataController.baseFireDamageTank += totallevel * BURNING_JUSTICE_T_F_DMG;
        OtherGameDataController.baseFireDamageBerzerker += totallevel * BURNING_JUSTICE_B_F_DMG;
        OtherGameDataController.baseFireDamageRanger += totallevel * BURNING_JUSTICE_R_F_DMG;
        OtherGameDataController.baseFireDamageHealer += totallevel * BURNING_JUSTICE_H_F_DMG;

        OtherGameDataController.TankBaseFireDmgMulti += totallevel * BurningJusticeBaseDmgIncrease;
        OtherGameDataController.BerzerkerBaseFireDmgMulti += totallevel * BurningJusticeBaseDmgIncrease;
        OtherGameDataController.RangerBaseFireDmgMulti += totallevel * BurningJusticeBaseDmgIncrease;
        OtherGameDataController.HealerBaseFireDmgMulti += totallevel * BurningJusticeBaseDmgIncrease;
    }

    //3 - Thunder Assult
    public static void OnLearn_ThunderAssult(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises each class's lightning damage multiplier, and attack speed for the healer only.
        OtherGameDataController.TankLightningDmgMulti += totallevel * ThunderAssultDmgIncrease;
        OtherGameDataController.BerzerkerLightningDmgMulti += totallevel * ThunderAssultDmgIncrease;
        OtherGameDataController.RangerLightningDmgMulti += totallevel * ThunderAssultDmgIncrease;
        OtherGameDataController.HealerLightningDmgMulti += totallevel * ThunderAssultDmgIncrease;
        OtherGameDataController.currentHealerAttackSpdMulti += totallevel * ThunderAssultAttkSpdIncrease;
    }

    /// <summary>
    /// Each qualifying attack adds one permanent stack; when stacks reach the cast count they are
    /// cleared and every enemy boss takes a lightning hit.
    /// </summary>
    public static void OnAttack_ThunderAssult(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character currentTarget, int damage, BattleManager battleManagerInput, DamageData damageDataInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // Needs a selected enemy container with a boss; otherwise no stack is added.
        if (battleManagerInput.getSelectedEnemyContainer() == null || battleManagerInput.getSelectedEnemyContainer().BossCharacterObj == null)
        {
            return;
        }

        bool condIsHealer = attackingCharacter.characterType == OtherGameDataController.CharacterType.Healer;
        // Either variant of the artifact lets attacks by non-healer allies build stacks as well.
        bool condHasArtifact = PlayerDataController.PDM.isArtifactEquipped("ELECTRIC_PURIFICATION_NORMAL") || PlayerDataController.PDM.isArtifactEquipped("ELECTRIC_PURIFICATION");

        // Three stacks trigger the strike, or four when the normal variant of the artifact is
        // equipped.
        int numOfStacksToCast = 3;

        if (PlayerDataController.PDM.isArtifactEquipped("ELECTRIC_PURIFICATION_NORMAL"))
        {
            numOfStacksToCast += 1;
        }


        // Enemies never build stacks; an ally that isn't the healer builds them only with the
        // artifact equipped.
        if (attackingCharacter.isEnemy || (!condIsHealer && !condHasArtifact))
        {
            return;
        }

        Skill thunderAssultEffect = new Skill();
        thunderAssultEffect.SkillName = "Thunder Assult";
        thunderAssultEffect.Key = "THUNDER_ASSULT";
        thunderAssultEffect.Icon = parentTalent.Icon;

        // The effect is built fresh each attack but shares the THUNDER_ASSULT key, so adding it
        // again raises the stack count on the same buff up to the cast count.
        EffectData effect = UtilsManager.getGenericSkillEffect(thunderAssultEffect, EffectData.EffectType.Buff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, true},
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_ISTACKABLE, true},
            {UtilsManager.OPT_EFF_MAXSTACK, numOfStacksToCast}
        });

        attackingCharacter.AddOngoingEffect(effect, false);

        // Stacks are read after adding, so the attack that brings the count to the cast count
        // fires the strike.
        if (attackingCharacter.getNumOfStacksByEffectKey(thunderAssultEffect.Key) >= numOfStacksToCast)
        {
            attackingCharacter.removeEffectByKey(thunderAssultEffect.Key);
            // The damage level is read from player data under the key "THUNDER_ASSAULT", not from
            // the talent passed in.
            int level = PlayerDataController.PDM.getTalentCurrentLevel("THUNDER_ASSAULT");

            AudioManager.PlayOneShotAudio("ENEMY_IMPACT_LIGHTNING_TWO");

            // Loops over all enemy containers, not just the selected one, skipping containers with
            // no boss.
            foreach (EnemyContainer enCont in battleManagerInput.allEnemiesContainers)
            {
                if(enCont.BossCharacterObj != null)
                {
                    DamageData dmgData = new DamageData();
                    // Flat part plus heal-power part, both scaled by level, then rounded. For
                    // example, level 2, flat 10, heal power 200 and ratio 0.1 give 20 + 40 = 60.
                    dmgData.Amount = Mathf.RoundToInt((level * ThunderAssultHealpowerFlat) + (OtherGameDataController.getCurrentHealPower() * level * ThunderAssultHealpowerRatio));
                    dmgData.element = DamageData.DamageElement.Lightning;
                    dmgData.DamageSource = attackingCharacter;
                    dmgData.isCrit = false;

                    enCont.BossCharacterObj.damage(dmgData, true);

                    SpriteManager.SPM.SpawnVFXInterface(enCont.BossCharacterObj, SpriteManager.SPM.VFX_COMMON_ENEMY_IMPACT_LIGHTNING_YELLOW);
                }
                
            }
        }
    }

    //4
    public static void OnLearn_FocusedPrayer(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises each class's health multiplier and resistances by the learned level times the
        // constants.
        OtherGameDataController.currentTankHPMulti += totallevel * FocusedPrayerHealthIncrease;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * FocusedPrayerHealthIncrease;
        OtherGameDataController.currentRangerHPMulti += totallevel * FocusedPrayerHealthIncrease;
        OtherGameDataController.currentHealerHPMulti += totallevel * FocusedPrayerHealthIncrease;

        // Resistance gains are multiplied by 100, so a constant of 0.02 at level 1 adds 2 to the
        // stored resistance.
        InitalStatsDataController.ISM.TankPhysicalResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;
        InitalStatsDataController.ISM.BerzerkerPhysicalResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;
        InitalStatsDataController.ISM.RangerPhysicalResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;
        InitalStatsDataController.ISM.HealerPhysicalResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;

        InitalStatsDataController.ISM.TankFireResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.BerzerkerFireResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.RangerFireResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.HealerFireResistance += totallevel * FocusedPrayerResistIncrease * 100;

        InitalStatsDataController.ISM.TankIceResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.BerzerkerIceResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.RangerIceResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.HealerIceResistance += totallevel * FocusedPrayerResistIncrease * 100;

        InitalStatsDataController.ISM.TankLightningResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.BerzerkerLightningResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.RangerLightningResistance += totallevel * FocusedPrayerResistIncrease * 100;
        InitalStatsDataController.ISM.HealerLightningResistance += totallevel * FocusedPrayerResistIncrease * 100;

        // Nemesis resistance grows by the physical resistance constant, not the elemental one.
        InitalStatsDataController.ISM.TankNemesisResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;
        InitalStatsDataController.ISM.BerzerkerNemesisResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;
        InitalStatsDataController.ISM.RangerNemesisResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;
        InitalStatsDataController.ISM.HealerNemesisResistance += totallevel * FocusedPrayerPhysResistIncrease * 100;
    }

    //5
    public static void OnLearn_Unity(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises heal power and the effectiveness of all auras; the heal-crit part is applied per
        // aura by the two hooks below.
        OtherGameDataController.currentHealPowerMulti += (float)totallevel * UnityHealpower;
        OtherGameDataController.AllAuraEffectiveness += totallevel * UnityAuraEffect;
    }
    /// <summary>
    /// Each aura starting on the healer raises heal crit chance and crit multiplier by the Unity
    /// level times the constants.
    /// </summary>
    public static void OnEffectStart_Unity(Character character, EffectData effect, Talent parentTalent, BattleManager battleManager)
    {
        if(character.characterType == OtherGameDataController.CharacterType.Healer && effect.characterisic == EffectData.EffectCharacterisic.Aura)
        {
            int level = PlayerDataController.PDM.getTalentCurrentLevel("UNITY");
            OtherGameDataController.healSpellCritChance += level * UnityHealCritPerAura;
            OtherGameDataController.healSpellCritMulti += level * UnityHealCritMulitPerAura;
        }
    }
    /// <summary>
    /// Mirrors the start hook by subtracting the same amounts, so totals return to their earlier
    /// values as long as the level is unchanged between start and end.
    /// </summary>
    public static void OnEffectEnd_Unity(Character character, EffectData effect, Talent parentTalent, BattleManager battleManager)
    {
        if (character.characterType == OtherGameDataController.CharacterType.Healer && effect.characterisic == EffectData.EffectCharacterisic.Aura)
        {
            int level = PlayerDataController.PDM.getTalentCurrentLevel("UNITY");
            OtherGameDataController.healSpellCritChance -= level * UnityHealCritPerAura;
            OtherGameDataController.healSpellCritMulti -= level * UnityHealCritMulitPerAura;
        }
    }

    //6 - Retribution
    public static void OnLearn_Retribution(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds flat heal power, heal crit chance and multiplier, and raises the shield ratio that
        // the heal-crit hook below reads.
        OtherGameDataController.currentFlatHealPower += totallevel * RetributionHealpower;
        OtherGameDataController.healSpellCritChance += totallevel * RetributionHealCritChance;
        OtherGameDataController.healSpellCritMulti += totallevel * RetributionHealCritMulti;
        InitalStatsDataController.ISM.PURE_IN_HEART_SHIELD_RATIO += totallevel * RetributionShieldMulti;

        // Needing level 3 and mastery 3, adds another 0.1 to the shield ratio.
        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.PURE_IN_HEART_SHIELD_RATIO += 0.1f;
        }
    }
    /// <summary>
    /// On a heal crit the target gets a shield sized from the healed amount, credited to the
    /// healer.
    /// </summary>
    public static void OnHealCrit_Retribution(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character currentTarget, int amount, BattleManager battleManager)
    {
        // Heal amount times the shield ratio, rounded. For example, a 500-point crit with ratio
        // 0.3 gives a 150-point shield.
        int shieldHP = Mathf.RoundToInt(amount * InitalStatsDataController.ISM.PURE_IN_HEART_SHIELD_RATIO);
        EffectData effect = UtilsManager.UTILM.getGenericShieldEffect(battleManager.Healer, currentTarget, "Pure In Heart Shield", "Retribution_SHIELD", parentTalent.Icon, RetributionShieldDuration, (float)shieldHP, new List<float>());

        currentTarget.AddOngoingEffect(effect, false);
    }

    //7 - Salvation
    public static void OnLearn_Salvation(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Damage reduction grows by level times the ratio, plus 0.03 with level 2 and mastery 2.
        InitalStatsDataController.ISM.SALVATION_DMG_REDUCTION += (float)totallevel * SalvationRatio;

        if(totallevel >= 2 && totalMasteryLevel >= 2)
        {
            InitalStatsDataController.ISM.SALVATION_DMG_REDUCTION += 0.03f;
        }
    }
    /// <summary>
    /// Casts Salvation from the healer when the talent procs and restarts the proc cooldown first.
    /// </summary>
    public static void OnBattleProc_Salvation(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {
        parentTalent.procCooldownRemaining = parentTalent.getProcCooldown();
        foreach (Character character in characters)
        {
            if(!character.isEnemy && character.characterType == OtherGameDataController.CharacterType.Healer)
            {
                // A dead healer ends the proc with no cast, leaving the full cooldown set at the
                // top.
                if (character.isDead)
                {
                    return;
                }

                // A stunned healer skips the cast and retries sooner: the int overload of
                // Random.Range excludes the upper bound, so the cooldown becomes 2 or 3.
                if (character.isStunned){
                    parentTalent.procCooldownRemaining = Random.Range(2, 4);

                    return;
                }

                // The cast goes through the battle manager's finished-cast path with the skill
                // looked up by key.
                battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey("SALVATION"), character);
            }
        }
    }

    //8 - Dark Magic
    public static void OnLearnDarkMagic(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds a flat base physical damage per class, each with its own per-class constant.
        OtherGameDataController.basePhysicalDamageTank += totallevel * DARK_MAGIC_T_PHS_DMG;
        OtherGameDataController.basePhysicalDamageBerzerker += totallevel * DARK_MAGIC_B_PHS_DMG;
        OtherGameDataController.basePhysicalDamageRanger += totallevel * DARK_MAGIC_R_PHS_DMG;
        OtherGameDataController.basePhysicalDamageHealer += totallevel * DARK_MAGIC_H_PHS_DMG;
    }
    public static void OnQualityLearnDarkMagic(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The quality bonus is the constant divided by 100, times the talent's quality, added to
        // every class's damage multiplier.
        float increasePerc = (DarkMagicDmgQualityIncrease / 100) * parentTalent.quality;
        OtherGameDataController.currentTankDamageMulti += increasePerc;
        OtherGameDataController.currentBerzerkerDamageMulti += increasePerc;
        OtherGameDataController.currentRangerDamageMulti += increasePerc;
        OtherGameDataController.currentHealerDamageMulti += increasePerc;
    }

    //x - Eradication
    public static void OnLearn_Eradication(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Eradication's learn hook only lowers its life threshold by 0.03, and only with level 3
        // and mastery 3.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.ERADICATION_LIFE_MISSION_THRESHOLD -= 0.03f;
        }
    }

    //9 - Demon Knowledge
    public static void OnLearnDemonKnowledge(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises each class's damage multiplier by level times the constant.
        OtherGameDataController.currentTankDamageMulti += totallevel * DEMON_KNOWLEDGE_DMG;
        OtherGameDataController.currentBerzerkerDamageMulti += totallevel * DEMON_KNOWLEDGE_DMG;
        OtherGameDataController.currentRangerDamageMulti += totallevel * DEMON_KNOWLEDGE_DMG;
        OtherGameDataController.currentHealerDamageMulti += totallevel * DEMON_KNOWLEDGE_DMG;
    }
    public static void OnQualityLearnDemonKnowledge(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Same quality formula as Dark Magic, but applied to each class's base crit chance.
        float increasePerc = (DemonKnowledgeDmgQualityIncrease / 100) * parentTalent.quality;
        OtherGameDataController.baseCritChanceTank += increasePerc;
        OtherGameDataController.baseCritChanceBerzerker += increasePerc;
        OtherGameDataController.baseCritChanceRanger += increasePerc;
        OtherGameDataController.baseCritChanceHealer += increasePerc;
    }

    //10 - Surge
    public static void OnLearnSurge(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises each class's attack speed multiplier by level times the constant.
        OtherGameDataController.currentTankAttackSpdMulti += totallevel * SurgeAtkSpdMulti;
        OtherGameDataController.currentBerzerkerAttackSpdMulti += totallevel * SurgeAtkSpdMulti;
        OtherGameDataController.currentRangerAttackSpdMulti += totallevel * SurgeAtkSpdMulti;
        OtherGameDataController.currentHealerAttackSpdMulti += totallevel * SurgeAtkSpdMulti;
    }

    //11 - Soul Boost
    public static void OnLearn_Soulboost(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Sets the percentages the cast hook below gives to targets; mastery 2 adds 0.04 fire and
        // mastery 3 adds 0.03 physical.
        InitalStatsDataController.ISM.SOULBOOST_PHYSICAL_DMG_INCREASE += totallevel * SOUL_BOOST_PHY_INCREASE;
        InitalStatsDataController.ISM.SOULBOOST_FIRE_DMG_INCREASE += totallevel * SOUL_BOOST_FIRE_INCREASE;
        if (totallevel >= 2 && totalMasteryLevel >= 2)
        {
            InitalStatsDataController.ISM.SOULBOOST_FIRE_DMG_INCREASE += 0.04f;
        }
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.SOULBOOST_PHYSICAL_DMG_INCREASE += 0.03f;
        }
    }
    /// <summary>
    /// Casting a listed heal gives each target a three-second, non-stackable buff to physical and
    /// fire damage.
    /// </summary>
    public static void OnCastSoulBoost(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, Skill skill, BattleManager battleManagerInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        bool validSkill = false;
        string soulBoostKey = "SOUL_BOOST";

        // Only these three heal keys trigger the buff; any other skill leaves targets untouched.
        if (skill.Key == "LESSER_HEAL" || skill.Key == "RADIANT_HEAL" || skill.Key == "FLASH_HEAL")
        {
            validSkill = true;
        }

        if (!validSkill)
        {
            return;
        }

        // The percentages are read once at cast time and captured by the handlers, so the end
        // handler subtracts exactly what the begin handler added even if the shared values change
        // while the buff runs.
        float damageIncreasePercentPhys = InitalStatsDataController.ISM.SOULBOOST_PHYSICAL_DMG_INCREASE;
        float damageIncreasePercentFire = InitalStatsDataController.ISM.SOULBOOST_FIRE_DMG_INCREASE;

        foreach (Character target in currentTargets)
        {
            // A new effect, skill and duration are made inside the loop, so each target's timer is
            // its own closure variable and doesn't run down another target's buff.
            var soulBoostffect = new EffectData();
            Skill soulBoostSkill = new Skill();
            soulBoostSkill.SkillName = parentTalent.TalentName;
            soulBoostSkill.Key = soulBoostKey;
            soulBoostSkill.Icon = parentTalent.Icon;

            soulBoostffect.ParentSkill = soulBoostSkill;

            soulBoostffect.isDispelable = true;
            soulBoostffect.isStackable = false;
            soulBoostffect.type = EffectData.EffectType.Buff;
            soulBoostffect.EffectIcon = parentTalent.Icon;

            float maxDuration = 3f;
            float duration = maxDuration;

            soulBoostffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
            {
                // Counts down by each frame's delta time reported through the update hook.
                duration = duration - deltaTime;

                if (statusIcon)
                {
                    var remTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                    // Fill grows from 0 to 1 as time runs out: with 0.75 seconds left of 3, |0.25
                    // - 1| gives 0.75.
                    remTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
                }

                // Once time reaches zero the buff removes itself, which runs the end handler
                // below.
                if (duration <= 0)
                {
                    bool removeAfterTimeEnds = true;
                    character.RemoveOngoingEffect(soulBoostffect, true, removeAfterTimeEnds);
                }
            };

            soulBoostffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
            {
                character.PhysicalDmgMulti += damageIncreasePercentPhys;
                character.FireDmgMulti += damageIncreasePercentFire;
            };

            soulBoostffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
            {
                character.PhysicalDmgMulti -= damageIncreasePercentPhys;
                character.FireDmgMulti -= damageIncreasePercentFire;
            };

            // Added as non-stackable under the SOUL_BOOST key; a recast adds a fresh effect for
            // each target.
            target.AddOngoingEffect(soulBoostffect, false);
        }
    }

    //x - Vampirism
    public static void OnLearnVampirism(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises each class's health multiplier, then adds flat life on attack and the healing
        // ratio used after physical damage.
        OtherGameDataController.currentTankHPMulti += totallevel * VAMPIRISM_HP_MULIT;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * VAMPIRISM_HP_MULIT;
        OtherGameDataController.currentRangerHPMulti += totallevel * VAMPIRISM_HP_MULIT;
        OtherGameDataController.currentHealerHPMulti += totallevel * VAMPIRISM_HP_MULIT;

        // Flat heal uses the Vampirism level from player data, not the learned level, scaled by
        // the shared vampirism multiplier and rounded. For example, level 2, a constant of 5 and
        // multiplier 1.5 give 15.
        int flatHealTank = Mathf.RoundToInt(((float)PlayerDataController.PDM.getTalentCurrentLevel("VAMPIRISM") * VAMPIRISM_T_FLAT_HEAL) * OtherGameDataController.VAMPIRISM_MULTI);
        int flatHealBers = Mathf.RoundToInt(((float)PlayerDataController.PDM.getTalentCurrentLevel("VAMPIRISM") * VAMPIRISM_B_FLAT_HEAL)* OtherGameDataController.VAMPIRISM_MULTI);
        int flatHealRang = Mathf.RoundToInt(((float)PlayerDataController.PDM.getTalentCurrentLevel("VAMPIRISM") * VAMPIRISM_R_FLAT_HEAL)* OtherGameDataController.VAMPIRISM_MULTI);
        int flatHealHeal = Mathf.RoundToInt(((float)PlayerDataController.PDM.getTalentCurrentLevel("VAMPIRISM") * VAMPIRISM_H_FLAT_HEAL) * OtherGameDataController.VAMPIRISM_MULTI);

        OtherGameDataController.TankFlatLifeOnAttack += flatHealTank;
        OtherGameDataController.BerzerkerFlatLifeOnAttack += flatHealBers;
        OtherGameDataController.RangerFlatLifeOnAttack += flatHealRang;
        OtherGameDataController.HealerFlatLifeOnAttack += flatHealHeal;
        InitalStatsDataController.ISM.VAMPIRISM_HEALING_RATIO += totallevel * VAMPIRISM_HEAL_MULTI;

        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.VAMPIRISM_HEALING_RATIO += 0.005f;
        }
    }
    public static void OnEnemyPostTakePhysDamage_Vamp(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData)
    {
        // Damage with no source heals nobody.
        if (damageData.DamageSource)
        {
            // With the LEECH artifact equipped, healing only happens while the source has the
            // BLOOD_LUST effect.
            if (PlayerDataController.PDM.isArtifactEquipped("LEECH"))
            {
                //Blood lust exclusive effect
                //if effect is not there, end vamp effect
                if (!damageData.DamageSource.effectExist("BLOOD_LUST"))
                {
                    return;
                }
            }

            // The ratio grows with each sacrificed talent. With ratio 0.02, one sacrifice worth
            // 0.01 and multiplier 1, a 300-point hit heals the source for 9.
            float healRatio = (InitalStatsDataController.ISM.VAMPIRISM_HEALING_RATIO + (OtherGameDataController.getTotalSacrificedTalents() * VAMPIRISM_HEAL_MULTI_SACRIFICED));
            int healAmount = Mathf.RoundToInt((damageData.Amount * healRatio) * OtherGameDataController.VAMPIRISM_MULTI);

            // Heals the source of the damage, which may be any attacker that reaches this hook.
            damageData.DamageSource.heal(healAmount, false, false, "", false);
        }
    }
    public static void OnAttackVampirism(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character currentTarget, int damage, BattleManager battleManagerInput, DamageData damageDataInput)
    {
    }

    //x - Decay Aura
    public static void OnLearnDecayAura(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Scales the healer's mana penalty: 1 leaves it whole, lower values shrink it.
        float decayAuraMult = 1;

        if (PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") != 0)
        {
            // Each Aura Mastery level cuts the penalty by a further 0.1 on top of a 0.2 base:
            // level 2 gives 1 - (0.2 + 0.2) = 0.6.
            decayAuraMult = 1 - (((PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY")) * 0.1f) + 0.2f);
        }
        // Any level of the third decay-aura enhancement removes the mana penalty, overriding the
        // Aura Mastery result.
        if (PlayerDataController.PDM.getTalentCurrentLevel("ENHANCE_DECAY_AURA_III") != 0)
        {
            decayAuraMult = 0;
        }
        OtherGameDataController.healerMaxManaMulti -= totallevel * DECAY_AURA_MANA_REDUCTION * decayAuraMult;
        // The heal-power ratio grows by level times the constant whatever the mana multiplier,
        // plus 0.02 at level 3 and mastery 3.
        InitalStatsDataController.ISM.DECAY_AURA_HEALPOWER_RATIO += totallevel * DECAY_AURA_HP_MULTI;

        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.DECAY_AURA_HEALPOWER_RATIO += 0.02f;
        }
    }
    /// <summary>
    /// Applies the decay aura to each current target and its self effect to the healer, whoever the
    /// engaging character is.
    /// </summary>
    public static void OnEngageDecayAura(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        foreach (Character character in currentTargets)
        {
            // A new effect is built for each target, so no two targets share one effect instance.
            character.AddOngoingEffect(getDecayAuraEffect(parentTalent), false);
        }

        battlemanager.Healer.AddOngoingEffect(getDecayAuraSelfEffect(parentTalent), false);
    }
}
