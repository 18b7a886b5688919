/*
 * Turns one artifact attribute into a change to the party's stats, adding its rolled effect into
 * shared game totals for the tank, berzerker, ranger and healer. The method first asks this
 * class's other helpers for the attribute's real min/max range, with any enhancement on the saved
 * artifact already included. It reduces that range and the quality to one effect number, then
 * walks a long if/else-if chain on attributeType in which at most one branch runs; a type that
 * matches no branch changes nothing. The targets are static totals on OtherGameDataController,
 * fields on the shared InitalStatsDataController.ISM instance, skill records from
 * SkillDataController.SDM and talents from TalentDataController.TDM. Every branch adds to or
 * subtracts from those values and nothing here resets them, so applying the same attribute twice
 * counts it twice.
 */
using UnityEngine;

public partial class AttributesManager : MonoBehaviour {
    /// <summary>
    /// Applies one attribute's effect and returns nothing. isBase picks which attribute definition
    /// feeds the enhancement lookup. isWeaponEleDmg swaps the range-based effect for one derived
    /// from the artifact's weapon damage. savedAttribute can supply the refId for SKILL_LEVEL and
    /// TALENT_LEVEL. addedType and talentMasterMinMaxOverride are only passed on to
    /// getAttributeRealMINMAX, and the override defaults to -9999f. tier defaults to 1 and isBase
    /// to true, so a caller that passes only an attribute and a quality gets the base-definition
    /// path.
    /// </summary>
    public void applyAttributBonustoChar(ArtifactAttribute attribute, int quality, int tier=1, bool isBase=true, bool isWeaponEleDmg= false, ArtifactSaveAttribute savedAttribute = null, Artifact artifact = null, ArtifactSaveInfo saveInfo = null, ArtifactAttribute.AddedType addedType = ArtifactAttribute.AddedType.AUGMENTATION, float talentMasterMinMaxOverride = -9999f){

        // Looks up the base definition that shares this attribute's type. It is used only for the
        // enhancement lookup below, never to pick a branch, which is always chosen from the passed
        // attribute's own attributeType.
        ArtifactAttribute ba = getBaseAttributByType(attribute.attributeType);
        // When the caller marks the attribute as not a base one, the passed attribute itself
        // replaces the looked-up base definition. The enhancement lookup then reads the custom
        // attribute's own data instead of the shared template for its type.
        if (!isBase) {
            ba = attribute;
        }

        // The enhancement percentage is not applied in this method. It is passed into
        // getAttributeRealMINMAX as its last argument, so the min and max returned there already
        // carry it, and the effect below needs no further enhancement step.
        float enhancedPercentage = getAttributeEnhancedEffect(saveInfo, ba);
        
        // Quality is copied unchanged. This copy feeds the range, the quality delta and the
        // weapon-element override near the top. The weapon-element branch near the end of the
        // chain reads the quality parameter directly, which holds the same value.
        int actualQuality = quality;

        // The result is a two-element array: index 0 holds the minimum and index 1 the maximum of
        // the attribute's roll range. Every optional argument is passed through, so tier,
        // base-versus-custom, the saved roll, the artifact, the way the attribute was added and
        // the override can all shift the range before quality is applied.
        float[] newMinMax = getAttributeRealMINMAX(attribute, actualQuality, tier, isBase, isWeaponEleDmg, savedAttribute, artifact, saveInfo, addedType, talentMasterMinMaxOverride, enhancedPercentage);

        float attributeMin = newMinMax[0];
        float attributeMax = newMinMax[1];


        // Derives one effect value for this quality from the min/max pair. The value stays in the
        // attribute's own units: for a percentage-style type a result of 15 means 15 percent, and
        // for a flat type it is the raw amount. Each branch below decides which by either dividing
        // it by 100 or adding it as it is.
        float deltaEffect = ArtifactDataController.getQualityDeltaFloat(attributeMin, attributeMax, actualQuality);


        //weapon ele dmg
        if (isWeaponEleDmg) {
            // When the caller flags weapon elemental damage, the range-based value is overwritten
            // by one computed from the artifact's weapon damage. The replacement then flows into
            // whichever branch matches the type below, not only the WEAPONELE branches further
            // down.
            deltaEffect = getTotalElementalDamageByWeaponDamage(attribute, actualQuality, artifact);
        }


        if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_DAMAGE_PERCENT)
        {
            // Percent to fraction: an effect of 25 becomes 0.25 and is added to the tank's damage
            // multiplier total. Bonuses of the same kind stack additively, so two 25 percent
            // attributes add 0.5 in all rather than compounding to 0.5625.
            float multiAmount = deltaEffect / 100f;
            OtherGameDataController.currentTankDamageMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT)
        {
            // Flat HP is added without scaling, so an effect of 120 raises the tank's base max HP
            // by exactly 120. The percent HP multiplier in the next branch is a separate total and
            // does not touch this one.
            OtherGameDataController.baseMaxHPTank += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT) {
            float multiAmount = deltaEffect / 100f;
            // An effect of 10 adds 0.10 to the tank's HP multiplier total, kept apart from the
            // flat base HP above.
            OtherGameDataController.currentTankHPMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_CRIT_CHANCE)
        {
            // Crit chance is kept as a fraction, so an effect of 5 becomes 0.05. Flat crit chance
            // attributes and the INCREASE_ALL_CRIT_CHANCE branch feed this same field.
            OtherGameDataController.baseCritChanceTank += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_CRIT_DAMAGE)
        {
            // The crit damage multiplier takes the effect as a fraction: 30 adds 0.30.
            OtherGameDataController.baseCritDamangeMultiTank += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ATT_SPD_PERCENT)
        {
            // Tank attack speed is scaled to a fraction before it is added: 12 becomes 0.12.
            OtherGameDataController.currentTankAttackSpdMulti += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_REGEN_FLAT)
        {
            // Flat regen is added without scaling, unlike the percent regen branch just below,
            // which scales first.
            OtherGameDataController.baseRegenTank += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_REGEN_PERCENT)
        {
            // Regen percent goes into a multiplier separate from the flat regen base above, scaled
            // by 1/100.
            OtherGameDataController.currentTankRegenMulit += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE)
        {
            // Block chance is stored as a fraction: an effect of 4 adds 0.04.
            // MAXIMUM_ALL_BLOCK_CHANCE raises a separate global MAX_BLOCK_CHANCE total rather than
            // this per-class value.
            OtherGameDataController.baseBlockChanceTank += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_DODGECHANCE)
        {
            // Dodge chance uses the same fraction scale as block chance: 3 becomes 0.03 added to
            // the tank's base.
            OtherGameDataController.baseDodgeChanceTank += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_TANK_DAMAGE_TAKEN)
        {
            // DECREASE types subtract. An effect of 10 lowers TankDamageTakenPercent by 0.10.
            // TANK_DMG_TAKEN_PERCENT below adds to the same field with the same scale, so the two
            // types move it in opposite directions.
            OtherGameDataController.TankDamageTakenPercent -= deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.TANK_ELE_DMG_FLAT) {
            // One effect value is added to three element bases at once. An effect of 8 gives the
            // tank +8 fire, +8 ice and +8 lightning damage. Nemesis and physical damage are not
            // included in this type.
            OtherGameDataController.baseFireDamageTank += deltaEffect;
            OtherGameDataController.baseIceDamageTank += deltaEffect;
            OtherGameDataController.baseLightningDamageTank += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.TANK_DMG_TAKEN_PERCENT)
        {
            // Adds rather than subtracts, so a positive effect raises the tank's damage-taken
            // share: 10 adds 0.10.
            OtherGameDataController.TankDamageTakenPercent += deltaEffect / 100f;
        }

        //BERZERKER STRAT
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_DAMAGE_FLAT)
        {
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_DAMAGE_PERCENT)
        {
            float multiAmount = deltaEffect / 100f;
            // The berzerker damage multiplier is scaled to a fraction before it is added, the same
            // way as the tank's.
            OtherGameDataController.currentBerzerkerDamageMulti += multiAmount;
        } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_HP_FLAT)
        {
            // Raw flat HP for the berzerker: 200 adds 200 to its base max HP.
            OtherGameDataController.baseMaxHPBerzerker += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_HP_PERCENT){
            float multiAmount = deltaEffect / 100f;
            // Berzerker HP multiplier, effect divided by 100 before adding.
            OtherGameDataController.currentBerzerkerHPMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_CRIT_CHANCE)
        {
            // Berzerker crit chance as a fraction: 6 adds 0.06.
            OtherGameDataController.baseCritChanceBerzerker += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_BERZERKER_CRIT_CHANCE)
        {
            // The berzerker is the only class with a dedicated crit-chance decrease type. It
            // subtracts the same fraction that the increase type adds, so one of each with equal
            // effect cancels out.
            OtherGameDataController.baseCritChanceBerzerker -= deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_CRIT_DAMAGE)
        {
            // Berzerker crit damage multiplier, scaled by 1/100.
            OtherGameDataController.baseCritDamangeMultiBerzerker += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ATT_SPD_PERCENT)
        {
            // Berzerker attack speed multiplier, fraction scale.
            OtherGameDataController.currentBerzerkerAttackSpdMulti += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_REGEN_FLAT)
        {
            // Berzerker flat regen, added as the raw effect.
            OtherGameDataController.baseRegenBerzerker += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_REGEN_PERCENT)
        {
            // Berzerker regen multiplier, fraction scale.
            OtherGameDataController.currentBerzerkerRegenMulit += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_BLOCKCHANCE)
        {
            // Berzerker block chance, fraction scale.
            OtherGameDataController.baseBlockChanceBerzerker += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_DODGECHANCE)
        {
            // Berzerker dodge chance, fraction scale.
            OtherGameDataController.baseDodgeChanceBerzerker += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_BERZERKER_DAMAGE_TAKEN)
        {
            // Subtracts the scaled effect from the berzerker's damage-taken share: 15 lowers it by
            // 0.15.
            OtherGameDataController.BerzerkerDamageTakenPercent -= deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.BERZERKER_ELE_DMG_FLAT)
        {
            // The same raw effect is added to the berzerker's fire, ice and lightning bases, with
            // nemesis left unchanged.
            OtherGameDataController.baseFireDamageBerzerker += deltaEffect;
            OtherGameDataController.baseIceDamageBerzerker += deltaEffect;
            OtherGameDataController.baseLightningDamageBerzerker += deltaEffect;
        }

        //RANGER STRAT
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_DAMAGE_FLAT)
        {
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_DAMAGE_PERCENT)
        {
            float multiAmount = deltaEffect / 100f;
            // The ranger damage multiplier gains the effect divided by 100.
            OtherGameDataController.currentRangerDamageMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_HP_FLAT)
        {
            // Ranger flat max HP, raw effect.
            OtherGameDataController.baseMaxHPRanger += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_HP_PERCENT)
        {
            float multiAmount = deltaEffect / 100f;
            // Ranger HP multiplier, fraction scale.
            OtherGameDataController.currentRangerHPMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_CRIT_CHANCE)
        {
            // Ranger crit chance, stored as a fraction.
            OtherGameDataController.baseCritChanceRanger += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_CRIT_DAMAGE)
        {
            // Ranger crit damage multiplier, fraction scale.
            OtherGameDataController.baseCritDamangeMultiRanger += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ATT_SPD_PERCENT)
        {
            // Ranger attack speed multiplier, fraction scale.
            OtherGameDataController.currentRangerAttackSpdMulti += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_REGEN_FLAT)
        {
            // Ranger flat regen, raw effect.
            OtherGameDataController.baseRegenRanger += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_REGEN_PERCENT)
        {
            // Ranger regen multiplier, fraction scale.
            OtherGameDataController.currentRangerRegenMulit += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_BLOCKCHANCE)
        {
            // Ranger block chance, fraction scale.
            OtherGameDataController.baseBlockChanceRanger += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_DODGECHANCE)
        {
            // Ranger dodge chance, fraction scale.
            OtherGameDataController.baseDodgeChanceRanger += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_RANGER_DAMAGE_TAKEN)
        {
            // Lowers the ranger's damage-taken share by the scaled effect.
            OtherGameDataController.RangerDamageTakenPercent -= deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.RANGER_ELE_DMG_FLAT)
        {
            // Raw effect is added to the ranger's fire, ice and lightning bases together.
            OtherGameDataController.baseFireDamageRanger += deltaEffect;
            OtherGameDataController.baseIceDamageRanger += deltaEffect;
            OtherGameDataController.baseLightningDamageRanger += deltaEffect;
        }

        //HEALER STRAT
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_DAMAGE_FLAT)
        {
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_DAMAGE_PERCENT)
        {
            float multiAmount = deltaEffect / 100f;
            // Healer damage multiplier, effect divided by 100.
            OtherGameDataController.currentHealerDamageMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_HP_FLAT)
        {
            // Healer flat max HP, raw effect.
            OtherGameDataController.baseMaxHPHealer += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_HP_PERCENT)
        {
            float multiAmount = deltaEffect / 100f;
            // Healer HP multiplier, fraction scale.
            OtherGameDataController.currentHealerHPMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_CRIT_CHANCE)
        {
            // Healer crit chance for attacks, as a fraction. The heal crit chance in
            // CRITICAL_HEAL_CHANCE is a separate total, healSpellCritChance.
            OtherGameDataController.baseCritChanceHealer += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_CRIT_DAMAGE)
        {
            // Healer crit damage multiplier, fraction scale.
            OtherGameDataController.baseCritDamangeMultiHealer += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ATT_SPD_PERCENT)
        {
            // Healer attack speed multiplier. Cast speed is a different total,
            // healerCastSpeedMulti, set by INCREASE_CASTSPD_PERCENT.
            OtherGameDataController.currentHealerAttackSpdMulti += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_REGEN_FLAT)
        {
            // Healer flat regen, raw effect.
            OtherGameDataController.baseRegenHealer += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_REGEN_PERCENT)
        {
            // Healer regen multiplier, fraction scale.
            OtherGameDataController.currentHealerRegenMulit += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_BLOCKCHANCE)
        {
            // Healer block chance, fraction scale.
            OtherGameDataController.baseBlockChanceHealer += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_DODGECHANCE)
        {
            // Healer dodge chance, fraction scale.
            OtherGameDataController.baseDodgeChanceHealer += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_HEALER_DAMAGE_TAKEN)
        {
            // Lowers the healer's damage-taken share by the scaled effect.
            OtherGameDataController.HealerDamageTakenPercent -= deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.HEALER_ELE_DMG_FLAT)
        {
            // The healer's fire, ice and lightning bases each gain the raw effect.
            OtherGameDataController.baseFireDamageHealer += deltaEffect;
            OtherGameDataController.baseIceDamageHealer += deltaEffect;
            OtherGameDataController.baseLightningDamageHealer += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT) {  
          // Party-wide types apply one scaled value to each of the four classes. An effect of 10
          // adds 0.10 to every class's HP multiplier, the same as four single-class attributes of
          // 10 would.
          float multiAmount = deltaEffect / 100f;  
          OtherGameDataController.currentTankHPMulti += multiAmount;
          OtherGameDataController.currentBerzerkerHPMulti += multiAmount;
          OtherGameDataController.currentRangerHPMulti += multiAmount;
          OtherGameDataController.currentHealerHPMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_DAMAGE_PERCENT) {  
          // Adds the same fraction to all four class damage multipliers. These are the general
          // damage multipliers, not the per-element ones set by the *_DMG_MULTI branches.
          float multiAmount = deltaEffect / 100f;  
          OtherGameDataController.currentTankDamageMulti += multiAmount;
          OtherGameDataController.currentBerzerkerDamageMulti += multiAmount;
          OtherGameDataController.currentRangerDamageMulti += multiAmount;
          OtherGameDataController.currentHealerDamageMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_CHANCE){
          // The local is named multiAmount but holds a chance fraction. An effect of 5 adds 0.05
          // to each class's base crit chance.
          float multiAmount = deltaEffect / 100f;  
          OtherGameDataController.baseCritChanceTank += multiAmount;
          OtherGameDataController.baseCritChanceBerzerker += multiAmount;
          OtherGameDataController.baseCritChanceRanger += multiAmount;
          OtherGameDataController.baseCritChanceHealer += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_DAMANGE)
        {
            // Each class's crit damage multiplier gains the scaled effect.
            float multiAmount = deltaEffect / 100f;
            OtherGameDataController.baseCritDamangeMultiTank += multiAmount;
            OtherGameDataController.baseCritDamangeMultiBerzerker += multiAmount;
            OtherGameDataController.baseCritDamangeMultiRanger += multiAmount;
            OtherGameDataController.baseCritDamangeMultiHealer += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_HEALING_RECEIVED)
        {
            // Healing received for all four classes rises by the effect divided by 100.
            float multiAmount = deltaEffect / 100f;
            OtherGameDataController.TankHealReceivePercent += multiAmount;
            OtherGameDataController.BerzerkerHealReceivePercent += multiAmount;
            OtherGameDataController.RangerHealReceivePercent += multiAmount;
            OtherGameDataController.HealerHealReceivePercent += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_ALL_DAMAGE_TAKEN)
        {
            // Subtracts the scaled effect from every class's damage-taken share. An effect of 8
            // lowers each by 0.08, matching what the four single-class DECREASE types would do
            // together.
            float multiAmount = deltaEffect / 100f;
            OtherGameDataController.TankDamageTakenPercent -= multiAmount;
            OtherGameDataController.BerzerkerDamageTakenPercent -= multiAmount;
            OtherGameDataController.RangerDamageTakenPercent -= multiAmount;
            OtherGameDataController.HealerDamageTakenPercent -= multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT)
        {
            // Flat heal power is added unscaled to a single shared total, not a per-class one.
            OtherGameDataController.currentFlatHealPower += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT)
        {
            // The heal power multiplier takes the effect as a fraction.
            OtherGameDataController.currentHealPowerMulti += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT)
        {
            // Healer max mana is raised by the raw effect. The percent variant below feeds a
            // separate multiplier.
            OtherGameDataController.healerMaxMana += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT)
        {
            // The mana multiplier gains the effect divided by 100.
            OtherGameDataController.healerMaxManaMulti += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MANA_COST_OF_SPELL)
        {
            // The effect is added to the global mana cost multiplier after scaling. Whether spells
            // get cheaper or dearer depends on the sign of the effect from the attribute's range:
            // −10 lowers it by 0.10 and +10 raises it.
            OtherGameDataController.globalManaCostMulti += deltaEffect / 100f;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ATTKSPD_PERCENT)
        {
            float multiAmount = deltaEffect / 100f;
            // All four attack speed multipliers gain the same fraction. The order of the four
            // lines does not matter, since each touches a different field.
            OtherGameDataController.currentTankAttackSpdMulti += multiAmount;
            OtherGameDataController.currentBerzerkerAttackSpdMulti += multiAmount;
            OtherGameDataController.currentHealerAttackSpdMulti += multiAmount;
            OtherGameDataController.currentRangerAttackSpdMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT)
        {
            // Only the healer has a cast speed multiplier, and it is scaled by 1/100.
            OtherGameDataController.healerCastSpeedMulti += deltaEffect / 100f;
        }
        else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT) {
          // Flat HP is added raw to each class: 50 gives every class +50 base max HP.
          OtherGameDataController.baseMaxHPTank += deltaEffect;
          OtherGameDataController.baseMaxHPBerzerker += deltaEffect;
          OtherGameDataController.baseMaxHPRanger += deltaEffect;
          OtherGameDataController.baseMaxHPHealer += deltaEffect;
        }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT) {
          // Each class's flat regen base gains the raw effect.
          OtherGameDataController.baseRegenTank += deltaEffect;
          OtherGameDataController.baseRegenBerzerker += deltaEffect;
          OtherGameDataController.baseRegenRanger += deltaEffect;
          OtherGameDataController.baseRegenHealer += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT) {
                    float multiAmount = deltaEffect / 100f;
                    // The shield strength multiplier is shared by the whole party and scaled by
                    // 1/100.
                    OtherGameDataController.currentShieldDoneMulti += multiAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_DURATION) {
                    // Shield duration is extended by the raw effect, with no percent scaling.
                    float flatAmount = deltaEffect;
                    OtherGameDataController.bonusShieldDruation += flatAmount;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ELE_RESISTS)
        {
            // Resistances are added as raw points, not divided by 100, and they live on the shared
            // ISM instance rather than on OtherGameDataController. This type covers fire, ice and
            // lightning for all four classes, twelve fields in all, and leaves physical and
            // nemesis alone.
            InitalStatsDataController.ISM.TankFireResistance += deltaEffect;
            InitalStatsDataController.ISM.BerzerkerFireResistance += deltaEffect;
            InitalStatsDataController.ISM.RangerFireResistance += deltaEffect;
            InitalStatsDataController.ISM.HealerFireResistance += deltaEffect;
            InitalStatsDataController.ISM.TankIceResistance += deltaEffect;
            InitalStatsDataController.ISM.BerzerkerIceResistance += deltaEffect;
            InitalStatsDataController.ISM.RangerIceResistance += deltaEffect;
            InitalStatsDataController.ISM.HealerIceResistance += deltaEffect;
            InitalStatsDataController.ISM.TankLightningResistance += deltaEffect;
            InitalStatsDataController.ISM.BerzerkerLightningResistance += deltaEffect;
            InitalStatsDataController.ISM.RangerLightningResistance += deltaEffect;
            InitalStatsDataController.ISM.HealerLightningResistance += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_RES){
          // ALL_RES is wider than INCREASE_ALL_ELE_RESISTS: it also adds physical and nemesis, so
          // each of the four classes gains the raw effect in five resistances, twenty fields in
          // all.
          InitalStatsDataController.ISM.TankPhysicalResistance += deltaEffect;
          InitalStatsDataController.ISM.BerzerkerPhysicalResistance += deltaEffect;
          InitalStatsDataController.ISM.RangerPhysicalResistance += deltaEffect;
          InitalStatsDataController.ISM.HealerPhysicalResistance += deltaEffect;
          InitalStatsDataController.ISM.TankFireResistance += deltaEffect;
          InitalStatsDataController.ISM.BerzerkerFireResistance += deltaEffect;
          InitalStatsDataController.ISM.RangerFireResistance += deltaEffect;
          InitalStatsDataController.ISM.HealerFireResistance += deltaEffect;
          InitalStatsDataController.ISM.TankIceResistance += deltaEffect;
          InitalStatsDataController.ISM.BerzerkerIceResistance += deltaEffect;
          InitalStatsDataController.ISM.RangerIceResistance += deltaEffect;
          InitalStatsDataController.ISM.HealerIceResistance += deltaEffect;
          InitalStatsDataController.ISM.TankLightningResistance += deltaEffect;
          InitalStatsDataController.ISM.BerzerkerLightningResistance += deltaEffect;
          InitalStatsDataController.ISM.RangerLightningResistance += deltaEffect;
          InitalStatsDataController.ISM.HealerLightningResistance += deltaEffect;
          InitalStatsDataController.ISM.TankNemesisResistance += deltaEffect;
          InitalStatsDataController.ISM.BerzerkerNemesisResistance += deltaEffect;
          InitalStatsDataController.ISM.RangerNemesisResistance += deltaEffect;
          InitalStatsDataController.ISM.HealerNemesisResistance += deltaEffect;
        }
        else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_BLOCK_CHANCE) {
                    float chanced = deltaEffect / 100f;
                    // Block chance for every class gains the effect as a fraction. The global
                    // MAX_BLOCK_CHANCE total is not touched here.
                    OtherGameDataController.baseBlockChanceTank += chanced;
                    OtherGameDataController.baseBlockChanceBerzerker += chanced;
                    OtherGameDataController.baseBlockChanceRanger += chanced;
                    OtherGameDataController.baseBlockChanceHealer += chanced;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE) {
                    float chanced = deltaEffect / 100f;
                    // Every class's dodge chance rises by the same fraction.
                    OtherGameDataController.baseDodgeChanceTank += chanced;
                    OtherGameDataController.baseDodgeChanceBerzerker += chanced;
                    OtherGameDataController.baseDodgeChanceRanger += chanced;
                    OtherGameDataController.baseDodgeChanceHealer += chanced;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SHADE_ACTIVATION_CD) {
                    float amount = deltaEffect;
                    // The cooldown is kept as an integer, so the effect is rounded with
                    // Mathf.RoundToInt, which sends halves to the even neighbour: 2.5 gives 2, 3.5
                    // gives 4, 1.4 gives 1.
                    OtherGameDataController.SHADE_ACTIVATION_CD += Mathf.RoundToInt(amount);

                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SHADE_REGEN_AMOUNT_MULTI) {
                    float amount = deltaEffect / 100f;
                    // The shade regen multiplier takes the effect divided by 100.
                    OtherGameDataController.SHADE_REGEN_AMOUNT_MULTI += amount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SPIRIT_RITUAL_STACK) {
                    float amount = deltaEffect;
                    // The max stack count is an integer, so the effect is rounded before it is
                    // added: 1.6 gives 2.
                    OtherGameDataController.SPIRIT_RITUAL_MAX_STACK += Mathf.RoundToInt(amount);
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_FLAT_LIFE_ON_HIT) {
                    float amount = deltaEffect;
                    // Life gained per attack is a flat amount added raw to each of the four
                    // classes.
                    OtherGameDataController.TankFlatLifeOnAttack += amount;
                    OtherGameDataController.BerzerkerFlatLifeOnAttack += amount;
                    OtherGameDataController.RangerFlatLifeOnAttack += amount;
                    OtherGameDataController.HealerFlatLifeOnAttack += amount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MUTATE_ARROW) {
                    // Adds exactly one arrow whatever the rolled effect is, unlike
                    // INCREASE_RAPID_SHOT_ARROW below, which adds the rounded effect.
                    OtherGameDataController.RapidShotArrow += 1;

                }else      if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_ARROW) {
                    float amount = deltaEffect;
                    // The arrow count is an integer: an effect of 1.5 rounds to 2 and 0.5 rounds
                    // to 0.
                    OtherGameDataController.RapidShotArrow += Mathf.RoundToInt(amount);
                } else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.MUTATE_BLOCK_CHANCE) {
                    float amount = deltaEffect;
                    OtherGameDataController.baseBlockChanceTank += 0.02f;
                } else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.MUTATE_EXP) {
                    float amount = deltaEffect;
                    // MUTATE_EXP and EXP_MULTI further down both add to expMulti with the same
                    // scale, so either type with an effect of 20 raises it by 0.20.
                    OtherGameDataController.expMulti += amount / 100f;

                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.MUTATE_GOLD) {
                    float amount = deltaEffect;
                    // Shares goldMulti with GOLD_MULTI and scales the same way.
                    OtherGameDataController.goldMulti += amount / 100f;

                }else      if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_DROP_RATE) {
                    float amount = deltaEffect;
                    // The drop rate multiplier gains the effect divided by 100.
                    OtherGameDataController.dropRateMulti += amount / 100f;
                } else      if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_AURA_EFFECT)
                {
                    float amount = deltaEffect;
                    // A single effectiveness total covers every aura: 10 adds 0.10.
                    OtherGameDataController.AllAuraEffectiveness += amount / 100f;

                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_AURA_MANA_RESERVE_PERCENTAGE)
                {
                    float amount = deltaEffect;
                    // Subtracts, so a positive effect lowers the aura mana reduction total: 15
                    // takes 0.15 off it.
                    OtherGameDataController.AuraManaReudctionPercent -= amount / 100f;

                } else      if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_CHAOS_STRIKE_DAMAGE) {
                    float amount = deltaEffect;
                    // Chaos strike bonus damage rises by the effect divided by 100.
                    OtherGameDataController.ChaosStrikeBonusDamage += amount / 100f;
                } else      if (attribute.attributeType == ArtifactAttribute.AttriubteType.SHIELD_BASH_DAMAGE) {
                    float amount = deltaEffect;
                    // Shield bash bonus damage, fraction scale.
                    OtherGameDataController.ShiledBashBonusDamamge += amount / 100f;
                } else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.LEADERSHIP_EFFECT) {
                    float amount = deltaEffect;
                    // The leadership effect total gains the effect divided by 100.
                    OtherGameDataController.LeadershipEffect += amount / 100f;
                } else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.INFECTED_ARMOR_DAMAGE) {
                    float amount = deltaEffect;
                    // Infected armor damage, fraction scale.
                    OtherGameDataController.InfectedArmorDamage += amount / 100f;
                } else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_DAMAGE) {
                    float amount = deltaEffect;
                    // Rapid shot bonus damage, fraction scale. The arrow count is handled by
                    // separate types.
                    OtherGameDataController.RapidShotBonusDamage += amount / 100f;
                }
                //PRIST STRAT
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_LESS_HEAL_EFFECT) {
                    float amount = deltaEffect;
                    // The effect multiplier is changed on the skill record returned by the lookup,
                    // so the change is seen by everything that reads that record. The result is
                    // used without a null check, so a skill must exist under this fixed key or the
                    // call throws a NullReferenceException.
                    SkillDataController.SDM.getSkillByKey("LESSER_HEAL", false).EffectNumberMulit += amount / 100f;

                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RADIANT_HEAL_EFFECT) {
                    float amount = deltaEffect;
                    // Same pattern for the radiant heal skill record: the effect divided by 100 is
                    // added to its effect multiplier.
                    SkillDataController.SDM.getSkillByKey("RADIANT_HEAL", false).EffectNumberMulit += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.AMPLE_HEAL_EFFECT) {
                    float amount = deltaEffect;
                    // Ample heal skill multiplier, fraction scale, fixed key.
                    SkillDataController.SDM.getSkillByKey("AMPLE_HEAL", false).EffectNumberMulit += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CLEANSING_RAY_EFFECT) {
                    float amount = deltaEffect;
                    // Cleansing ray skill multiplier, fraction scale.
                    SkillDataController.SDM.getSkillByKey("CLEANSING_RAY", false).EffectNumberMulit += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.JUDGEMENT_DAMAGE) {
                    float amount = deltaEffect;
                    // Unlike the skill-effect branches around it, this bonus lives on the ISM
                    // instance rather than on a skill record.
                    InitalStatsDataController.ISM.JUDGEMENT_BONUS_DMG += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.RADIANT_HEAL_MANA_COST_FLAT) {
                    float amount = deltaEffect;
                    // manaCost is changed by a rounded integer: an effect of −3.4 lowers it by 3
                    // and −3.5 lowers it by 4.
                    SkillDataController.SDM.getSkillByKey("RADIANT_HEAL", false).manaCost += Mathf.RoundToInt(amount);
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RENEW_EFFECT) {
                    float amount = deltaEffect;
                    // Both renew-effect types touch the same multiplier; the decrease branch below
                    // subtracts the same scaled amount.
                    SkillDataController.SDM.getSkillByKey("RENEW", false).EffectNumberMulit += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_RENEW_EFFECT) {
                    float amount = deltaEffect;
                    // Subtracts the fraction, so a decrease of 10 cancels an increase of 10.
                    SkillDataController.SDM.getSkillByKey("RENEW", false).EffectNumberMulit -= amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RENEW_COOLDOWN) {
                    float amount = deltaEffect;
                    // The cooldown changes by the raw effect with no scaling, so an effect of 2
                    // adds 2 to baseCooldownWhenUsed.
                    SkillDataController.SDM.getSkillByKey("RENEW", false).baseCooldownWhenUsed += amount;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_RENEW_COOLDOWN) {
                    float amount = deltaEffect;
                    // Subtracts the raw effect from the same cooldown that the increase type
                    // raises.
                    SkillDataController.SDM.getSkillByKey("RENEW", false).baseCooldownWhenUsed -= amount;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_MANA_REGEN_PERCENT) {
                    float amount = deltaEffect;
                    // Three mana regen types share healerManaRegenPS. The two percent types add or
                    // subtract effect/100, while MANA_REGEN_FLAT adds the raw effect, so 10
                    // percent changes it by 0.10 and 10 flat by 10.
                    OtherGameDataController.healerManaRegenPS += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_MANA_REGEN_PERCENT) {
                    float amount = deltaEffect;
                    // Subtracts the scaled effect from the same per-second mana regen total.
                    OtherGameDataController.healerManaRegenPS -= amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MANA_REGEN_FLAT) {
                    float amount = deltaEffect;
                    // The flat type adds the raw effect with no division.
                    OtherGameDataController.healerManaRegenPS += amount;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE) {
                    float chanced = deltaEffect / 100f;
                    // Chance to crit on heal spells, stored as a fraction: 4 becomes 0.04.
                    OtherGameDataController.healSpellCritChance += chanced;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI) {
                    float amount = deltaEffect;
                    // Heal crit multiplier, effect divided by 100.
                    OtherGameDataController.healSpellCritMulti += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALING_DEALT) {
                    float amount = deltaEffect;
                    // The healing done multiplier rises by the scaled effect. The decrease type
                    // below subtracts the same amount.
                    OtherGameDataController.currentHealingDoneMulti += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECREASE_HEALING_DEALT) {
                    float amount = deltaEffect;
                    // Lowers the healing done multiplier by effect/100.
                    OtherGameDataController.currentHealingDoneMulti -= amount / 100f;
                }else if (attribute.attributeType == ArtifactAttribute.AttriubteType.POISON_DAMAGE) {
                    float amount = deltaEffect;
                    // Poison bonus damage, fraction scale.
                    OtherGameDataController.PoisonBonusDamage += amount / 100f;

                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.POISON_CHANCE) {
                    float amount = deltaEffect;
                    // Poison chance is kept as a fraction: 5 adds 0.05.
                    OtherGameDataController.POISON_CHANCE += amount/ 100f;

                }else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CATA_BONUS_DAMAGE) {
                    float amount = deltaEffect;
                    // CATA bonus damage multiplier, fraction scale.
                    OtherGameDataController.CATA_BONUS_DMG_MULTI += amount / 100f;

                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECAY_AURA_DMG) {
                    float amount = deltaEffect;
                    // Decay aura bonus damage, fraction scale.
                    OtherGameDataController.DecayAuraBonusDamage += amount / 100f;

                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.HOLY_SHIELD_ABSORBSION) {
                    float amount = deltaEffect;
                    // The holy shield multiplier gains the effect divided by 100.
                    OtherGameDataController.holyShieldMulti += amount / 100f;

                }else if (attribute.attributeType == ArtifactAttribute.AttriubteType.EXP_MULTI) {
                    float amount = deltaEffect;
                    // Same target and scale as MUTATE_EXP above.
                    OtherGameDataController.expMulti += amount / 100f;

                }else if (attribute.attributeType == ArtifactAttribute.AttriubteType.GOLD_MULTI) {
                    float amount = deltaEffect;
                    // Same target and scale as MUTATE_GOLD above.
                    OtherGameDataController.goldMulti += amount / 100f;

                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.POISON_STACK) {
                    float amount = deltaEffect;
                    // The max poison stack is an integer, so the effect is rounded first.
                    OtherGameDataController.MAX_POISON_STACK += Mathf.RoundToInt(amount);

                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.VAMPRISM_MULTI) {
                    float amount = deltaEffect;
                    // Vampirism multiplier, fraction scale.
                    OtherGameDataController.VAMPIRISM_MULTI += amount / 100f;

                }else if (attribute.attributeType == ArtifactAttribute.AttriubteType.STAR_CALL_DMG_MULTI) {
                    float amount = deltaEffect;
                    // Star call damage multiplier, fraction scale.
                    OtherGameDataController.STAR_CALL_DMG_MULTI += amount / 100f;

                }else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SMITE_DAMAGE) {
                    float amount = deltaEffect;
                    // Smite damage multiplier, fraction scale.
                    OtherGameDataController.SMITE_DMG_MULTI += amount / 100f;

                } else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.BLOSSOM_HEAL_MULTI) {
                    float amount = deltaEffect;
                    // Blossom heal multiplier, fraction scale.
                    OtherGameDataController.BLOSSOM_HEALMULTI += amount / 100f;

                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.RAPTURE_DMG_MULTI) {
                    float amount = deltaEffect;
                    // Rapture bonus damage, fraction scale.
                    OtherGameDataController.RaptureBonusDamage += amount / 100f;

                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.HOLY_SHIELD_COOLDOWN) {
                    float amount = deltaEffect;
                    // The holy shield cooldown is changed by the raw effect on its skill record,
                    // which is used without a null check.
                    SkillDataController.SDM.getSkillByKey("HOLY_SHIELD", false).baseCooldownWhenUsed += amount;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.FLAT_SKILL_COOLDOWN) {
                    float amount = deltaEffect;
                    // The skill key comes from the attribute's own refId, never from
                    // savedAttribute, unlike SKILL_LEVEL and TALENT_LEVEL. The lookup is checked
                    // for null, so an unknown refId changes nothing. The lookup runs twice, once
                    // for the check and once to apply.
                    if (SkillDataController.SDM.getSkillByKey(attribute.refId, false) != null)
                    {
                        SkillDataController.SDM.getSkillByKey(attribute.refId, false).baseCooldownWhenUsed += amount;
                    }
                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.SIPHON_LIFE_DAMAGE) {
                    float amount = deltaEffect;
                    // Siphon life bonus damage, fraction scale.
                    OtherGameDataController.SiphonLifeBonusDamage += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_SHADOW_RIPPLE_EFFECT) {
                    float amount = deltaEffect;
                    // Shadow ripple skill multiplier, fraction scale, fixed key.
                    SkillDataController.SDM.getSkillByKey("SHADOW_RIPPLE", false).EffectNumberMulit += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SPIRIT_ORB_STACK) {
                    float amount = deltaEffect;
                    // The spirit orb stack limit is an integer: the effect is rounded before it is
                    // added.
                    OtherGameDataController.MAX_SPIRIT_ORB_STACK += Mathf.RoundToInt(amount);
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SPIRIT_ORB_DURATION) {
                    float amount = deltaEffect;
                    // Spirit orb duration gains the raw effect, with no division.
                    OtherGameDataController.SPIRIT_ORB_DURATION += amount;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SPIRIT_ORB_EFFECT) {
                    float amount = deltaEffect;
                    // Spirit orb effect bonus, fraction scale.
                    OtherGameDataController.SPIRIT_ORB_EFFECT_BONUS += amount / 100f;
                } else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_FLASH_HEAL_EFFECT) {
                    float amount = deltaEffect;
                    // Flash heal skill multiplier, fraction scale.
                    SkillDataController.SDM.getSkillByKey("FLASH_HEAL", false).EffectNumberMulit += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.FLASH_HEAL_CD) {
                    float amount = deltaEffect;
                    // The flash heal cooldown changes by the raw effect.
                    SkillDataController.SDM.getSkillByKey("FLASH_HEAL", false).baseCooldownWhenUsed += amount;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.NATURE_GIFT_EFFECT) {
                    float amount = deltaEffect;
                    // Nature gift skill multiplier, fraction scale.
                    SkillDataController.SDM.getSkillByKey("NATURE_GIFT", false).EffectNumberMulit += amount / 100f;
                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.SPIRIT_RITUAL_EFFECT) {
                    float amount = deltaEffect;
                    // Spirit ritual skill multiplier. Its max stack is a separate total, set by
                    // SPIRIT_RITUAL_STACK.
                    SkillDataController.SDM.getSkillByKey("SPIRIT_RITUAL", false).EffectNumberMulit += amount / 100f;

                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.RENEW_DURATION) {
                    float amount = deltaEffect;
                    // Renew and banish durations take the raw effect: an effect of 2 adds 2 to
                    // duration.
                    SkillDataController.SDM.getSkillByKey("RENEW", false).duration += amount;
                }else if (attribute.attributeType == ArtifactAttribute.AttriubteType.BANISH_DURATION) {
                    float amount = deltaEffect;
                    // Banish duration, raw effect, fixed key.
                    SkillDataController.SDM.getSkillByKey("BANISH", false).duration += amount;

                }else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.SALVATION_DURATION) {
                    float amount = deltaEffect;
                    // Unlike the renew and banish durations above, this effect is divided by 100
                    // first: an effect of 20 adds 0.2 to the salvation skill's duration.
                    SkillDataController.SDM.getSkillByKey("SALVATION", false).duration += amount / 100f;
                } else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ANGELIC_INFUSTION_DURATION) {
                    float amount = deltaEffect;
                    // Also divided by 100 before it is added to the angelic infusion duration.
                    SkillDataController.SDM.getSkillByKey("ANGELIC_INFUSION", false).duration += amount / 100f;
                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.ABUNDANT_GROWTH_CHANCE) {
                    float amount = deltaEffect;
                    // The mana restore chance is a fraction on the ISM instance: 5 adds 0.05.
                    InitalStatsDataController.ISM.ABUNDANT_GROWTH_MANA_RESTORE_CHANCE+= amount / 100f;
                }else  if (attribute.attributeType == ArtifactAttribute.AttriubteType.TYPHOON_EFFECT) {
                    float amount = deltaEffect;
                    // Typhoon effect on the ISM instance, fraction scale.
                    InitalStatsDataController.ISM.TYPHOON_EFFECT += amount / 100f;
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.AOE_RADIUS) {
                    float amount = deltaEffect;
                    // AOE radius multiplier on the ISM instance, fraction scale.
                    InitalStatsDataController.ISM.aoeRadiusMulti += amount / 100f;
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.AOE_EFFECT) {
                    float amount = deltaEffect;
                    // AOE effect multiplier on the ISM instance, fraction scale.
                    InitalStatsDataController.ISM.aoeEffectMulti += amount / 100f;
                }else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.RESTORATION_TOTEM_EFFECT) {
                    float amount = deltaEffect;
                    // Restoration totem skill multiplier, fraction scale.
                    SkillDataController.SDM.getSkillByKey("RESTORATION_TOTEM", false).EffectNumberMulit += amount / 100f;
                } else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_CONJURATION) {
                    float amount = deltaEffect;
                    // Talent quality is an integer, so the effect is rounded. The talent found by
                    // this fixed key is used without a null check and must exist, or the call
                    // throws.
                    TalentDataController.TDM.FindTalentByKey("CONJURATION").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_ECLIPSE) {
                    float amount = deltaEffect;
                    // Raises the ECLIPSE talent's quality by the rounded effect.
                    TalentDataController.TDM.FindTalentByKey("ECLIPSE").quality += Mathf.RoundToInt(amount);
                }else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_HARMONY) {
                    float amount = deltaEffect;
                    // HARMONY talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("HARMONY").quality += Mathf.RoundToInt(amount);
                }else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_POSION) {
                    float amount = deltaEffect;
                    // The enum member is spelled POSION while the talent key is POISON; the lookup
                    // uses the key as written here.
                    TalentDataController.TDM.FindTalentByKey("POISON").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_RAPID_SHOT) {
                    float amount = deltaEffect;
                    // RAPID_SHOT talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("RAPID_SHOT").quality += Mathf.RoundToInt(amount);
                }else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_RESILIENCE) {
                    float amount = deltaEffect;
                    // RESILIENCE talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("RESILIENCE").quality += Mathf.RoundToInt(amount);
                }else   if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_PATH_OF_LIGHT) {
                    float amount = deltaEffect;
                    // PATH_OF_LIGHT talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("PATH_OF_LIGHT").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_STRENGTHEN) {
                    float amount = deltaEffect;
                    // STRENGTHEN talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("STRENGTHEN").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_SHIELD_BASH) {
                    float amount = deltaEffect;
                    // SHIELD_BASH talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("SHIELD_BASH").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_LEADERSHIP) {
                    float amount = deltaEffect;
                    // LEADERSHIP talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("LEADERSHIP").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_DARK_MAGIC) {
                    float amount = deltaEffect;
                    // DARK_MAGIC talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("DARK_MAGIC").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_DEMON_KNOWLEDGE) {
                    float amount = deltaEffect;
                    // DEMON_KNOWLEDGE talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("DEMON_KNOWLEDGE").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_OBLITERATE) {
                    float amount = deltaEffect;
                    // OBLITERATE talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("OBLITERATE").quality += Mathf.RoundToInt(amount);
                }else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TALENT_QUALITY_CHAOS_STRIKE) {
                    float amount = deltaEffect;
                    // CHAOS_STRIKE talent quality, rounded.
                    TalentDataController.TDM.FindTalentByKey("CHAOS_STRIKE").quality += Mathf.RoundToInt(amount);
                }


                else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.SKILL_LEVEL) {
                    float amount = deltaEffect;
                    // The key comes from savedAttribute when one is given and its refId is not
                    // empty, and otherwise from the attribute. A saved refId of "HOLY_SHIELD" wins
                    // over the template's, while a saved refId equal to string.Empty falls back to
                    // attribute.refId.
                    string refId = savedAttribute != null ? (savedAttribute.refId != string.Empty ? savedAttribute.refId : attribute.refId) : attribute.refId;
                    // An unknown key is skipped by this null check. The level is added to
                    // additionalLevel, leaving the skill's own level untouched.
                    if (SkillDataController.SDM.getSkillByKey(refId, false) != null)
                        SkillDataController.SDM.getSkillByKey(refId, false).additionalLevel += Mathf.RoundToInt(amount);
                }
                else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.TALENT_LEVEL) {
                    float amount = deltaEffect;
                    // Same key choice as SKILL_LEVEL: the saved refId is preferred unless it is
                    // empty.
                    string refId = savedAttribute != null ? (savedAttribute.refId != string.Empty ? savedAttribute.refId : attribute.refId) : attribute.refId;

                    // A missing talent is skipped. The rounded effect goes to bonusLevel, separate
                    // from the talent's quality.
                    if (TalentDataController.TDM.FindTalentByKey(refId) != null)
                        TalentDataController.TDM.FindTalentByKey(refId).bonusLevel += Mathf.RoundToInt(amount);
                }
                else    if (attribute.attributeType == ArtifactAttribute.AttriubteType.AURA_TALENT_LEVEL) {
                    float amount = deltaEffect;

                    // Walks every talent and gives each one whose characteristic is Aura the same
                    // rounded bonus. If no talent is an aura, nothing changes.
                    foreach (var item in TalentDataController.TDM.talentData.Talents)
                    {
                        if (item.characteristic == Talent.Characteristic.Aura)
                        {
                            // The rounding happens inside the loop, but amount does not change, so
                            // every aura talent gets the same integer.
                            item.bonusLevel += Mathf.RoundToInt(amount);
                        }
                    }
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT)
                {
                    // Per-element flat damage for the tank: the raw effect goes to one element
                    // only. Physical damage is reachable only through these per-element types, not
                    // through TANK_ELE_DMG_FLAT.
                    OtherGameDataController.basePhysicalDamageTank += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT)
                {
                    // Tank fire only. TANK_ELE_DMG_FLAT and INCREASE_ALL_FIRE_DAMAGE_FLAT feed
                    // this same base.
                    OtherGameDataController.baseFireDamageTank += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT)
                {
                    // Tank ice base, raw effect.
                    OtherGameDataController.baseIceDamageTank += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT)
                {
                    // Tank lightning base, raw effect.
                    OtherGameDataController.baseLightningDamageTank += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT)
                {
                    // Tank nemesis base, raw effect. No grouped elemental type reaches this field
                    // except the ALL_NEMESIS types.
                    OtherGameDataController.baseNemesisDamageTank += deltaEffect;
                }

                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Per-element multipliers are separate from the general damage multiplier: 20
                    // adds 0.20 to the tank's physical-only multiplier.
                    OtherGameDataController.TankPhysicalDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Tank fire multiplier, fraction scale. ALL_ELE_DAMAGE_MULTI also adds here.
                    OtherGameDataController.TankFireDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Tank ice multiplier, fraction scale.
                    OtherGameDataController.TankIceDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Tank lightning multiplier, fraction scale.
                    OtherGameDataController.TankLightningDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Tank nemesis multiplier. ALL_ELE_DAMAGE_MULTI does not reach it.
                    OtherGameDataController.TankNemesisDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_RESIST)
                {
                    // Single-class resistances add raw points to the ISM instance, with no
                    // division by 100.
                    InitalStatsDataController.ISM.TankPhysicalResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_RESIST)
                {
                    // Tank fire resistance, raw points.
                    InitalStatsDataController.ISM.TankFireResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_RESIST)
                {
                    // Tank ice resistance, raw points.
                    InitalStatsDataController.ISM.TankIceResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_RESIST)
                {
                    // Tank lightning resistance, raw points.
                    InitalStatsDataController.ISM.TankLightningResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_RESIST)
                {
                    // Tank nemesis resistance, raw points.
                    InitalStatsDataController.ISM.TankNemesisResistance += deltaEffect;
                }

                // BERZERKER
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT)
                {
                    // Berzerker physical base, raw effect.
                    OtherGameDataController.basePhysicalDamageBerzerker += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT)
                {
                    // Berzerker fire base, raw effect.
                    OtherGameDataController.baseFireDamageBerzerker += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT)
                {
                    // Berzerker ice base, raw effect.
                    OtherGameDataController.baseIceDamageBerzerker += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT)
                {
                    // Berzerker lightning base, raw effect.
                    OtherGameDataController.baseLightningDamageBerzerker += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT)
                {
                    // Berzerker nemesis base, raw effect.
                    OtherGameDataController.baseNemesisDamageBerzerker += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Berzerker physical multiplier, fraction scale.
                    OtherGameDataController.BerzerkerPhysicalDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Berzerker fire multiplier, fraction scale.
                    OtherGameDataController.BerzerkerFireDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Berzerker ice multiplier, fraction scale.
                    OtherGameDataController.BerzerkerIceDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Berzerker lightning multiplier, fraction scale.
                    OtherGameDataController.BerzerkerLightningDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Berzerker nemesis multiplier, fraction scale.
                    OtherGameDataController.BerzerkerNemesisDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_RESIST)
                {
                    // Berzerker physical resistance on ISM, raw points.
                    InitalStatsDataController.ISM.BerzerkerPhysicalResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_RESIST)
                {
                    // Berzerker fire resistance, raw points.
                    InitalStatsDataController.ISM.BerzerkerFireResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_RESIST)
                {
                    // Berzerker ice resistance, raw points.
                    InitalStatsDataController.ISM.BerzerkerIceResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_RESIST)
                {
                    // Berzerker lightning resistance, raw points.
                    InitalStatsDataController.ISM.BerzerkerLightningResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_RESIST)
                {
                    // Berzerker nemesis resistance, raw points.
                    InitalStatsDataController.ISM.BerzerkerNemesisResistance += deltaEffect;
                }

                // RANGER
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT)
                {
                    // Ranger physical base, raw effect.
                    OtherGameDataController.basePhysicalDamageRanger += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT)
                {
                    // Ranger fire base, raw effect.
                    OtherGameDataController.baseFireDamageRanger += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT)
                {
                    // Ranger ice base, raw effect.
                    OtherGameDataController.baseIceDamageRanger += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT)
                {
                    // Ranger lightning base, raw effect.
                    OtherGameDataController.baseLightningDamageRanger += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT)
                {
                    // Ranger nemesis base, raw effect.
                    OtherGameDataController.baseNemesisDamageRanger += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Ranger physical multiplier, fraction scale.
                    OtherGameDataController.RangerPhysicalDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Ranger fire multiplier, fraction scale.
                    OtherGameDataController.RangerFireDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Ranger ice multiplier, fraction scale.
                    OtherGameDataController.RangerIceDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Ranger lightning multiplier, fraction scale.
                    OtherGameDataController.RangerLightningDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Ranger nemesis multiplier, fraction scale.
                    OtherGameDataController.RangerNemesisDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_RESIST)
                {
                    // Ranger physical resistance, raw points on ISM.
                    InitalStatsDataController.ISM.RangerPhysicalResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_RESIST)
                {
                    // Ranger fire resistance, raw points.
                    InitalStatsDataController.ISM.RangerFireResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_RESIST)
                {
                    // Ranger ice resistance, raw points.
                    InitalStatsDataController.ISM.RangerIceResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_RESIST)
                {
                    // Ranger lightning resistance, raw points.
                    InitalStatsDataController.ISM.RangerLightningResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_RESIST)
                {
                    // Ranger nemesis resistance, raw points.
                    InitalStatsDataController.ISM.RangerNemesisResistance += deltaEffect;
                }

                // HEALER
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT)
                {
                    // Healer physical base, raw effect.
                    OtherGameDataController.basePhysicalDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT)
                {
                    // Healer fire base, raw effect.
                    OtherGameDataController.baseFireDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT)
                {
                    // Healer ice base, raw effect.
                    OtherGameDataController.baseIceDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT)
                {
                    // Healer lightning base, raw effect.
                    OtherGameDataController.baseLightningDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT)
                {
                    // Healer nemesis base, raw effect.
                    OtherGameDataController.baseNemesisDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Healer physical multiplier, fraction scale.
                    OtherGameDataController.HealerPhysicalDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Healer fire multiplier, fraction scale.
                    OtherGameDataController.HealerFireDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Healer ice multiplier, fraction scale.
                    OtherGameDataController.HealerIceDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Healer lightning multiplier, fraction scale.
                    OtherGameDataController.HealerLightningDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_MULTI)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Healer nemesis multiplier, fraction scale.
                    OtherGameDataController.HealerNemesisDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_RESIST)
                {
                    // Healer physical resistance, raw points on ISM.
                    InitalStatsDataController.ISM.HealerPhysicalResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_RESIST)
                {
                    // Healer fire resistance, raw points.
                    InitalStatsDataController.ISM.HealerFireResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_RESIST)
                {
                    // Healer ice resistance, raw points.
                    InitalStatsDataController.ISM.HealerIceResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_RESIST)
                {
                    // Healer lightning resistance, raw points.
                    InitalStatsDataController.ISM.HealerLightningResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_RESIST)
                {
                    // Healer nemesis resistance, raw points.
                    InitalStatsDataController.ISM.HealerNemesisResistance += deltaEffect;
                }

                // ALL
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT)
                {
                    // Grouped per-element types add the same raw effect to all four classes: 10
                    // gives every class +10 physical base damage.
                    OtherGameDataController.basePhysicalDamageTank += deltaEffect;
                    OtherGameDataController.basePhysicalDamageBerzerker += deltaEffect;
                    OtherGameDataController.basePhysicalDamageRanger += deltaEffect;
                    OtherGameDataController.basePhysicalDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT)
                {
                    // Every class's fire base gains the raw effect.
                    OtherGameDataController.baseFireDamageTank += deltaEffect;
                    OtherGameDataController.baseFireDamageBerzerker += deltaEffect;
                    OtherGameDataController.baseFireDamageRanger += deltaEffect;
                    OtherGameDataController.baseFireDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT)
                {
                    // Every class's ice base gains the raw effect.
                    OtherGameDataController.baseIceDamageTank += deltaEffect;
                    OtherGameDataController.baseIceDamageBerzerker += deltaEffect;
                    OtherGameDataController.baseIceDamageRanger += deltaEffect;
                    OtherGameDataController.baseIceDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT)
                {
                    // Every class's lightning base gains the raw effect.
                    OtherGameDataController.baseLightningDamageTank += deltaEffect;
                    OtherGameDataController.baseLightningDamageBerzerker += deltaEffect;
                    OtherGameDataController.baseLightningDamageRanger += deltaEffect;
                    OtherGameDataController.baseLightningDamageHealer += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT)
                {
                    // Every class's nemesis base gains the raw effect.
                    OtherGameDataController.baseNemesisDamageTank += deltaEffect;
                    OtherGameDataController.baseNemesisDamageBerzerker += deltaEffect;
                    OtherGameDataController.baseNemesisDamageRanger += deltaEffect;
                    OtherGameDataController.baseNemesisDamageHealer += deltaEffect;
                }

                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_MULTI)
                {
                    // One fraction is added to all four physical multipliers: 15 adds 0.15 to
                    // each.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.TankPhysicalDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerPhysicalDmgMulti += multiAmount;
                    OtherGameDataController.RangerPhysicalDmgMulti += multiAmount;
                    OtherGameDataController.HealerPhysicalDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_MULTI)
                {
                    // All four fire multipliers gain the same fraction.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.TankFireDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerFireDmgMulti += multiAmount;
                    OtherGameDataController.RangerFireDmgMulti += multiAmount;
                    OtherGameDataController.HealerFireDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_MULTI)
                {
                    // All four ice multipliers gain the same fraction.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.TankIceDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerIceDmgMulti += multiAmount;
                    OtherGameDataController.RangerIceDmgMulti += multiAmount;
                    OtherGameDataController.HealerIceDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_MULTI)
                {
                    // All four lightning multipliers gain the same fraction.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.TankLightningDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerLightningDmgMulti += multiAmount;
                    OtherGameDataController.RangerLightningDmgMulti += multiAmount;
                    OtherGameDataController.HealerLightningDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_MULTI)
                {
                    // All four nemesis multipliers gain the same fraction.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.TankNemesisDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerNemesisDmgMulti += multiAmount;
                    OtherGameDataController.RangerNemesisDmgMulti += multiAmount;
                    OtherGameDataController.HealerNemesisDmgMulti += multiAmount;
                }

                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST)
                {
                    // All four physical resistances gain the raw effect on ISM.
                    InitalStatsDataController.ISM.TankPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerPhysicalResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST)
                {
                    // All four fire resistances gain the raw effect.
                    InitalStatsDataController.ISM.TankFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerFireResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST)
                {
                    // All four ice resistances gain the raw effect.
                    InitalStatsDataController.ISM.TankIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerIceResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST)
                {
                    // All four lightning resistances gain the raw effect.
                    InitalStatsDataController.ISM.TankLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerLightningResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST)
                {
                    // All four nemesis resistances gain the raw effect.
                    InitalStatsDataController.ISM.TankNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerNemesisResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_ELE_DAMAGE_MULTI)
                {
                    // Covers fire, ice and lightning for every class, twelve multipliers in all,
                    // each raised by the same fraction. Physical and nemesis multipliers are left
                    // as they are.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.TankFireDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerFireDmgMulti += multiAmount;
                    OtherGameDataController.RangerFireDmgMulti += multiAmount;
                    OtherGameDataController.HealerFireDmgMulti += multiAmount;

                    OtherGameDataController.TankIceDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerIceDmgMulti += multiAmount;
                    OtherGameDataController.RangerIceDmgMulti += multiAmount;
                    OtherGameDataController.HealerIceDmgMulti += multiAmount;

                    OtherGameDataController.TankLightningDmgMulti += multiAmount;
                    OtherGameDataController.BerzerkerLightningDmgMulti += multiAmount;
                    OtherGameDataController.RangerLightningDmgMulti += multiAmount;
                    OtherGameDataController.HealerLightningDmgMulti += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_PHY_RES)
                {
                    // These raise the cap on each resistance rather than the resistance itself,
                    // again in raw points: 5 lifts every class's physical cap by 5.
                    InitalStatsDataController.ISM.TankMaxPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxPhysicalResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_FIRE_RES)
                {
                    // Raises every class's fire resistance cap by the raw effect.
                    InitalStatsDataController.ISM.TankMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxFireResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_ICE_RES)
                {
                    // Raises every class's ice resistance cap by the raw effect.
                    InitalStatsDataController.ISM.TankMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxIceResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_LIGHTNING_RES)
                {
                    // Raises every class's lightning resistance cap by the raw effect.
                    InitalStatsDataController.ISM.TankMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxLightningResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_NEMESIS_RES)
                {
                    // Raises every class's nemesis resistance cap by the raw effect.
                    InitalStatsDataController.ISM.TankMaxNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxNemesisResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_ELE_RES)
                {
                    // Raises the three elemental caps for all four classes, twelve fields, leaving
                    // the physical and nemesis caps unchanged.
                    InitalStatsDataController.ISM.TankMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxFireResistance += deltaEffect;

                    InitalStatsDataController.ISM.TankMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxIceResistance += deltaEffect;

                    InitalStatsDataController.ISM.TankMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxLightningResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAX_ALL_RES)
                {
                    // MAX_ALL_RES raises all five resistance caps for all four classes, twenty
                    // fields, each by the raw effect.
                    InitalStatsDataController.ISM.TankMaxPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxPhysicalResistance += deltaEffect;
                    InitalStatsDataController.ISM.TankMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxFireResistance += deltaEffect;
                    InitalStatsDataController.ISM.TankMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxIceResistance += deltaEffect;
                    InitalStatsDataController.ISM.TankMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxLightningResistance += deltaEffect;
                    InitalStatsDataController.ISM.TankMaxNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.BerzerkerMaxNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.RangerMaxNemesisResistance += deltaEffect;
                    InitalStatsDataController.ISM.HealerMaxNemesisResistance += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_BLOCK_CHANCE)
                {
                    float multiAmount = deltaEffect / 100f;
                    // A single global block cap, not a per-class value, rises by effect/100.
                    OtherGameDataController.MAX_BLOCK_CHANCE += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_DODGE_CHANCE)
                {
                    float multiAmount = deltaEffect / 100f;
                    // A single global dodge cap rises by effect/100.
                    OtherGameDataController.MAX_DODGE_CHANCE += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_REGEN_PERCENT)
                {
                    // Every class's regen multiplier gains the same fraction, matching the four
                    // single-class regen percent types together.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.currentTankRegenMulit += multiAmount;
                    OtherGameDataController.currentBerzerkerRegenMulit += multiAmount;
                    OtherGameDataController.currentRangerRegenMulit += multiAmount;
                    OtherGameDataController.currentHealerRegenMulit += multiAmount;
                }
                else if (attribute.isWeaponEleDmg)
                {
                    // This branch tests the attribute's own isWeaponEleDmg field, not the
                    // parameter, and is reached only when no earlier type matched. It recomputes
                    // the effect from the artifact's weapon damage using the quality parameter,
                    // replacing whatever the range gave. Because it sits before the MOD_BOSS
                    // branches, an attribute with this flag set never reaches them, and a flagged
                    // attribute of any type not listed inside changes nothing.
                    deltaEffect = getTotalElementalDamageByWeaponDamage(attribute, quality, artifact);
                    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_WEAPONELE)
                    {
                        // Each WEAPONELE type adds the weapon-derived amount raw to one class's
                        // base for one element.
                        OtherGameDataController.baseFireDamageTank += deltaEffect;
                    }
                    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_WEAPONELE)
                    {
                        // Tank ice base from weapon damage.
                        OtherGameDataController.baseIceDamageTank += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_WEAPONELE)
                    {
                        // Tank lightning base from weapon damage.
                        OtherGameDataController.baseLightningDamageTank += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_WEAPONELE)
                    {
                        // Tank nemesis base from weapon damage.
                        OtherGameDataController.baseNemesisDamageTank += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_WEAPONELE)
                    {
                        // Berzerker fire base from weapon damage.
                        OtherGameDataController.baseFireDamageBerzerker += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_WEAPONELE)
                    {
                        // Berzerker ice base from weapon damage.
                        OtherGameDataController.baseIceDamageBerzerker += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_WEAPONELE)
                    {
                        // Berzerker lightning base from weapon damage.
                        OtherGameDataController.baseLightningDamageBerzerker += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_WEAPONELE)
                    {
                        // Berzerker nemesis base from weapon damage.
                        OtherGameDataController.baseNemesisDamageBerzerker += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_WEAPONELE)
                    {
                        // Ranger fire base from weapon damage.
                        OtherGameDataController.baseFireDamageRanger += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_WEAPONELE)
                    {
                        // Ranger ice base from weapon damage.
                        OtherGameDataController.baseIceDamageRanger += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_WEAPONELE)
                    {
                        // Ranger lightning base from weapon damage.
                        OtherGameDataController.baseLightningDamageRanger += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_WEAPONELE)
                    {
                        // Ranger nemesis base from weapon damage.
                        OtherGameDataController.baseNemesisDamageRanger += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_WEAPONELE)
                    {
                        // Healer fire base from weapon damage.
                        OtherGameDataController.baseFireDamageHealer += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_WEAPONELE)
                    {
                        // Healer ice base from weapon damage.
                        OtherGameDataController.baseIceDamageHealer += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_WEAPONELE)
                    {
                        // Healer lightning base from weapon damage.
                        OtherGameDataController.baseLightningDamageHealer += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_WEAPONELE)
                    {
                        // Healer nemesis base from weapon damage.
                        OtherGameDataController.baseNemesisDamageHealer += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_WEAPONELE)
                    {
                        // The ALL variants add the same weapon-derived amount to all four classes'
                        // fire bases.
                        OtherGameDataController.baseFireDamageTank += deltaEffect;
                        OtherGameDataController.baseFireDamageBerzerker += deltaEffect;
                        OtherGameDataController.baseFireDamageRanger += deltaEffect;
                        OtherGameDataController.baseFireDamageHealer += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_WEAPONELE)
                    {
                        // All four ice bases gain the weapon-derived amount.
                        OtherGameDataController.baseIceDamageTank += deltaEffect;
                        OtherGameDataController.baseIceDamageBerzerker += deltaEffect;
                        OtherGameDataController.baseIceDamageRanger += deltaEffect;
                        OtherGameDataController.baseIceDamageHealer += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_WEAPONELE)
                    {
                        // All four lightning bases gain the weapon-derived amount.
                        OtherGameDataController.baseLightningDamageTank += deltaEffect;
                        OtherGameDataController.baseLightningDamageBerzerker += deltaEffect;
                        OtherGameDataController.baseLightningDamageRanger += deltaEffect;
                        OtherGameDataController.baseLightningDamageHealer += deltaEffect;
                    }
                    else     if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_WEAPONELE)
                    {
                        // All four nemesis bases gain the weapon-derived amount.
                        OtherGameDataController.baseNemesisDamageTank += deltaEffect;
                        OtherGameDataController.baseNemesisDamageBerzerker += deltaEffect;
                        OtherGameDataController.baseNemesisDamageRanger += deltaEffect;
                        OtherGameDataController.baseNemesisDamageHealer += deltaEffect;
                    }
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_HP)
                {
                    // The MOD_BOSS types change the EXTRA_MOD_BOSS totals instead of the party's
                    // stats. Boss HP takes the effect as a fraction: 30 adds 0.30.
                    float multiAmount = deltaEffect / 100f;
                    OtherGameDataController.EXTRA_MOD_BOSS_HP += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_DAMAGE)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Boss damage, fraction scale.
                    OtherGameDataController.EXTRA_MOD_BOSS_DMG += multiAmount;
                }

                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_PHY_RESIST)
                {
                    // Boss physical resistance takes raw points, like the party resistances.
                    OtherGameDataController.EXTRA_MOD_BOSS_PHYS_RES += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_ELE_RESIST)
                {
                    // One raw effect goes to the boss's ice, fire and lightning resistances;
                    // nemesis has its own type.
                    OtherGameDataController.EXTRA_MOD_BOSS_ICE_RES += deltaEffect;
                    OtherGameDataController.EXTRA_MOD_BOSS_FIRE_RES += deltaEffect;
                    OtherGameDataController.EXTRA_MOD_BOSS_LIGHTNING_RES += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_NEMESIS_RESIST)
                {
                    // Boss nemesis resistance, raw points.
                    OtherGameDataController.EXTRA_MOD_BOSS_NEMESIS_RES += deltaEffect;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_BLOCK)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Boss block, fraction scale.
                    OtherGameDataController.EXTRA_MOD_BOSS_BLOCK += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_DODGE)
                {
                    float multiAmount = deltaEffect / 100f;
                    // Boss dodge, fraction scale.
                    OtherGameDataController.EXTRA_MOD_BOSS_DODGE += multiAmount;
                }
                else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MOD_BOSS_HEALING_REGEN)
                {
                    float multiAmount = deltaEffect / 100f;
                    // The same fraction raises both the healing enemies receive and their regen
                    // multiplier.
                    OtherGameDataController.EnemyHealReceiveMulti += multiAmount;
                    OtherGameDataController.EnemyRegenMulti += multiAmount;
                }

    }
}
