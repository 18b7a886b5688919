/*
 * Holds tuning numbers for talents and masteries as public static fields on the partial
 * TalentDataController. The first part is grouped with #region blocks and the rest by blank lines.
 * Every member here is a static field with an initializer and no logic, so readers use the class
 * name and need no instance and no call order. The fields are static and neither const nor
 * readonly, so any code can overwrite one at runtime, and every reader then sees the new value
 * until the process restarts. Unity does not serialize static fields, so none of these show in the
 * Inspector. Scales differ between fields: some hold whole percentage points and others fractions
 * of one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Reflection;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// A class for controling talent value of player.
/// meant to be more readble then constant stored in globalData
/// </summary>
public partial class TalentDataController : MonoBehaviour
{
    #region Artifact Mastery

    /// <summary>
    /// Kept as a fraction of one: 0.35 stands for 35 percent, not 35.
    /// </summary>
    public static float MASTERY_PERCENTAGE = 0.35f; // affect the stats of the unit count in artifact mastery
    /// <summary>
    /// Both growth factors are above one and close together, but the gap compounds: 1.1 raised to
    /// the 10th is about 2.59, while 1.08 raised to the 10th is about 2.16.
    /// </summary>
    public static float MASTERY_EXP_GROWTH_NORMAL = 1.1f; // exp required to level up to this much faster
    public static float MASTERY_EXP_GROWTH_HARDCORE = 1.08f; // hardcore mode would take a few days to max it out so this need to be tweak a bit
    /// <summary>
    /// A coefficient above one, like the growth factors above; applied once to 1000 gold it gives
    /// 1150.
    /// </summary>
    public static float MASTERY_RESET_GOLD_COEF = 1.15f;

    /// <summary>
    /// Flat mastery bonuses are ints and add whole points. Each class group follows the pattern
    /// class, stat, FLAT, with PRIEST and OCCULT holding three entries each and DRUID two.
    /// </summary>
    public static int MASTERY_DRUID_HP_FLAT = 4;
    public static int MASTERY_DRUID_ALL_HEALTH_FLAT = 4;

    public static int MASTERY_PRIEST_HP_FLAT = 2;
    public static int MASTERY_PRIEST_T_HEALTH_FLAT = 3;
    public static int MASTERY_PRIEST_ALL_HEALTH_FLAT = 7;

    public static int MASTERY_OCCULT_HP_FLAT = 1;
    public static int MASTERY_OCCULT_ALL_HEALTH_FLAT = 2;
    public static int MASTERY_OCCULT_ALL_PHYS_DMG_FLAT = 2;
    #endregion

    #region Aura Mastery
    public static float AuraMasteryRatio =  0.01f; // 0.35f * 0.01f 

    #endregion

    #region Conjuration
    /// <summary>
    /// The QualityIncrease fields from here on hold whole percentage points added to a base, as
    /// their trailing comments show; for example, Strengthen's 3% plus 2 gives 5%. This one is an
    /// int, while every other QualityIncrease field is a float.
    /// </summary>
    public static int ConjurationQualityIncrease = 30;// Mana Honey 
    #endregion

    #region Harmony
    public static float HarmonyQualityIncrease = 3f; // Recuperation

    #endregion

    #region Poison
    /// <summary>
    /// The 6 is the two 3-point parts named in the trailing comment, added together.
    /// </summary>
    public static float PoisonQualityIncrease = 6f; // + Damg Maxon 3% + Nemesis Damg Maxon 3%
    #endregion

    #region RapidShot
    /// <summary>
    /// Going from -30% to -22% is a rise of 8 points, which is the stored value.
    /// </summary>
    public static float RapidShotQualityIncrease = 8f; // Renewed Venom (Artifact):  Effect -30%  ->  -22%

    #endregion

    #region Resilience
    public static float ResilienceQualityIncrease = 1f; // Resilience        + Health 4%  ->  5%
    #endregion

    #region PathOfLight
    public static float PathOfLightQualityIncrease = 8f; // Under the Light        Maximum HP = 8 * Dedications    -> 8.5%
    #endregion

    #region Strengthen
    public static float StrengthenQualityIncrease = 2f; // Strengthen        Damage +3%    ->  +5%
    #endregion

    #region Shield Bash
    public static float ShieldBashBlockQualityIncrease = 1f; // Shield Bash Block:   Shield Aspect:   Block +1%      5% -> 6%
    public static float ShieldBashDmgQualityIncrease = 8f; // Shield Bash Damage:   Shield Aspect:   Block Damage  10% -> 18%  -> Damaging all nearby monster by 15% -> 30%
    #endregion

    #region Inspire

    public static float InspireAttackSpdQualityIncrease = 5f; // Inspire Attack Speed Increase:    + 10% -> 15%
    public static float InspireDmgQualityIncrease = 2f; // Additional Damage from Inspire:    3%  -> 5%
    #endregion

    #region Dark Magic
    public static float DarkMagicDmgQualityIncrease = 2f; // Damage      3% -> 5%

    #endregion

    #region DemonKnowledge
    public static float DemonKnowledgeDmgQualityIncrease = 2f; // Damage     4% -> 6%

    #endregion

    #region Obliterate
    public static float ObliterateQualityIncrease = 15f; // Soul Scythe:   Multi-hit to do 40% additional multi -> 55%

    #endregion

    #region Chaos Strike
    public static float ChaosStrikeBerzerkerDmgQualityIncrease = 2f; // Maxon Damage = 2% * Dedication -> 4%
    public static float ChaosStrikeDmgQualityIncrease = 8f; // Crit Damage = 15% * Dedication -> 18%
    #endregion

    public static float ConjurationHealpower = 5f;
    public static float ConjurationHealpowerGrowthBase = 15f;
    /// <summary>
    /// The trailing list starts at the base of 15, and its next terms are the products with this
    /// factor rounded down: 15 × 1.36 ≈ 20.4, and 20.4 × 1.36 ≈ 27.7.
    /// </summary>
    public static float ConjurationHealpowerGrowth = 1.36f; // 15, 20, 27, 37, 50, 68,

    public static float AbundantGrowthMana = 40f;
    /// <summary>
    /// A fraction used as a chance: 0.15 is 15 percent, or about 3 procs in 20 tries on average.
    /// </summary>
    public static float AbundantGrowthManaProcChance = 0.15f;
    /// <summary>
    /// An int, so the restore is in whole mana points, unlike the float mana value two lines up.
    /// </summary>
    public static int AbundantGrowthManaRestore = 5;



    public static float EclipseQualityIncrease = 2f; // Dark Eclipse: Damage +3% -> 5%
    /// <summary>
    /// Four parallel int values, one per suffix T, B, R and H. The same four suffixes recur in
    /// later groups; here B is the largest at 9.
    /// </summary>
    public static int EclipseColdDmgIncreaseT = 5;
    public static int EclipseColdDmgIncreaseB = 9;
    public static int EclipseColdDmgIncreaseR = 3;
    public static int EclipseColdDmgIncreaseH = 3;
    /// <summary>
    /// Unlike the int entries above, this P-suffixed value is a fraction: 0.02 is 2 percent.
    /// </summary>
    public static float ECLIPSE_HP_INCREASE_P = 0.02f;


    /// <summary>
    /// 0.2 is the 20% named in the comment on the next line.
    /// </summary>
    public static float HymnManaIncrease = 0.2f;
    public static int HymnManaFlatReduction = 3; // -> 20% more mana cost, -2mana cost reduction


    public static float HymnIceFireRes = 0.03f;

    public static float FrostBiteDmgIncrease = 0.04f;
    public static float FrostBiteIceRes = 0.02f;
    public static float FrostBiteRejuvenateDmg = 20f; // This sucks :(
    public static float FrostBitePercentageBaseDmg = 0.1f; // Affect by strength modifiers

    public static int DeepMindHealpowerIncrease = 50;
    public static float DeepMindHealthIncrease = 0.04f;
    public static float DeepMindRefundChance = 0.04f;

    public static int VitalizedFlowHealpower = 70;
    public static int VitalizedFlowManaReduction = 2;
    /// <summary>
    /// At 13 per stack, five stacks give 65, against 50 with the mastery value of 10 on the next
    /// line.
    /// </summary>
    public static int VitalizedFlowHealpowerPerStack = 13;
    public static int VitalizedFlowHealpowerPerStackMastery = 10;

    public static int ConvocationHealpowerIncrease = 50;
    public static int ConvocationRejuvManaGainedReduction = 18;
    /// <summary>
    /// Named per level: three levels of it come to 9, beside the base of 18 above.
    /// </summary>
    public static int ConvocationRejuvManaGainedReductionPerLevel = 3;


    public static float FrozenTouchIceDmg = 0.1f;
    /// <summary>
    /// Much smaller than its neighbours: 0.0005 is 0.05 percent, so 10000 damage at this ratio
    /// comes to 5.
    /// </summary>
    public static float FrozenTouchIceLifeSteal = 0.0005f;


    public static float FrozenSphereResistsShred = 3f;
    public static float FrzonSphereDuration = 7f;


    /// <summary>
    /// Tied with ChaoticInfustionHealpower at 100 for the second-highest flat Healpower value in
    /// this file; only ThunderAssultHealpowerFlat is higher.
    /// </summary>
    public static int InvigorateHealpower = 100;
    public static float InvigorateHealpowerPercent = 0.03f;
    public static float InvigoratePhySicalResist = 0.02f;
    public static float InvigorateEleDmg = 0.07f;




    public static float OneWithNatureBaseDmgMulti = 0.035f;
    public static float OneWithNatureTotemMulti = 0.05f;

    public static float BlossomRatio = 0.04f;
    public static float BlossomResist = 0.02f;

    public static float NatureBlessingRenewMulti = 1f;
    public static float NatureBlessingRenewDuration = 1f;

    /// <summary>
    /// The Harmony entries mix scales: the three Multi values are fractions (0.03 is 3%), while
    /// HarmonyHealpower is a flat 7.
    /// </summary>
    public static float HarmonyRenewEffectMulti = 0.03f;
    public static float HarmonySpiritRitualEffectMulti = 0.05f;
    public static float HarmonyNatureGiftEffectMulti = 0.015f;
    public static float HarmonyHealpower = 7f;

    public static float NatureGiftAllEleRes = 1f;
    public static float NatureGiftEffect = 7f; // Flat healing received of nature gift
    public static float NatureGiftHealthRegen = 5f;

    public static float OsmosisDurationBons = 0.7f;
    public static float OsmosisHPBonus = 12f;

    public static float MotherGiftEffect = 10f; // Per second
    public static float MotherGiftDuration = 1f;
    public static float MotherGiftHealpower = 30f;


    public static float SpiritRitualDuration = 5f;
    public static float SpiritConnectionHealpower = 10f;
    public static float SpiritConnectionSpiritRitualEffect = 3f;
    public static float SpiritConnectionSpiritRitualHealingTakenIncrease = 3f;

    public static float PoisonMasteryNemesisDmgMulti = 0.05f;
    public static float PoisonMasteryMulti = 0.1f;
    public static float PoisonMasteryRangerCrit = 0.01f; // Int(Poison HP/Missing HP)*Mastery + Missing HP *0.01 =>-a-bx)/0.01 ~ xa/0.01x+b => 40 + 10X
    /// <summary>
    /// Base 0.4 and growth 0.1 are the 40 + 10X at the end of the comment above, written as
    /// fractions; at X = 2 that is 0.4 + 0.2 = 0.6.
    /// </summary>
    public static float PoisonMasteryRangerCritPercent_base = 0.4f;
    public static float PoisonMasteryRangerCritPercent_growth = 0.1f;

    public static float HeightenedSenseDmg = 3f;
    public static float HeightenedSenseHealpower = 3f;
    public static float HeightenedSenseDuration = 60f;
    /// <summary>
    /// An int cap, so stack counts are whole numbers with a ceiling of 100.
    /// </summary>
    public static int HeightenedSenseMaxStack = 100;


    /// <summary>
    /// The StarCall values are whole numbers (10, 15 and 20), while the Reactive values that follow
    /// are fractions such as 0.05.
    /// </summary>
    public static float StarCallDmgMulti = 10f;
    public static float StarCallSplashChance = 15f;
    public static float StarCallSplashDamage = 20f;
    public static float ReactiveHealth = 0.05f;
    public static float ReactiveDodge = 0.02f;
    public static float ReactiveInstinctDodge = 0.05f;


    /// <summary>
    /// AstralShift heal power and cast speed share 0.13, while the duration is a whole 10.
    /// </summary>
    public static float AstralShiftHealpower = 0.13f;
    public static float AstralShiftCastSpeed = 0.13f;
    public static float AstralShiftDuration = 10f;

    public static float StoneFormDmgMulti = 0.2f;
    public static float StoneFormHealthMulti = 0.03f;
    public static float StoneFormPhyRes = 0.02f;
    public static float StoneFormTankHealthMulti = 0.07f;

    public static float RenewingMistHealpowerMulti = 0.03f;
    public static float RenewingMistChance = 0.12f;


    public static float CarefulAimRSDamage = 0.3f;
    public static float CarefulAimCastSpeed = 2f;
    public static float CarefulAimCD = 2f;
    /// <summary>
    /// An int, so the arrow count moves in whole steps; the other CarefulAim values are floats.
    /// </summary>
    public static int CarefulAimArrow = 1;


    //Rework progression (Pre new talent rework)
    public static float POISON_RANGER_PHYS_DMG_P = .05f; // 40%~50% instead of 25%
    public static float POISON_RANGER_NEM_DMG_P = .03f; // 24%~30% instead of 15%

    public static float POISON_BASE_DMG = 50f;
    public static float POISON_RANGER_DMG_MULTI = 0.55f; //40%~50% instead of 37.5% => More reward for using the skill (Also reflect on Nemesis aspect)

    public static float SHADE_HP = 20f;
    /// <summary>
    /// 0.0025 is a quarter of one percent; 0.0025 × 20, the SHADE_HP above, is 0.05.
    /// </summary>
    public static float SHADE_HP_REGEN = 0.0025f;

    /// <summary>
    /// The one int in the Treefolk group. The TANK entries below are fractions, with elemental
    /// resist highest at 0.04.
    /// </summary>
    public static int TREEFOLK_ASPECT_RANGER_DMG = 12;
    public static float TREEFOLK_ASPECT_TANK_HEALTH_P = 0.05f;
    public static float TREEFOLK_ASPECT_TANK_PHY_RES = 0.03f;
    public static float TREEFOLK_ASPECT_TANK_NEM_RES = 0.03f;
    public static float TREEFOLK_ASPECT_TANK_ELEM_RES = 0.04f;

    /// <summary>
    /// At 0.09 this is the highest of the fields named with _AURA_MANA: NIMBLE is 0.07,
    /// FORTIFICATION and HAVOC are 0.06, and PROTECTION and DECAY are 0.05.
    /// </summary>
    public static float REGEN_AURA_MANA_REDUCTION = 0.09f;
    public static float REGEN_AURA_BASE = 1f;		// (30f, 45.0, 67.5, 101.25 157.5 +X*50%)
    public static float REGEN_AURA_MULTI = 0.0035f;   // x(0.0025f~0.0045, 0.005~0.015) -> 0.35% ~ 0.6% Every heartbeat (2 seconds)

    /// <summary>
    /// The HP pair is flat (30 and 40), while the two BELOW entries are fractions: 1.5 percent
    /// dodge and 6 percent healing received.
    /// </summary>
    public static float SURVIVIAL_INSTICNT_T_HP = 30f;
    public static float SURVIVIAL_INSTICNT_ALL_HP = 40f;
    public static float SURVIVIAL_INSTICNT_ALL_DODGE_BELOW = .015f;
    public static float SURVIVIAL_INSTICNT_ALL_HEALING_RECEIVED_BELOW = .06f;

    /// <summary>
    /// This group mixes an int mana gain with float cooldown values. NEW_SPRING_REJUVENATE_CD,
    /// further down, carries the same prefix and also holds 0.3.
    /// </summary>
    public static int NEW_SPRING_MANA_GAIN = 2;
    public static float NEW_SPRING_HEAL_TICK = 0.02f;
    public static float NEW_SPRING_CD_ON_CRIT = 0.5f;
    public static float NEW_SPRING_SPIRIT_RITUAL_CD = 0.3f;

    public static float RAPID_SHOT_PHYS_DMG = 0.04f;
    // W+X for result, X depends on the number of attacks. Assuming perfect accuracy, (5%, 9.8%, 12.5%, 14.5%, 18% ~ 6~10 attacks, +2%, 2.8%, 2.5%, 2%, 2% per attack after,)
    public static float RAPID_SHOT_MUTLI_BASE = .3f;
    public static float RAPID_SHOT_MUTLI_GROWTH = 0.2f;

    public static float NEW_SPRING_REJUVENATE_CD = 0.3f;


    public static float BOTANIST_TOTEM_EFFECT = 0.1f;
    public static float BOTANIST_AOE_RADIUS = 0.12f;
    public static float BOTANIST_TOTEM_HEAL_RECEIVED = .04f;
    public static float BOTANIST_TOTEM_DMG_TAKEN = .015f;

    public static float FOREST_BLESSING_HP = 70f;
    public static float FOREST_BLESSING_HEAL_P = .02f;

    public static float NIMBLE_AURA_ATK_SPD_MULIT = .03f;
    public static float NIMBLE_AURA_DODGE_CHANCE = .02f;
    public static float NIMBLE_AURA_MOVE_SPD = .01f;
    public static float NIMBLE_AURA_CAST_SPD = .03f;
    public static float NIMBLE_AURA_MANA_REDUCTION = .07f;

    public static float TranquilityHealpower = 50f;
    public static float TranquilityEleResist = .02f;
    public static float TranquilityNemesisResist = .02f;

    /// <summary>
    /// Declared float but written as whole numbers; the literals convert implicitly. The 8 to 11
    /// span matches CataCDMin and CataCDMax further down.
    /// </summary>
    public static float TYPHOON_MIN_CD = 8;
    public static float TYPHOON_MAX_CD = 11;
    public static float TYPHOON_DURATION = 5f;
    public static float TYPHOON_ATK_SPD_MUTLI = .04f;
    public static float TYPHOON_PHYS_ICE_DMG_TAKEN_MUTLI = .055f;

    /// <summary>
    /// Mana regen is 0.5, and the five cooldown entries below it each hold 0.1 as separate fields,
    /// so changing one leaves the others unchanged.
    /// </summary>
    public static float EVERYGREEN_MANA_REGEN = .5f;
    public static float EVERYGREEN_RENEW_CD = .1f;
    public static float EVERYGREEN_HEALING_TOTEM_CD = .1f;
    public static float EVERYGREEN_REJUVENATE_CD = .1f;
    public static float EVERYGREEN_NATURE_GIFT_CD = .1f;
    public static float EVERYGREEN_DISPEL_CD = .1f;

    public static float InfectedArmorHealpower = 50f;
    public static float InfectedArmorHPMulti = .03f;
    public static float InfectedArmorProcChance = .1f;
    public static float InfectedArmorBaseDmgMulti = .2f;
    /// <summary>
    /// The only InfectedArmor value above one: 1.5, against the 0.2 base damage multi above it.
    /// </summary>
    public static float InfectedArmorStackDmgMulti = 1.5f;


    /// <summary>
    /// Unlike the other T, B, R, H groups in this file, which put B highest, this group makes T the
    /// largest at 40.
    /// </summary>
    public static float RESILIENCE_HEALTH_T = 40f;
    public static float RESILIENCE_HEALTH_B = 30f;
    public static float RESILIENCE_HEALTH_R = 20f;
    public static float RESILIENCE_HEALTH_H = 25f;

    public static float PathEndDeathMulti = 0.1f;

    public static float UndefiledHealpower = 3f; //+1All Hp, +Healpower 3, +5% Crit, +10% Crit Bonus
    public static float UndefiledHealcritchance = 0.005f; //+1All Hp, +Healpower 3, +5% Crit, +10% Crit Bonus
    public static float UndefiledHealcritbonus = 0.1f; //+1All Hp, +Healpower 3, +5% Crit, +10% Crit Bonus

    /// <summary>
    /// Whole-number ints in T, B, R, H order, with B leading at 7; the health multi after them is a
    /// fraction.
    /// </summary>
    public static int STRENGTHEN_L_DmgIncreaseT = 3;
    public static int STRENGTHEN_L_DmgIncreaseB = 7;
    public static int STRENGTHEN_L_DmgIncreaseR = 2;
    public static int STRENGTHEN_L_DmgIncreaseH = 3;
    public static float STRENGTHEN_HEALTH_MULTI = 0.02f;

    public static float PATH_OF_LIGHT_LS_EFFECT = 0.06f; //lifesteal effect bonus from 2% => 8%
    public static float PATH_OF_LIGHT_AMPLE_HEAL_EFF = 0.08f; //ample heal heal gain 6% => 14%
    public static float PATH_OF_LIGHT_HP = 3f; //+1 AH, +6% LS Eff, +8% Ample Heal Eff, +3 HP

    public static float AbsolutionShieldEffect = 2f;//absolution effect bonus from 20%
    public static float AbsolutionShieldDuration = 0.5f;//duration effect bonus from 10%
    public static float AbsolutionShieldBonus = 5f; //damage amp: 5%; duration: 10%

    public static float SmiteDamageAmpMulti = 0.02f;
    public static float SmiteDamageAmpDuration = 4f;
    public static float SHOCK_HEALPOWER = 2f; // +Heal
    public static float SHOCK_LIGHTNING_DMG = 3f; // +Lightning: 3% -> 8%, 
    public static float SHOCK_SMITE_DMG = 8f; // and +Smite: 20% -> 27%

    public static float AngelicInfustionCastSpeedMulit = 0.3f;

    public static float BELSSED_WINDS_DURATION = 1f;
    public static float BELSSED_WINDS_CDR = 15f;
    public static float BELSSED_WINDS_MANA_COST_REDUCTION = 5f;
    public static float BELSSED_WINDS_MANA_COST_BASE = 60f;
    public static float PietyHealthMulti = 0.03f;
    public static float PietyHealpowerMulti = 0.02f;

    public static float PietyCDReduction = 0.5f;

    public static float BodyNMindShieldMulit = 0.06f;
    public static float BodyNMindShieldDmgMulit = 0.06f;
    public static float BodyNMindShieldDmgTakenMulit = .025f;

    public static float OracleShieldDmgMulit = .35f;
    public static float OracleShieldHealMulit = .1f;
    /// <summary>
    /// An int, unlike the two shield fractions above it.
    /// </summary>
    public static int OracleShieldAbsorbManagain = 2;

    public static float FEATHERED_FOOTWORK_HEALPOWER = .05f;
    /// <summary>
    /// Each of these values sits next to a _REDUCTION partner: 0.8 with 0.1, and 0.3 with 0.05.
    /// </summary>
    public static float FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_SPD_MULTI = .8f;
    public static float FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_SPD_MULTI_REDUCTION = .1f;
    public static float FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_CHANNEL_COST = .3f;
    public static float FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_CHANNEL_COST_REDUCTION = .05f;

    public static float RaptureShieldMulit = 0.1f;
    public static float RaptureShieldExplodeMulit = 0.8f;

    public static float TwistOfFateCrit = 0.03f;
    public static float TwistOfFateDamage = 0.2f;
    public static float TwistOfFateSmiteDmg = 1f;


    public static float HelpingHandsHealpower = 7f;
    public static float HELPING_HANDS_RATIO = 0.15f;

    public static float LightsGuidancePercent = 0.02f;
    public static float LightsGuidance_LS_EFF = 0.04f;
    public static float LightsGuidance_RL_EFF = 0.09f;
    public static float LightsGuidanceHealpower = 5f;

    public static float VIRTUOUS_SPIRIT_HEALPOWER = 10f;
    public static float VIRTUOUS_SPIRIT_HEAVENS_MELODY_COOLDOWN = 0.3f;
    public static float VIRTUOUS_SPIRIT_RADIANT_HEAL_COOLDOWN = 0.3f;
    public static float VIRTUOUS_SPIRIT_CAST_COOLDOWN = 0.5f;

    public static float RAMPART_HEALTH = 3f;
    public static float RAMPART_DURATION = 2f;
    public static float RAMPART_DAMAGE_REUDCTION_BONUS = 1f;

    public static float FORTIFICATION_AURA_MANA_PERCENT = .06f;
    public static float FORTIFICATION_AURA_DMG_REDUCTION = .02f;
    public static float FORTIFICATION_AURA_ALL_ELE_RES = .02f;
    public static float FORTIFICATION_AURA_ALL_NEM_RES = .02f;

    /// <summary>
    /// The four suffix entries are whole-number floats with B highest at 3, while the two _A
    /// entries are fractions.
    /// </summary>
    public static float ENERGY_AURA_L_DMG_T = 2f;
    public static float ENERGY_AURA_L_DMG_B = 3f;
    public static float ENERGY_AURA_L_DMG_R = 1f;
    public static float ENERGY_AURA_L_DMG_H = 2f;
    public static float ENERGY_AURA_P_DMG_A = 0.02f;
    public static float ENERGY_AURA_L_DMG_A = 0.03f;


    public static float PROTECTION_AURA_MANA_REDUC = .05f;
    public static float PROTECTION_AURA_HEALTH_MULTI = .07f;
    public static float PROTECTION_AURA_HEAL_RECEIVED_MULTI = .04f;

    /// <summary>
    /// The multi is above one at 1.3, while the chance beside it is the fraction 0.02.
    /// </summary>
    public static float SHIELD_BASH_BLOCK_CHANCE = 0.02f;
    public static float SHIELD_BASH_BLOCK_MULTI = 1.3f;

    public static float LAST_STAND_BASE_HEALTH = 0.03f;
    public static float LAST_STAND_DMG = 0.6f;
    public static float LAST_STAND_DMG_TAKEN = 0.02f;


    public static float HEROISM_HEALTH_T = 50f;
    public static float HEROISM_REDIRECT_DMG = .05f;

    public static float DevotionHealthIncreaseMulti = .045f;
    public static float DevotionRes = 0.025f;
    public static float DevotionBlock = 0.02f;
    public static float DevotionAllDmg = .05f;


    public static float BASE_REGEN_INSPIRE = 20f;
    public static float BASE_MULTI_INSPIRE = 0.01f;
    public static float BASE_DMG_MULTI_INSPIRE = 0.02f;

    public static float AURA_MASTERY_HP = 30f; // Affect by percetange bonus, 
    public static float AURA_MASTERY_MANA_RESERVCE_REDUCTION = 0.17f;
    public static float AURA_MASTERY_DMG = 0.01f;

    public static float FORTUNATE_FAITH_LESSER_HEAL_EFF = 7f;
    public static float FORTUNATE_FAITH_AMPLE_HEAL_EFF = 9f;
    public static float FORTUNATE_FAITH_AMPLE_HEAL_CHANCE = 5f;

    public static float TimeInNeedTankPhysResist = .03f;
    public static float TimeInNeedHealerPhysResist = .02f;
    public static float TIME_IN_NEED_HP_HEAL = .04f;
    public static float DIVINE_AEGIS_BLOCK = .02f;
    /// <summary>
    /// 0.004 is 0.4 percent, a tenth of TIME_IN_NEED_HP_HEAL's 0.04.
    /// </summary>
    public static float DIVINE_AEGIS_HEAL = .004f;


    public static float FinalVerdictFlashHealIncreaseMulti = .1f;
    public static float FinalVerdictFlashHealCD = 2f;
    public static float FinalVerdictFlashHealMana = .3f;

    public static float HolyHaloHealpowerMulti = .03f;
    public static float HolyHaloRadiantHealMulti = .5f;
    public static float HolyHaloRHealCastTime = .3f;
    public static float HolyHaloRHealShieldMulti = .12f;
    public static float HOLY_FURY_HEALPOWER_MULTI = .05f;
    public static float HOLY_FURY_EFF_MULTI = .11f;
    public static float HOLY_FURY_MANA_MULTI = .1f;
    public static float HOLY_FURY_HEALPOWER_RATIO_MULTI = .7f;

    public static float DivinePurposeHealth = .06f; // Flat Health up too, (Health only, Healpower only)
    public static float DivinePurposeHealPower = .13f; // Flat Health up too, (Health only, Healpower only)

    public static float BurningJusticeHealpower = 60f;
    public static float BurningJusticeDmgIncrease = .05f;
    public static float BurningJusticeBaseDmgIncrease = .03f;
    /// <summary>
    /// The flat int damage values follow T, B, R, H order, with B at 150, almost twice T's 80. The
    /// healpower of 60 and the two fractions above are separate values.
    /// </summary>
    public static int BURNING_JUSTICE_T_F_DMG = 80;
    public static int BURNING_JUSTICE_B_F_DMG = 150;
    public static int BURNING_JUSTICE_R_F_DMG = 20;
    public static int BURNING_JUSTICE_H_F_DMG = 30;

    public static float ThunderAssultDmgIncrease = .08f;
    public static float ThunderAssultAttkSpdIncrease = .06f;
    /// <summary>
    /// 400 is far above every other flat Healpower value in this file, which top out at 100. The
    /// ratio below is the fraction 0.2.
    /// </summary>
    public static float ThunderAssultHealpowerFlat = 400f;
    public static float ThunderAssultHealpowerRatio = 0.2f;

    public static float FocusedPrayerHealthIncrease = .05f; // 5 aura count, flat 3% phy resist, 2% all resist
    public static float FocusedPrayerResistIncrease = .03f;
    public static float FocusedPrayerPhysResistIncrease = .02f;

    public static float UnityHealpower = .02f;
    public static float UnityAuraEffect = .03f; // 6% Most of the artifact
    public static float UnityHealCritPerAura = .005f; // +0.5% healcrit -> 7%
    public static float UnityHealCritMulitPerAura = .05f; // +5% healcritmulit -> 35%


    public static float RetributionShieldMulti = .2f;
    public static float RetributionHealCritChance = .01f;
    public static float RetributionHealCritMulti = .1f;
    public static float RetributionHealpower = 50f;
    public static float RetributionShieldDuration = 8f; // 1 more second


    public static float SalvationRatio = 0.11f;
    public static float SalvationFireLightningMulti = 0.1f;

    /// <summary>
    /// The same T, B, R, H int layout, with B highest at 9 and H lowest at 2.
    /// </summary>
    public static int DARK_MAGIC_T_PHS_DMG = 4;
    public static int DARK_MAGIC_B_PHS_DMG = 9;
    public static int DARK_MAGIC_R_PHS_DMG = 3;
    public static int DARK_MAGIC_H_PHS_DMG = 2;

    public static float ERADICATION_DMG_INCREASE = .01f;
    /// <summary>
    /// Ten times 0.003 is 0.03, three times the 0.01 base on the line above.
    /// </summary>
    public static float ERADICATION_DMG_INCREASE_SACRIFICE = .003f;
    public static float DEMON_KNOWLEDGE_DMG = .035f;

    public static float SurgeAtkSpdMulti = .02f;

    public static float SOUL_BOOST_PHY_INCREASE = .05f;
    public static float SOUL_BOOST_FIRE_INCREASE = .07f;

    public static float VAMPIRISM_HP_MULIT = .02f;
    public static float VAMPIRISM_HEAL_MULTI = .015f;
    public static float VAMPIRISM_HEAL_MULTI_SACRIFICED = .001f;
    /// <summary>
    /// Flat heals by suffix, with B highest at 12 and R lowest at 3.
    /// </summary>
    public static float VAMPIRISM_T_FLAT_HEAL = 9f;
    public static float VAMPIRISM_B_FLAT_HEAL = 12f;
    public static float VAMPIRISM_R_FLAT_HEAL = 3f;
    public static float VAMPIRISM_H_FLAT_HEAL = 4f;

    public static float DECAY_AURA_MANA_REDUCTION = .05f;
    public static float DECAY_AURA_HP_MULTI = .13f;
    public static float DECAY_AURA_HEALER_DMG_MULTI_SAC = .01f;
    public static float DECAY_AURA_DMG_TAKEN_MULTI = .05f;
    public static float HAVOC_AURA_MANA_REDUCTION = .06f;
    public static float HAVOC_AURA_CRIT_CHANCE = .02f;
    public static float HAVOC_AURA_HEAL_CRIT_CHANCE = .02f;

    public static float ANTICIPATION_RANGER_DODGE = .08f;
    public static float ANTICIPATION_RANGER_PHY_DMG = .04f;
    public static float ANTICIPATION_RANGER_NEM_DMG = .04f;

    public static float UNSTABLE_MAGIC_HP = .3f;
    public static float UNSTABLE_HEALING_DONE = .15f;

    public static float SHADOW_ENTROPY_FIRE_DMG = .07f; // Affected by sac, 
    public static float SHADOW_ENTROPY_DMG_RATIO = .55f;
    /// <summary>
    /// The per-sac step is small beside the 0.55 ratio: 0.015 over four sacs is 0.06.
    /// </summary>
    public static float SHADOW_ENTROPY_DMG_RATIO_PER_SAC = .015f;


    public static float CHAOS_STRIKE_B_CRIT_MULTI = .2f; // Affected by sac, 
    public static float CHAOS_STRIKE_DMG_BASE = .4f;
    public static float CHAOS_STRIKE_DMG_GROWTH = .17f;

    public static float OBLITERATE_ALL_PHYS_DMG_MULTI = .04f; // Affected by sac, 
    public static float OBLITERATE_ALL_ATK_SPD_MULTI = .015f;
    public static float OBLITERATE_ALL_CRIT_CHANCE = .01f;
    public static float OBLITERATE_ALL_CRIT_DMG = .05f;


    public static float VOODOO_MAGIC_HEALTH_MULTI = .02f; // Affected by sac, 
    public static float VOODOO_MAGIC_HEALTH_SET = .15f;

    public static float MARK_OF_DEATH_BLOCK = .02f; // Affected by sac, 
    public static float MARK_OF_DEATH_CHANCE = .05f;
    public static float MARK_OF_DEATH_HP_DMG = .04f; // Still affected by sac
    public static float MARK_OF_DEATH_DMG_INCREASE = .07f; // But this doesn't 

    public static float SiphonLifeDamage_Flat = 10f;

    public static float SiphonLifeDamage = .08f; // Affected by sac, 
    public static float SiphonLifeHEAL_GROWTH = .1f;
    public static float SiphonLifeHEAL_BASE = .3f;
    /// <summary>
    /// SiphonLife mixes a flat 10 with fractions; this per-sac 0.01 follows the base of 0.3 and the
    /// growth of 0.1.
    /// </summary>
    public static float SiphonLifeDamagePerSac = .01f;

    public static float HYPOCRISY_HEALPOWER = 5f; // Not affected by sac
    public static float HYPOCRISY_DURATION = .7f; // Not affected by sac
    public static float HYPOCRISY_EFECT = 5f;

    public static float BanishSacDmgReduction = 0.002f;
    public static float RUNES_OF_DESPAIR_HEALPOWER = 10; // Not affected by sac
    public static float RUNES_OF_DESPAIR_HEALTH = 2; // Not affected by sac
    public static float RUNES_OF_DESPAIR_ELE_RES = 5; // Not affected by sac

    public static float HexingAttkSpdReduction = .05f; // Not affected by sac
    public static float HexingSacAttkSpdReduction = .005f;
    public static float HexingCDReduction = 0.5f; // Not affected by sac


    public static float CataHealPercent = .7f;
    public static float CataDmgPercent = .01f;
    public static float CataDuration = 6f;
    public static float CataDmgResist = .02f;
    public static float CataHealpowerDmg = .7f;
    public static float CataCDMin = 8f;
    /// <summary>
    /// The 8 to 11 cooldown span matches the TYPHOON pair above.
    /// </summary>
    public static float CataCDMax = 11f;
    public static float CataSelfDmg = .02f;


    public static float DeceptionHealthIncrease = 0.008f;
    public static float DECEPTION_INCREASE = 0.1f;
    public static float DECEPTION_DECREASE_BASE = 0.2f;
    public static float DECEPTION_DECREASE_GROWTH = 0.1f;
    public static float MiseryManaRegen = 0.5f;
    public static float MiseryCD_FH_B = 0.7f;
    /// <summary>
    /// A flat value, like MISERY_MAX_MANA_SAC's 5 below; the other Misery values are fractions.
    /// </summary>
    public static float MiseryMaxMana = 70f;
    public static float MISERY_MAX_MANA_SAC = 5f; // Probably same rate as sac, Will eventually give mana regen = max mana
    public static float MiseryHealpowerMulti = 0.05f;
    public static float UnholyMightCD_CS = 0.2f;
    public static float UnholyMightZerkerDmg = 0.05f;
    public static float UnholyMightCSDmg = 0.05f;
    public static float UnholyMightZerkerAttkSpd = 0.01f;

    public static float SOUL_CONDUIT_HEALPOWER = 65f;
    public static float SOUL_CONDUIT_ATK_SPD = 0.07f;
    public static float SOUL_CONDUIT_BASE_DMG = 0.07f;
    public static float SOUL_CONDUIT_HP_DMG = 0.05f;
    public static float SOUL_CONDUIT_BASE_DMG_PER_SAC = 0.015f;

    public static float ReaperOfSoulSL_Damage = 0.15f;
    public static float ReaperOfSoulSL_Healing = 0.1f;

    /// <summary>
    /// One per-sac value placed after both the damage entry (0.15) and the healing entry (0.1)
    /// above.
    /// </summary>
    public static float ReaperOfSoulSL_DmgHeal_sac = 0.01f;

    public static float VoidChainsHealpower = 0.03f;
    public static float VoidChainsHealth = 0.04f;
    public static float VoidChainsRegenReduction = 0.1f;
    public static float VoidChainsSacRegenReduction = 0.005f;


    public static int DEMONIC_RING_HEALPOWER = 45;
    public static float DEMONIC_RING_AOE_SKILL_EFFECT = 0.04f;

    public static float BloodRitualHealpower = 0.08f;
    public static float BloodRitualHealth = 0.07f;
    /// <summary>
    /// The two per-sac entries match at 0.015, while their base fractions differ (0.08 and 0.07).
    /// </summary>
    public static float BloodRitualSacHealpower = 0.015f;
    public static float BloodRitualSacHealth = 0.015f;

    public static float DemonSkinDodge = 0.03f;
    /// <summary>
    /// At 0.001, the per-sac dodge is a thirtieth of the 0.03 base dodge above.
    /// </summary>
    public static float DemonSkinSacDodge = 0.001f;

    public static float DemonSkinPhysResist = 0.02f;

    public static float ShadowFuryNemesisDmg = 0.2f;
    public static float ShadowFuryOtherEleDmg = 0.15f;
    /// <summary>
    /// A flat 60 among fractions; the two Multi values after it are 0.15 and 0.1.
    /// </summary>
    public static float ShadowFuryPartyNemFlatDmg = 60;
    public static float ShadowFuryPartyBaseNemFlatDmgMulti = 0.15f;
    public static float ShadowFuryPartyBaseEleFlatDmgMulti = 0.1f;

    public static float AgonyHealpower = 30;
    public static float REPOSE_OF_THE_ARCANE_EFFECT = 5;
    public static float REPOSE_OF_THE_ARCANE_OVERFLOW_RATIO = .1f;
    public static float REPOSE_OF_THE_ARCANE_OVERFLOW_RATIO_PER_SAC = .02f;
    public static float REPOSE_OF_THE_ARCANE_CRIT = 2;
    public static float VORTEX_DURATION = 3;
    public static float VORTEX_CAST_TIME = 0.4f;
    /// <summary>
    /// The VORTEX resist and attack speed are 2.5 and 1.5, not fractions like the 0.4 cast time
    /// above them.
    /// </summary>
    public static float VORTEX_NEM_RES = 2.5f;
    public static float VORTEX_ATTACK_SPEED = 1.5f;

    public static float ImmolateHealpower = 20;
    public static float ImmolatFireRes = 0.01f;
    public static float ImmolateConversion = .06f;

    /// <summary>
    /// An int, while the three chance entries below are fractions; the sac chance of 0.002 is small
    /// beside 0.06 and 0.065.
    /// </summary>
    public static int WickedBloomHealpower = 60;
    public static float WICKED_BLOOM_HEALER_CHANCE = 0.06f;
    public static float WICKED_BLOOM_ZERKER_CHANCE = 0.065f;
    public static float WICKED_BLOOM_SAC_CHANCE = 0.002f;

    public static float VoidInfuenceHealpower = 20;
    public static float VoidInfuenceCastTime = .15f;

    public static float WisperOfTheTankHealpower = 40;
    public static float WisperOfTheTankBlockChance = .03f;
    public static float WisperOfTheDeadBlockChance = .05f;
    public static float WisperOfTheDeadDodgeChance = .05f;
    /// <summary>
    /// 0.005 per sac is a tenth of the 0.05 block and dodge chances above.
    /// </summary>
    public static float WisperOfTheDeadSAC_DODGE_BLOCK_CHANCE = .005f;

    public static float ForbiddenChapterHealth = .03f;
    public static float ForbiddenChapterEffectMulti = .5f;

    public static float ChaoticInfustionHPMulti = 0.07f;
    public static float ChaoticInfustionResist = 0.02f;
    public static float ChaoticInfustionHealpower = 100f;

    /// <summary>
    /// The four NemesisInfusion damage values are floats written as whole numbers, with B highest
    /// at 50; the chance below is 0.03, plus 0.001 per sac.
    /// </summary>
    public static float NemesisInfusion_T_ATTKDMG = 30;

    public static float NemesisInfusion_B_ATTKDMG = 50;

    public static float NemesisInfusion_R_ATTKDMG = 15;

    public static float NemesisInfusion_H_ATTKDMG = 30;
    public static float NemesisInfuChance = .03f;
    public static float NEM_INFU_CHANCE_SAC = .001f;

}
