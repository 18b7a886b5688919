/*
 * Builds the combat effects and applies the stat changes for a set of talents, artifacts and
 * auras. The OnLearn handlers add level-scaled amounts to shared static values in
 * OtherGameDataController and InitalStatsDataController. Because most of them use +=, each extra
 * call stacks again, and only the sacrifice handler guards against that with a flag. The effect
 * builders return EffectData objects whose OnBeginEffect adds an amount and whose OnEndEffect
 * subtracts the same amount, so begin and end must run in pairs. Timers, computed amounts and
 * flags live in locals captured by the callbacks of one effect instance. The engage, proc and
 * attack handlers run during battle, where they attach effects or cast skills through
 * BattleManager.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using System;

//TalentDataController sets the values for each talent.  It mainly does this in two ways: a) in the inspector and b) in code. 
//There are two main types of code implemented: onlearn and onset.
//Onlearn are implemented on talents that do not require combat.
//Onset is implemented when combat is about to begin.
public partial class TalentDataController : MonoBehaviour
{

    //Create an aura for the enemies that does damage over time and returns
    //returns a portion of the damage back to the character with the aura
    public static EffectData getEnemyDecayAuraEffect(Skill skill, Character caster)
    {
        // Builds a permanent debuff that cannot be dispelled, does not stack and does not track
        // stacks on the target, by passing option flags to UtilsManager.getGenericSkillEffect and
        // then attaching its own callbacks.
        EffectData effect;
        var flagSettingDictionary = new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true }, { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false }
            , { UtilsManager.OPT_EFF_ISDISPELABLE, false }, { UtilsManager.OPT_EFF_ISTACKABLE, false } };


        effect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Debuff, flagSettingDictionary);
        // On each tick the target takes Nemesis damage that cannot be blocked or dodged:
        // BaseEffectNumber plus the caster's spell power times BaseEffectMulti, rounded. For
        // example, 10 + round(50 × 0.4) = 30. Spell power is read at every tick, so buffs the
        // caster gains mid-fight change later ticks.
        effect.OnTick += (character, activeEffect, battleManager) =>
        {
            DamageData damageData = new DamageData();
            damageData.element = DamageData.DamageElement.Nemesis;
            damageData.isBlockable = false; ;
            damageData.isDodgeable = false;
            damageData.Amount = skill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
            character.damage(damageData, true);
        };
        // Begin and end both read skill.SecondaryEffectMulti when they run, so the rise and fall
        // in damageTakenPercent cancel only while that field stays the same for the life of the
        // effect.
        effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, activeEffect) =>
        {
            character.damageTakenPercent += skill.SecondaryEffectMulti;
        };
        effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, activeEffect) =>
        {
            character.damageTakenPercent -= skill.SecondaryEffectMulti;
        };
        return effect;
    }





    //DECAY AURA
    public static EffectData getDecayAuraEffect(Talent parentTalent)
    {
        // A talent that has not been learned produces no effect, so callers must handle a null
        // return.
        if (parentTalent.currentLevel == 0)
        {
            return null;
        }

        // Computed once when the effect is built and captured by the begin and end callbacks, so
        // both use the same number even if the talent level changes later. For example, level 3 ×
        // 0.02 × effectiveness 1.0 = 0.06 more damage taken.
        float damageTakenPercent = parentTalent.currentLevel * DECAY_AURA_DMG_TAKEN_MULTI * OtherGameDataController.AllAuraEffectiveness;

        EffectData effect = new EffectData();
        // A throwaway Skill carries only the name, key and icon. The key "DECAY_AURA" is what
        // identifies this effect on a character.
        Skill skill = new Skill();
        skill.SkillName = parentTalent.TalentName;
        skill.Key = "DECAY_AURA";
        skill.Icon = parentTalent.Icon;
        effect.ParentSkill = skill;
        effect.isDispelable = false;
        effect.isStackable = true;
        effect.isMasterAura = false;
        // Stacks up to 30 times, is not dispelable and is tagged as an Aura, which the Corrupted
        // artifact counts below.
        effect.maxStackSize = 30;
        effect.type = EffectData.EffectType.Debuff;
        effect.characterisic = EffectData.EffectCharacterisic.Aura;
        effect.EffectIcon = parentTalent.Icon;

        // These three locals belong to this one effect instance. The callbacks share them, so
        // every stack or copy built by another call has its own timer and last damage value.
        float maxDuration = 10f;
        float duration = maxDuration;
        float degenAmount = 0;

        effect.OnUpdate += (character, deltaTime, statusIcon, battleManager, activeEffect) =>
        {
            // A tick fires when the floored remaining time drops by at least one whole number,
            // which is about once per second. For example, 9.02 minus a delta of 0.05 gives 8.97,
            // the floor goes from 9 to 8, and damage is dealt. A single very long frame that
            // crosses two whole numbers still deals only one tick.
            int originalDuration = Mathf.FloorToInt(duration);
            duration -= deltaTime;
            if (Mathf.FloorToInt(duration) < originalDuration)
            {
                // Damage is recomputed at each tick from the current heal power, so it follows
                // heal power changes during the fight, and it is scaled by aura effectiveness.
                degenAmount = OtherGameDataController.getCurrentHealPower() * InitalStatsDataController.ISM.DECAY_AURA_HEALPOWER_RATIO;
                degenAmount *= OtherGameDataController.AllAuraEffectiveness;
                

                //The Corrupted artifact means the decay aura deals more
                //damage depending on the number of current active auras
                float artifactAndTalentDmgIncrease = 0;
                // The two artifacts are checked with else-if, so if both are equipped only the
                // plain Corrupted bonus applies. The bonus is the number of Aura effects on the
                // healer times the artifact constant. For example, 3 auras × 0.05 = 0.15.
                if (PlayerDataController.PDM.isArtifactEquipped("THE_CORRUPTED"))
                {
                    artifactAndTalentDmgIncrease = battleManager.Healer.getNumOfEffectsByCharacteristic(EffectData.EffectCharacterisic.Aura) * ArtifactDataController.TheCorruptedDmgBonus;
                }
                else if (PlayerDataController.PDM.isArtifactEquipped("THE_CORRUPTED_DIVINE"))
                {
                    artifactAndTalentDmgIncrease = battleManager.Healer.getNumOfEffectsByCharacteristic(EffectData.EffectCharacterisic.Aura) * ArtifactDataController.TheCorruptedDivineDmgBonus;
                }
                // The final multiplier is DecayAuraBonusDamage plus the artifact bonus. For
                // example, 40 × (1.0 + 0.15) = 46. A DecayAuraBonusDamage of 0 with no artifact
                // makes every tick deal 0.
                degenAmount *= OtherGameDataController.DecayAuraBonusDamage + artifactAndTalentDmgIncrease;

                DamageData damageData = new DamageData();
                damageData.element = DamageData.DamageElement.Nemesis;
                damageData.isBlockable = false; ;
                damageData.isDodgeable = false;
                // Rounded to an integer because DamageData.Amount is an int. The damage is
                // credited to the healer as its source.
                damageData.Amount = Mathf.RoundToInt(degenAmount);
                damageData.DamageSource = battleManager.Healer;
                // Plain assignment, so the info value holds the latest tick's damage and is not a
                // running total.
                battleManager.BattleBetaInfoManager.decayAuraDamage = damageData.Amount;
                character.damage(damageData, false);
            }

            // The timer is reset instead of removing the effect, so the aura keeps ticking for as
            // long as the effect stays on the character.
            if (duration <= 0f)
            {
                duration = maxDuration;
            }
        };

        effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, activeEffect) =>
        {
            // degenAmount stays 0 until the first tick, so a begin that runs before any tick adds
            // nothing to the info value.
            battleManager.BattleBetaInfoManager.decayAuraDamage += Mathf.RoundToInt(degenAmount);

            //The Remorse Artifact means the Decay Aura doesn't make
            //enemies take more damage... otherwise the code should stand
            
            if (!PlayerDataController.PDM.isArtifactEquipped("REMORSE"))
            {
                // The same captured damageTakenPercent is added here and removed in OnEndEffect,
                // and both are gated by the REMORSE check. If that artifact is equipped or removed
                // between begin and end, the two no longer cancel.
                character.damageTakenPercent += damageTakenPercent;
            }

        };

        effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, activeEffect) =>
        {
            if (!PlayerDataController.PDM.isArtifactEquipped("REMORSE"))
            {
                character.damageTakenPercent -= damageTakenPercent;
            }


                // Removes the last computed tick amount, rounded the same way it was added or
                // assigned.
                battleManager.BattleBetaInfoManager.decayAuraDamage -= Mathf.RoundToInt(degenAmount);
                

        };



        return effect;
    }

    //This is needed becuase Decay  Aura does a small amount of damage 
    //each time it refreshes - including damage to the character casting it
    //This function ensures the icon is available so that the user is
    //notified by "hover" about the extra damage caused by Decay  Aura
    public static EffectData getDecayAuraSelfEffect(Talent parentTalent)
    {
        // Same unlearned-talent rule as the main aura: level 0 returns null.
        if (parentTalent.currentLevel == 0)
        {
            return null;
        }
        EffectData effect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = parentTalent.TalentName;
        // Uses its own key, separate from "DECAY_AURA", so this entry can sit beside the
        // enemy-side aura. Its icon is hidden through shouldShowIcon = false.
        skill.Key = "DECAY_AURA_SELF";
        skill.Icon = parentTalent.Icon;
        effect.ParentSkill = skill;
        effect.isDispelable = false;
        effect.isStackable = false;
        effect.shouldShowIcon = false;
        effect.type = EffectData.EffectType.Debuff;
        effect.characterisic = EffectData.EffectCharacterisic.Aura;
        effect.EffectIcon = parentTalent.Icon;

        // All three callbacks are empty, so this effect changes no stat and deals no damage by
        // itself.
        effect.OnUpdate += (character, deltaTime, statusIcon, battleManager, activeEffect) =>
        {
            
        };

        effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, activeEffect) =>
        {
            
        };

        effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, activeEffect) =>
        {
           

        };



        return effect;
    }


    public static void OnLearnHavocAura(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Healing crit chance rises by level × constant × aura effectiveness. For example, 2 ×
        // 0.01 × 1.0 = 0.02.
        OtherGameDataController.healSpellCritChance += totallevel * HAVOC_AURA_HEAL_CRIT_CHANCE * OtherGameDataController.AllAuraEffectiveness;
        // The max-mana penalty is skipped only when both the level and the mastery level reach 3.
        // At level 3 with mastery 2 it still applies, scaled by AuraManaReudctionPercent.
        if (totallevel < 3 || totalMasteryLevel < 3)
        {
            OtherGameDataController.healerMaxManaMulti -= totallevel * HAVOC_AURA_MANA_REDUCTION * OtherGameDataController.AuraManaReudctionPercent; ;
        }

    }


    //This function is used to create an effect that adds
    //an increase damage dealt and an increase in crit chance
    //Each character gets the effect individually rather than one effect
    //for the entire party - this makes it easier to control, for example,
    //when a character can and cannot cast
    public static void OnEngageHavocAura(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        // An unlearned talent adds no buffs.
        if (parentTalent.currentLevel == 0)
        {
            return;
        }
        // Computed once per engage and captured by every effect made in the loop. For example,
        // 0.02 × level 3 × 1.0 = 0.06.
        float totalCritChance = HAVOC_AURA_CRIT_CHANCE * parentTalent.currentLevel * OtherGameDataController.AllAuraEffectiveness;
        // One flag is shared by the closures of all the party members' effects from this call. The
        // first OnBeginEffect adds the healing crit once, and the first OnEndEffect removes it
        // once, however many members carry the buff.
        bool healCritIncreased = false;

        foreach (Character partyMember in characters)
        {
            // A member who already carries an effect keyed "HAVOC_AURA" is skipped, so engaging
            // again does not add a second copy.
            if (partyMember.effectExist("HAVOC_AURA"))
            {
                continue;
            }
            EffectData HavocAuraEffect = new EffectData();
            Skill skill = new Skill();
            skill.SkillName = parentTalent.TalentName;
            skill.Key = "HAVOC_AURA";
            skill.Icon = parentTalent.Icon;
            HavocAuraEffect.ParentSkill = skill;
            HavocAuraEffect.isDispelable = false;
            HavocAuraEffect.isStackable = false;
            HavocAuraEffect.type = EffectData.EffectType.Buff;
            HavocAuraEffect.characterisic = EffectData.EffectCharacterisic.Aura;
            HavocAuraEffect.EffectIcon = parentTalent.Icon;

            HavocAuraEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) =>
            {
                return;
            };

            HavocAuraEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
            {
                // The AURA_MASTERY level is read again in OnEndEffect, so the damageMulti change
                // cancels only if that level is the same at begin and end.
                character.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
                character.setTotalCritChance(totalCritChance);

                //for each character that has the effect, they all increase healing crit - this code checks to make sure
                //it is only done once per battle
                if (!healCritIncreased)
                {
                    OtherGameDataController.healSpellCritChance += totalCritChance;
                    healCritIncreased = true;
                }

            };

            HavocAuraEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
            {
                character.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
                character.setTotalCritChance(totalCritChance);

                if (healCritIncreased)
                {
                    OtherGameDataController.healSpellCritChance -= totalCritChance;
                    healCritIncreased = false;
                }
            };

            partyMember.AddOngoingEffect(HavocAuraEffect, false);
        }
    }





    public static void OnLearnAnticipation(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Only ranger values change: physical and Nemesis damage and base dodge, each scaled by
        // the total level.
        OtherGameDataController.RangerPhysicalDmgMulti += totallevel * ANTICIPATION_RANGER_PHY_DMG;
        OtherGameDataController.RangerNemesisDmgMulti += totallevel * ANTICIPATION_RANGER_NEM_DMG;
        OtherGameDataController.baseDodgeChanceRanger += totallevel * ANTICIPATION_RANGER_DODGE;
    }

    public static void OnLearnUnstableMagic(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Heal power goes up while healing received goes down by the same per-level step for all
        // four classes. For example, level 2 × 0.05 gives 0.1 less healing received for each
        // class.
        OtherGameDataController.currentHealPowerMulti += totallevel * UNSTABLE_MAGIC_HP;
        OtherGameDataController.TankHealReceivePercent -= totallevel * UNSTABLE_HEALING_DONE;
        OtherGameDataController.BerzerkerHealReceivePercent -= totallevel * UNSTABLE_HEALING_DONE;
        OtherGameDataController.RangerHealReceivePercent -= totallevel * UNSTABLE_HEALING_DONE;
        OtherGameDataController.HealerHealReceivePercent -= totallevel * UNSTABLE_HEALING_DONE;
    }

    public static void OnLearn_ShadowEntrophy(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds the same fire damage bonus to all four party classes.
        OtherGameDataController.TankFireDmgMulti += totallevel * SHADOW_ENTROPY_FIRE_DMG;
        OtherGameDataController.BerzerkerFireDmgMulti += totallevel * SHADOW_ENTROPY_FIRE_DMG;
        OtherGameDataController.RangerFireDmgMulti += totallevel * SHADOW_ENTROPY_FIRE_DMG;
        OtherGameDataController.HealerFireDmgMulti += totallevel * SHADOW_ENTROPY_FIRE_DMG;

     
    }


    public static void OnLearnChaosStrike(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The 3/3 mastery bonus adds 0.04 to a shared static ratio at every call that meets the
        // condition.
        OtherGameDataController.baseCritDamangeMultiBerzerker += totallevel * CHAOS_STRIKE_B_CRIT_MULTI;

        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.CHAOS_STRIKE_DMG_BONUS_RATIO += 0.04f;
        }


    }


    public static void OnQualityLearnChaosStrike(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Quality is treated as a percentage of the constant. For example, a constant of 20 at
        // quality 50 gives 20 / 100 × 50 = 10.
        OtherGameDataController.currentBerzerkerDamageMulti += ChaosStrikeBerzerkerDmgQualityIncrease / 100f * parentTalent.quality;
        OtherGameDataController.ChaosStrikeBonusDamage += ChaosStrikeDmgQualityIncrease / 100f * parentTalent.quality;
    }

    public static void OnBattleProcChaosStrike(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {

        // The proc does nothing unless the selected enemy container holds a boss character.
        if (battleManager.getSelectedEnemyContainer() == null || (battleManager.getSelectedEnemyContainer().BossCharacterObj == null))
            return;

        // A global switch can block the proc, and when it does the cooldown is left unchanged.
        if (!OtherGameDataController.CanCastChaosStrike)
            return;

        // The cooldown is rolled before the party is searched, so even a proc that ends up casting
        // nothing waits for the rolled cooldown.
        parentTalent.procCooldownRemaining = UnityEngine.Random.Range(OtherGameDataController.ChaosStrikeMinCooldown, OtherGameDataController.ChaosStrikeMaxCooldown);

        foreach (Character character in characters)
        {
            if (character.isEnemy)
            {
                continue;
            }
            // The loop acts only on non-enemy Berzerkers. A dead one ends the handler and keeps
            // the rolled cooldown.
            if (character.characterType == OtherGameDataController.CharacterType.Berzerker)
            {
                if (character.isDead)
                {
                    return;
                }

                if (character.isStunned || character.isCasting)
                {
                    // Unity's integer Random.Range excludes its maximum, so a stunned or casting
                    // Berzerker retries after 2 or 3 seconds.
                    parentTalent.procCooldownRemaining = UnityEngine.Random.Range(2, 4);
                    return;
                }

                // The skill goes through the character's cast bar, so it is cast like a normal
                // spell instead of resolving at once.
                character.CastBar.castSpellInterface(SkillDataController.SDM.getSkillByKey("CHAOS_STRIKE"), character);
            }
        }


    }


    public static void OnLearnObliterate(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Each of the four stat families below gets the same per-level step for all four classes.
        OtherGameDataController.currentTankDamageMulti += totallevel * OBLITERATE_ALL_PHYS_DMG_MULTI;
        OtherGameDataController.currentBerzerkerDamageMulti += totallevel * OBLITERATE_ALL_PHYS_DMG_MULTI;
        OtherGameDataController.currentRangerDamageMulti += totallevel * OBLITERATE_ALL_PHYS_DMG_MULTI;
        OtherGameDataController.currentHealerDamageMulti += totallevel * OBLITERATE_ALL_PHYS_DMG_MULTI;

        OtherGameDataController.currentTankAttackSpdMulti += totallevel * OBLITERATE_ALL_ATK_SPD_MULTI;
        OtherGameDataController.currentBerzerkerAttackSpdMulti += totallevel * OBLITERATE_ALL_ATK_SPD_MULTI;
        OtherGameDataController.currentRangerAttackSpdMulti += totallevel * OBLITERATE_ALL_ATK_SPD_MULTI;
        OtherGameDataController.currentHealerAttackSpdMulti += totallevel * OBLITERATE_ALL_ATK_SPD_MULTI;

        OtherGameDataController.baseCritChanceTank += totallevel * OBLITERATE_ALL_CRIT_CHANCE;
        OtherGameDataController.baseCritChanceBerzerker += totallevel * OBLITERATE_ALL_CRIT_CHANCE;
        OtherGameDataController.baseCritChanceRanger += totallevel * OBLITERATE_ALL_CRIT_CHANCE;
        OtherGameDataController.baseCritChanceHealer += totallevel * OBLITERATE_ALL_CRIT_CHANCE;

        OtherGameDataController.baseCritDamangeMultiTank += totallevel * OBLITERATE_ALL_CRIT_DMG;
        OtherGameDataController.baseCritDamangeMultiBerzerker += totallevel * OBLITERATE_ALL_CRIT_DMG;
        OtherGameDataController.baseCritDamangeMultiRanger += totallevel * OBLITERATE_ALL_CRIT_DMG;
        OtherGameDataController.baseCritDamangeMultiHealer += totallevel * OBLITERATE_ALL_CRIT_DMG;


    }


    public static void OnQualityLearnObliterate(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Quality scales the bonus as a percentage of the constant. The result is added only to
        // crit damage, for all four classes.
        float increaseDmg = ObliterateQualityIncrease / 100f * parentTalent.quality;

        OtherGameDataController.baseCritDamangeMultiTank += increaseDmg;
        OtherGameDataController.baseCritDamangeMultiBerzerker += increaseDmg;
        OtherGameDataController.baseCritDamangeMultiRanger += increaseDmg;
        OtherGameDataController.baseCritDamangeMultiHealer += increaseDmg;


    }



    public static void OnLearnManaShield(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // These fixed amounts do not depend on totallevel, so each call adds another 200 max mana
        // and another 0.15 less healer damage taken.
        OtherGameDataController.healerMaxMana += 200;
        OtherGameDataController.HealerDamageTakenPercent -= .15f;

    }

    public static void OnPreDamagedManaShield(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager)
    {
        // Only the party's Healer converts damage into mana loss.
        if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Healer)
        {
            return;
        }

        // For example, level 2 gives a ratio of 0.3, so 100 incoming damage removes round(30) = 30
        // mana. The damage value itself is not changed here.
        float damageToManaRatio = parentTalent.currentLevel * 0.15f;
        int manaToRemove = Mathf.RoundToInt(damage * damageToManaRatio);

        battleManager.ManaManager.removeMana(manaToRemove, false);




    }

    public static void OnLearnVoodooMagic(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds the same HP multiplier to all four classes.
        OtherGameDataController.currentTankHPMulti += totallevel * VOODOO_MAGIC_HEALTH_MULTI;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * VOODOO_MAGIC_HEALTH_MULTI;
        OtherGameDataController.currentRangerHPMulti += totallevel * VOODOO_MAGIC_HEALTH_MULTI;
        OtherGameDataController.currentHealerHPMulti += totallevel * VOODOO_MAGIC_HEALTH_MULTI;

        // This is an assignment rather than an addition, so each call resets the restored amount
        // to level × constant before the mastery bonus. For example, 3 × 0.1 = 0.3, plus 0.15 at
        // 3/3 gives 0.45.
        InitalStatsDataController.ISM.VOODOO_MAGIC_HP_RESTORED = totallevel * VOODOO_MAGIC_HEALTH_SET;
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            
            InitalStatsDataController.ISM.VOODOO_MAGIC_HP_RESTORED += 0.15f;
        }

    }

    //This isn't necessary, just adds a positive buff like an aura - indicating who is in the Voodoo Magic
    public static void OnEngageVoodooMagic(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // Every character in the list gets a new Voodoo buff, and there is no check for one
        // already present.
        foreach (Character character in characters)
        {
            character.AddOngoingEffect(getVoodooEffect(parentTalent.TalentName, parentTalent.Icon), false);

        }
    }

    public static EffectData getVoodooEffect(string effectName, Sprite effectIcon)
    {
        Skill skill = new Skill
        {
            SkillName = effectName,
            Key = "VOODOO_MAGIC",
            Icon = effectIcon
        };

        EffectData effect;

        // The buff is permanent and does not stack, and it names a sound key and a visual effect
        // that are played when it ends.
        var flagSettingDictionary = new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }, { UtilsManager.OPT_EFF_SFX_END, "CHARACTER_VOODOO_MAGIC" },
            { UtilsManager.OPT_EFF_VFX_END, SpriteManager.SPM.VFX_CHARACTER_VOODOO_MAGIC } };

        effect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Buff, flagSettingDictionary);
        return effect;

    }

    public static void OnLearnMarkofDeath(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Tank block chance and the shared proc chance both grow per level. The proc chance
        // accumulates at each call, and 3/3 mastery adds 0.03 on top.
        OtherGameDataController.baseBlockChanceTank += totallevel * MARK_OF_DEATH_BLOCK;

        InitalStatsDataController.ISM.MARK_OF_DEATH_CHANCE += totallevel * MARK_OF_DEATH_CHANCE;
        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.MARK_OF_DEATH_CHANCE += 0.03f;
        }
    }

    public static void OnAttackMarkofDeath(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character currentTarget, int damage, BattleManager battleManagerInput, DamageData damageDataInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // The mark procs only in fights with a boss selected.
        if (battleManagerInput.getSelectedEnemyContainer() == null || (battleManagerInput.getSelectedEnemyContainer().BossCharacterObj == null))
            return;

        // Only attacks by the party's Tank can apply the mark.
        if (attackingCharacter.isEnemy || attackingCharacter.characterType != OtherGameDataController.CharacterType.Tank)
        {
            return;
        }

        float _effectChance = InitalStatsDataController.ISM.MARK_OF_DEATH_CHANCE;

        // Random.value falls in [0, 1], so the mark applies when the roll is at or below the
        // chance. For example, with a chance of 0.15, a roll of 0.10 procs and a roll of 0.20 does
        // not.
        if (UnityEngine.Random.value > _effectChance)
        {
            return;
        }

        EffectData MarkofDeathEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = parentTalent.TalentName;
        skill.Key = "MarkofDeath";
        skill.Icon = parentTalent.Icon;
        MarkofDeathEffect.ParentSkill = skill;
        MarkofDeathEffect.isDispelable = false;
        MarkofDeathEffect.isStackable = false;
        MarkofDeathEffect.type = EffectData.EffectType.Debuff;
        MarkofDeathEffect.EffectIcon = parentTalent.Icon;

        // Each proc builds a new effect instance with its own 5-second timer and its own captured
        // damageTakenIncrease.
        float duration = 5.0f;
        
        float damageTakenIncrease = parentTalent.currentLevel * MARK_OF_DEATH_DMG_INCREASE;
        MarkofDeathEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) =>
        {
            int originalDuration = Mathf.FloorToInt(duration);
            duration -= deltaTime;
            if (statusIcon)
            {

                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The overlay fills as |duration / 5 − 1|, going from 0 at the start to 1 at
                // expiry. For example, 2.5 seconds left gives 0.5. The literal 5.0 must match the
                // duration above.
                remainingTimeOverlay.fillAmount = Mathf.Abs((duration / 5.0f) - 1);
            }



            // Once the timer runs out, the effect removes itself from the character it is on.
            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(MarkofDeathEffect);
            }
        };

        MarkofDeathEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            // Raises only Nemesis damage taken, by the level-based amount captured when the mark
            // was built.
            character.NemesisDmgTaken += damageTakenIncrease;
        };

        MarkofDeathEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            character.NemesisDmgTaken -= damageTakenIncrease;
        };

        currentTarget.AddOngoingEffect(MarkofDeathEffect, false);

        // The bonus damage uses the level stored in PlayerDataController rather than
        // parentTalent.currentLevel. For example, 2 × 0.5 × heal power 40 = 40 Nemesis damage.
        int MarkTalentLevel = PlayerDataController.PDM.getTalentCurrentLevel("MARK_OF_DEATH");

        DamageData damageData = new DamageData();
        damageData.Amount = Mathf.RoundToInt(MarkTalentLevel * MARK_OF_DEATH_HP_DMG * OtherGameDataController.getCurrentHealPower());
        damageData.element = DamageData.DamageElement.Nemesis;
        damageData.DamageSource = battleManagerInput.Tank;
        // The damage is credited to the battle's Tank as its source.
        currentTarget.damage(damageData, true);

        

    }


    public static void OnLearn_SACRIFICE(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {

        //This bool is needed to prevent double-incrementing 
        //the values if the player has saved and reloaded a game
        if (OtherGameDataController.sacrificeApplied)
        {
            return;
        }

        // The flag is set before the count is checked, so once this has run, later calls apply
        // nothing even if more talents are sacrificed afterwards.
        OtherGameDataController.sacrificeApplied = true;
        //I need to know how many talents were sacrificed for 
        //other talents to work, so I get it here
        int sacCountFall = OtherGameDataController.getTotalSacrificedTalents();

        //Quite a few talents in the warlock line use the O1 talent SACRIFICE to increase damage.
        //Using the fall sacrifice count, I determine the bonus damage to be applied during combat.
        if (sacCountFall == 0)
        {
            // With nothing sacrificed, none of the bonuses below apply.
            return;
        }


        //If the player has learned DECEPTION, they receive health based on SACRIFICE count
        if (PlayerDataController.PDM.getTalentCurrentLevel("DECEPTION") > 0)
        {
            // Each block below multiplies the sacrifice count by its own constant. For example, 4
            // sacrificed × 0.02 = 0.08 added to all four HP multipliers.
            float DecptionHealthDependSac = sacCountFall * DeceptionHealthIncrease;
            OtherGameDataController.currentTankHPMulti += DecptionHealthDependSac;
            OtherGameDataController.currentBerzerkerHPMulti += DecptionHealthDependSac;
            OtherGameDataController.currentRangerHPMulti += DecptionHealthDependSac;
            OtherGameDataController.currentHealerHPMulti += DecptionHealthDependSac;
        }

        //If the player has learned UNHOLY_MIGHT, they receive attack speed based on sacrificed talents
        if (PlayerDataController.PDM.getTalentCurrentLevel("UNHOLY_MIGHT") > 0)
        {
            // Only the Berzerker gains the attack speed bonus.
            float UnholyMightDependSac = sacCountFall * UnholyMightZerkerAttkSpd;

            OtherGameDataController.currentBerzerkerAttackSpdMulti += UnholyMightDependSac;
        }

        //If the player has learned REAPER_OF_SOULS, they gain bonus damage/healing for SIPHON LIFE based on sacrificed talents
        if (PlayerDataController.PDM.getTalentCurrentLevel("REAPER_OF_SOULS") > 0)
        {
            float ReaperSacMulti = sacCountFall * ReaperOfSoulSL_DmgHeal_sac;

            // The same amount is added to both damage and healing for the siphon bonus.
            OtherGameDataController.SiphonLifeBonusDamage += ReaperSacMulti;
            OtherGameDataController.SiphonLifeBonusHealing += ReaperSacMulti;

        }

        //If the player has learned VOID_CHAINS, they increase healing reduction & regen reduction of enemies for VOID MAGIC
        if (PlayerDataController.PDM.getTalentCurrentLevel("VOID_CHAINS") > 0)
        {
            float VoidChainsSacRegenMulti = sacCountFall * VoidChainsSacRegenReduction;

            // Enemy healing received and enemy regeneration are both lowered by the same amount.
            OtherGameDataController.EnemyHealReceiveMulti -= VoidChainsSacRegenMulti;
            OtherGameDataController.EnemyRegenMulti -= VoidChainsSacRegenMulti;
        }

        //If the player has learned BLOOD_RITUAL, they gain healpower / health for BLOOD PACT based on sacrificed talents
        if (PlayerDataController.PDM.getTalentCurrentLevel("BLOOD_RITUAL") > 0)
        {
            float BloodRitualSacHealpowerMulti = sacCountFall * BloodRitualSacHealpower;
            float BloodRitualSacHealthMulti = sacCountFall * BloodRitualSacHealth;

            // Heal power and the four HP multipliers grow by separate constants, both scaled by
            // the count.
            OtherGameDataController.currentHealPowerMulti += BloodRitualSacHealpowerMulti;

            OtherGameDataController.currentTankHPMulti += BloodRitualSacHealthMulti;
            OtherGameDataController.currentBerzerkerHPMulti += BloodRitualSacHealthMulti;
            OtherGameDataController.currentRangerHPMulti += BloodRitualSacHealthMulti;
            OtherGameDataController.currentHealerHPMulti += BloodRitualSacHealthMulti;
        }

        //If the player has learned DECAY_AURA, they gain damage for DMG AURA based on sacrificed talents
        if (PlayerDataController.PDM.getTalentCurrentLevel("DECAY_AURA") > 0)
        {
            float DecayAuraDmg = sacCountFall * DECAY_AURA_HEALER_DMG_MULTI_SAC;

            // Only the healer's Nemesis damage multiplier is raised.
            OtherGameDataController.HealerNemesisDmgMulti += DecayAuraDmg;
        }


        //If the player has learned MISERY, they receive bonus mana based on sacrificed talents
        if (PlayerDataController.PDM.getTalentCurrentLevel("MISERY") > 0)
        {
            float MiserySacMana = sacCountFall * MISERY_MAX_MANA_SAC;
            // Max mana grows by count × constant as a float.
            OtherGameDataController.healerMaxMana += MiserySacMana;

        }

        //If the player has learned WISPER OF THE DEAD, they receive more dodge and block chance
        //for each talent sacrificed
        if (PlayerDataController.PDM.getTalentCurrentLevel("DEAD_WHISPER") > 0)
        {
            // The same amount is added to both block and dodge for all four classes.
            float dodAndBlockSac = sacCountFall * WisperOfTheDeadSAC_DODGE_BLOCK_CHANCE;
            OtherGameDataController.baseBlockChanceTank += dodAndBlockSac;
            OtherGameDataController.baseBlockChanceBerzerker += dodAndBlockSac;
            OtherGameDataController.baseBlockChanceRanger += dodAndBlockSac;
            OtherGameDataController.baseBlockChanceHealer += dodAndBlockSac;
            OtherGameDataController.baseDodgeChanceTank += dodAndBlockSac;
            OtherGameDataController.baseDodgeChanceBerzerker += dodAndBlockSac;
            OtherGameDataController.baseDodgeChanceRanger += dodAndBlockSac;
            OtherGameDataController.baseDodgeChanceHealer += dodAndBlockSac;
        }




    }

    public static void OnLearn_Hypocrisy(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The SIPHON_LIFE Skill object is fetched from SkillDataController and changed in place,
        // so the changes persist on that shared skill and stack with each call. The effect
        // constant is divided by 100, while the duration constant is not.
        OtherGameDataController.currentFlatHealPower += totallevel * HYPOCRISY_HEALPOWER;
        SkillDataController.SDM.getSkillByKey("SIPHON_LIFE").EffectNumberMulit += totallevel * HYPOCRISY_EFECT / 100f;
        SkillDataController.SDM.getSkillByKey("SIPHON_LIFE").duration += totallevel * HYPOCRISY_DURATION;

        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            // The 3/3 mastery bonus adds 0.1 to a shared static ratio at each qualifying call.
            InitalStatsDataController.ISM.SIPHON_LIFE_DMG_TO_HEAL_BONUS_RATIO += 0.1f;
        }
    }

    public static void OnLearn_RunesOfDespair(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * RUNES_OF_DESPAIR_HEALPOWER;

        // The health constant is a percentage. For example, level 2 × 5 / 100 = 0.1 added to each
        // class's HP multiplier.
        OtherGameDataController.currentTankHPMulti += (totallevel * RUNES_OF_DESPAIR_HEALTH) / 100f;
        OtherGameDataController.currentBerzerkerHPMulti += (totallevel * RUNES_OF_DESPAIR_HEALTH) / 100f;
        OtherGameDataController.currentRangerHPMulti += (totallevel * RUNES_OF_DESPAIR_HEALTH) / 100f;
        OtherGameDataController.currentHealerHPMulti += (totallevel * RUNES_OF_DESPAIR_HEALTH) / 100f;
    }


    public static void OnLearn_Hexing(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Cuts the cooldown of the shared BANISH skill object in place, by level × constant at
        // each call.
        SkillDataController.SDM.getSkillByKey("BANISH").baseCooldownWhenUsed -= totallevel * HexingCDReduction;

        InitalStatsDataController.ISM.HEXING_ATTACK_SPD_REDUCTION += totallevel * HexingSacAttkSpdReduction;
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.HEXING_ATTACK_SPD_REDUCTION += 0.03f;
        }
    }


    public static void OnLearn_Cataclysm(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The resistance constant is scaled by 100. For example, level 2 × 0.05 × 100 = 10 fire
        // resistance for each class.
        InitalStatsDataController.ISM.TankFireResistance += totallevel * CataDmgResist * 100;
        InitalStatsDataController.ISM.BerzerkerFireResistance += totallevel * CataDmgResist * 100;
        InitalStatsDataController.ISM.RangerFireResistance += totallevel * CataDmgResist * 100;
        InitalStatsDataController.ISM.HealerFireResistance += totallevel * CataDmgResist * 100;
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.CATA_FIREBALL_BONUS_HEALPOWER += 0.03f;
        }
    }


    public static void OnBattleProc_Cataclysm(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {
        // The cooldown is rolled before the cast switch is checked, so even a blocked proc waits
        // out the rolled time.
        parentTalent.procCooldownRemaining = UnityEngine.Random.Range(CataCDMin, CataCDMax);

        if (!OtherGameDataController.ABLE_TO_CAST_CATA)
            return;

        foreach (Character character in characters)
        {
            if (character.isEnemy)
            {
                continue;
            }
            if (character.characterType == OtherGameDataController.CharacterType.Healer)
            {
                if (character.isDead)
                {
                    // A dead Healer ends the handler and keeps the rolled cooldown.
                    return;
                }
                if (character.isStunned)
                {
                    // A stunned Healer retries after 2 or 3 seconds, since the integer
                    // Random.Range excludes its maximum.
                    parentTalent.procCooldownRemaining = UnityEngine.Random.Range(2, 4);
                    return;
                }
                // This calls battleManager.skillCastFinished directly, without going through the
                // cast bar as the Chaos Strike proc does.
                battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey("CATACLYSM"), character);
            }
        }

    }

    public static void OnLearn_Deception(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            // At 3/3 mastery the shared threshold is lowered by 0.1 at each qualifying call.
            InitalStatsDataController.ISM.DECEPTION_HEALTH_THRESHOLD -= 0.1f;
        }
    }


    public static void OnEngage_Deception(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        // This loops over battlemanager.currentCharacters and ignores the characters parameter.
        foreach (Character character in battlemanager.currentCharacters)
        {
            // TDM is an instance of this class, and it does the per-character work.
            TDM.TriggerDeception(character, parentTalent, battlemanager);
        }
    }

    public static void OnHealthChange_Deception(Character changedCharacter, Talent parentTalent, BattleManager battleManagerInput)
    {
        // Deception is re-evaluated for the changed character at every health change reported to
        // this handler.
        TDM.TriggerDeception(changedCharacter, parentTalent, battleManagerInput);
    }

}
