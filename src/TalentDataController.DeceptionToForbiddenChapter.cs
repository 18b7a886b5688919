/*
 * Implements the effects of a group of talents for the party in battle. The OnLearn_ handlers add
 * level-scaled amounts to shared stat pools: static fields on OtherGameDataController, fields of
 * InitalStatsDataController.ISM, and Skill objects returned by SkillDataController.SDM. Each of
 * them adds to the current values rather than setting them, so repeated calls accumulate. The
 * battle hooks (crit, attack, channel start and end, overheal, proc) react to events during a
 * fight. Several of them build EffectData objects whose OnBeginEffect applies an amount and whose
 * OnEndEffect subtracts the same captured amount, so stats return to their base values when the
 * effect ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class TalentDataController : MonoBehaviour {

    /// <summary>
    /// Keeps exactly one of two opposing resist effects on a party member, chosen by its current
    /// health ratio. At or above the threshold it adds DECEPTION_INCREASE (more resist); below the
    /// threshold it adds DECEPTION_DECREASE (less resist). Both effect objects are built on every
    /// call, but one is added only when no effect with the same key is already present. Repeated
    /// calls while health stays on one side therefore change nothing. battleManagerInput is not
    /// used.
    /// </summary>
    public void TriggerDeception(Character changedCharacter, Talent parentTalent, BattleManager battleManagerInput)
    {
        // A level of zero means the talent has no rank, so no resist effect is applied.
        if(parentTalent.currentLevel == 0)
        {
            return;
        }

        // Only party characters get the Deception effects; enemies are skipped.
        if(changedCharacter.isEnemy)
        {
            return;
        }

        // The talent level is read from PlayerDataController.PDM, not from parentTalent. The sum
        // is scaled by 100 to match the resist fields, which the resist bonuses in
        // OnLearn_DemonSkin also add in units scaled by 100. For example, a base of 0.1, a growth
        // of 0.05 and level 2 give (0.1 + 0.1) * 100 = 20 resist points removed while below the
        // threshold.
        float dmgTakenIncreaseMulti = (DECEPTION_DECREASE_BASE + PlayerDataController.PDM.getTalentCurrentLevel("DECEPTION") * DECEPTION_DECREASE_GROWTH) * 100;
        // There is no base term, so this bonus is zero at level 0 and grows linearly. For example,
        // level 3 with a step of 0.02 gives 3 * 0.02 * 100 = 6 resist points.
        float dmgTakenReductionMulti = PlayerDataController.PDM.getTalentCurrentLevel("DECEPTION") * DECEPTION_INCREASE * 100;

        // Compared against currentHealth / maxHealth below, so it is a fraction of max health; 0.5
        // means half health.
        float healthThreshold = InitalStatsDataController.ISM.DECEPTION_HEALTH_THRESHOLD;

        //BELOW THRESHOLD
        EffectData belowThresholdEffect = new EffectData();
        // The key is the identity that effectExist and removeEffectByKey match on in this method.
        // The decrease and increase effects must keep these two exact strings.
        belowThresholdEffect.ParentSkill = new Skill()
        {
            SkillName = parentTalent.TalentName + " Decrease",
            Key = "DECEPTION_DECREASE",
            Icon = parentTalent.Icon
        };
        // The effect cannot be dispelled and does not stack; switching states is handled only by
        // the swap logic in the begin handlers.
        belowThresholdEffect.isDispelable = false;
        belowThresholdEffect.isStackable = false;
        belowThresholdEffect.type = EffectData.EffectType.Debuff;
        belowThresholdEffect.EffectIcon = parentTalent.Icon;
        // The update handler is empty, so nothing here counts down this effect's duration. It
        // lasts until it is removed by key.
        belowThresholdEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {};
        belowThresholdEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            // Removing the opposite state first keeps the two Deception effects mutually exclusive
            // on the character. The removal goes through changedCharacter, which is captured from
            // the outer call, while the stat changes use the handler's own character argument.
            changedCharacter.removeEffectByKey("DECEPTION_INCREASE", true);

            // Lowering every resist by the same captured amount makes the character take more
            // damage of all five elements.
            character.PhysicalResist -= dmgTakenIncreaseMulti;
            character.IceResist -= dmgTakenIncreaseMulti;
            character.FireResist -= dmgTakenIncreaseMulti;
            character.LightningResist -= dmgTakenIncreaseMulti;
            character.NemesisResist -= dmgTakenIncreaseMulti;
        };
        // Adds back exactly the amount subtracted at begin. The amount was fixed when the effect
        // was built, so a talent level change in between cannot unbalance the pair.
        belowThresholdEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            character.PhysicalResist += dmgTakenIncreaseMulti;
            character.IceResist += dmgTakenIncreaseMulti;
            character.FireResist += dmgTakenIncreaseMulti;
            character.LightningResist += dmgTakenIncreaseMulti;
            character.NemesisResist += dmgTakenIncreaseMulti;

        };

        //ABOVE THRESHOLD
        EffectData aboveThresholdEffect = new EffectData();
        // Same structure as the decrease effect, with the opposite key, so each one can find and
        // remove the other.
        aboveThresholdEffect.ParentSkill = new Skill()
        {
            SkillName = parentTalent.TalentName + " Increase",
            Key = "DECEPTION_INCREASE",
            Icon = parentTalent.Icon
        };
        // The increase effect is also not dispelable and not stackable.
        aboveThresholdEffect.isDispelable = false;
        aboveThresholdEffect.isStackable = false;
        aboveThresholdEffect.type = EffectData.EffectType.Buff;
        aboveThresholdEffect.EffectIcon = parentTalent.Icon;
        aboveThresholdEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { };
        // Like the decrease effect, it first drops the opposite state and then raises all five
        // resists.
        aboveThresholdEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            // Without this removal, a character crossing the threshold upward would keep the
            // penalty alongside the new bonus.
            changedCharacter.removeEffectByKey("DECEPTION_DECREASE", true);

            character.PhysicalResist += dmgTakenReductionMulti;
            character.IceResist += dmgTakenReductionMulti;
            character.FireResist += dmgTakenReductionMulti;
            character.LightningResist += dmgTakenReductionMulti;
            character.NemesisResist += dmgTakenReductionMulti;
        };
        // Reverses the increase with the amount captured when the effect was created.
        aboveThresholdEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.PhysicalResist -= dmgTakenReductionMulti;
            character.IceResist -= dmgTakenReductionMulti;
            character.FireResist -= dmgTakenReductionMulti;
            character.LightningResist -= dmgTakenReductionMulti;
            character.NemesisResist -= dmgTakenReductionMulti;
        };

        // Both values are cast to float so the division keeps its fraction; 30 and 100 give 0.3
        // rather than 0. A maxHealth of zero produces NaN or infinity instead of an exception. NaN
        // fails both comparisons below, so no effect is added in that case.
        float currentHealthPercentage = ((float)changedCharacter.currentHealth/ (float)changedCharacter.maxHealth);
        // A ratio exactly at the threshold counts as above. With a threshold of 0.5, health 50 of
        // 100 gets the increase effect.
        if (currentHealthPercentage >= healthThreshold)
        {
            //Above threshold
            if (!changedCharacter.effectExist("DECEPTION_INCREASE"))
            {
                // Added only if not already present; its begin handler removes any decrease
                // effect.
                changedCharacter.AddOngoingEffect(aboveThresholdEffect);
            }
        }else if (currentHealthPercentage < healthThreshold)
        {
            //UnderThreshold
            if (!changedCharacter.effectExist("DECEPTION_DECREASE"))
            {
                // Added only if not already present; its begin handler removes any increase
                // effect.
                changedCharacter.AddOngoingEffect(belowThresholdEffect);
            }
        }
    }

    /// <summary>
    /// Raises healer mana regeneration, healer max mana and heal power, and shortens the FLASH_HEAL
    /// cooldown, each in proportion to totallevel.
    /// </summary>
    public static void OnLearn_Misery(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.healerManaRegenPS += totallevel * MiseryManaRegen;
        OtherGameDataController.healerMaxMana += totallevel * MiseryMaxMana;
        OtherGameDataController.currentHealPowerMulti += totallevel * MiseryHealpowerMulti;
        // Changes the Skill object returned for FLASH_HEAL. For example, level 3 with a step of
        // 0.5 lowers baseCooldownWhenUsed by 1.5. There is no lower bound applied here.
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL").baseCooldownWhenUsed -= totallevel * MiseryCD_FH_B;
    }

    /// <summary>
    /// Adds the same per-level multiplier to the Berzerker's damage for all five elements, plus a
    /// flat Chaos Strike bonus scaled by level.
    /// </summary>
    public static void OnLearn_UnholyMight(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.BerzerkerPhysicalDmgMulti += totallevel * UnholyMightZerkerDmg;
        OtherGameDataController.BerzerkerFireDmgMulti += totallevel * UnholyMightZerkerDmg;
        OtherGameDataController.BerzerkerIceDmgMulti += totallevel * UnholyMightZerkerDmg;
        OtherGameDataController.BerzerkerLightningDmgMulti += totallevel * UnholyMightZerkerDmg;
        OtherGameDataController.BerzerkerNemesisDmgMulti += totallevel * UnholyMightZerkerDmg;
        OtherGameDataController.ChaosStrikeBonusDamage += totallevel * UnholyMightCSDmg;
    }

    /// <summary>
    /// On a critical hit by a Berzerker, shortens the remaining proc cooldown of the CHAOS_STRIKE
    /// talent, not of a skill. Crits by any other character type do nothing.
    /// </summary>
    public static void OnCrit_UnholyMight(List<Character> characters, Talent parentTalent, Character character, Character target, int damage, BattleManager battleManager, DamageData damageDataInput)
    {
        if (character.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            // The level is read again on every crit. No lower bound is applied, so
            // procCooldownRemaining can drop below zero.
            float cdDecrease = PlayerDataController.PDM.getTalentCurrentLevel("UNHOLY_MIGHT") * UnholyMightCD_CS;
            TalentDataController.TDM.FindTalentByKey("CHAOS_STRIKE").procCooldownRemaining -= cdDecrease;
        }
    }

    /// <summary>
    /// Adds a fixed amount of flat heal power that is not multiplied by totallevel, unlike most
    /// learn handlers in this file.
    /// </summary>
    public static void OnLearn_SoulConduit(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += SOUL_CONDUIT_HEALPOWER;
    }

    /// <summary>
    /// While a CLEANSING_RAY channel runs, keeps a permanent buff on
    /// battleManager.currentSelectedCharacter that raises attack speed and base damage for all five
    /// elements. OnChannelEnd_SoulConduit removes it by the talent key. Both bonuses scale with
    /// CLEANSING_RAY's EffectNumberMulit and are refreshed on every tick.
    /// </summary>
    public static void OnChannelStart_SoulConduit(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        // Channels of any other skill are ignored.
        if(skill.Key != "CLEANSING_RAY")
        {
            return;
        }

        // The effect is keyed by parentTalent.Key so that OnChannelEnd_SoulConduit can remove it
        // with the same key.
        Skill effectParentSkill = new Skill()
        {
            SkillName = parentTalent.TalentName,
            Key = parentTalent.Key,
            useImgResourcePath = true
        };

        // A permanent, undispelable, non-stacking buff; the channel-end handler is what removes
        // it.
        Dictionary<string, object> optionalEffect = new Dictionary<string, object>
            {
                {UtilsManager.OPT_EFF_ISPERMANENT, true },
                {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                {UtilsManager.OPT_EFF_ISDISPELABLE, false },
                {UtilsManager.OPT_EFF_ISTACKABLE, false }
            };

        // Builds the base buff from the options above; the stat changes are attached as handlers
        // below.
        EffectData onGoingEffect = UtilsManager.getGenericSkillEffect(effectParentSkill, EffectData.EffectType.Buff, optionalEffect);

        Skill baseSkill = SkillDataController.SDM.getSkillByKey("CLEANSING_RAY");
        // This multiplier is raised by talents such as OnLearn_ReposeOfTheArcane and
        // OnLearn_ForbiddenChapter for their own skills, so CLEANSING_RAY upgrades also strengthen
        // this buff.
        float effectIncrease = baseSkill.EffectNumberMulit;

        // For example, level 2 with a step of 0.05 and a skill multiplier of 1.2 gives 2 * 0.05 *
        // 1.2 = 0.12 attack speed.
        float atkSpdIncrease = parentTalent.currentLevel * SOUL_CONDUIT_ATK_SPD * effectIncrease;
        // Per-level damage plus a bonus per sacrificed talent. For example, level 2 at 0.1 plus 3
        // sacrifices at 0.02 gives 0.26, and the skill multiplier of 1.2 below makes it 0.312.
        float basedDmgIncrease = ((parentTalent.currentLevel * SOUL_CONDUIT_BASE_DMG) + (OtherGameDataController.getTotalSacrificedTalents() * SOUL_CONDUIT_BASE_DMG_PER_SAC));
        //Dmg increase should be affecteded by level of target skill
        basedDmgIncrease *= effectIncrease;

        // Each tick first subtracts the amounts applied last time, then recomputes them from the
        // current level, sacrifice count and skill multiplier, and applies the new amounts. The
        // variables are captured and shared by the tick, begin and end handlers, so the end
        // handler always reverses the latest amounts. Recomputing before subtracting would leave
        // the old amounts behind.
        onGoingEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManagerInput)
        {
            // Called with the negated value to reverse the earlier call with the positive one.
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -atkSpdIncrease);
            character.basePhsyicalDmgMulti -= basedDmgIncrease;
            character.baseFireDmgMulti -= basedDmgIncrease;
            character.baseIceDmgMulti -= basedDmgIncrease;
            character.baseLightningDmgMulti -= basedDmgIncrease;
            character.baseNemesisDmgMulti -= basedDmgIncrease;

            //Recalculate multi
            effectIncrease = baseSkill.EffectNumberMulit;
            atkSpdIncrease = parentTalent.currentLevel * SOUL_CONDUIT_ATK_SPD * effectIncrease;
            basedDmgIncrease = ((parentTalent.currentLevel * SOUL_CONDUIT_BASE_DMG) + (OtherGameDataController.getTotalSacrificedTalents() * SOUL_CONDUIT_BASE_DMG_PER_SAC));
            basedDmgIncrease *= effectIncrease;

            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, atkSpdIncrease);
            character.basePhsyicalDmgMulti += basedDmgIncrease;
            character.baseFireDmgMulti += basedDmgIncrease;
            character.baseIceDmgMulti += basedDmgIncrease;
            character.baseLightningDmgMulti += basedDmgIncrease;
            character.baseNemesisDmgMulti += basedDmgIncrease;

        };

        // Applies the amounts computed at channel start. Later ticks replace them through the
        // shared captured variables.
        onGoingEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, atkSpdIncrease);

            character.basePhsyicalDmgMulti += basedDmgIncrease;
            character.baseFireDmgMulti += basedDmgIncrease;
            character.baseIceDmgMulti += basedDmgIncrease;
            character.baseLightningDmgMulti += basedDmgIncrease;
            character.baseNemesisDmgMulti += basedDmgIncrease;

        };
        // Subtracts whatever amounts the last tick or begin applied, returning attack speed and
        // damage multipliers to their base values.
        onGoingEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {

            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -atkSpdIncrease);

            character.basePhsyicalDmgMulti -= basedDmgIncrease;
            character.baseFireDmgMulti -= basedDmgIncrease;
            character.baseIceDmgMulti -= basedDmgIncrease;
            character.baseLightningDmgMulti -= basedDmgIncrease;
            character.baseNemesisDmgMulti -= basedDmgIncrease;

        };

        // The buff goes to the currently selected character, not to the caster or the channel
        // targets.
        battleManager.currentSelectedCharacter.AddOngoingEffect(onGoingEffect);
    }

    /// <summary>
    /// Removes every effect carrying this talent's key from the currently selected character. Start
    /// and end must see the same selected character for the buff to leave the character that
    /// received it.
    /// </summary>
    public static void OnChannelEnd_SoulConduit(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        if (skill.Key != "CLEANSING_RAY")
        {
            return;
        }

        battleManager.currentSelectedCharacter.removeAllEffectByKey(parentTalent.Key, true);
    }

    /// <summary>
    /// Raises Siphon Life damage and healing per level and adds one bonus target. A second bonus
    /// target is added once both the level and the mastery level reach 3.
    /// </summary>
    public static void OnLearn_ReaperOfSoul(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.SiphonLifeBonusDamage += totallevel * ReaperOfSoulSL_Damage;
        OtherGameDataController.SiphonLifeBonusHealing += totallevel * ReaperOfSoulSL_Healing;
        // This increment does not depend on totallevel; each call adds exactly one target.
        InitalStatsDataController.ISM.SIPHON_LIFE_BONUS_TARGET++;

        // Both conditions must hold. Level 3 with mastery level 2 gets no second target.
        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.SIPHON_LIFE_BONUS_TARGET++;
        }
    }

    /// <summary>
    /// Raises heal power and the health multiplier for all four party classes, and lowers enemy
    /// heal received and enemy regeneration by the same per-level reduction that is also recorded
    /// in ISM.
    /// </summary>
    public static void OnLearn_VoidChains(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentHealPowerMulti += totallevel * VoidChainsHealpower;
        OtherGameDataController.currentTankHPMulti += totallevel * VoidChainsHealth;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * VoidChainsHealth;
        OtherGameDataController.currentRangerHPMulti += totallevel * VoidChainsHealth;
        OtherGameDataController.currentHealerHPMulti += totallevel * VoidChainsHealth;

        OtherGameDataController.EnemyHealReceiveMulti -= totallevel * VoidChainsRegenReduction;
        OtherGameDataController.EnemyRegenMulti -= totallevel * VoidChainsRegenReduction;

        // Records the same reduction on ISM.
        InitalStatsDataController.ISM.VOID_CHAIN_HEALING_REDUCTION += totallevel * VoidChainsRegenReduction;

        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            // The mastery bonus raises only the ISM value, not the two enemy multipliers above.
            InitalStatsDataController.ISM.VOID_CHAIN_HEALING_REDUCTION += 0.05f;
        }

    }

    /// <summary>
    /// Adds flat heal power and a multiplier on area-effect skills, both scaled by level.
    /// </summary>
    public static void OnLearn_DemonicRing(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * DEMONIC_RING_HEALPOWER;
        InitalStatsDataController.ISM.aoeEffectMulti += totallevel * DEMONIC_RING_AOE_SKILL_EFFECT;
        
        // One extra VOID_ZONE charge per call, regardless of totallevel.
        SkillDataController.SDM.getSkillByKey("VOID_ZONE").maximumCharge += 1;
    }

    /// <summary>
    /// Raises heal power and the health multiplier equally for all four party classes, in
    /// proportion to totallevel.
    /// </summary>
    public static void OnLearn_BloodRitual(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentHealPowerMulti += totallevel * BloodRitualHealpower;
        OtherGameDataController.currentTankHPMulti += totallevel * BloodRitualHealth;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * BloodRitualHealth;
        OtherGameDataController.currentRangerHPMulti += totallevel * BloodRitualHealth;
        OtherGameDataController.currentHealerHPMulti += totallevel * BloodRitualHealth;
    }

    /// <summary>
    /// Adds dodge chance and resistances to all four party classes. DemonSkinPhysResist, scaled by
    /// 100, is used for physical, fire, ice and lightning alike; nemesis resistance is not changed.
    /// </summary>
    public static void OnLearn_DemonSkin(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.baseDodgeChanceTank += totallevel * DemonSkinDodge;
        OtherGameDataController.baseDodgeChanceBerzerker += totallevel * DemonSkinDodge;
        OtherGameDataController.baseDodgeChanceRanger += totallevel * DemonSkinDodge;
        OtherGameDataController.baseDodgeChanceHealer += totallevel * DemonSkinDodge;

        // For example, level 2 with 0.05 gives (2 * 0.05) * 100 = 10 resistance points per class.
        InitalStatsDataController.ISM.TankPhysicalResistance += (totallevel * DemonSkinPhysResist)*100;
        InitalStatsDataController.ISM.BerzerkerPhysicalResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.RangerPhysicalResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.HealerPhysicalResistance += (totallevel * DemonSkinPhysResist) * 100;

        InitalStatsDataController.ISM.TankFireResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.BerzerkerFireResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.RangerFireResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.HealerFireResistance += (totallevel * DemonSkinPhysResist) * 100;

        InitalStatsDataController.ISM.TankIceResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.BerzerkerIceResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.RangerIceResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.HealerIceResistance += (totallevel * DemonSkinPhysResist) * 100;

        InitalStatsDataController.ISM.TankLightningResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.BerzerkerLightningResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.RangerLightningResistance += (totallevel * DemonSkinPhysResist) * 100;
        InitalStatsDataController.ISM.HealerLightningResistance += (totallevel * DemonSkinPhysResist) * 100;

        // Uses the sacrifice count at learn time, so the value stays fixed until the handler runs
        // again. For example, 4 sacrifices at 0.01 add 0.04 dodge chance to every class.
        float sacrificedDodgeChance = OtherGameDataController.getTotalSacrificedTalents() * DemonSkinSacDodge;

        OtherGameDataController.baseDodgeChanceTank += sacrificedDodgeChance;
        OtherGameDataController.baseDodgeChanceBerzerker += sacrificedDodgeChance;
        OtherGameDataController.baseDodgeChanceRanger += sacrificedDodgeChance;
        OtherGameDataController.baseDodgeChanceHealer += sacrificedDodgeChance;
    }

    /// <summary>
    /// Shifts party damage toward nemesis. It adds nemesis multipliers, flat nemesis damage and
    /// base nemesis multipliers to all four classes, and subtracts multipliers from fire, ice and
    /// lightning. The mastery bonus softens the penalty.
    /// </summary>
    public static void OnLearn_ShadowFury(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.TankNemesisDmgMulti += totallevel * ShadowFuryNemesisDmg;
        OtherGameDataController.BerzerkerNemesisDmgMulti += totallevel * ShadowFuryNemesisDmg;
        OtherGameDataController.RangerNemesisDmgMulti += totallevel * ShadowFuryNemesisDmg;
        OtherGameDataController.HealerNemesisDmgMulti += totallevel * ShadowFuryNemesisDmg;

        OtherGameDataController.baseNemesisDamageTank += totallevel * ShadowFuryPartyNemFlatDmg;
        OtherGameDataController.baseNemesisDamageBerzerker += totallevel * ShadowFuryPartyNemFlatDmg;
        OtherGameDataController.baseNemesisDamageRanger += totallevel * ShadowFuryPartyNemFlatDmg;
        OtherGameDataController.baseNemesisDamageHealer += totallevel * ShadowFuryPartyNemFlatDmg;

        OtherGameDataController.TankBaseNemesisDmgMulti += totallevel * ShadowFuryPartyBaseEleFlatDmgMulti;
        OtherGameDataController.BerzerkerBaseNemesisDmgMulti += totallevel * ShadowFuryPartyBaseEleFlatDmgMulti;
        OtherGameDataController.RangerBaseNemesisDmgMulti += totallevel * ShadowFuryPartyBaseEleFlatDmgMulti;
        OtherGameDataController.HealerBaseNemesisDmgMulti += totallevel * ShadowFuryPartyBaseEleFlatDmgMulti;

        // The penalty on the normal fire, ice and lightning multipliers scales with its own
        // per-level constant.
        float ptyElementalMulti = totallevel * ShadowFuryOtherEleDmg;
        // Uses the same constant as the base nemesis gain above, so before the mastery adjustment
        // the base fire, ice and lightning multipliers lose exactly what base nemesis gains.
        float ptyBaseElementalMulti = totallevel * ShadowFuryPartyBaseEleFlatDmgMulti;

        // At mastery, each penalty shrinks by 0.1. For example, level 3 with 0.1 gives 0.3 - 0.1 =
        // 0.2 subtracted per element.
        if(totallevel >=3 && totalMasteryLevel >= 3)
        {
            ptyElementalMulti -= 0.1f;
            ptyBaseElementalMulti -= 0.1f;
        }

        OtherGameDataController.TankFireDmgMulti -= ptyElementalMulti;
        OtherGameDataController.BerzerkerFireDmgMulti -= ptyElementalMulti;
        OtherGameDataController.RangerFireDmgMulti -= ptyElementalMulti;
        OtherGameDataController.HealerFireDmgMulti -= ptyElementalMulti;

        OtherGameDataController.TankIceDmgMulti -= ptyElementalMulti;
        OtherGameDataController.BerzerkerIceDmgMulti -= ptyElementalMulti;
        OtherGameDataController.RangerIceDmgMulti -= ptyElementalMulti;
        OtherGameDataController.HealerIceDmgMulti -= ptyElementalMulti;

        OtherGameDataController.TankLightningDmgMulti -= ptyElementalMulti;
        OtherGameDataController.BerzerkerLightningDmgMulti -= ptyElementalMulti;
        OtherGameDataController.RangerLightningDmgMulti -= ptyElementalMulti;
        OtherGameDataController.HealerLightningDmgMulti -= ptyElementalMulti;

        OtherGameDataController.TankBaseFireDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.BerzerkerBaseFireDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.RangerBaseFireDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.HealerBaseFireDmgMulti -= ptyBaseElementalMulti;

        OtherGameDataController.TankBaseIceDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.BerzerkerBaseIceDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.RangerBaseIceDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.HealerBaseIceDmgMulti -= ptyBaseElementalMulti;

        OtherGameDataController.TankBaseLightningDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.BerzerkerBaseLightningDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.RangerBaseLightningDmgMulti -= ptyBaseElementalMulti;
        OtherGameDataController.HealerBaseLightningDmgMulti -= ptyBaseElementalMulti;
    }

    /// <summary>
    /// Adds a fixed amount of flat heal power from AgonyHealpower, not scaled by level. It then
    /// raises SHADOW_RIPPLE's effect multiplier and crit chance per level, and raises its
    /// heal-power ratio at mastery.
    /// </summary>
    public static void OnLearn_ReposeOfTheArcane(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += AgonyHealpower;

        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.SHADOW_RIPPLE_HEALPOWER_BONUS_RATIO += 0.07f;
        }

        //Static bonus to skills
        SkillDataController.SDM.getSkillByKey("SHADOW_RIPPLE").EffectNumberMulit += (totallevel * REPOSE_OF_THE_ARCANE_EFFECT)/100f;
        // Both talent constants are divided by 100 before being added. For example, level 2 with 5
        // adds 0.1 to bonusCritChance.
        SkillDataController.SDM.getSkillByKey("SHADOW_RIPPLE").bonusCritChance += (totallevel * REPOSE_OF_THE_ARCANE_CRIT) / 100f;
    }

    /// <summary>
    /// Turns part of SHADOW_RIPPLE's overhealing into healing for battleManager.Healer, whoever the
    /// caster and target were.
    /// </summary>
    public static void OnOverHealed_ReposeOfTheArcane(Character caster, Character target, Skill skill, Talent parentTalent, BattleManager battleManager, int originalAmount, int overHealedAmount, EnemyContainer bossContainer = null)
    {
        if (skill.Key != "SHADOW_RIPPLE")
        {
            return;
        }
        
        // For example, a base ratio of 0.2 and 2 sacrifices at 0.05 give 0.3; an overheal of 47
        // then becomes RoundToInt(14.1) = 14 healing.
        float ratio = REPOSE_OF_THE_ARCANE_OVERFLOW_RATIO + (OtherGameDataController.getTotalSacrificedTalents() * REPOSE_OF_THE_ARCANE_OVERFLOW_RATIO_PER_SAC);
        int amount = Mathf.RoundToInt(ratio * overHealedAmount);
        battleManager.Healer.heal(amount);
    }

    /// <summary>
    /// Shortens MIND_RUSH's cast time and lengthens its duration by per-level steps. No bounds are
    /// applied.
    /// </summary>
    public static void OnLearn_Vortex(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        SkillDataController.SDM.getSkillByKey("MIND_RUSH").castTime -= totallevel * VORTEX_CAST_TIME;
        SkillDataController.SDM.getSkillByKey("MIND_RUSH").duration += totallevel * VORTEX_DURATION;
    }

    /// <summary>
    /// Adds heal power and fire resistance (scaled by 100) per level. At mastery it raises
    /// IMMOLATE_DMG_RATIO, which getImmolateEffect adds to its per-level conversion.
    /// </summary>
    public static void OnLearn_Immolate(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * ImmolateHealpower;

        InitalStatsDataController.ISM.TankFireResistance += (totallevel * ImmolatFireRes) * 100;
        InitalStatsDataController.ISM.BerzerkerFireResistance += (totallevel * ImmolatFireRes) * 100;
        InitalStatsDataController.ISM.RangerFireResistance += (totallevel * ImmolatFireRes) * 100;
        InitalStatsDataController.ISM.HealerFireResistance += (totallevel * ImmolatFireRes) * 100;

        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.IMMOLATE_DMG_RATIO += 0.03f;
        }
    }

    /// <summary>
    /// When the talent procs, starts its cooldown, plays one sound and gives every living party
    /// member a 5-second Immolate buff with a visual effect. The level comes from
    /// PlayerDataController.PDM, not from parentTalent.
    /// </summary>
    public static void OnBattleProcImmolate(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManagerInput)
    {
        //Proc automatically triggers cooldown
        parentTalent.procCooldownRemaining = parentTalent.getProcCooldown();

        AudioManager.PlayOneShotAudio("CHARACTER_FIRE_SHORT_TWO");
        // Dead characters get neither the visual effect nor the buff.
        foreach (Character c in battleManagerInput.currentCharacters)
        {
            if (!c.isDead)
            {
                //VFX
                battleManagerInput.StartCoroutine(SpriteManager.SpawnVFX(
                    c.characterModel.transform.Find("ParticleContainer"),
                    parentTalent.VFXPrefab,
                    parentTalent.VFXTime
                ));

                //EFFECT
                c.AddOngoingEffect(TDM.getImmolateEffect(c, PlayerDataController.PDM.getTalentCurrentLevel("IMMOLATE"), 5));
            }

        }
    }

    /// <summary>
    /// Builds a timed buff that adds fire damage equal to a share of the character's physical
    /// auto-attack damage. The share is computed once, at creation. For example, level 2 at 0.1
    /// plus a ratio of 0.03 gives 0.23, and 100 physical damage becomes 23 fire damage. With the
    /// ELEMENTALIST artifact, the same amount is also added to ice and lightning.
    /// </summary>
    public EffectData getImmolateEffect(Character appliedCharacter, int level, float maxDuration)
    {
        //This level is talent level
        float fireDmg = ((level * ImmolateConversion) + InitalStatsDataController.ISM.IMMOLATE_DMG_RATIO) * appliedCharacter.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical);
        EffectData ImmolateEffect = new EffectData();
        ImmolateEffect.ParentSkill = new Skill()
        {
            SkillName = "Immolate",
            Key = "IMMOLATE"
        };
        ImmolateEffect.isDispelable = false;
        ImmolateEffect.isStackable = false;
        ImmolateEffect.type = EffectData.EffectType.Buff;
        ImmolateEffect.EffectIcon = TalentDataController.TDM.FindTalentByKey("IMMOLATE").Icon;

        // A local timer captured by the update handler, so each created effect counts down on its
        // own.
        float duration = maxDuration;
        // Counts down by the frame's deltaTime and removes the effect when the timer runs out.
        ImmolateEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

            duration -= deltaTime;

            if (statusIcon != null)
            {
                Image statusImg = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // Fills the overlay as time passes: 1 - remaining / max. For example, a max of 5
                // and 2 remaining give |0.4 - 1| = 0.6.
                statusImg.fillAmount = Math.Abs((duration / maxDuration) - 1);
            }

            // A timer at or below zero ends the effect. Removal runs the end handler, which takes
            // back the damage.
            if(duration <= 0)
            {
                character.RemoveOngoingEffect(ImmolateEffect,true);//Remove effect and refresh stats
            }

        };
        ImmolateEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            character.baseFireDamage += fireDmg;
            // Begin and end check the artifact independently, so the ice and lightning amounts
            // balance only if the artifact's equipped state is the same at both times.
            if (PlayerDataController.PDM.isArtifactEquipped("ELEMENTALIST"))
            {
                character.baseIceDamage += fireDmg;
                character.baseLightningDamage += fireDmg;
            }

        };
        ImmolateEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

            // Removes the same fireDmg that was computed at creation, even if physical damage has
            // changed since.
            character.baseFireDamage -= fireDmg;
            if (PlayerDataController.PDM.isArtifactEquipped("ELEMENTALIST"))
            {
                character.baseIceDamage -= fireDmg;
                character.baseLightningDamage -= fireDmg;
            }

        };

        return ImmolateEffect;
    }

    /// <summary>
    /// Adds flat heal power per level.
    /// </summary>
    public static void OnLearn_WickedBloom(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * WickedBloomHealpower;
    }

    /// <summary>
    /// On a party member's attack, rolls a proc chance. A Healer's attack refreshes RENEW to its
    /// full duration on every living party member; a Berzerker's attack adds a global buff under
    /// the talent key. Attacks by enemies or other classes do nothing.
    /// </summary>
    public static void OnAttack_WickedBloom(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character currentTarget, int damage, BattleManager battleManagerInput, DamageData damageDataInput)
    {
        if(attackingCharacter.isEnemy)
        {
            return;
        }
        // Both chances share the sacrifice term and differ only in the per-level constant. For
        // example, 2 sacrifices at 0.02 plus level 3 at 0.05 give 0.19, about a 19% chance.
        float healerProc = (OtherGameDataController.getTotalSacrificedTalents() * WICKED_BLOOM_SAC_CHANCE) + (parentTalent.currentLevel * WICKED_BLOOM_HEALER_CHANCE);
        float zerkerProc = (OtherGameDataController.getTotalSacrificedTalents() * WICKED_BLOOM_SAC_CHANCE) + (parentTalent.currentLevel * WICKED_BLOOM_ZERKER_CHANCE);

        // Random.value lies between 0 and 1, so a chance of 1 or more always procs.
        if (attackingCharacter.characterType == OtherGameDataController.CharacterType.Healer && UnityEngine.Random.value <= healerProc)
        {
            foreach(Character c in battleManagerInput.currentCharacters)
            {
                if (!c.isDead)
                {
                    if (c.getEffectByKey("RENEW") != null)
                    {
                        // Refreshes the existing RENEW effect rather than adding a new one;
                        // members without RENEW are untouched.
                        c.getEffectByKey("RENEW").currentDuration = c.getEffectByKey("RENEW").maxDuration;
                    }
                }
            }
        }

        if (attackingCharacter.characterType == OtherGameDataController.CharacterType.Berzerker && UnityEngine.Random.value <= zerkerProc)
        {
            // Builds the buff with getGenericSkillEffect's positional options and a final value of
            // 1, under the talent's name, key and icon.
            EffectData berzerkerCrtStack = UtilsManager.getGenericSkillEffect(new Skill
            {
                SkillName = parentTalent.TalentName,
                Key = parentTalent.Key,
                Icon = parentTalent.Icon

            }, EffectData.EffectType.Buff, true, false,false, false, true, 1);

            // The begin and end handlers are empty, so this buff changes no stats here; its
            // presence under the talent key is its only trace.
            berzerkerCrtStack.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { };
            berzerkerCrtStack.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { };

            battleManagerInput.addOngoingGlobalEffect(berzerkerCrtStack);
        }
    }

    /// <summary>
    /// Adds flat heal power and raises the boss cast-time modifier per level, plus 0.05 more at
    /// mastery.
    /// </summary>
    public static void OnLearn_VoidInfluence(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * VoidInfuenceHealpower;
        OtherGameDataController.EXTRA_MOD_BOSS_CAST_TIME += totallevel * VoidInfuenceCastTime;

        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            OtherGameDataController.EXTRA_MOD_BOSS_CAST_TIME += 0.05f;
        }
    }

    /// <summary>
    /// Raises tank block chance and heal power using the WisperOfTheTank constants, and lowers boss
    /// block and dodge using the WisperOfTheDead constants. Mastery lowers both boss values by a
    /// further 0.05.
    /// </summary>
    public static void OnLearn_WhisperOfTheDead(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * WisperOfTheTankHealpower;
        OtherGameDataController.baseBlockChanceTank += totallevel * WisperOfTheTankBlockChance;

        OtherGameDataController.EXTRA_MOD_BOSS_BLOCK -= totallevel * WisperOfTheDeadBlockChance;
        OtherGameDataController.EXTRA_MOD_BOSS_DODGE -= totallevel * WisperOfTheDeadDodgeChance;

        if(totallevel >=3 && totalMasteryLevel >= 3)
        {
            OtherGameDataController.EXTRA_MOD_BOSS_BLOCK -= 0.05f;
            OtherGameDataController.EXTRA_MOD_BOSS_DODGE -= 0.05f;
        }
    }

    /// <summary>
    /// Raises the health multiplier for all four party classes and adds a per-level amount to the
    /// effect multiplier of three healing skills.
    /// </summary>
    public static void OnLearn_ForbiddenChapter(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentTankHPMulti += totallevel * ForbiddenChapterHealth;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * ForbiddenChapterHealth;
        OtherGameDataController.currentRangerHPMulti += totallevel * ForbiddenChapterHealth;
        OtherGameDataController.currentHealerHPMulti += totallevel * ForbiddenChapterHealth;
        //Static bonus to skills
        SkillDataController.SDM.getSkillByKey("LESSER_HEAL").EffectNumberMulit += (totallevel * ForbiddenChapterEffectMulti);
        // Unlike OnLearn_ReposeOfTheArcane, the constant here is added without dividing by 100.
        SkillDataController.SDM.getSkillByKey("RADIANT_HEAL").EffectNumberMulit += (totallevel * ForbiddenChapterEffectMulti);
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL").EffectNumberMulit += (totallevel * ForbiddenChapterEffectMulti);
    }
}
