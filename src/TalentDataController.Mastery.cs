/*
 * Computes talent and mastery effects for the party. addClassMasteryBonues turns the Druid, Priest
 * and Occultist mastery levels into flat attribute bonuses. gainMasteryExp splits a share of
 * ordinary experience across those three classes by invested talent points, and the cost helpers
 * price raising or lowering a talent level. The Cabalist handlers add each learned talent's level
 * into shared totals on OtherGameDataController, InitalStatsDataController.ISM and stored skill
 * definitions. The cast, tick, engage and damage handlers then act in battle using those totals.
 * Learn handlers only add with +=, so every call stacks on top of whatever the totals already
 * hold.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class TalentDataController : MonoBehaviour {

    /// <summary>
    /// Builds one attribute bonus per mastery stat: two for Druid, three for Priest and three for
    /// Occultist, each with T1_MIN and T1_MAX set to (class mastery level - 1) times that stat's
    /// constant. It then applies every bonus that came out positive. Three entries use
    /// INCREASE_HEALPOWER_FLAT and three use INCREASE_ALL_HP_FLAT, and each entry is applied on its
    /// own call.
    /// </summary>
    public void addClassMasteryBonues() {
        var AttributesBonus = new List<ArtifactAttribute>();

        var masLevelDruid = PlayerDataController.PDM.getMasteryCurrentLevelByClassType(Talent.ClassType.Druid);
        var attributBonusDruidHPFlat = new ArtifactAttribute();
        attributBonusDruidHPFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
        // Level 1 is the baseline and yields 0. For example, mastery level 4 gives 3 times
        // MASTERY_DRUID_HP_FLAT.
        attributBonusDruidHPFlat.T1_MIN = (masLevelDruid - 1) * MASTERY_DRUID_HP_FLAT;
        attributBonusDruidHPFlat.T1_MAX = (masLevelDruid - 1) * MASTERY_DRUID_HP_FLAT;
        AttributesBonus.Add(attributBonusDruidHPFlat);

        var attributBonusDruidAllHpFlat = new ArtifactAttribute();
        attributBonusDruidAllHpFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT);
        attributBonusDruidAllHpFlat.T1_MIN = (masLevelDruid - 1) * MASTERY_DRUID_ALL_HEALTH_FLAT;
        attributBonusDruidAllHpFlat.T1_MAX = (masLevelDruid - 1) * MASTERY_DRUID_ALL_HEALTH_FLAT;
        AttributesBonus.Add(attributBonusDruidAllHpFlat);


        var masLevelPriest = PlayerDataController.PDM.getMasteryCurrentLevelByClassType(Talent.ClassType.Priest);
        var attributBonusPriestHPFlat = new ArtifactAttribute();
        attributBonusPriestHPFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
        attributBonusPriestHPFlat.T1_MIN = (masLevelPriest - 1) * MASTERY_PRIEST_HP_FLAT;
        attributBonusPriestHPFlat.T1_MAX = (masLevelPriest - 1) * MASTERY_PRIEST_HP_FLAT;
        AttributesBonus.Add(attributBonusPriestHPFlat);

        var attributBonusPriestTankHpFlat = new ArtifactAttribute();
        attributBonusPriestTankHpFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT);
        attributBonusPriestTankHpFlat.T1_MIN = (masLevelPriest - 1) * MASTERY_PRIEST_T_HEALTH_FLAT;
        attributBonusPriestTankHpFlat.T1_MAX = (masLevelPriest - 1) * MASTERY_PRIEST_T_HEALTH_FLAT;
        AttributesBonus.Add(attributBonusPriestTankHpFlat);

        var attributBonusPriestAllHpFlat = new ArtifactAttribute();
        attributBonusPriestAllHpFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT);
        attributBonusPriestAllHpFlat.T1_MIN = (masLevelPriest - 1) * MASTERY_PRIEST_ALL_HEALTH_FLAT;
        attributBonusPriestAllHpFlat.T1_MAX = (masLevelPriest - 1) * MASTERY_PRIEST_ALL_HEALTH_FLAT;
        AttributesBonus.Add(attributBonusPriestAllHpFlat);


        var masLevelOccult = PlayerDataController.PDM.getMasteryCurrentLevelByClassType(Talent.ClassType.Occultist);
        var attributBonusOccultHPFlat = new ArtifactAttribute();
        attributBonusOccultHPFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
        attributBonusOccultHPFlat.T1_MIN = (masLevelOccult - 1) * MASTERY_OCCULT_HP_FLAT;
        attributBonusOccultHPFlat.T1_MAX = (masLevelOccult - 1) * MASTERY_OCCULT_HP_FLAT;
        AttributesBonus.Add(attributBonusOccultHPFlat);

        var attributBonusOccultHPAllFlat = new ArtifactAttribute();
        attributBonusOccultHPAllFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT);
        attributBonusOccultHPAllFlat.T1_MIN = (masLevelOccult - 1) * MASTERY_OCCULT_ALL_HEALTH_FLAT;
        attributBonusOccultHPAllFlat.T1_MAX = (masLevelOccult - 1) * MASTERY_OCCULT_ALL_HEALTH_FLAT;
        AttributesBonus.Add(attributBonusOccultHPAllFlat);

        var attributBonusOccultPhysDMGFlat = new ArtifactAttribute();
        attributBonusOccultPhysDMGFlat = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT);
        attributBonusOccultPhysDMGFlat.T1_MIN = (masLevelOccult - 1) * MASTERY_OCCULT_ALL_PHYS_DMG_FLAT;
        attributBonusOccultPhysDMGFlat.T1_MAX = (masLevelOccult - 1) * MASTERY_OCCULT_ALL_PHYS_DMG_FLAT;
        AttributesBonus.Add(attributBonusOccultPhysDMGFlat);



        // Entries from mastery level 1 come out as 0, and level 0 would come out negative. Both
        // fail this test and are never applied.
        foreach (var attribut in AttributesBonus)
        {
            if (attribut.T1_MIN > 0)
            {
                // Applies the bonus to allies, passing T1_MIN as the amount. T1_MIN and T1_MAX are
                // always equal here.
                AttributesManager.ATRM.applyAttributBonustoChar(attribut, (int)OtherGameDataController.ApplyToType.ALLY, 1, true, false, null, null, null, ArtifactAttribute.AddedType.STAND_ALONE, attribut.T1_MIN);
            }
        }
    }

    /// <summary>
    /// Awards mastery experience to classType as a share of normalExpGained, and returns the amount
    /// awarded, or 0 when nothing is earned. It earns nothing when mastery is locked or when
    /// classType has no invested points.
    /// </summary>
    public long gainMasteryExp(long normalExpGained, Talent.ClassType classType) {
        if (!PlayerDataController.PDM.isMasteryUnlocked())
        {
            return 0;
        }

        var totalPointsDruid = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Druid);
        var totalPointsPriest = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Priest);
        var totalPointsOccult = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Occultist);

        // Each of the three classes must have at least one point of its own before it can earn.
        if(classType == Talent.ClassType.Druid && totalPointsDruid == 0)
        {
            return 0;
        }

        if (classType == Talent.ClassType.Priest && totalPointsPriest == 0)
        {
            return 0;
        }

        if (classType == Talent.ClassType.Occultist && totalPointsOccult == 0)
        {
            return 0;
        }

        // Convert.ToInt64 rounds to the nearest whole number, with ties going to the even number.
        var masteryExpToGain = System.Convert.ToInt64(normalExpGained * MASTERY_PERCENTAGE);
        var totalPointsInvestInMasteryClass = totalPointsDruid + totalPointsPriest + totalPointsOccult;
        // For a class other than the three above, this can be zero and earn nothing. If all three
        // totals are zero, nothing is earned.
        var totalPointsInvestInClass = PlayerDataController.PDM.getTotalPointsInvested(classType);
        // Also guards the division on the next step against a zero total.
        if (totalPointsInvestInMasteryClass == 0)
        {
            return 0;
        }
        // This is the class's fraction of all points in the three mastery classes. Example: Druid
        // 6, Priest 3 and Occultist 1 give a total of 10. A Druid award of 100 mastery experience
        // at this stage becomes 100 * 0.6 = 60.
        var multiPercentage = (float)totalPointsInvestInClass / (float)totalPointsInvestInMasteryClass;
        var totalMasteryExpgained = System.Convert.ToInt64(masteryExpToGain * multiPercentage);
        // The rounded share is stored for the class and also returned to the caller.
        PlayerDataController.PDM.rewardMasteryExperience(classType, totalMasteryExpgained);
        return totalMasteryExpgained;
    }

    /// <summary>
    /// Looks the key up in talentData.talentsMap. A key that is not in the map returns null.
    /// </summary>
    public Talent FindTalentByKey(string Key)
    {
        if (talentData.talentsMap.ContainsKey(Key))
        {
            return talentData.talentsMap[Key];
        }
        return null;
    }

    /// <summary>
    /// Gives the points needed to raise a talent from its current level. A talent at level 0, or
    /// one whose costs do not grow, costs baseCost. Otherwise the cost is level / costsGrowthLevel
    /// rounded up, which needs costsGrowthLevel to be nonzero.
    /// </summary>
    public int getTalentUpgrateReq(string talentKey)
    {
        var theTalent = TDM.FindTalentByKey(talentKey);
        var cost = theTalent.baseCost;
        var currentlevel = PlayerDataController.PDM.getTalentCurrentLevel(talentKey);
        if (theTalent.costsWillGrow && currentlevel != 0)
        {
            // The integer division happens before the cast, so Floor has nothing left to remove.
            // Example: level 7 with growth level 5 gives 1, and the remainder of 2 adds 1, for a
            // cost of 2. Level 10 gives exactly 2.
            cost = (int)Mathf.Floor((float)(currentlevel / theTalent.costsGrowthLevel));
            if (currentlevel % theTalent.costsGrowthLevel != 0)
                cost++;
        }
        return cost;
    }

    /// <summary>
    /// Gives the points returned for lowering a talent one level. It prices the level below the
    /// current one, so the refund matches what getTalentUpgrateReq charged to reach the current
    /// level.
    /// </summary>
    public int getTalentDowngradePoint(string talentKey, int currentLevelOverride = -1)
    {
        var theTalent = TDM.FindTalentByKey(talentKey);
        var cost = theTalent.baseCost;
        // A talent at level 1 becomes 0 here and falls through to baseCost, which is the price of
        // the first level.
        var currentlevel = PlayerDataController.PDM.getTalentCurrentLevel(talentKey) - 1;
        // An override stands in for the stored level and is priced the same way, one level below
        // it.
        if(currentLevelOverride != -1) { currentlevel = currentLevelOverride - 1; }
        if (theTalent.costsWillGrow && currentlevel != 0)
        {
            // A partial step adds 1, as in getTalentUpgrateReq. Example: baseCost 2, growth
            // level 5, level 7: the refund is priced at 6, which gives 6/5 = 1 plus 1, so 2.
            cost = (int)Mathf.Floor((float)(currentlevel / theTalent.costsGrowthLevel));
            if (currentlevel % theTalent.costsGrowthLevel != 0)
                cost++;
		}
        return cost;
    }

    #region Cabalist Talents

    // CONJURATION
    public static void OnLearnConjuration(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The bonus grows in two parts: an exponential part, base * growth^level, plus a linear
        // part, level times the per-level amount. Example with base 10, growth 1.1, per-level 5
        // and level 2: 10 * 1.21 + 10 = 22.1, which rounds to 22.
        var grownamt = Mathf.RoundToInt(ConjurationHealpowerGrowthBase * Mathf.Pow(ConjurationHealpowerGrowth, totallevel) + totallevel * ConjurationHealpower);
        OtherGameDataController.currentFlatHealPower += grownamt;
    }

    // CONJURATION QUALITY
    public static void OnQualityLearnConjuration(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The quality bonus is flat per quality point and does not depend on the talent level.
        OtherGameDataController.currentFlatHealPower += ConjurationQualityIncrease * parentTalent.quality;
    }

    // ABUNDANT GROWTH
    public static void OnLearn_AbundantGrowth(List<Character> characters, Talent parentTalent, int totallevel,int totalMasteryLevel)
    {
        // Raises the healer's maximum mana and the chance of restoring mana. Both scale with the
        // level.
        OtherGameDataController.healerMaxMana += totallevel * AbundantGrowthMana;
        InitalStatsDataController.ISM.ABUNDANT_GROWTH_MANA_RESTORE_CHANCE += totallevel * AbundantGrowthManaProcChance;
    }

    // ECLIPSE
    public static void OnLearnEclipse(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The same HP multiplier increase goes to all four character types, while the cold damage
        // bonus below uses a separate constant per type.
        OtherGameDataController.currentTankHPMulti += totallevel * ECLIPSE_HP_INCREASE_P;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * ECLIPSE_HP_INCREASE_P;
        OtherGameDataController.currentRangerHPMulti += totallevel * ECLIPSE_HP_INCREASE_P;
        OtherGameDataController.currentHealerHPMulti += totallevel * ECLIPSE_HP_INCREASE_P;

        OtherGameDataController.baseIceDamageTank += totallevel * EclipseColdDmgIncreaseT;
        OtherGameDataController.baseIceDamageBerzerker += totallevel * EclipseColdDmgIncreaseB;
        OtherGameDataController.baseIceDamageRanger += totallevel * EclipseColdDmgIncreaseR;
        OtherGameDataController.baseIceDamageHealer += totallevel * EclipseColdDmgIncreaseH;
    }

    // ECLIPSE QUALITY
    public static void OnQualityLearnEclipse(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // EclipseQualityIncrease is divided by 100, so it is read as a percentage per quality
        // point before being added to the HP multipliers.
        OtherGameDataController.currentTankHPMulti += EclipseQualityIncrease / 100f * parentTalent.quality;
        OtherGameDataController.currentBerzerkerHPMulti += EclipseQualityIncrease / 100f * parentTalent.quality;
        OtherGameDataController.currentRangerHPMulti += EclipseQualityIncrease / 100f * parentTalent.quality;
        OtherGameDataController.currentHealerHPMulti += EclipseQualityIncrease / 100f * parentTalent.quality;
    }

    // HYMN
    public static void OnLearnHymn(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds mana regeneration and lowers the flat mana cost modifier. The cost modifier goes
        // down by the level times the reduction.
        OtherGameDataController.healerManaRegenPS += totallevel * HymnManaIncrease;
        OtherGameDataController.globalFlatManaCostModi -= totallevel * HymnManaFlatReduction;

        // The per-level resistance is multiplied by 100 before it is added, and the same amount
        // goes to ice and fire for all four types.
        InitalStatsDataController.ISM.TankIceResistance += totallevel * HymnIceFireRes * 100;
        InitalStatsDataController.ISM.BerzerkerIceResistance += totallevel * HymnIceFireRes * 100;
        InitalStatsDataController.ISM.RangerIceResistance += totallevel * HymnIceFireRes * 100;
        InitalStatsDataController.ISM.HealerIceResistance += totallevel * HymnIceFireRes * 100;

        InitalStatsDataController.ISM.TankFireResistance += totallevel * HymnIceFireRes * 100;
        InitalStatsDataController.ISM.BerzerkerFireResistance += totallevel * HymnIceFireRes * 100;
        InitalStatsDataController.ISM.RangerFireResistance += totallevel * HymnIceFireRes * 100;
        InitalStatsDataController.ISM.HealerFireResistance += totallevel * HymnIceFireRes * 100;
    }

    // FROST BITE
    public static void OnLearn_FrostBite(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Scales the per-level resistance by 100, as Hymn does, for all four types.
        InitalStatsDataController.ISM.TankIceResistance        += totallevel * FrostBiteIceRes     * 100;
        InitalStatsDataController.ISM.BerzerkerIceResistance   += totallevel * FrostBiteIceRes     * 100;
        InitalStatsDataController.ISM.RangerIceResistance      += totallevel * FrostBiteIceRes     * 100;
        InitalStatsDataController.ISM.HealerIceResistance      += totallevel * FrostBiteIceRes     * 100;

        OtherGameDataController.TankIceDmgMulti          += totallevel * FrostBiteDmgIncrease;
        OtherGameDataController.BerzerkerIceDmgMulti     += totallevel * FrostBiteDmgIncrease;
        OtherGameDataController.RangerIceDmgMulti        += totallevel * FrostBiteDmgIncrease;
        OtherGameDataController.HealerIceDmgMulti        += totallevel * FrostBiteDmgIncrease;

        InitalStatsDataController.ISM.FROST_BITE_REJUVENATE_DMG += totallevel * FrostBiteRejuvenateDmg;


        // Bonus steps need both the talent level and the total mastery level to reach the
        // threshold. At level 3 with mastery 3, both this step and the one below apply.
        if (totallevel >= 2 && totalMasteryLevel >= 2)
        {
            InitalStatsDataController.ISM.HEIGHTEND_SENSES_DAMAGE += 9;
        }

        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.FROST_BITE_REJUVENATE_DMG += 60f;
        }
    }

    // DEEP MIND STRENGH
    public static void OnLearn_DeepMind(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds heal power, HP multipliers for all four types, and the refund chance that
        // OnCast_DeepMind rolls against.
        OtherGameDataController.currentFlatHealPower += totallevel * DeepMindHealpowerIncrease;
        OtherGameDataController.currentTankHPMulti += totallevel * DeepMindHealthIncrease;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * DeepMindHealthIncrease;
        OtherGameDataController.currentRangerHPMulti += totallevel * DeepMindHealthIncrease;
        OtherGameDataController.currentHealerHPMulti += totallevel * DeepMindHealthIncrease;
        InitalStatsDataController.ISM.DEEP_MIND_CHANCE += totallevel * DeepMindRefundChance;

        // Level 3 with mastery 3 adds a fixed 0.06 on top of the per-level chance.
        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.DEEP_MIND_CHANCE += 0.06f;
        }
    }

    /// <summary>
    /// On each cast it may refund the skill's full mana cost. It does nothing while the talent is
    /// at level 0.
    /// </summary>
    public static void OnCast_DeepMind(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        if(parentTalent.currentLevel == 0)
        {
            return;
        }

        var chance = InitalStatsDataController.ISM.DEEP_MIND_CHANCE;
        // UnityEngine.Random.value lies between 0 and 1, so a chance of 0 never refunds and a
        // chance above 1 always does.
        if (UnityEngine.Random.value < chance)
        {
            battleManager.ManaManager.addMana(skill.manaCost, true);
        }
    }


    // VITALIZED FLOW
    public static void OnLearn_VitalizedFlow(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The same per-level constant is added twice: once to flat heal power right away, and once
        // to the heal power each Vitalized stack grants.
        OtherGameDataController.currentFlatHealPower += totallevel * VitalizedFlowHealpower;
        InitalStatsDataController.ISM.CHANNEL_MANA_COST_REDUCTION_FLAT += totallevel * VitalizedFlowManaReduction;

        InitalStatsDataController.ISM.VITALIZED_HEALPOWER_PER_STACK += totallevel * VitalizedFlowHealpower;

        // The mastery bonus raises only the per-stack value, not the flat heal power.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.VITALIZED_HEALPOWER_PER_STACK += VitalizedFlowHealpowerPerStackMastery;
        }
    }

    /// <summary>
    /// Only an infinite channel cast by a healer builds Vitalized. Convocation turns Rejuvenate
    /// into such a channel. Each qualifying tick hands the caster a new permanent, undispellable,
    /// stackable buff under VITALIZED_EFF_KEY.
    /// </summary>
    public static void OnChannelTick_VitalizedFlow(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        if (skill.isInfintieChannel && caster.characterType == OtherGameDataController.CharacterType.Healer)
        {

            var theDummySkill = new Skill
            {
                SkillName = "Vitalized",
                Key = Character.characterKeyConst.VITALIZED_EFF_KEY,
                useImgResourcePath = true,
            };

            // The flags mark the buff as permanent, stack-tracking, undispellable and stackable.
            var customValues = new Dictionary<string, object>();
            customValues.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
            customValues.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, true);
            customValues.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
            customValues.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);

            // The stack cap of 999 leaves the count effectively unbounded in normal play.
            customValues.Add(UtilsManager.OPT_EFF_MAXSTACK, 999);

            var Skilleffect = UtilsManager.getGenericSkillEffect(theDummySkill, EffectData.EffectType.BUFF, customValues);

            // The three handlers keep currentFlatHealPower equal to its base plus stacks times
            // VITALIZED_HEALPOWER_PER_STACK. This holds only while the per-stack value stays
            // unchanged during the buff, because each handler reads it fresh.
            Skilleffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
            {
                OtherGameDataController.currentFlatHealPower += effect.currentStack * InitalStatsDataController.ISM.VITALIZED_HEALPOWER_PER_STACK;
            };

            // Swaps the old stack total for the new one. Example: with 5 per stack, going from 3
            // to 4 stacks removes 15 and adds 20, a net gain of 5.
            Skilleffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManagerInput, int oldNumOfStacks)
            {
                OtherGameDataController.currentFlatHealPower -= oldNumOfStacks * InitalStatsDataController.ISM.VITALIZED_HEALPOWER_PER_STACK;
                OtherGameDataController.currentFlatHealPower += effect.currentStack * InitalStatsDataController.ISM.VITALIZED_HEALPOWER_PER_STACK;
            };

            // Removes whatever the last stack count contributed, which brings heal power back to
            // its value without the buff.
            Skilleffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
            {
                OtherGameDataController.currentFlatHealPower -= effect.currentStack * InitalStatsDataController.ISM.VITALIZED_HEALPOWER_PER_STACK;
            };

            caster.AddOngoingEffect(Skilleffect);
        }
    }

    /// <summary>
    /// Attaches a hidden, permanent, non-stacking decay effect to the healer. Its tick strips
    /// Vitalized stacks while the healer is not channeling.
    /// </summary>
    public static void OnEngage_VitalizedFlow(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battleManager)
    {
        var talentLvl = PlayerDataController.PDM.getTalentCurrentLevel("VITALIZED_FLOW");

        var theDummySkill = new Skill
        {
            SkillName = "VitalizedDecay",
            Key = Character.characterKeyConst.VITALIZED_DECAY,
        };

        var customValues = new Dictionary<string, object>();
        customValues.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        customValues.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        customValues.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        customValues.Add(UtilsManager.OPT_EFF_SHOULDSHOWICON, false);

        var Skilleffect = UtilsManager.getGenericSkillEffect(theDummySkill, EffectData.EffectType.BUFF, customValues);


        // The countdown is captured by the tick delegate, so it belongs to this one effect and
        // lasts across ticks. It is not reset when channeling starts again.
        var maxCheckInterval = 2f;
        var currentCheckInterval = maxCheckInterval;
        // The removal uses the battleManager given at engage time, not the one passed to the tick.
        Skilleffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManagerInput)
        {
            if (!character.isChanneling)
            {
                currentCheckInterval -= 1f;
                // Each idle tick lowers the count by 1, so one removal happens every second idle
                // tick. Example: 2 goes to 1, then 1 goes to 0, which triggers a removal and
                // resets the count to 2.
                if(currentCheckInterval <= 0)
                {
                    currentCheckInterval = maxCheckInterval;
                    battleManager.Healer.removeEffectByKey(Character.characterKeyConst.VITALIZED_EFF_KEY,true,1);
                }
            }
        };

        battleManager.Healer.AddOngoingEffect(Skilleffect);
    }

    // CONVOCATION
    public static void OnLearn_Convocation(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Besides heal power, this rewrites the stored Rejuvenate definition so that every later
        // use of it is an endless channel.
        OtherGameDataController.currentFlatHealPower += totallevel * ConvocationHealpowerIncrease;

        // The tags are copied into a list so Channel can be added, and the new array is written
        // back on the next step.
        var tagsList = SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY,false).tags.ToList();
        tagsList.Add(Skill.Tag.Channel);

        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).tags = tagsList.ToArray();
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).Type = Skill.CastType.Channel;
        // isInfintieChannel is the flag that OnChannelTick_VitalizedFlow checks before building
        // Vitalized stacks.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).isInfintieChannel = true;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).initalCooldown = 1f;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).baseCooldownWhenUsed = 1f;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).minimumCD = 1f;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).castTime = 9999f;
        // Lowers the effect number by the base reduction minus the per-level relief, so higher
        // levels lose less. Example: reduction 10 and relief 2 at level 3 subtract 10 - 6 = 4.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.REJUVENATE_KEY, false).BaseEffectNumber -= ConvocationRejuvManaGainedReduction - (totallevel * ConvocationRejuvManaGainedReductionPerLevel);
    }

    // ICE CHILL
    public static void OnLearn_FrozenTouch(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises ice damage for all four types, and also raises the healing ratio that
        // OnEnemyPostTakeIceDamage_FrozenTouch uses.
        OtherGameDataController.TankIceDmgMulti += totallevel * FrozenTouchIceDmg;
        OtherGameDataController.BerzerkerIceDmgMulti += totallevel * FrozenTouchIceDmg;
        OtherGameDataController.RangerIceDmgMulti += totallevel * FrozenTouchIceDmg;
        OtherGameDataController.HealerIceDmgMulti += totallevel * FrozenTouchIceDmg;

        InitalStatsDataController.ISM.FROZEN_TOUCH_HEALING += totallevel * FrozenTouchIceLifeSteal;

        // The mastery bonus is given as 0.1 divided by 100, which adds 0.001 to the ratio.
        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.FROZEN_TOUCH_HEALING += (0.1f / 100);
        }
    }

    /// <summary>
    /// At engage, it lowers the ice resistance of each living boss by the same per-level amount
    /// Frost Bite grants allies, scaled by 100. It does nothing while the talent is at level 0.
    /// </summary>
    public static void OnEngage_FrozenTouch(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battleManager)
    {
        if(parentTalent.currentLevel == 0)
        {
            return;
        }

        foreach (var enemyContainer in battleManager.allEnemiesContainers)
        {
            if(enemyContainer.BossCharacterObj != null && !enemyContainer.BossCharacterObj.isDead)
            {
                // The reduction is based on the FROST_BITE level, not on this talent's own level.
                enemyContainer.BossCharacterObj.IceResist -= (PlayerDataController.PDM.getTalentCurrentLevel("FROST_BITE") * FrostBiteIceRes * 100);
            }
        }
    }

    /// <summary>
    /// Heals whoever dealt the ice damage, in proportion to the damage and to the Spirit Orb stacks
    /// they carry. There is no heal without a source or without stacks.
    /// </summary>
    public static void OnEnemyPostTakeIceDamage_FrozenTouch(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData)
    {
        // The source is tested with the implicit truth check on Character.
        if (damageData.DamageSource)
        {
           var spiritOrbStacks = damageData.DamageSource.getNumOfStacksByEffectKey(Character.characterKeyConst.SPIRIT_ORBS_EFF_KEY);

            if(spiritOrbStacks > 0)
            {
                // Example: a ratio of 0.01 with 3 stacks and 200 damage heals round(6) = 6.
                var healAmt = Mathf.RoundToInt(InitalStatsDataController.ISM.FROZEN_TOUCH_HEALING * spiritOrbStacks * damageData.Amount);
                damageData.DamageSource.heal(healAmt, false, true, parentTalent.Key);
            }
        }
    }

    /// <summary>
    /// Builds a timed, stackable, undispellable debuff that lowers the target's ice resistance
    /// while it lasts. The caller receives the effect and attaches it.
    /// </summary>
    public static EffectData getFrozneSphereEffect()
    {
        var talentLvl = PlayerDataController.PDM.getTalentCurrentLevel("FROZEN_TOUCH");

        var theDummySkill = new Skill
        {
            SkillName = "Frozen Sphere",
            Key = Character.characterKeyConst.FROZEN_SPHERE,
            useImgResourcePath = true,
            duration = FrzonSphereDuration
        };

        var customValues = new Dictionary<string, object>();
        customValues.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        customValues.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        customValues.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        customValues.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);

        customValues.Add(UtilsManager.OPT_EFF_MAXSTACK, 999);

        var Skilleffect = UtilsManager.getGenericSkillEffect(theDummySkill, EffectData.EffectType.DEBUFF, customValues);

        // The begin and end handlers remove and restore the same fixed amount, so the resistance
        // is back to its earlier value when the debuff ends.
        Skilleffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.IceResist -= FrozenSphereResistsShred;
        };

        Skilleffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.IceResist += FrozenSphereResistsShred;
        };

        return Skilleffect;
    }

    // INVIGORATE
    public static void OnLearn_Invigorate(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises both flat and percentage heal power, physical resistance scaled by 100, and fire,
        // ice and lightning damage multipliers, all for four types.
        OtherGameDataController.currentFlatHealPower += totallevel * InvigorateHealpower;
        OtherGameDataController.currentHealPowerMulti += totallevel * InvigorateHealpowerPercent;

        InitalStatsDataController.ISM.TankPhysicalResistance += totallevel * InvigoratePhySicalResist    * 100;
        InitalStatsDataController.ISM.BerzerkerPhysicalResistance += totallevel * InvigoratePhySicalResist * 100;
        InitalStatsDataController.ISM.RangerPhysicalResistance += totallevel * InvigoratePhySicalResist   * 100;
        InitalStatsDataController.ISM.HealerPhysicalResistance += totallevel * InvigoratePhySicalResist   * 100;

        OtherGameDataController.TankFireDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.BerzerkerFireDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.RangerFireDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.HealerFireDmgMulti += totallevel * InvigorateEleDmg;

        OtherGameDataController.TankIceDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.BerzerkerIceDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.RangerIceDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.HealerIceDmgMulti += totallevel * InvigorateEleDmg;

        OtherGameDataController.TankLightningDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.BerzerkerLightningDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.RangerLightningDmgMulti += totallevel * InvigorateEleDmg;
        OtherGameDataController.HealerLightningDmgMulti += totallevel * InvigorateEleDmg;
    }

    // ELEMENTAL INFUSION
    public static void OnLearn_ElementalInfusion(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises the Restoration Totem skill definition's multiplier by the level times the
        // constant.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RESTORATION_TOTEM_KEY, false).EffectNumberMulit += totallevel * OneWithNatureTotemMulti;
        // Adds one charge for each call, whatever the level.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RESTORATION_TOTEM_KEY, false).maximumCharge+= 1;
    }

    // BLOSSOM
    public static void OnLearn_Blossom(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // This ratio is a share of heal power. Level 3 with mastery 3 adds a fixed 0.02 on top.
        InitalStatsDataController.ISM.BLOSSOM_HEALPOWER_RATIO += totallevel * BlossomRatio;
        
        if(totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.BLOSSOM_HEALPOWER_RATIO += 0.02f;
        }
    }

    /// <summary>
    /// Resets the proc cooldown, then casts Blossom from the living, unstunned healer. It walks
    /// characters until it reaches a non-enemy healer.
    /// </summary>
    public static void OnBattleProc_Blossom(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {
        parentTalent.procCooldownRemaining = parentTalent.getProcCooldown();
        foreach (var item in characters)
        {
            if (!item.isEnemy)
            {
                if (item.characterType == OtherGameDataController.CharacterType.Healer)
                {
                    // A dead healer ends the whole method, so any characters after it in the list
                    // are skipped.
                    if (item.isDead)
                    {
                        return;
                    }
                    else if (item.isStunned)
                    {
                        // A stunned healer retries soon. The integer overload of Random.Range
                        // excludes its upper bound, so the retry cooldown is 2 or 3.
                        parentTalent.procCooldownRemaining = Random.Range(2,4);
                        return;
                    }

                    // Blossom is treated as a finished cast of the healer, using the stored skill
                    // definition.
                    battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.BLOSSOM_KEY, false), item);
                }
            }
        }
    }

    // NATURE BLESSING
    public static void OnLearn_NatureBlessing(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // NatureBlessingRenewMulti is divided by 100 here, so it is read as a percentage. The
        // Harmony constant below is added unscaled.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RENEW_KEY, false).EffectNumberMulit += totallevel * NatureBlessingRenewMulti / 100f;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RENEW_KEY, false).duration += totallevel * NatureBlessingRenewDuration;
    }

    // HARMONY
    public static void OnLearnHarmony(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises the multipliers of three skill definitions and flat heal power, each by the level
        // times its own constant.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RENEW_KEY, false).EffectNumberMulit += totallevel * HarmonyRenewEffectMulti;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.SPIRIT_RITUAL_KEY, false).EffectNumberMulit += totallevel * HarmonySpiritRitualEffectMulti;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.NATURE_GIFT_KEY, false).EffectNumberMulit += totallevel * HarmonyNatureGiftEffectMulti;
        OtherGameDataController.currentFlatHealPower += totallevel * HarmonyHealpower;
    }

    // HARMONY QUALITY
    public static void OnQualityLearnHarmony(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Only Renew gains from quality: a percentage of HarmonyQualityIncrease per quality point.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RENEW_KEY, false).EffectNumberMulit += HarmonyQualityIncrease / 100f * parentTalent.quality;
    }

    // NATURES GIFT 
    public static void OnLearnNatureGift(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Unlike Hymn and Frost Bite, these resistances are added without the factor of 100.
        InitalStatsDataController.ISM.TankFireResistance   += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.BerzerkerFireResistance  += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.RangerFireResistance    += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.HealerFireResistance    += totallevel * NatureGiftAllEleRes;

        InitalStatsDataController.ISM.TankIceResistance    += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.BerzerkerIceResistance   += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.RangerIceResistance     += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.HealerIceResistance     += totallevel * NatureGiftAllEleRes;

        InitalStatsDataController.ISM.TankLightningResistance    += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.BerzerkerLightningResistance   += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.RangerLightningResistance     += totallevel * NatureGiftAllEleRes;
        InitalStatsDataController.ISM.HealerLightningResistance     += totallevel * NatureGiftAllEleRes;

        // Also raises the Nature Gift skill definition's multiplier as a percentage, plus base
        // health regeneration for all four types.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.NATURE_GIFT_KEY, false).EffectNumberMulit += totallevel * NatureGiftEffect / 100f;
        OtherGameDataController.baseRegenTank += totallevel * NatureGiftHealthRegen;
        OtherGameDataController.baseRegenBerzerker += totallevel * NatureGiftHealthRegen;
        OtherGameDataController.baseRegenRanger += totallevel * NatureGiftHealthRegen;
        OtherGameDataController.baseRegenHealer += totallevel * NatureGiftHealthRegen;
    }

    // NATURE'S PLAGUE
    public static void OnLearnOsmosis(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Lengthens Iron Vines by the level times the constant.
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.IRON_VINES_KEY, false).duration += totallevel * OsmosisDurationBons;
    }

    // TROLL'S BLOOD
    public static void OnLearnTrollsBlood(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds heal power and raises the Restoration skill definition's multiplier, read as a
        // percentage, and its duration.
        OtherGameDataController.currentFlatHealPower += totallevel * MotherGiftHealpower;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RESTORATION_KEY, false).EffectNumberMulit += totallevel * MotherGiftEffect / 100f;
        SkillDataController.SDM.getSkillByKey(Character.characterKeyConst.RESTORATION_KEY, false).duration += totallevel * MotherGiftDuration;
    }


    #endregion



}
