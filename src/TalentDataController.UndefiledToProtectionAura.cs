/*
 * Holds the talent handlers for a healer-focused talent set, kept as static members of a partial
 * MonoBehaviour. Each OnLearn handler takes a total level and a mastery level and adds scaled
 * bonuses to shared static stats in OtherGameDataController, to InitalStatsDataController.ISM, or
 * to skill records fetched by key from SkillDataController.SDM. Because every one of them uses +=
 * or -=, the bonuses pile up on whatever those fields already hold. The event handlers (cast,
 * crit, shield, channel, engage) act during battle: they heal, deal damage, shorten cooldowns, or
 * attach EffectData buffs whose begin and end callbacks apply and then undo stat changes. Several
 * of them read the talent's current level from PlayerDataController.PDM when they run, not when
 * the talent was learned.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class TalentDataController : MonoBehaviour
{
    // ==============================================================================
    //
    //                             UNDEFILED
    //
    // ==============================================================================
    public static void OnLearn_Undefiled(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Each of the three heal stats grows linearly with total level. For example, if
        // UndefiledHealpower were 10, total level 3 would add 30 flat heal power. Total level 0
        // adds nothing.
        OtherGameDataController.currentFlatHealPower += totallevel * UndefiledHealpower;
        OtherGameDataController.healSpellCritChance += totallevel * UndefiledHealcritchance;
        OtherGameDataController.healSpellCritMulti += totallevel * UndefiledHealcritbonus;
    }

    // ==============================================================================
    //
    //                             STRENGTHEN
    //
    // ==============================================================================
    public static void OnLearnStrengthen(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // All four class HP multipliers get the same increase, so the health bonus does not depend
        // on class. Lightning damage uses a separate constant for each class.
        OtherGameDataController.currentTankHPMulti += totallevel * STRENGTHEN_HEALTH_MULTI;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * STRENGTHEN_HEALTH_MULTI;
        OtherGameDataController.currentRangerHPMulti += totallevel * STRENGTHEN_HEALTH_MULTI;
        OtherGameDataController.currentHealerHPMulti += totallevel * STRENGTHEN_HEALTH_MULTI;
        OtherGameDataController.baseLightningDamageTank += (totallevel * STRENGTHEN_L_DmgIncreaseT);
        OtherGameDataController.baseLightningDamageBerzerker += (totallevel * STRENGTHEN_L_DmgIncreaseB);
        OtherGameDataController.baseLightningDamageRanger += (totallevel * STRENGTHEN_L_DmgIncreaseR);
        OtherGameDataController.baseLightningDamageHealer += (totallevel * STRENGTHEN_L_DmgIncreaseH);
    }

    /// <summary>
    /// Scales with the talent's quality and ignores total level, so it is meant to run as a
    /// separate quality step.
    /// </summary>
    public static void OnQualityLearnStrengthen(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The constant is a percent, and dividing by 100 turns it into a multiplier. For example,
        // 5 with quality 2 gives 0.05 * 2 = 0.1 added to heal power multi.
        OtherGameDataController.currentHealPowerMulti += (StrengthenQualityIncrease / 100f) * (float)parentTalent.quality;
    }

    // ==============================================================================
    //
    //                             PATH OF LIGHT
    //
    // ==============================================================================
    public static void OnLearnPathOfLight(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Changes the shared skill records returned by getSkillByKey. Every later use of
        // LESSER_HEAL and AMPLE_HEAL sees the raised EffectNumberMulit until something resets it.
        SkillDataController.SDM.getSkillByKey("LESSER_HEAL", false).EffectNumberMulit += totallevel * PATH_OF_LIGHT_LS_EFFECT;
        SkillDataController.SDM.getSkillByKey("AMPLE_HEAL", false).EffectNumberMulit += totallevel * PATH_OF_LIGHT_AMPLE_HEAL_EFF;
        OtherGameDataController.currentFlatHealPower += (totallevel * PATH_OF_LIGHT_HP);
    }

    /// <summary>
    /// Adds only to LESSER_HEAL's effect multiplier. The amount scales with the talent's quality,
    /// not its level.
    /// </summary>
    public static void OnQualityLearnPathOfLight(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        SkillDataController.SDM.getSkillByKey("LESSER_HEAL", false).EffectNumberMulit += PathOfLightQualityIncrease / 100f * (float)parentTalent.quality;
    }

    // ==============================================================================
    //
    //                             ABSOLUTION
    //
    // ==============================================================================
    public static void OnLearn_Absolution(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Shield done is given in percent and divided by 100. The HOLY_SHIELD duration increase is
        // flat per level and is not divided.
        OtherGameDataController.currentShieldDoneMulti += (totallevel * AbsolutionShieldEffect) / 100f;
        SkillDataController.SDM.getSkillByKey("HOLY_SHIELD", false).duration += (totallevel * AbsolutionShieldDuration);
        // The bonus is a percent per level. For example, 10 at total level 2 gives 20 / 100 = 0.2
        // added to HOLY_SHIELD's effect multiplier.
        SkillDataController.SDM.getSkillByKey("HOLY_SHIELD", false).EffectNumberMulit += ((totallevel * AbsolutionShieldBonus) / 100f);
    }

    // ==============================================================================
    //
    //                             SHOCK
    //
    // ==============================================================================
    public static void OnLearn_Shock(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // This flat amp is added once, whatever the total level, so learning even at level 0
        // applies it.
        InitalStatsDataController.ISM.SMITE_DMG_INCREASE_MUTLI += SmiteDamageAmpMulti;

        // Mastery tier: only when both the total level and the mastery level reach 3 does a
        // further fixed 0.02 go onto the Smite amp.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.SMITE_DMG_INCREASE_MUTLI += 0.02f;
        }

        // The percent constants are divided by 100. Lightning damage gets the same increase for
        // every class.
        OtherGameDataController.currentHealPowerMulti += (totallevel * SHOCK_HEALPOWER / 100f);
        OtherGameDataController.TankLightningDmgMulti += (totallevel * SHOCK_LIGHTNING_DMG / 100f);
        OtherGameDataController.BerzerkerLightningDmgMulti += (totallevel * SHOCK_LIGHTNING_DMG / 100f);
        OtherGameDataController.RangerLightningDmgMulti += (totallevel * SHOCK_LIGHTNING_DMG / 100f);
        OtherGameDataController.HealerLightningDmgMulti += (totallevel * SHOCK_LIGHTNING_DMG / 100f);
        // Smite's own effect multiplier is raised on top of the global Smite amp above, so the two
        // bonuses combine.
        SkillDataController.SDM.getSkillByKey("SMITE", false).EffectNumberMulit += (totallevel * SHOCK_SMITE_DMG / 100f);
    }

    // ==============================================================================
    //
    //                             ANGELIC INFUSION
    //
    // ==============================================================================
    public static void OnLearn_AngelicInfu(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Angelic Infusion's duration grows by a percent-style constant divided by 100 per level.
        // For example, 50 at level 2 adds 1.0.
        SkillDataController.SDM.getSkillByKey("ANGELIC_INFUSION", false).duration += (totallevel * BELSSED_WINDS_DURATION / 100f);
    }

    // ==============================================================================
    //
    //                             Piety
    //
    // ==============================================================================
    public static void OnLearn_Piety(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises HP for all four classes and heal power, then cuts the base cooldown of four
        // skills.
        OtherGameDataController.currentTankHPMulti += (totallevel * PietyHealthMulti);
        OtherGameDataController.currentBerzerkerHPMulti += (totallevel * PietyHealthMulti);
        OtherGameDataController.currentRangerHPMulti += (totallevel * PietyHealthMulti);
        OtherGameDataController.currentHealerHPMulti += (totallevel * PietyHealthMulti);
        OtherGameDataController.currentHealPowerMulti += (totallevel * PietyHealpowerMulti);
        // The cooldown reduction is subtracted from baseCooldownWhenUsed with no lower bound
        // applied here.
        SkillDataController.SDM.getSkillByKey("RENEW", false).baseCooldownWhenUsed -= (totallevel * PietyCDReduction);
        SkillDataController.SDM.getSkillByKey("HOLY_SHIELD", false).baseCooldownWhenUsed -= (totallevel * PietyCDReduction);
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL", false).baseCooldownWhenUsed -= (totallevel * PietyCDReduction);
        SkillDataController.SDM.getSkillByKey("SMITE", false).baseCooldownWhenUsed -= (totallevel * PietyCDReduction);
    }


    // ==============================================================================
    //
    //                             BODY AND MIND
    //
    // ==============================================================================
    public static void OnLearn_BodyAndMind(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Learning only raises shield done. The stat swing below comes from the shield events.
        OtherGameDataController.currentShieldDoneMulti += (totallevel * BodyNMindShieldMulit);
    }

    /// <summary>
    /// Runs when a shield goes up. It raises the character's damage and lowers the damage they
    /// take, both scaled by the talent's current level at that moment.
    /// </summary>
    public static void OnShield_BodyAndMind(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager)
    {
        // The level is read again here rather than taken from parentTalent. The matching
        // OnUnShield call undoes exactly this amount only if the BODY_AND_MIND level has not
        // changed between the two calls.
        character.damageMulti += (BodyNMindShieldDmgMulit * PlayerDataController.PDM.getTalentCurrentLevel("BODY_AND_MIND"));
        character.damageTakenPercent -= (BodyNMindShieldDmgTakenMulit * PlayerDataController.PDM.getTalentCurrentLevel("BODY_AND_MIND"));
    }

    /// <summary>
    /// Reverses OnShield_BodyAndMind. The pair must run once each per shield, or damageMulti and
    /// damageTakenPercent drift away from their base values.
    /// </summary>
    public static void OnUnShield_BodyAndMind(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager)
    {
        character.damageMulti -= (BodyNMindShieldDmgMulit * PlayerDataController.PDM.getTalentCurrentLevel("BODY_AND_MIND"));
        character.damageTakenPercent += (BodyNMindShieldDmgTakenMulit * PlayerDataController.PDM.getTalentCurrentLevel("BODY_AND_MIND"));
    }
    

    // ==============================================================================
    //
    //                             ORACLE
    //
    // ==============================================================================
    public static void OnLearn_Oracle(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // A trade-off: shield done goes up by the same number of levels that healing done goes
        // down.
        OtherGameDataController.currentShieldDoneMulti += (totallevel * OracleShieldDmgMulit);
        OtherGameDataController.currentHealingDoneMulti -= (totallevel * OracleShieldHealMulit);
    }

    // ==============================================================================
    //
    //                             FEATHERED_FOOTWORK
    //
    // ==============================================================================
    public static void OnLearn_FeatheredFootwork(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Learning gives heal power only. The movement penalty is handled by the channel handlers
        // below.
        OtherGameDataController.currentHealPowerMulti += (totallevel * FEATHERED_FOOTWORK_HEALPOWER);
    }

    /// <summary>
    /// At channel start, a healer caster gets a permanent buff that slows movement.
    /// OnChannelEnd_FeatheredFootwork removes it later.
    /// </summary>
    public static void OnChannelStart_FeatheredFootwork(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        // Casters who are not healers get no effect.
        if (caster.characterType != OtherGameDataController.CharacterType.Healer)
        {
            return;
        }

        // The buff's key is the talent's key, and OnChannelEnd_FeatheredFootwork removes effects
        // by that same key.
        Skill ParentSkill = new Skill() { SkillName = parentTalent.TalentName, Key = parentTalent.Key, useImgResourcePath = true };
        // Marked permanent, not dispellable and not stackable, so nothing but the channel end
        // handler is expected to remove it.
        EffectData playThroughEffect = UtilsManager.getGenericSkillEffect(ParentSkill, EffectData.EffectType.Buff,
                                     new Dictionary<string, object>() {
        { UtilsManager.OPT_EFF_ISPERMANENT, true },
        { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
        { UtilsManager.OPT_EFF_ISDISPELABLE, false },
        { UtilsManager.OPT_EFF_ISTACKABLE, false }
                                     });

        int talentLevel = PlayerDataController.PDM.getTalentCurrentLevel("FEATHERED_FOOTWORK");
        // More talent levels mean a smaller slow. For example, if the base were 0.5 and the
        // per-level reduction 0.1, level 2 would give 0.5 - 0.2 = 0.3.
        float moveSpdDecrease = FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_SPD_MULTI - (talentLevel * FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_SPD_MULTI_REDUCTION);
        // moveSpdDecrease is captured once at channel start, so begin and end use the same value
        // even if the talent level changes while channelling.
        playThroughEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) =>
        {
            character.movementSpdMulti -= moveSpdDecrease;
        };

        playThroughEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) =>
        {
            character.movementSpdMulti += moveSpdDecrease;
        };

        caster.AddOngoingEffect(playThroughEffect, false);
    }

    /// <summary>
    /// Removes every effect on the caster that carries this talent's key, which ends the slow and
    /// restores the movement speed. No character type check is made here.
    /// </summary>
    public static void OnChannelEnd_FeatheredFootwork(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        caster.removeAllEffectByKey(parentTalent.Key, true);
    }

    // ==============================================================================
    //
    //                             Rapture
    //
    // ==============================================================================
    public static void OnLearn_Rapture(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Learning raises shield done. The damage burst is handled by OnFullAbsorb_Rapture.
        OtherGameDataController.currentShieldDoneMulti += (totallevel * RaptureShieldMulit);
    }

    /// <summary>
    /// Runs when a shield is fully absorbed. It deals lightning damage to each boss and gives the
    /// party mana.
    /// </summary>
    public static void OnFullAbsorb_Rapture(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager)
    {


        // Damage is shield amount * current RAPTURE level * explode multiplier *
        // RaptureBonusDamage. For example, 200 * 2 * 0.5 * 1 = 200.
        float shieldAbsorbamount = shieldAmount * PlayerDataController.PDM.getTalentCurrentLevel("RAPTURE") * RaptureShieldExplodeMulit * OtherGameDataController.RaptureBonusDamage;

        // Only containers that have a BossCharacterObj are hit. Non-boss enemies take nothing.
        foreach (EnemyContainer eCont in battleManager.allEnemiesContainers)
        {
            if (eCont.BossCharacterObj)
            {
                // A fresh DamageData is built for each boss, marked as a crit from the healer, and
                // rounded to the nearest int.
                DamageData d = new DamageData();
                d.isCrit = true;
                d.element = DamageData.DamageElement.Lightning;
                d.DamageSource = battleManager.Healer;
                d.Amount = Mathf.RoundToInt(shieldAbsorbamount);

                eCont.BossCharacterObj.damage(d, true);
            }
        }

        // Mana is added once per full absorb, however many bosses were hit, using the Oracle mana
        // constant.
        battleManager.ManaManager.addMana(OracleShieldAbsorbManagain, true);

    }

    // ==============================================================================
    //
    //                             TWIST OF FATE
    //
    // ==============================================================================
    public static void OnLearn_TwistOfFate(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds healer crit chance and a global Smite damage multiplier, both linear in total
        // level.
        OtherGameDataController.baseCritChanceHealer += (totallevel * TwistOfFateCrit);
        OtherGameDataController.SMITE_DMG_MULTI += (totallevel * TwistOfFateDamage);
    }

    /// <summary>
    /// Runs on a crit. Only crits by a healer do anything.
    /// </summary>
    public static void OnCrit_TwistOfFate(List<Character> characters, Talent parentTalent, Character character, Character target, int damage, BattleManager battleManager, DamageData damageDataInput)
    {
        if (character.characterType == OtherGameDataController.CharacterType.Healer)
        {
            // Each healer crit shortens Smite's cooldown by 2 through the skill list UI manager.
            battleManager.SkillListUIManager.reduceSkillCooldown(SkillDataController.SDM.getSkillByKey("SMITE", false), 2);

            // The contribution list stops the one-time bonus from stacking. While TWIST_OF_FATE is
            // listed, further crits only cut the cooldown.
            if (!SkillDataController.SDM.getSkillByKey("SMITE", false).oneTimeMultiContribution.Contains("TWIST_OF_FATE"))
            {
                // Scales with parentTalent.currentLevel, not the learned total level.
                SkillDataController.SDM.getSkillByKey("SMITE", false).oneTimeMulti += (TwistOfFateSmiteDmg * parentTalent.currentLevel);
                SkillDataController.SDM.getSkillByKey("SMITE", false).oneTimeMultiContribution.Add("TWIST_OF_FATE");
            }
        }
    }

    // ==============================================================================
    //
    //                             HELPING HANDS
    //
    // ==============================================================================
    public static void OnLearn_HelpingHands(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds flat heal power and raises the ratio that OnCastHelpingHands uses to size its extra
        // heal.
        OtherGameDataController.currentFlatHealPower += (totallevel * HelpingHandsHealpower);
        InitalStatsDataController.ISM.HELPING_HANDS_HEALPOWER_RATIO += (totallevel * HELPING_HANDS_RATIO);

        // Mastery tier: total and mastery levels of 3 or more add a further fixed 0.05 to the
        // ratio.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.HELPING_HANDS_HEALPOWER_RATIO += 0.05f;
        }
    }

    /// <summary>
    /// After a Lesser Heal, heals one other ally of a different class for a fraction of the heal.
    /// </summary>
    public static void OnCastHelpingHands(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        // Returns early when the talent is unlearned, the skill is not Lesser Heal, or the
        // FORESIGHT artifact is equipped.
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        if (skill.Key != "LESSER_HEAL")
        {
            return;
        }

        if (PlayerDataController.PDM.isArtifactEquipped("FORESIGHT"))
        {
            return;
        }

        float helpingHandRatio = InitalStatsDataController.ISM.HELPING_HANDS_HEALPOWER_RATIO;

        // Only characters of a different type than the heal's target are eligible.
        List<Character> healerTeam = new List<Character>();
        // currentTargets[0] must exist. The heal's first target decides which class is left out.
        foreach (Character tempChar in battleManager.currentCharacters)
        {
            if (tempChar.characterType != currentTargets[0].characterType)
            {
                healerTeam.Add(tempChar);
            }
        }

        // The random shuffle means that among equally valid allies, the one healed is picked at
        // random.
        healerTeam.Shuffle<Character>();
        Skill helpingHandSkill = new Skill(skill);
        for (int i = 0; i < healerTeam.Count; i++)
        {
            Character tempChar = healerTeam[i];
            // Allies who are dead or at full health are skipped, except the last one in the
            // shuffled list. If nobody earlier qualifies, the last candidate is healed anyway,
            // even if dead or full.
            if ((tempChar.currentHealth <= 0 || tempChar.currentHealth == tempChar.maxHealth) && i != (healerTeam.Count - 1))
            {
                continue;
            }

            // The heal is the skill's scaled number times the ratio, truncated to int. For
            // example, 100 * 0.3 gives 30.
            float healAmount = OtherGameDataController.getScaledSkillNumber(skill);
            healAmount *= helpingHandRatio;
            // The targets are set on the copied Skill, so the original skill's targets field is
            // not reassigned.
            helpingHandSkill.targets = new List<Character> { tempChar };
            tempChar.heal((int)healAmount, false, true, helpingHandSkill.Key);
            // At most one ally is healed per cast.
            break;
        }

        // Cast handlers are fired with the copy even when healerTeam was empty and nobody was
        // healed. The talent key is passed in a list.
        battleManager.procSkillCastHandlers(false, caster, helpingHandSkill, new List<string>() { parentTalent.Key });
    }

    // ==============================================================================
    //
    //                             LIGHTS GUIDANCE
    //
    // ==============================================================================
    public static void OnLearnLightsGuidance(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises heal power and four heal skills' multipliers. Lesser Heal uses its own constant,
        // and the other three share one.
        OtherGameDataController.currentFlatHealPower += (totallevel * LightsGuidanceHealpower);
        SkillDataController.SDM.getSkillByKey("LESSER_HEAL", false).EffectNumberMulit += totallevel * LightsGuidance_LS_EFF;
        SkillDataController.SDM.getSkillByKey("RADIANT_HEAL", false).EffectNumberMulit += totallevel * LightsGuidance_RL_EFF;
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL", false).EffectNumberMulit += totallevel * LightsGuidance_RL_EFF;
        SkillDataController.SDM.getSkillByKey("AMPLE_HEAL", false).EffectNumberMulit += totallevel * LightsGuidance_RL_EFF;
        // This stored reduction is read by each later cast. Changing it does not affect buffs
        // already running, since their value was captured earlier.
        InitalStatsDataController.ISM.LIGHTSGUIDENCE_DMG_REDUCTION_BONUS += ((float)totallevel * LightsGuidancePercent);

        // Mastery tier: both levels at 3 or more add a further fixed 0.015 damage reduction.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.LIGHTSGUIDENCE_DMG_REDUCTION_BONUS += 0.015f;
        }
    }

    /// <summary>
    /// After any of the four heal skills, each target gets a 5 second dispellable buff that reduces
    /// damage taken.
    /// </summary>
    public static void OnCastLightsGuidance(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, Skill skill, BattleManager battleManagerInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        if (skill.Key != "LESSER_HEAL" && skill.Key != "AMPLE_HEAL" && skill.Key != "RADIANT_HEAL" && skill.Key != "FLASH_HEAL")
        {
            return;
        }

        float damageReductionPercent = InitalStatsDataController.ISM.LIGHTSGUIDENCE_DMG_REDUCTION_BONUS;
        foreach (Character tempCharacter in currentTargets)
        {
            // A new effect is made for each target, so every target's timer and captured values
            // are separate.
            EffectData lightsGuidanceffect = new EffectData();
            lightsGuidanceffect.ParentSkill = new Skill() { SkillName = parentTalent.TalentName, Key = "LIGHTS_GUIDANCE", Icon = parentTalent.Icon };
            lightsGuidanceffect.isDispelable = true;
            lightsGuidanceffect.isStackable = false;
            lightsGuidanceffect.type = EffectData.EffectType.Buff;
            lightsGuidanceffect.EffectIcon = parentTalent.Icon;
            // The timer is a local captured by the OnUpdate closure, not a field of the effect.
            float duration = 5.0f;
            lightsGuidanceffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) =>
            {
                duration -= deltaTime;

                if (statusIcon)
                {
                    Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                    // The overlay fill goes from 0 to 1 as time runs out. For example, after 2
                    // seconds duration is 3, and |3/5 - 1| = 0.4.
                    remainingTimeOverlay.fillAmount = Mathf.Abs(duration / 5.0f - 1.0f);
                }

                if (duration <= 0)
                {
                    // The effect removes itself once the timer reaches zero. OnEndEffect is then
                    // expected to undo the reduction.
                    character.RemoveOngoingEffect(lightsGuidanceffect);
                }
            };

            lightsGuidanceffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
            {
                // Changes the captured tempCharacter rather than the callback's character
                // argument. The foreach variable is a new one each iteration, so each closure
                // points at its own target.
                tempCharacter.damageTakenPercent -= damageReductionPercent;
            };

            lightsGuidanceffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
            {
                // Adds back the same damageReductionPercent that was captured at cast, so begin
                // and end balance.
                tempCharacter.damageTakenPercent += damageReductionPercent;
            };

            tempCharacter.AddOngoingEffect(lightsGuidanceffect, false);
        }
    }

    // ==============================================================================
    //
    //                             VIRTUOUS SPIRIT
    //
    // ==============================================================================
    public static void OnLearn_VirtuousSpirit(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Learning adds heal power and lowers the base cooldowns of Radiant Heal and Heaven's
        // Melody.
        OtherGameDataController.currentFlatHealPower += (totallevel * VIRTUOUS_SPIRIT_HEALPOWER);
        SkillDataController.SDM.getSkillByKey("RADIANT_HEAL", false).baseCooldownWhenUsed -= totallevel * VIRTUOUS_SPIRIT_RADIANT_HEAL_COOLDOWN;
        SkillDataController.SDM.getSkillByKey("HEAVEN_MELODY", false).baseCooldownWhenUsed -= totallevel * VIRTUOUS_SPIRIT_HEAVENS_MELODY_COOLDOWN;
    }

    /// <summary>
    /// Each Radiant Heal cast takes time off Heaven's Melody's remaining cooldown.
    /// </summary>
    public static void OnCast_VirtuousSpirit(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, Skill skill, BattleManager battleManagerInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        if (skill.Key != "RADIANT_HEAL")
        {
            return;
        }

        // Reduces remaining time directly by level * constant. No clamp at zero is applied here.
        SkillDataController.SDM.getSkillByKey("HEAVEN_MELODY", false).cooldownRemaining -= parentTalent.currentLevel * VIRTUOUS_SPIRIT_CAST_COOLDOWN;
    }

    // ==============================================================================
    //
    //                             RAMPART
    //
    // ==============================================================================
    public static void OnLearn_Rampart(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // RAMPART_HEALTH is a percent divided by 100 and applied equally to every class. TOUGHEN's
        // duration increase is flat per level.
        OtherGameDataController.currentTankHPMulti += (totallevel * RAMPART_HEALTH / 100f);
        OtherGameDataController.currentBerzerkerHPMulti += (totallevel * RAMPART_HEALTH / 100f);
        OtherGameDataController.currentRangerHPMulti += (totallevel * RAMPART_HEALTH / 100f);
        OtherGameDataController.currentHealerHPMulti += (totallevel * RAMPART_HEALTH / 100f);
        SkillDataController.SDM.getSkillByKey("TOUGHEN", false).duration += (totallevel * RAMPART_DURATION);
    }

    // ==============================================================================
    //
    //                             FORTIFICATION_AURA
    //
    // ==============================================================================
    public static void OnLearnFortificationAura(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Mastery tier waives the mana cost. The penalty applies only while the total level or the
        // mastery level is below 3.
        if (totallevel < 3 || totalMasteryLevel < 3)
        {
            // The max mana cut is scaled by AuraManaReudctionPercent. For example, level 2 * 0.05
            // * 0.5 = 0.05 off the multiplier.
            OtherGameDataController.healerMaxManaMulti -= (totallevel * FORTIFICATION_AURA_MANA_PERCENT) * OtherGameDataController.AuraManaReudctionPercent;
        }

    }

    /// <summary>
    /// On engage, every character without it gets a permanent Fortification Aura with resistances
    /// and damage reduction.
    /// </summary>
    public static void OnEngageFortificationAura(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // All amounts are computed once here and captured, so every character's aura uses the same
        // values for both begin and end.
        float damageReductionPercent = parentTalent.currentLevel * FORTIFICATION_AURA_DMG_REDUCTION;
        float resistance = parentTalent.currentLevel * FORTIFICATION_AURA_ALL_ELE_RES * OtherGameDataController.AllAuraEffectiveness;
        damageReductionPercent *= OtherGameDataController.AllAuraEffectiveness;
        float NEM_resistance = parentTalent.currentLevel * FORTIFICATION_AURA_ALL_NEM_RES * OtherGameDataController.AllAuraEffectiveness;
        foreach (Character tempChar in characters)
        {
            // Characters who already have the aura are skipped, so engaging again does not add a
            // second copy.
            if (tempChar.effectExist("FORTIFICATION_AURA"))
            {
                continue;
            }

            EffectData fortificationAuraEffect = new EffectData();
            fortificationAuraEffect.ParentSkill = new Skill() { SkillName = parentTalent.TalentName, Key = "FORTIFICATION_AURA", Icon = parentTalent.Icon };
            fortificationAuraEffect.isDispelable = false;
            fortificationAuraEffect.isStackable = false;
            fortificationAuraEffect.type = EffectData.EffectType.Buff;
            fortificationAuraEffect.characterisic = EffectData.EffectCharacterisic.Aura;
            fortificationAuraEffect.EffectIcon = parentTalent.Icon;

            fortificationAuraEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) =>
            {
            };

            fortificationAuraEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
            {
                // Resistances are stored as fractions and multiplied by 100, which suggests the
                // resist stats are on a percent scale.
                character.FireResist += (resistance * 100);
                character.IceResist += (resistance * 100);
                character.LightningResist += (resistance * 100);
                character.NemesisResist += (NEM_resistance * 100);
                character.damageTakenPercent -= damageReductionPercent;
                // The AURA_MASTERY level is read on begin and read again on end. The two balance
                // only if that level is the same both times.
                character.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
            };

            fortificationAuraEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
            {
                character.FireResist -= (resistance * 100);
                character.IceResist -= (resistance * 100);
                character.LightningResist -= (resistance * 100);
                character.NemesisResist -= (NEM_resistance * 100);
                character.damageTakenPercent += damageReductionPercent;
                character.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
            };

            tempChar.AddOngoingEffect(fortificationAuraEffect, false);
        }
    }

    // ==============================================================================
    //
    //                             ENERGY_AURA
    //
    // ==============================================================================
    public static void OnLearn_EnergyAura(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The lightning bonus scales with the player's current level at learn time. For example,
        // level 2 * 1.5 * player level 10 adds 30.
        float currentPlayerLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        OtherGameDataController.baseLightningDamageTank += (totallevel * ENERGY_AURA_L_DMG_T * currentPlayerLevel);
        OtherGameDataController.baseLightningDamageBerzerker += (totallevel * ENERGY_AURA_L_DMG_B * currentPlayerLevel);
        OtherGameDataController.baseLightningDamageRanger += (totallevel * ENERGY_AURA_L_DMG_R * currentPlayerLevel);
        OtherGameDataController.baseLightningDamageHealer += (totallevel * ENERGY_AURA_L_DMG_H * currentPlayerLevel);

        // With the RESONANCE artifact, ice and fire get the same per-class amounts as lightning.
        if (PlayerDataController.PDM.isArtifactEquipped("RESONANCE"))
        {
            OtherGameDataController.baseIceDamageTank += (totallevel * ENERGY_AURA_L_DMG_T * currentPlayerLevel);
            OtherGameDataController.baseIceDamageBerzerker += (totallevel * ENERGY_AURA_L_DMG_B * currentPlayerLevel);
            OtherGameDataController.baseIceDamageRanger += (totallevel * ENERGY_AURA_L_DMG_R * currentPlayerLevel);
            OtherGameDataController.baseIceDamageHealer += (totallevel * ENERGY_AURA_L_DMG_H * currentPlayerLevel);

            OtherGameDataController.baseFireDamageTank += (totallevel * ENERGY_AURA_L_DMG_T * currentPlayerLevel);
            OtherGameDataController.baseFireDamageBerzerker += (totallevel * ENERGY_AURA_L_DMG_B * currentPlayerLevel);
            OtherGameDataController.baseFireDamageRanger += (totallevel * ENERGY_AURA_L_DMG_R * currentPlayerLevel);
            OtherGameDataController.baseFireDamageHealer += (totallevel * ENERGY_AURA_L_DMG_H * currentPlayerLevel);
        }
    }

    /// <summary>
    /// On engage, each character gets a Lightning aura. With RESONANCE equipped, they also get
    /// Flame and Frost auras.
    /// </summary>
    public static void OnEngage_EnergyAura(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        foreach (Character tempChar in characters)
        {
            // Each aura key is checked separately, so one that is missing can be added without
            // making copies of the ones already present.
            if (!tempChar.effectExist("ENERGY_AURA"))
            {
                tempChar.AddOngoingEffect(getEnergyAuraEffect(parentTalent, parentTalent.TalentName, parentTalent.Key, parentTalent.Icon, DamageData.DamageElement.Lightning), false);
            }

            // Exclusive to resonance, we add 2 more bonues auras.
            if (PlayerDataController.PDM.isArtifactEquipped("RESONANCE"))
            {
                if (!tempChar.effectExist("FLAME_AURA"))
                {
                    tempChar.AddOngoingEffect(getEnergyAuraEffect(parentTalent, "Flame Aura", "FLAME_AURA", TDM.FlameAuraIcon, DamageData.DamageElement.Fire), false);
                }

                if (!tempChar.effectExist("FROST_AURA"))
                {
                    tempChar.AddOngoingEffect(getEnergyAuraEffect(parentTalent, "Frost Aura", "FROST_AURA", TDM.FrostAuraIcon, DamageData.DamageElement.Ice), false);
                }
            }
        }
    }

    /// <summary>
    /// Builds one permanent aura buff for the given element. Every aura it makes adds the same
    /// physical bonus, and the elemental bonus goes to the multiplier chosen by element.
    /// </summary>
    private static EffectData getEnergyAuraEffect(Talent parentTalent, string name, string key, Sprite Icon, DamageData.DamageElement element)
    {
        // Both amounts are fixed here and captured by the closures, so begin and end apply the
        // same values.
        float totalPhysIncrease = ENERGY_AURA_P_DMG_A * parentTalent.currentLevel * OtherGameDataController.AllAuraEffectiveness;
        // This value feeds whichever element is chosen, not only lightning.
        float totalLightningIncrease = ENERGY_AURA_L_DMG_A * parentTalent.currentLevel * OtherGameDataController.AllAuraEffectiveness;

        EffectData energyAuraEffect = new EffectData();
        energyAuraEffect.ParentSkill = new Skill() { SkillName = name, Key = key, Icon = Icon };
        energyAuraEffect.isDispelable = false;
        energyAuraEffect.isStackable = false;
        energyAuraEffect.type = EffectData.EffectType.Buff;
        energyAuraEffect.characterisic = EffectData.EffectCharacterisic.Aura;
        energyAuraEffect.EffectIcon = Icon;

        energyAuraEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) =>
        {

        };

        energyAuraEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            character.PhysicalDmgMulti += totalPhysIncrease;
            // An element other than Fire, Ice or Lightning gets only the physical and aura mastery
            // parts.
            if (element == DamageData.DamageElement.Fire)
            {
                character.FireDmgMulti += totalLightningIncrease;
            }
            else if (element == DamageData.DamageElement.Ice)
            {
                character.IceDmgMulti += totalLightningIncrease;
            }
            else if (element == DamageData.DamageElement.Lightning)
            {
                character.LightningDmgMulti += totalLightningIncrease;
            }

            // The AURA_MASTERY level is read again on both begin and end. If that level changes
            // while the aura is active, the two do not balance.
            character.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
        };

        energyAuraEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            character.PhysicalDmgMulti -= totalPhysIncrease;

            if (element == DamageData.DamageElement.Fire)
            {
                character.FireDmgMulti -= totalLightningIncrease;
            }
            else if (element == DamageData.DamageElement.Ice)
            {
                character.IceDmgMulti -= totalLightningIncrease;
            }
            else if (element == DamageData.DamageElement.Lightning)
            {
                character.LightningDmgMulti -= totalLightningIncrease;
            }

            character.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
        };

        return energyAuraEffect;
    }

    // ==============================================================================
    //
    //                             PROTECTION_AURA
    //
    // ==============================================================================
    public static void OnLearnProtectionAura(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Unlike Fortification Aura, this mana penalty has no mastery exemption and is applied at
        // every level.
        OtherGameDataController.healerMaxManaMulti -= (totallevel * PROTECTION_AURA_MANA_REDUC) * OtherGameDataController.AuraManaReudctionPercent;
    }
}
