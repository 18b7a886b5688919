/*
 * Builds a timed buff that lowers a character's damage taken, and holds a long list of tuning
 * numbers for artifact effects. getEternalWarEffect picks a percentage and a duration from
 * AttributesManager according to the artifact's isDivine flag. It then wires three delegates that
 * share one captured countdown: OnBeginEffect lowers damageTakenPercent, OnUpdate counts the time
 * down, fills the status icon's overlay and asks for removal at zero, and OnEndEffect adds the
 * same amount back. The static fields below carry no behaviour of their own; they are mutable
 * public values, many of them in base and divine pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//for storing data of artifacts
public partial class ArtifactDataController : MonoBehaviour
{
	/// <summary>
	/// Each call builds a new EffectData with its own closures, so two characters given Eternal War
	/// each count down their own duration instead of sharing one timer.
	/// </summary>
	public EffectData getEternalWarEffect(Artifact artifact)
	{
		EffectData EternalWarEffect = new EffectData();

		// The parent Skill is a bare object that carries only a display name and a key, which
		// gives the effect a source identity without needing a real skill instance.
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "Eternal War";
		ParentSkill.Key = "EternalWar";
		EternalWarEffect.ParentSkill = ParentSkill;

		// Flagged as a non-dispelable, non-stackable buff. Each copy that begins subtracts its own
		// reduction, so damageTakenPercent stays balanced only if every copy that begins also
		// ends.
		EternalWarEffect.isDispelable = false;
		EternalWarEffect.isStackable = false;
		EternalWarEffect.type = EffectData.EffectType.Buff;
		EternalWarEffect.EffectIcon = EternalWarIcon;

		// The reduction is treated as a whole-number percentage and divided by 100 in the
		// handlers: a value of 20 would lower damageTakenPercent by 0.2. Reading it once here
		// means the begin and end handlers always use the same amount.
		float reduction = artifact.isDivine? AttributesManager.ETERNAL_WARS_MultiDivine : AttributesManager.ETERNAL_WARS_Multi;
		// MaxDuration stays fixed while duration counts down, so the overlay can show the fraction
		// of time that has elapsed.
		float MaxDuration = artifact.isDivine? AttributesManager.ETERNAL_WARS_DurationDivine : AttributesManager.ETERNAL_WARS_Duration;
		float duration = MaxDuration;

		// Called with the frame's deltaTime. Duration is a captured local shared only by this
		// effect's delegates, so it persists between calls, and it is decremented before the
		// expiry check.
		EternalWarEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
		{
			int count = Mathf.FloorToInt(duration);
			duration -= deltaTime;

			if(statusIcon)
			{
				// Requires the status icon to have a direct child named RemainingTimeOverlay with
				// an Image component. The lookup repeats on every update and is skipped when no
				// icon is passed.
				Image overlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				// The fill is |duration/MaxDuration - 1|, which is the elapsed fraction. With
				// MaxDuration 10 and 7.5 left, |0.75 - 1| gives 0.25, and the value reaches 1 at
				// expiry. On the last frame duration can dip below zero: -0.1 gives 1.01, which
				// Unity clamps to 1 for fillAmount.
				overlay.fillAmount = Mathf.Abs(((duration/MaxDuration))-1);
			}

			// Removal is requested on the first update where the countdown reaches zero or below.
			// The effect therefore lasts about MaxDuration seconds, rounded up to the next frame.
			if(duration <= 0)
			{
				character.RemoveOngoingEffect(EternalWarEffect, true, true);
			}
		};

		EternalWarEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
		{
			// Subtracts the fraction from damageTakenPercent rather than setting it, so it
			// combines additively with any other change made to the same field.
			character.damageTakenPercent -= (reduction/100);
		};

		EternalWarEffect.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
		{
			// Adds back exactly what OnBeginEffect subtracted. Changing one handler without the
			// other leaves damageTakenPercent permanently shifted.
			character.damageTakenPercent += (reduction/100);
		};

		// Nothing here attaches the effect to a character; the caller does that with the returned
		// object, and only then can the handlers run.
		return EternalWarEffect;
	}

	/// <summary>
	/// These fields are static and neither readonly nor const, so one assignment anywhere changes
	/// the value for every later read, across all instances. Many come in base and divine pairs,
	/// matching the isDivine choice in getEternalWarEffect, although that method reads its own
	/// values from AttributesManager and not from these fields.
	/// </summary>
	public static int DivineThorShockDamageTaken = 20;
	public static int DivineThorShockDuration = 4;
	public static int DivineThorShockStack = 3;
	/// <summary>
	/// Types differ inside this group: the two times are float while the mana value is int.
	/// Dividing that int by another int would use integer division, so 100 / 30 would give 3, not
	/// 3.33.
	/// </summary>
	public static float CHAOS_TRIGGER_TIME = 7;
	public static float CHAOS_TRIGGER_TIME_REDUCTION = 1;
	public static int CHAOS_TRIGGER_TIME_REDUCTION_MANA = 100;
	/// <summary>
	/// Scales are mixed in this file. Some values are written as fractions below one, such as 0.15,
	/// and others as whole numbers, such as 35 or 100. The scale each one expects depends on the
	/// code that reads it, as with the divide-by-100 step in getEternalWarEffect.
	/// </summary>
	public static float WORSHIP_HEALPOWER_RATIO = 0.15f;
	public static float WORSHIP_CHANNEL_PROC_TIME = 6;
	public static float WORSHIP_DURATION = 4;
	/// <summary>
	/// The spelling of this field name is what callers must use. Renaming it means updating every
	/// reference.
	/// </summary>
	public static float ETERNAL_RING_DUATION = 5;
	public static float CROSS_WIND_STILL_DURATION = 5;
	public static float CROSS_WIND_GUST_DURATION = 7f;
	public static float CROSS_WIND_GUST_MOV_SPD = 0.15f;
	public static float CROSS_WIND_GUST_CAST_SPD = 0.25f;
	public static float IMMPORTALITY_BLOCK_CHANCE = 0.05f;
	public static float FLEETING_AID_THRESHOLD = 35;
	public static float FLEETING_AID_BONUS = 0.15f;
	/// <summary>
	/// The divine bonus of 0.30 is exactly twice the 0.15 base, while the threshold beside them is
	/// written on a whole-number scale.
	/// </summary>
	public static float FLEETING_AID_DIVINE_BONUS = 0.30f;
	public static int CLEMENCY_BONUS = 2;
	public static int CLEMENCY_DIVINE_BONUS = 3;
	public static float SELFLESSNESS_HEALTH_RATIO = 0.05f;
	public static float SELFLESSNESS_CLEANSING_RAY_RATIO = 0.20f;
	public static int DEMONIC_CLOAK_OCCULT_SKILL = 3;
	public static int DEMONIC_CLOAK_OTHER_SKILL = 1;
	public static float STORM_WALKER_CHANNEL_TIME = 3f;
	public static int THE_SAINT_SKILL_LEVEL = 3;
	public static int THE_SAINT_SKILL_LEVEL_DIVINE = 5;
	public static int ZUES_WRATH_SMITE_LEVEL = 20;
	public static float FESTER_HEALING_DONE_DIVINE = 0.03f;
	public static float FESTER_HEALING_DONE = 0.02f;
	public static int FESTER_ADDITIONAL_STACK = 1;
	public static int FESTER_ADDITIONAL_STACK_DIVINE = 2;
	public static float THE_PURGER_DMG_PERCENT = 0.1f;
	public static float THE_PURGER_DMG_THRESHOLD = 0.3f;
	public static float COMETFALL_DMG = 2f;
	public static float COMETFALL_DMG_SCALING = 2.7f;
	public static float COMETFALL_DMG_MAX = 45f;
	public static float ALLORA_HEAL_AMOUNT = 1f;
	public static float BURNING_SOUL_DMG_INCREASE = 0.1f;
	public static float BURNING_SOUL_DMG_INCREASE_DIVINE = 0.2f;
	public static float BURNING_SOUL_DMG_INCREASE_DURATION = 8;
	public static int BURNING_SOUL_DMG_INCREASE_STACK = 10;
	public static float SETNRY_PHY_NEM_RES = 3f;
	public static float INTERROGATOR_PHYS_RES = 1.5f;
	public static float INTERROGATOR_DURATION = 30;
	public static int INTERROGATOR_STACK = 30;
	public static int HARBINGER_ARROW_PER_PTS = 9;
	public static int HARBINGER_POISON_STACK_PER_PTS = 5;
	public static int HARBINGER_SPIRIT_ORB_STACK_PER_PTS = 8;
	public static float VITALIZE_MANA = 0.05f;
	public static int VISAGE_OF_TRUTH_LESSER_HEAL_STACK = 3;
	public static float VISAGE_OF_TRUTH_LESSER_HEAL_DURATION = 6;
	public static float VISAGE_OF_TRUTH_LESSER_HEAL_BONUS = 0.12f;
	public static float VISAGE_OF_TRUTH_LESSER_HEAL_BONUS_DIVINE = 0.2f;
	public static float TAINTED_DMG_RATIO = 1.1f;
	public static float TAINTED_DMG_RATIO_DIVINE = 1.5f;
	public static float REPLICA_SPIRIT_ORB_CHANCE = 0.6f;
	/// <summary>
	/// Named as a minimum and maximum pair. Nothing here enforces that the first stays below the
	/// second, so editing one value alone can invert the range.
	/// </summary>
	public static float THUNDERCLOUD_MIN_CD = 3f;
	public static float THUNDERCLOUD_MAX_CD = 7f;
	public static float THUNDERCLOUD_HEALPOWER_BONUS = 0.13f;
	/// <summary>
	/// Unlike the other stack caps here, which are int, this one is float. Comparing an int count
	/// against it works through implicit conversion, but assigning it to an int needs an explicit
	/// cast.
	/// </summary>
	public static float THUNDERCLOUD_MAX_STACK = 3f;
	public static float DIVINE_THUNDERCLOUD_HEALPOWER_BONUS = 0.165f;
	public static float NETHERLIGHT_HEALPOWER_HEAL_BONUS = 0.03f;
	public static float NETHERLIGHT_RANGER_DMG_BONUS = 0.8f;
	public static float NETHERLIGHT_HEALPOWER_HEAL_BONUS_DIVINE = 0.05f;
	public static float NETHERLIGHT_RANGER_DMG_BONUS_DIVINE = 2f;
	public static float RIGHTEOUS_MIGHT_SCALING_INCREASE = 1.3f;
	public static float RIGHTEOUS_MIGHT_SCALING_INCREASE_DIVINE = 2f;
	public static float INEVITABLE_FATE_DECAY = 0.05f;
	public static float INEVITABLE_FATE_DECAY_DMG = 4f;
	public static float THE_CHALLENGER_PHY_RESIST_REDUCTION = 10;
	public static float THE_CHALLENGER_DRUATION = 5;
	public static float WILD_FIRE_FIRE_PEN = 20;
	public static float OvergrowthPercent = 4;
	public static float HallowedCrownProcChance = 0.2f;
	public static float AngelTuneHealShieldPercent = 0.5f;
	public static float ScorpionDmgReduction = 0.02f;
	public static float MotivationCritChanceDivine = 7f;
	public static float MotivationCritDmgDivine = 45f;
	public static float LostTreasureRangerConversion = 50;
	public static float LostTreasureHealerConversion = 50;
	public static float HopelessSpiralDmgIncrease = 150;
	public static float GargoyleAttackSpeedSlow = 11;
	public static int GargoyleMaxStack = 7;
	public static float DispersionPenalty = 3;
	public static float EarthBarricadePercent = 40;
	public static float EarthBarricadeCD = 10;
	public static float MinotaurToughenPhysDmgIncrease = 30;
	public static float EnchantedFlameStoneFireDmg = 15;
	public static float MindRushStunPenalty = 3;
	public static float MerlinGiftManaRestore = 30;
	public static float MerlinGiftCD = 5;
	public static float ThunderTorrentSmitePenalty = 90;
	public static float ThunderTorrentSmiteLightningDmgPercent = 100;
	public static float DemonicRingHealerHealthMulit = 0.05f;
	public static float WickedWindManaRestoreMulti = 0.002f;
	public static float WickedWindManaDecayPersec = 0.02f;
	public static float TowerOfFearChanceDivine = 0.2f;
	public static float TowerOfFearReductionDivine = 0.2f;
	public static float TowerOfFearDurationDivine = 7;
	public static float TowerOfFearChance = 0.15f;
	public static float TowerOfFearReduction = 0.15f;
	public static float TowerOfFearDuration = 5;
	public static float MaelStromHealpowerRatioDivine = 0.02f;
	public static float MaelStromMultiDivine = 3.5f;
	public static float MaelStromHealpowerRatio = 0.02f;
	public static float MaelStromMulti = 1;
	public static float TranquilSphereRegenMulti = 1.5f;
	public static float TranquilSphereRegenMultiDivine = 5;
	public static float PutridityResists = 10;
	public static float PutridityDmg = 20;
	public static float HolyFlameHealAmountDmg = 0.9f;
	public static float HolyFlameDuration = 9;
	public static int HolyFlameStacksize = 3;
	public static float HolyFlameHealAmountDmg_DIVINE = 1.8f;
	public static float HolyFlameDuration_DIVINE = 10;
	public static int HolyFlameStacksize_DIVINE = 5;
	/// <summary>
	/// Divine values are not a fixed multiple of their base: Honor heal power is 350 against 35
	/// (10x), SculpterOfTheSun damage is 3500 against 20 (175x), and ChilledMaul ice damage is 5000
	/// against 80 (62.5x). Each pair has to be tuned on its own.
	/// </summary>
	public static int HonorBaseHealpowerDivine = 350;
	public static int HonorStackSizeDivine = 6;
	public static float HonorStackDurationDivine = 10;
	public static int HonorBaseHealpower = 35;
	public static int HonorStackSize = 5;
	public static float HonorStackDuration = 8;
	public static float LightningApprenticeDuration = 30;
	public static int LightningApprenticeStacksize = 8;
	public static float LightningApprenticeDmg = 0.05f;
	public static float FlameRunnerDuration = 8;
	public static float FlameRunnerRes = 0.05f;
	public static float FlameRunnerDmg = 0.07f;
	public static float ChaosSongDuration = 10;
	public static float ChaosSongRegenAuraEff = 0.3f;
	public static float ChaosSongDecayAuraEff = 0.4f;
	public static float ChaosSongRegenAuraEff_DIVINE = 0.55f;
	public static float ChaosSongDecayAuraEff_DIVINE = 0.75f;

	public static float RecreationBonusThreshhold = 0.4f;
	public static float RecreationBonusMulti = 1.5f;
	public static int InfectedStrikerMaxStack = 10;
	public static float InfectedStrikerBaseDamageMulti = 1.2f;
	public static float EyeOfVoidManaPercent = 0.02f;
	public static float EyeOfVoidManaPercentDamage = 1.7f;

	public static float DancingFencerPhysDmgPercent = 0.4f;
	public static float DancingFencerBlockDodgeChance = 0.4f;
	public static float DancingFencerCritDamage = 0.4f;
	public static float DancingFencerBlockDmg = 6;
	public static float TheCorruptedDmgBonus = 0.065f;
	public static float TheCorruptedDivineDmgBonus = 0.09f;
	public static float TheCorruptedSanguineAuraBonus = 0.08f;
	public static float TheCorruptedSanguineAuraPhysBonus = 2;
	public static float AuraMancerHPBonus = 0.04f;
	public static float AuraMancerHPBonusDivine = 0.07f;
	public static float AuraMancerRESBonus = 2;
	public static float AuraMancerRESBonusDivine = 3;
	public static float AuraMancerVigorAuraBonus = 0.05f;
	public static float DeathRazeBaseMulti = 0.3f;
	public static float DeathRazeDivineBaseMulti = 1.2f;

	public static float SurgeOfClarityMana = 0.01f;
	/// <summary>
	/// This chance is written as a whole number (9), while HallowedCrownProcChance is a fraction
	/// (0.2). A value moved between them needs rescaling by 100.
	/// </summary>
	public static float StarGazerProcchance = 9;
	public static float VampricChestGuardHealDivine = 500;
	public static float VampricChestGuardHeal = 20;
	public static float IllumiaDuration = 5;
	public static float IllumiaBase = 20;
	public static float IllumiaMulti = 0.08f;
	public static float IllumiaBaseDivine = 2000;
	public static float IllumiaMultiDivine = 0.2f;

	public static float Overflowing_ChaosBonus = 0.005f;
	public static float Overflowing_ChaosThreshold = 75;
	public static float DevilTailDuration = 3;
	public static float UnbreakableWillBlock = 0.40f;
	public static float UnbreakableWillAllRes = 30;
	public static float UnbreakableWillMaxEleRes = 6;

	//Furnace Stuff
	public static float WoefulSilverConversion = 1.80f;
	public static float ShroudBlockDamageMulti = 2.0f;
	public static float SilentShadowCritChanceBonus = 0.05f;
	public static float SilentShadowDuration = 2f;
	public static float InsightDuration = 2f;
	public static float DelegationChance = 0.1f;
	public static int DelegationInspireLevel = 8;
	public static float DeathBarginDamagemulit = 0.7f;

	public static float SerpantClawMana = 500;
	public static float SerpantClawDuration = 8f;
	public static float SerpantClawHealCritChance = 0.15f;
	public static float SerpantClawPartyCritChance = 0.15f;
	public static float PurityChance = 0.4f;
	public static float PurityDuration = 2f;
	public static float DREAMSHADOW_RATIO = 2.0f;
	public static float DREAMSHADOW_DIVINE_RATIO = 1.5f;

	public static int GrowingThoughtsTankDmg = 2;
	public static int GrowingThoughtsBerzerkerDmg = 5;
	public static int GrowingThoughtsRangerDmg = 1;
	public static int GrowingThoughtsHealerDmg = 2;
	/// <summary>
	/// The divine ReactiveArmor set raises all three values: duration goes from 3.5 to 6.0, regen
	/// from 5 to 200 (40x), and max stacks from 5 to 6.
	/// </summary>
	public static float ReactiveArmorDivineDuration = 6.0f;
	public static float ReactiveArmorDivineRegen = 200f;
	public static int ReactiveArmorDivineMaxStacks = 6;
	public static float ReactiveArmorDuration = 3.5f;
	public static float ReactiveArmorRegen = 5f;
	public static int ReactiveArmorMaxStacks = 5;
	public static float BolsterDuration = 13f;
	public static float BolsterBlockChance = 5f;
	public static float DivineBolsterBlockChance = 10f;
	public static float DivineBolsterRes = 7f;
	public static float RiddleDuration = 10f;
	public static float RiddleDamagePercent = 2f;
	public static float MaliceBlockDamage = 50f;
	public static float MaliceBlockDamageDivine = 500f;

	public static float PeacesongHealpower = 10;
	public static int PeacesongMaxStack = 10;
	public static float PeacesongDuration = 10;
	public static float PeacesongDivineHealpower = 70;
	public static int PeacesongDivineMaxStack = 20;
	public static float PeacesongDivineDuration = 12;
	public static float SculpterOfTheSunDivineDuration = 8f;
	public static float SculpterOfTheSunDivineDmg = 3500f;
	public static float SculpterOfTheSunDuration = 5f;
	public static float SculpterOfTheSunDmg = 20f;
	/// <summary>
	/// The chance is a float written as a whole number (30), while the damage beside it is an int.
	/// PurityChance below uses a 0.4 fraction instead.
	/// </summary>
	public static float ChilledMaulChance = 30;
	public static int ChilledMaulIceDmg = 80;
	public static float ChilledMaulChanceDivine = 40;
	public static int ChilledMaulIceDmgDivine = 5000;
	public static float KiltOfSpringBlossomDamage = 20f;
	public static float KiltOfSpringBlossomDamageDuration = 3f;
	public static float QueenTributeDivineDamage = 80;
	public static float QueenTributeDivineDuration = 8;
	public static float BlackIceDamage = 100;
	public static float BlackIceDivineDamage = 300;
	public static float BlackIceDuration = 15;
	public static float RadiantPrideBlockConversion = 1.0f;
	public static float StarGraspsDuration = 5.0f;
	public static float StarGraspsIceDmgPercent = 10f;
	public static float DividedJusticePercent = 0.06f;
	public static float LoyaltyMulti = 10f;
	public static float LoyaltyShieldDuration = 5f;
	public static float LoyaltyCooldown = 15f;
	public static float EqualityAllRes = 0.08f;
	public static float EdgeOfTimeIceDmgMulti = 0.1f;
	public static float EdgeOfTimeMulti = 0.15f;
	public static float AshwoodPercent = 10f;
	public static float AshwoodDamagePercent = 150f;
	public static float AshwoodbaseDuration = 7f;
	public static float AshwoodPercentDivine = 20f;
	public static float AshwoodDamagePercentDivine = 500f;
	public static float AshwoodResistDivine = 2f;
	public static float AshwoodbaseDurationDivine = 10f;
	public static int AshwoodbaseStacksDivine = 5;
	public static float RuneForgedBladefireDamage = 1000f;
	/// <summary>
	/// Static field initializers run in textual order. Each one here is a plain literal that refers
	/// to no other field, so reordering them changes no value.
	/// </summary>
	public static float SPRINTER_OF_THE_FOREST_DODGE = 0.35f;
	public static float RuneForgedBladeDivinefireDamage = 17500f;
	public static float QueenTributeDmg = 30f;
	public static int SunMoonSword_Tank_FireDmg = 40;
	public static int SunMoonSword_Healer_IceDmg = 40;
	public static float SunMoonSwordPercent = 0.25f;
	public static int SunMoonSwordDiv_Tank_FireDmg = 1140;
	public static int SunMoonSwordDiv_Healer_IceDmg = 1140;
	public static float PrimordialSteelPercent = 0.5f;
	public static int SunwalkerImmolateLevel = 8;
	public static int SunwalkerImmolateDuration = 4;
	public static float TwistedBargainMana = 150;
	/// <summary>
	/// These are integer bounds, 6 and 8. As with other min and max pairs here, nothing keeps the
	/// minimum at or below the maximum.
	/// </summary>
	public static int ExtraOfferingMin = 6;
	public static int ExtraOfferingMax = 8;
	public static float ZOMBIFICATION_AUTOATTACK_DMG = 1f;
	public static int STONE_OF_MADNESS_MIN_QUALITY = 6;
	public static float InfusedMantelPercent = 50f;
	public static float TwisterTyphoonDmg = 3f;
	public static float SerpantBloodManaLoss = 1f;
	public static float SerpantBloodHealpowerGain = 1f;
	public static float FrozenSpiritPercent = 8;
	public static float FrozenSpiritSlowPercent = 20;
	public static float FrozenSpiritSlowDruation = 4;
	public static int SpellSongBlockManaDivine = 10;
	public static int SpellSongBlockMana = 3;
	public static float EquilibriumDamageMulti = 15;
	public static float EquilibriumDuration = 5;
	public static float ManaEaterMana = 200;
	public static float DarkIntentPercent = 25;
	public static float SoulForgePercent = 5;
	public static float SoulForgePercentAmp = 100;
	public static float AnarchyPercent = 30;
	public static float AnarchyDivinePercent = 70;
	/// <summary>
	/// The cap of 1000 is a whole number on the same float scale as the 30 and 70 percentages above
	/// it.
	/// </summary>
	public static float AnarchyCap = 1000;
	public static float MeitationPercent = 50;
	public static float MeitationCooldown = 10;
	public static float PurifierPercentDivine = 40;
	public static int PurifierPercentDivineLevel = 10;
	public static float PurifierPercent = 20;
	public static int PurifierLevel = 1;
	public static float ButcherPercentDivine = 200;
	public static float ButcherPercent = 70;
	public static float StarsRecurvePercentDivine = 45;
	public static float StarsRecurvePercent = 30;

	public static float InnerFlameRes = 0.50f;
	public static float InnerFlameHealingReceive = 1.00f;
	public static float HellsEdgeBurnAmount = 5;
    public static float HellsEdgeBurnDuration = 7;    
	public static float fallendFlamesDmgSelf = 20; 
	public static float fallendFlamesDmgAll = 30;    
	public static float fallendFlamesDmgSelfDivine = 30;   

	public static float fallendFlamesDmgAllDivine = 120;   
	
    public static float FireEmblemRes = 15;    
	public static float FireEmblemDuration = 6;   

    public static float TriuneStoneDmg = 0.30f;  
	
	public static float TriuneStoneDuration = 5;   

    /// <summary>
    /// The trigger count is an int, while the damage and duration next to it are floats.
    /// </summary>
    public static int LEECH_TRIGGER_STACK = 10;
	public static float LEECH_BASE_PHYS_DMG = 20;
	public static float LEECH_DURATION = 5;
    public static int VoodooCooldown = 30;

    //PoE
    public static int ElementalGreatstaffInv = 4;
    public static float NightKissBaseDmgReduction = 0.35f;
    public static float NightKissDivineBaseDmgReduction = 0.3f;

    public static int SKSwordBleedBaseDmg = 30;
    /// <summary>
    /// The divine bleed value of 1530 is 51 times the base 30, while the stormBringer divine value
    /// of 2000 is about 11.8 times its base of 170.
    /// </summary>
    public static int SKSwordBleedBaseDmg_DIVINE = 1530;
    public static int stormBringerLightningDmg = 170;
    public static int stormBringerLightningDmg_DIVINE = 2000;
    public static int BookofDreadLesserHealDamage = 60;
    public static int BookofDreadAmpleHealDamage = 100;
    public static int BookofDreadLesserHealDamageDivine = 90;
    public static int BookofDreadAmpleHealDamageDivine = 140;
    public static int AnguishMaxBerzerkerDamageProc = 25;
    public static float LuminousWordHeal = 0.2f;
    public static float LuminousWordHealDivine = 0.3f;
    public static float PartnershipBerzerker = 3.5f;
    public static float PartnershipRanger = 1.5f;
    public static float PartnershipHealer = 2f;
    public static int ToothAndNailBlockDamage = 35;
    public static int ToothAndNailBlockDivineDamage = 50;
    public static float DoomGuardDmgPercent = 45;
    public static float DoomGuardDmgDuration = 2;
    public static float FaithKeeperBlockConversion = 0.8f;
    public static float CelestiaDivineShieldDuration = 6;
    public static float CelestiaDivineShieldMulti = 50;
    /// <summary>
    /// This is an int like the other flat amounts in this block, so any assignment from a float
    /// needs a cast.
    /// </summary>
    public static int SHIVERSPINE_Flash_Heal_ManaIncrease = 40;
}
