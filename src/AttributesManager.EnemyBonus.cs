/*
 * Holds tuning numbers for artifact and augment effects as public static fields, and applies a
 * single artifact attribute to an enemy character. applyAttributBonustoEnemy gets the attribute's
 * real min/max from getAttributeEnhancedEffect and getAttributeRealMINMAX, turns that pair and the
 * item quality into one value, then adds it to heal power, elemental damage, block or dodge on the
 * character. Each bonus applies only when the character is one of the ROGUE types that branch
 * names. getTotallQualityBySaveInfo adds a bonus for each quality-modifier enhancement to a saved
 * artifact's hidden quality. Two comparison methods order attributes by a per-attribute rank,
 * using the attribute type as tie-breaker.
 */
using UnityEngine;
using static OtherGameDataController;
using static ArtifactAttribute;


public partial class AttributesManager : MonoBehaviour
{
	/// <summary>
	/// These are public static fields rather than constants, so any code can overwrite them at
	/// runtime and every later reader sees the new value. Fields that differ only by the _N, _B or
	/// _I suffix form a set for the same stat.
	/// </summary>
	public static int MotivationCritChance_N = 1;
	public static int MotivationCritChance_B = 3;
	public static int MotivationCritChance_I = 5;

	public static int MotivationTankHPMin_N = 250;
	public static int MotivationTankHPMax_N = 300;
	public static int MotivationTankHPMin_B = 390;
	public static int MotivationTankHPMax_B = 420;
	public static int MotivationTankHPMin_I = 500;
	public static int MotivationTankHPMax_I = 560;

	public static int MotivationHealerHPMin_N = 200;
	public static int MotivationHealerHPMax_N = 250;
	public static int MotivationHealerHPMin_B = 300;
	public static int MotivationHealerHPMax_B = 320;
	public static int MotivationHealerHPMin_I = 390;
	public static int MotivationHealerHPMax_I = 490;

	public static int TolmonCrueltyBerzerkerCritDamageMin_N = 25;
	public static int TolmonCrueltyBerzerkerCritDamageMax_N = 30;
	public static int TolmonCrueltyBerzerkerCritDamageMin_B = 30;
	public static int TolmonCrueltyBerzerkerCritDamageMax_B = 35;
	public static int TolmonCrueltyBerzerkerCritDamageMin_I = 35;
	public static int TolmonCrueltyBerzerkerCritDamageMax_I = 40;

	public static int TolmonCrueltyRangerCritDamageMin_N = 12;
	public static int TolmonCrueltyRangerCritDamageMax_N = 17;
	public static int TolmonCrueltyRangerCritDamageMin_B = 17;
	public static int TolmonCrueltyRangerCritDamageMax_B = 22;
	public static int TolmonCrueltyRangerCritDamageMin_I = 22;
	public static int TolmonCrueltyRangerCritDamageMax_I = 27;

	public static int TolmonCrueltyTankCritDamageMin_N = 20;
	public static int TolmonCrueltyTankCritDamageMax_N = 26;
	public static int TolmonCrueltyTankCritDamageMin_B = 26;
	public static int TolmonCrueltyTankCritDamageMax_B = 32;
	public static int TolmonCrueltyTankCritDamageMin_I = 32;
	public static int TolmonCrueltyTankCritDamageMax_I = 38;

	public static int TolmonCrueltyHealerCritDamageMin_N = 18;
	public static int TolmonCrueltyHealerCritDamageMax_N = 22;
	public static int TolmonCrueltyHealerCritDamageMin_B = 22;
	public static int TolmonCrueltyHealerCritDamageMax_B = 26;
	public static int TolmonCrueltyHealerCritDamageMin_I = 26;
	public static int TolmonCrueltyHealerCritDamageMax_I = 30;


	/// <summary>
	/// Each stat here has a Min and a Max field per suffix. In this group the _N maximum equals the
	/// _B minimum, so the _N and _B ranges touch, while _I starts higher at 35.
	/// </summary>
	public static int AffluenceDropRateMin_N = 20;
	public static int AffluenceDropRateMax_N = 25;
	public static int AffluenceDropRateMin_B = 25;
	public static int AffluenceDropRateMax_B = 30;
	public static int AffluenceDropRateMin_I = 35;
	public static int AffluenceDropRateMax_I = 45;

	/// <summary>
	/// Generosity has only _B and _I sets, with no _N fields for HP, damage or aura.
	/// </summary>
	public static int GenerosityHPMin_B = 1;
	public static int GenerosityHPMax_B = 3;
	public static int GenerosityHPMin_I = 3;
	public static int GenerosityHPMax_I = 5;
	public static int GenerosityDamageMin_B = 1;
	public static int GenerosityDamageMax_B = 2;
	public static int GenerosityDamageMin_I = 2;
	public static int GenerosityDamageMax_I = 3;
	public static int GenerosityAuraMin_B = 8;
	public static int GenerosityAuraMax_B = 12;
	public static int GenerosityAuraMin_I = 22;
	public static int GenerosityAuraMax_I = 25;

	public static int ThorTankDamageMin_I = 320;
	public static int ThorTankDamageMax_I = 360;
	public static int ThorHealerDamageMin_I = 280;
	public static int ThorHealerDamageMax_I = 300;

	/// <summary>
	/// Thor's shock and electrify effects each pair one amount with one duration, and neither has a
	/// min/max range.
	/// </summary>
	public static int ThorShockDamageTaken = 30;
	public static int ThorShockDuration = 3;
	public static int ThorElectrifyAttSpd = 15;
	public static int ThorElectrifyDuration = 3;

	public static int EnchantedArrowMinRangerDamange = 65;
	public static int EnchantedArrowMaxRangerDamange = 78;

	public static int EnchantedArrowMinRangerCritChance = 4;
	public static int EnchantedArrowMaxRangerCritChance = 6;

	public static int EnchantedSwordMinTankDamange = 220;
	public static int EnchantedSwordMaxTankDamange = 250;

	public static int EnchantedSwordMinBerzkerDamange = 350;
	public static int EnchantedSwordMaxBerzkerDamange = 380;

	public static int EnchantedSwordMinTankAttkSpd = 2;
	public static int EnchantedSwordMaxTankAttkSpd = 5;

	public static int DemonicCloakMinHealpower = 280;
	public static int DemonicCloakMaxHealpower = 330;

	public static int ArcaneKnowledgeMinHealpower = 180;
	public static int ArcaneKnowledgeMaxHealpower = 190;
	public static int ArcaneKnowledgeMinHealpowerPercent = 1;
	public static int ArcaneKnowledgeMaxHealpowerPercent = 3;

	public static int RubikCubMinHealpowerPercent = -5;
	public static int RubikCubMaxHealpowerPercent = 8;

	public static int RubikCubMinAttackSPdPercent = -5;
	public static int RubikCubMaxAttackSPdPercent = 8;

	public static int RubikCubMinHealthPercent = 8;
	public static int RubikCubMaxHealthPercent = -5;

	public static int RubikCubMinCastSPdPercent = 8;
	public static int RubikCubMaxCastSPdPercent = -5;

	public static int RubikSphereMinHealpowerPercent = 8;
	public static int RubikSphereMaxHealpowerPercent = -5;

	public static int RubikSphereMinAttackSPdPercent = 8;
	public static int RubikSphereMaxAttackSPdPercent = -5;

	public static int RubikSphereMinHealthPercent = -5;
	public static int RubikSphereMaxHealthPercent = 8;

	public static int RubikSphereMinCastSPdPercent = -5;
	public static int RubikSphereMaxCastSPdPercent = 8;

	/// <summary>
	/// Unlike most percent fields in this file, the Wisdom fields are floats with values below one.
	/// </summary>
	public static float WisdomMinDamagePercent = 0.20f;
	public static float WisdomMaxDamagePercent = 0.35f;

	public static float WisdomMinHealthPercent = 0.20f;
	public static float WisdomMaxHealthPercent = 0.35f;

	public static float WisdomMinHPPercent = 0.20f;
	public static float WisdomMaxHPPercent = 0.35f;

	public static int EnchantedHatHealerMinHP = 260;
	public static int EnchantedHatHealerMaxHP = 280;

	public static int EnchantedHatRangerMinHP = 190;
	public static int EnchantedHatRangerMaxHP = 205;

	public static int EnchantedHatHealPowerMin = 190;
	public static int EnchantedHatHealPowerMax = 205;

	public static int EnchantedArmorTankMinHP = 900;
	public static int EnchantedArmorTankMaxHP = 1050;

	public static int DemonicGlovePartyAtkSpdMin = 9;
	public static int DemonicGlovePartyAtkSpdMax = 11;

	public static int DemonicGloveCastSpdMin = 8;
	public static int DemonicGloveCastSpdMax = 11;

	public static int MeekCunningHPMin = 8;
	public static int MeekCunningHPMax = 10;
	public static int MeekCunningDamageMin = 5;
	public static int MeekCunningDamageMax = 7;
	public static int MeekCunningHealpowerMin = 6;
	public static int MeekCunningHealpowerMax = 8;
	public static int MeekCunningExpMin = 5;
	public static int MeekCunningExpMax = 9;
	public static int MeekCunningGoldMin = 9;
	public static int MeekCunningGoldMax = 11;
	public static int MeekCunningAllResistMin = 5;
	public static int MeekCunningAllResistMax = 6;

	public static int RampageDamageMin = 320;
	public static int RampageDamageMax = 350;
	public static int RampageDamagePercentMin = 3;
	public static int RampageDamagePercentMax = 4;
	public static int RampageCritDamageMin = 20;
	public static int RampageCritDamageMax = 25;
	/// <summary>
	/// The stack value is a single number, with no min/max pair like the other Rampage fields.
	/// </summary>
	public static int RampageCritDamageStack = 15;             

	public static int FuryDamageMin_N = 80;
	public static int FuryDamageMax_N = 90;
	public static int FuryDamageMin_B = 100;
	public static int FuryDamageMax_B = 110;
	public static int FuryDamageMin_I = 245;
	public static int FuryDamageMax_I = 255;
	public static int FuryAttackSpdMin_N = 2;
	public static int FuryAttackSpdMax_N = 4;

	public static int FuryAttackSpdMin_B = 4;
	public static int FuryAttackSpdMax_B = 6;

	public static int FuryAttackSpdMin_I = 5;
	public static int FuryAttackSpdMax_I = 7;
	public static int FuryCSDmgMin_N = 6;
	public static int FuryCSDmgMax_N = 8;

	public static int FuryCSDmgMin_B = 8;
	public static int FuryCSDmgMax_B = 10;

	public static int FuryCSDmgMin_I = 12;
	public static int FuryCSDmgMax_I = 14;
	/// <summary>
	/// Fury has one cooldown value shared by every suffix set, as does Tempest below.
	/// </summary>
	public static int FuryCSCD = 1;

	public static int TempestDamageMin_N = 11;
	public static int TempestDamageMax_N = 15;
	public static int TempestDamageMin_B = 15;
	public static int TempestDamageMax_B = 19;
	public static int TempestDamageMin_I = 31;
	public static int TempestDamageMax_I = 33;
	public static int TempestAttackSpdMin_N = 2;
	public static int TempestAttackSpdMax_N = 4;

	public static int TempestAttackSpdMin_B = 4;
	public static int TempestAttackSpdMax_B = 6;

	public static int TempestAttackSpdMin_I = 5;
	public static int TempestAttackSpdMax_I = 7;
	public static int TempestCSDmgMin_N = 6;
	public static int TempestCSDmgMax_N = 8;

	public static int TempestCSDmgMin_B = 8;
	public static int TempestCSDmgMax_B = 10;

	public static int TempestCSDmgMin_I = 12;
	public static int TempestCSDmgMax_I = 14;
	public static int TempestCSCD = 1;


	public static int SerenityHPMin_N = 50;
	public static int SerenityHPMax_N = 55;
	public static int SerenityHPMin_B = 60;
	public static int SerenityHPMax_B = 65;
	public static int SerenityHPMin_I = 170;
	public static int SerenityHPMax_I = 175;


	public static int SerenityHealpowerMin_N = 40;
	public static int SerenityHealpowerMax_N = 45;
	public static int SerenityHealpowerMin_B = 45;
	public static int SerenityHealpowerMax_B = 55;
	public static int SerenityHealpowerMin_I = 75;
	public static int SerenityHealpowerMax_I = 85;

	/// <summary>
	/// Renew reduction has one value per suffix rather than a range. Only the _I set also has an
	/// increase field.
	/// </summary>
	public static int SerenityRenewDmgReduction_N = 3;
	public static int SerenityRenewDmgReduction_B = 4;
	public static int SerenityRenewDmgReduction_I = 6;
	public static int SerenityRenewDmgIncrease_I = 6;

	public static int LightVigilHealpowerFlatMin_I = 126;
	public static int LightVigilHealpowerFlatMax_I = 150;

	public static int LightVigilHealpowerPercentMin_I = 2;
	public static int LightVigilHealpowerPercentMax_I = 4;

	public static int LightVigilLesserHealPercentMin_I = 10;
	public static int LightVigilLesserHealPercentMax_I = 15;

	public static int LightVigilRadiantHealPercentMin_I = 10;
	public static int LightVigilRadiantHealPercentMax_I = 13;



	public static int EnchantedBowDamageMin = 42;
	public static int EnchantedBowDamageMax = 48;

	public static int EnchantedBowCritDamageMin = 25;

	public static int EnchantedBowCritDamageMax = 35;
	public static int EnchantedBowAttackSpdMin = 8;
	public static int EnchantedBowAttackSpdMax = 10;

	public static int EnchantedHelmMinTankHP = 710;
	public static int EnchantedHelmMaxTankHP = 750;

	public static int EnchantedHelmMinBerzerkerHP = 600;
	public static int EnchantedHelmMaxBerzerkerHP = 610;

	public static int RequiemMinHealerHP = 300;
	public static int RequiemMaxHealerHP = 340;
	public static int RequiemMinHealpower = 160;
	public static int RequiemMaxHealpower = 210;
	public static int RequiemMinHealpowerPercentage = 3;
	public static int RequiemMaxHealpowerPercentage = 4;

	/// <summary>
	/// Each Divine Requiem value equals its plain counterpart, so choosing the Divine set changes
	/// nothing until one of the two sets is edited.
	/// </summary>
	public static int RequiemMinHealerHPDivine = 300;
	public static int RequiemMaxHealerHPDivine = 340;
	public static int RequiemMinHealpowerDivine = 160;
	public static int RequiemMaxHealpowerDivine = 210;
	public static int RequiemMinHealpowerPercentageDivine = 3;
	public static int RequiemMaxHealpowerPercentageDivine = 4;

	public static int IvoryConquerorMinTankBlock = 17;
    public static int IvoryConquerorMaxTankBlock = 17;


    public static int EndlessGloryIconMinPartyHP = 6;
	public static int EndlessGloryIconMaxPartyHP = 8;
	public static int EndlessGloryIconMinHealpower = 210;
	public static int EndlessGloryIconMaxHealpower = 230;
	public static int EndlessGloryIconMinAuraEffect = 10;
	public static int EndlessGloryIconMaxAuraEffect = 13;
	public static int EndlessGloryIconMinAuraReserve = 10;
	public static int EndlessGloryIconMaxAuraReserve = 12;

	public static int WindforceMinRangerDamage = 90;
	public static int WindforceMaxRangerDamage = 110;
	public static int WindforceMinRangerCritDamage = 20;
	public static int WindforceMaxRangerCritDamage = 25;
	public static int WindforceMinRapidShotDamage = 20;
	public static int WindforceMaxRapidShotDamage = 22;
	public static int WindforceRapidShotArrow = 1;
	public static int WindforceRapidShotProcChance = 7;
	/// <summary>
	/// The Divine proc chance differs from the plain one, while the arrow count and damage range
	/// above are shared.
	/// </summary>
	public static int DivineWindforceRapidShotProcChance = 9;

	public static int EdgeOEternityProcChance = 13;
	public static int EdgeOEternityDmgReduction = 6;
	public static int EdgeOEternityDuration = 5;

	/// <summary>
	/// The Divine set raises proc chance from 13 to 20 and reduction from 6 to 9, and keeps the
	/// duration of 5.
	/// </summary>
	public static int EdgeOEternityProcChanceDivine = 20;
	public static int EdgeOEternityDmgReductionDivine = 9;
	public static int EdgeOEternityDurationDivine = 5;

	public static int RainbowSoulHealpowerPercent = 50;
	public static int RainbowSoulDamagePercent = 25;

	public static int HoMDamagePercent = 160;

	public static int SunLightHealChance = 16;
	public static int SunLightHealPercent = 7;

	public static float FaithKeeperPercentConversion = 1.7f;

	public static float MercyDamageReductionMulti = 1f;// total damage increase by enemy = %;
	public static float MercyDamageReductionMultiCap = .40f; // max damage increase by enemy in %
	public static int MercyDamageReductionHP = 1000;   // damage addition of enemy by 5% per this amount of party HP;

	/// <summary>
	/// These are floats holding whole-number values.
	/// </summary>
	public static float DragonHeart_DmgTaken_Multi = 10;
	public static float DragonHeart_Dmg_Multi = 15;

	// hidden augments
	public static float SHIVERSPINE_Flash_Heal_Multi = 250;

    /// <summary>
    /// Celestia pairs a duration with a multiplier. Eternal Wars adds a chance.
    /// </summary>
    public static float CELESTIA_Shield_Duration = 5;
    public static float CELESTIA_Shield_Multi = 20;

    public static float ETERNAL_WARS_Duration = 5;
    public static float ETERNAL_WARS_Chance = 40;
    public static float ETERNAL_WARS_Multi = 10;

    /// <summary>
    /// The Divine Eternal Wars set keeps the duration of 5 but lowers the chance from 40 to 30 and
    /// the multiplier from 10 to 7.
    /// </summary>
    public static float ETERNAL_WARS_DurationDivine = 5;
    public static float ETERNAL_WARS_ChanceDivine = 30;
    public static float ETERNAL_WARS_MultiDivine = 7;

    /// <summary>
    /// Adds one attribute's bonus onto an enemy's base stats. Bonuses accumulate, and nothing here
    /// subtracts one, so applying the same attribute twice to a character doubles its effect. Most
    /// optional parameters only pass through to getAttributeRealMINMAX. isBase also decides which
    /// attribute feeds the enhanced-effect lookup, and isWeaponEleDmg switches to the weapon-based
    /// damage path.
    /// </summary>
    public void applyAttributBonustoEnemy(Character bossCharacterObj, ArtifactAttribute attribute, int quality, int tier =1, bool isBase = true, bool isWeaponEleDmg = false, ArtifactSaveAttribute savedAttribute = null, Artifact artifact = null, ArtifactSaveInfo saveInfo = null, ArtifactAttribute.AddedType addedType = AddedType.AUGMENTATION, float talentMasterMinMaxOverride = -9999)
	{
		// By default the enhanced-effect lookup uses the shared base definition for this attribute
		// type. With isBase false the passed attribute itself is used. baseAtt serves only that
		// lookup.
		ArtifactAttribute baseAtt = getBaseAttributByType (attribute.attributeType);
		if (!isBase)
		{
			baseAtt = attribute;
		}

		float enhancedEffect = getAttributeEnhancedEffect(saveInfo, baseAtt);
		int attQuality = quality;

		// The returned array holds the real minimum at index 0 and the maximum at index 1.
		// Quality, tier, the saved data and enhancedEffect all go into it, so this method never
		// reads tier ranges itself.
		float[] floatsMinMax = getAttributeRealMINMAX(attribute, attQuality, tier, isBase, isWeaponEleDmg, savedAttribute, artifact, saveInfo, addedType, talentMasterMinMaxOverride, enhancedEffect);
		float realMinAttribute = floatsMinMax[0];
		float realMaxAttribute = floatsMinMax[1];


		// Quality turns the min/max pair into the single number that every branch below adds.
		// getTotallQualityBySaveInfo uses the same helper with tier-one bounds.
		float attValue = ArtifactDataController.getQualityDeltaFloat(realMinAttribute , realMaxAttribute, attQuality);

		// For weapon elemental damage the quality-based value is replaced outright by the
		// weapon-derived total. The min/max computed above therefore counts only when
		// isWeaponEleDmg is false.
		if (isWeaponEleDmg) {
			attValue = getTotalElementalDamageByWeaponDamage (attribute, attQuality, artifact);

		} 
		

		// The heal power checks and the three chains below all test the same single attributeType,
		// so at most one branch changes the character per call. Any other attribute type leaves
		// the character untouched, and so does a character outside the four ROGUE types.
		if(attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				// baseSpellPower takes an int, so the value is rounded first. For example, 187.6
				// becomes 188. The damage fields below take the float unrounded.
				bossCharacterObj.baseSpellPower += Mathf.RoundToInt(attValue);
			}
		}
		if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				// Percent attributes arrive as whole percents and are added to the multiplier as
				// fractions, so an attValue of 3 adds 0.03. Repeated calls add together linearly
				// rather than compounding.
				bossCharacterObj.baseSpellPowerMulti += attValue/100;
			}
		}  

		// Each class-specific damage attribute adds only when the character's type matches the
		// class in its name. The value goes to the base field for that element, and physical
		// damage goes to baseDamage.
		if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK) {
				bossCharacterObj.baseDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK) {
				bossCharacterObj.baseFireDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK) {
				bossCharacterObj.baseIceDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK) {
				bossCharacterObj.baseLightningDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK) {
				bossCharacterObj.baseNemesisDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER) {
				bossCharacterObj.baseDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER) {
				bossCharacterObj.baseFireDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER) {
				bossCharacterObj.baseIceDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER) {
				bossCharacterObj.baseLightningDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER) {
				bossCharacterObj.baseNemesisDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_RANGER) {
				bossCharacterObj.baseDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_RANGER) {
				bossCharacterObj.baseFireDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_RANGER) {
				bossCharacterObj.baseIceDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_RANGER) {
				bossCharacterObj.baseLightningDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_RANGER) {
				bossCharacterObj.baseNemesisDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseFireDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseIceDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseLightningDamage += attValue;
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseNemesisDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT)
		{
			// The ALL variants add the same value whichever of the four ROGUE types the character
			// is.
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseFireDamage += attValue;
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseIceDamage += attValue;
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseLightningDamage += attValue;
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.baseNemesisDamage += attValue;
			}
		}

		// Block chance is stored as a fraction, so an attValue of 5 adds 0.05 to enemyBlockChance.
		// Nothing in this method caps the running sum.
		if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK) {
				bossCharacterObj.enemyBlockChance += (attValue/100);
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_BLOCKCHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER) {
				bossCharacterObj.enemyBlockChance += (attValue/100);
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_BLOCKCHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_RANGER) {
				bossCharacterObj.enemyBlockChance += (attValue/100);
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_BLOCKCHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.enemyBlockChance += (attValue/100);
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_BLOCK_CHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.enemyBlockChance += (attValue/100);
			}
		}

		// Dodge follows the same per-class and ALL pattern as block, with the same division by 100
		// into enemyDodgeChance.
		if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_DODGECHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK) {
				bossCharacterObj.enemyDodgeChance += (attValue/100);
			}
		}
		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_DODGECHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER) {
				bossCharacterObj.enemyDodgeChance += (attValue/100);
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_DODGECHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_RANGER) {
				bossCharacterObj.enemyDodgeChance += (attValue/100);
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_DODGECHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.enemyDodgeChance += (attValue/100);
			}
		}

		else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE)
		{
			if (bossCharacterObj.characterType == CharacterType.ROGUE_TANK 
				|| bossCharacterObj.characterType == CharacterType.ROGUE_BERZERKER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_RANGER
				|| bossCharacterObj.characterType == CharacterType.ROGUE_HEALER) {
				bossCharacterObj.enemyDodgeChance += (attValue/100);
			}
		}
	}

	/// <summary>
	/// Effective quality of a saved artifact: its hiddenQuality plus a fixed bonus for every
	/// QUALITY_MOD entry in enhancementAttr. A null saveInfo or a null enhancementAttr throws when
	/// accessed.
	/// </summary>
	public int getTotallQualityBySaveInfo(ArtifactSaveInfo saveInfo)
	{
		int totalQuality = saveInfo.hiddenQuality;

		foreach (ArtifactSaveAttribute item in saveInfo.enhancementAttr) {
			if (item.attributeType == ArtifactAttribute.AttriubteType.QUALITY_MOD) {
				ArtifactAttribute baseTemp = getBaseAttributByType (item.attributeType);
				// The bonus is computed at a fixed quality of 10 from the base definition's
				// tier-one bounds, not from the saved entry's own values. Every QUALITY_MOD entry
				// therefore adds the same amount and duplicates stack. With no such entries, the
				// result is hiddenQuality alone.
				float floatDelta = ArtifactDataController.getQualityDeltaFloat(baseTemp.T1_MIN , baseTemp.T1_MAX, 10);
				// The bonus is rounded before adding so the total stays an int. Mathf.RoundToInt
				// sends halves to the even neighbour, so 2.5 adds 2 and 3.5 adds 4.
				totalQuality += Mathf.RoundToInt (floatDelta);
			}
		}

		return totalQuality;
	}

	/// <summary>
	/// Comparison shaped for List.Sort and similar methods. It looks up each entry's base
	/// definition through ATRM and compares those definitions, not the saved values.
	/// </summary>
	private static int SortAttributesByOrder(ArtifactSaveAttribute a1, ArtifactSaveAttribute a2) {
		ArtifactAttribute baseA1 = ATRM.getBaseAttributByType(a1.attributeType);
		ArtifactAttribute baseA2 = ATRM.getBaseAttributByType(a2.attributeType);

		// First try to order by the sort order
		var result = baseA1.sortOrder.CompareTo(baseA2.sortOrder);
		// Ties on sortOrder fall back to the attribute types' enum values. Two entries compare
		// equal only when they share a type, so distinct types always get a repeatable order.
		if (result != 0) { return result; }

		// If that is the same, order by att ID
		return baseA1.attributeType.CompareTo(baseA2.attributeType);
	}

	/// <summary>
	/// Orders base definitions by trioCraftUnlockLevel, lowest first in an ascending sort, with the
	/// same enum tie-break as SortAttributesByOrder. It takes definitions directly, so it needs no
	/// lookup.
	/// </summary>
	private static int SortAttributesByTrioUnlockOrder(ArtifactAttribute baseAttributeA1, ArtifactAttribute baseAttributeA2) {

		// First try to order by the sort order
		var result = baseAttributeA1.trioCraftUnlockLevel.CompareTo(baseAttributeA2.trioCraftUnlockLevel);
		if (result != 0) { return result; }

		// If that is the same, order by att ID
		return baseAttributeA1.attributeType.CompareTo(baseAttributeA2.attributeType);
	}
}
