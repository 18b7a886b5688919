/*
 * Holds the starting and tunable combat numbers for the Tank, Berzerker, Ranger and Healer
 * character types and for enemies, and keeps a keyed list of multipliers. Per-object values live
 * on the object held in the static ISM: starting resistances, resistance caps, auto-attack
 * multipliers and talent values. Awake replaces ISM through reset(). The lookup methods read these
 * values from ISM, not from the object they are called on. Most other tuning values are static
 * fields shared by every caller, and reset() does not touch them. MultiList keeps MultiListItem
 * entries unique by skill key, source key and type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Unity component that holds both the per-object stats reached through ISM and a large set of
/// static, process-wide stats; its lookup methods branch on character type and damage element and
/// fall back to fixed defaults when nothing matches.
/// </summary>
public class InitalStatsDataController : MonoBehaviour
{
    /// <summary>
    /// Shared instance used by every lookup method below. It is assigned only in reset(), so a
    /// lookup made before any Awake has run dereferences whatever ISM holds at that point.
    /// </summary>
    public static InitalStatsDataController ISM;

    /// <summary>
    /// Instance counter with no initializer, so it starts at 0 on each object reset() creates.
    /// </summary>
    public int CHAOS_RUNEWORD_MANA_COUNTER;

    //Initial Character Defensive Stats
    public float TankPhysicalResistance;
    /// <summary>
    /// The starting resistances in these four class groups have no initializers, so each is 0 on a
    /// fresh object until something assigns it; getInitalResByElementAndCharType returns them from
    /// ISM.
    /// </summary>
    public float TankFireResistance;
    public float TankIceResistance;
    public float TankLightningResistance;
    public float TankNemesisResistance;

    public float BerzerkerPhysicalResistance;
    public float BerzerkerFireResistance;
    public float BerzerkerIceResistance;
    public float BerzerkerLightningResistance;
    public float BerzerkerNemesisResistance;

    public float RangerPhysicalResistance;
    public float RangerFireResistance;
    public float RangerIceResistance;
    public float RangerLightningResistance;
    public float RangerNemesisResistance;

    public float HealerPhysicalResistance;
    public float HealerFireResistance;
    public float HealerIceResistance;
    public float HealerLightningResistance;
    public float HealerNemesisResistance;

    //Talent Values
    public float ABUNDANT_GROWTH_MANA_RESTORE_CHANCE;
    /// <summary>
    /// Talent values have no initializers, so every one, including the int fields, starts at 0 on
    /// the object reset() creates, until other code writes them.
    /// </summary>
    public float BLESSING_OF_THE_FOREST_HEALTH_RESTORED;
    public float NEW_SPRING_REJUVENATE_CD_REDUCTION;
    public float HEIGHTEND_SENSES_HEALPOWER;
    public float HEIGHTEND_SENSES_DAMAGE;
    public float FROST_BITE_REJUVENATE_DMG;
    public float REACTIVE_INSTINCT_DODGE_CHANCE;
    public float INFECTED_ARMOR_HEALPOWER_DMG_RATIO;
    public float RENEWING_MIST_CHANCE;
    public float DEEP_MIND_CHANCE;
    public float FROZEN_TOUCH_HEALING;
    public float BLOSSOM_HEALPOWER_RATIO;
    public float SOULBOOST_PHYSICAL_DMG_INCREASE;
    public float SOULBOOST_FIRE_DMG_INCREASE;
    public float SIPHON_LIFE_DMG_TO_HEAL_BONUS_RATIO;
    public float VAMPIRISM_HEALING_RATIO;
    public float DECAY_AURA_HEALPOWER_RATIO;
    public float HEXING_ATTACK_SPD_REDUCTION;
    public float SHADOW_RIPPLE_HEALPOWER_BONUS_RATIO;
    public float IMMOLATE_DMG_RATIO;
    public float CHAOS_STRIKE_DMG_BONUS_RATIO;
    public float NEMESIS_INFUSION_CHANCE;
    public int SIPHON_LIFE_BONUS_TARGET;
    public float VOID_CHAIN_HEALING_REDUCTION;
    public float MARK_OF_DEATH_CHANCE;
    public float DEMONIFY_DMG_MULTI;
    public float CATA_FIREBALL_BONUS_HEALPOWER;
    public float PATHS_END_HEALPOWER_BONUS;
    public float HELPING_HANDS_HEALPOWER_RATIO;
    public float LIGHTSGUIDENCE_DMG_REDUCTION_BONUS;
    public float HEROISM_DMG_REDIRECT_RATIO;
    public float SMITE_DMG_INCREASE_MUTLI;
    public float LAST_STAND_DMG_BONUS;
    public float TIME_IN_NEED_HEALTH_HEAL;
    public float DIVINE_AEGIS_HEAL_PERCENTAGE;
    public float PURE_IN_HEART_SHIELD_RATIO;
    public float HOLY_HALO_SHIELD_RATIO;
    public float SALVATION_DMG_REDUCTION;
    public float SALVATION_BONUS_DURATION;
    public float GLOBAL_COOLDOWN;
    public float VITALIZED_HEALPOWER_PER_STACK;
    public int CHANNEL_MANA_COST_REDUCTION_FLAT;


    //Base Movement Speed
    public float baseMovementSpd = 10.4f;
    /// <summary>
    /// Starts at 1, so it leaves baseMovementSpd unchanged until something alters it.
    /// </summary>
    public float movementSpdMulti = 1;

    //AOE Controller
    public float aoeRadiusMulti = 1;
    /// <summary>
    /// The radius and effect multipliers both start at 1 and are kept as separate values.
    /// </summary>
    public float aoeEffectMulti = 1;


    //Character Skill Multipliers
    public float TankAutoAttackMulti = 1;
    /// <summary>
    /// Per-class auto-attack multipliers, all starting at 1; getAutoAttackMultiByChar returns them
    /// from ISM and also returns 1 for any other character type.
    /// </summary>
    public float BerzerkerAutoAttackMulti = 1;
    public float RangerAutoAttackMulti = 1;
    public float HealerAutoAttackMulti = 1;

    /// <summary>
    /// Player resistance caps start at 75 for every class and element, and enemy caps at 90 further
    /// down; getInitalMaxResByElementAndCharType returns 75 for unmatched input, which equals the
    /// player default.
    /// </summary>
    public float TankMaxPhysicalResistance = 75f;
    public float TankMaxFireResistance = 75f;
    public float TankMaxIceResistance = 75f;
    public float TankMaxLightningResistance = 75f;
    public float TankMaxNemesisResistance = 75f;

    public float BerzerkerMaxPhysicalResistance = 75f;
    public float BerzerkerMaxFireResistance = 75f;
    public float BerzerkerMaxIceResistance = 75f;
    public float BerzerkerMaxLightningResistance = 75f;
    public float BerzerkerMaxNemesisResistance = 75f;

    public float RangerMaxPhysicalResistance = 75f;
    public float RangerMaxFireResistance = 75f;
    public float RangerMaxIceResistance = 75f;
    public float RangerMaxLightningResistance = 75f;
    public float RangerMaxNemesisResistance = 75f;

    public float HealerMaxPhysicalResistance = 75f;
    public float HealerMaxFireResistance = 75f;
    public float HealerMaxIceResistance = 75f;
    public float HealerMaxLightningResistance = 75f;
    public float HealerMaxNemesisResistance = 75f;

    /// <summary>
    /// Enemy caps are shared by all enemies whatever their character type, because
    /// getInitalMaxResByElementAndCharType checks isEnemy before character type.
    /// </summary>
    public float EnemiesMaxPhysicalResistance = 90f;
    public float EnemiesMaxFireResistance = 90f;
    public float EnemiesMaxIceResistance = 90f;
    public float EnemiesMaxLightningResistance = 90f;
    public float EnemiesMaxNemesisResistance = 90f;

    /// <summary>
    /// Unlike the talent values above, these few instance values have non-zero initializers, so a
    /// fresh ISM object already carries them.
    /// </summary>
    public float TYPHOON_EFFECT = 1f;

    public float HEIGHTNED_SENSES_DURATION = 60;

    public float ERADICATION_LIFE_MISSION_THRESHOLD = 0.2f;

    public float DECEPTION_HEALTH_THRESHOLD = 0.6f;

    public float VOODOO_MAGIC_HP_RESTORED = 0.2f;

    public float DIVINE_PURPOSE_THRESHOLD = 0.7f;

    public float JUDGEMENT_BONUS_DMG = 1f;

    /// <summary>
    /// Unity's header attribute groups the following fields under "Other Config" in the inspector.
    /// MOVE_LEFT is -1 and MOVE_RIGHT is 1, opposite signs of equal size.
    /// </summary>
    [HeaderAttribute("Other Config")]
    public float MOVE_LEFT = -1;
    public float MOVE_RIGHT = 1;

    /// <summary>
    /// Returns the resistance cap for one element. Within each recognised element, isEnemy wins
    /// over charType, so enemies get the Enemies cap for that element. Otherwise the cap comes from
    /// the character type's field on ISM. Example: Fire with isEnemy true gives
    /// EnemiesMaxFireResistance, 90 by default; Ice for a Ranger gives RangerMaxIceResistance, 75
    /// by default.
    /// </summary>
    public float getInitalMaxResByElementAndCharType(OtherGameDataController.CharacterType charType, DamageData.DamageElement element, bool isEnemy=false)
    {
        if (element == DamageData.DamageElement.Physical)
        {
            // Enemy check comes first in every element branch, so the charType argument is ignored
            // for enemies.
            if (isEnemy) { return ISM.EnemiesMaxPhysicalResistance; }
            else if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankMaxPhysicalResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerMaxPhysicalResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerMaxPhysicalResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerMaxPhysicalResistance;
            }
        }
        else if (element == DamageData.DamageElement.Fire)
        {
            if (isEnemy) { return ISM.EnemiesMaxFireResistance; }
            else if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankMaxFireResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerMaxFireResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerMaxFireResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerMaxFireResistance;
            }
        }
        else if (element == DamageData.DamageElement.Ice)
        {
            if (isEnemy) { return ISM.EnemiesMaxIceResistance; }
            else if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankMaxIceResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerMaxIceResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerMaxIceResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerMaxIceResistance;
            }
        }
        else if (element == DamageData.DamageElement.Lightning)
        {
            if (isEnemy) { return ISM.EnemiesMaxLightningResistance; }
            else if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankMaxLightningResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerMaxLightningResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerMaxLightningResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerMaxLightningResistance;
            }
        }
        else if (element == DamageData.DamageElement.Nemesis)
        {
            if (isEnemy) { return ISM.EnemiesMaxNemesisResistance; }
            else if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankMaxNemesisResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerMaxNemesisResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerMaxNemesisResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerMaxNemesisResistance;
            }
        }

        // Reached when the element is none of the five handled here, or when a player's type
        // matches none of the four classes. The isEnemy flag is not consulted on this path, so an
        // unmatched element yields 75 even for an enemy rather than an enemy cap.
        return 75f;
    }

    /// <summary>
    /// Returns a player's starting resistance for one element from the ISM fields, choosing by
    /// element first and then by character type. There is no enemy branch here, unlike the
    /// max-resistance lookup.
    /// </summary>
    public float getInitalResByElementAndCharType(OtherGameDataController.CharacterType charType, DamageData.DamageElement element)
    {
        // Each element branch has the same four-way class check; adding an element or class means
        // extending every branch and the fallback below.
        if (element == DamageData.DamageElement.Physical)
        {
            if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankPhysicalResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerPhysicalResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerPhysicalResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerPhysicalResistance;
            }
        }
        else if (element == DamageData.DamageElement.Fire)
        {
            if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankFireResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerFireResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerFireResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerFireResistance;
            }
        }
        else if (element == DamageData.DamageElement.Ice)
        {
            if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankIceResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerIceResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerIceResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerIceResistance;
            }
        }
        else if (element == DamageData.DamageElement.Lightning)
        {
            if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankLightningResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerLightningResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerLightningResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerLightningResistance;
            }
        }
        else if (element == DamageData.DamageElement.Nemesis)
        {
            if (charType == OtherGameDataController.CharacterType.Tank)
            {
                return ISM.TankNemesisResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Berzerker)
            {
                return ISM.BerzerkerNemesisResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Ranger)
            {
                return ISM.RangerNemesisResistance;
            }
            else if (charType == OtherGameDataController.CharacterType.Healer)
            {
                return ISM.HealerNemesisResistance;
            }
        }

        // Fallback for an unmatched element or character type. It is 75, while the matched fields
        // default to 0, so unmatched input returns a much higher value than a known class with
        // untouched fields.
        return 75f;
    }

    /// <summary>
    /// Picks the auto-attack multiplier for a class from ISM, defaulting to 1 for any other
    /// character type.
    /// </summary>
    public float getAutoAttackMultiByChar(OtherGameDataController.CharacterType charType)
    {
        if (charType == OtherGameDataController.CharacterType.Tank)
        {
            return ISM.TankAutoAttackMulti;
        }
        else if (charType == OtherGameDataController.CharacterType.Berzerker)
        {
            return ISM.BerzerkerAutoAttackMulti;
        }
        else if (charType == OtherGameDataController.CharacterType.Ranger)
        {
            return ISM.RangerAutoAttackMulti;
        }
        else if (charType == OtherGameDataController.CharacterType.Healer)
        {
            return ISM.HealerAutoAttackMulti;
        }
        return 1f;
    }

    /// <summary>
    /// Static, so it reads only the static base attack speeds and does not need ISM to exist. With
    /// the shown values, Tank gives 1.2, Berzerker 2.7, Ranger 0.75 and Healer 1. Any other type
    /// also gives 1.
    /// </summary>
    public static float getBaseAttackSpeedByChar(OtherGameDataController.CharacterType charType)
    {
        if (charType == OtherGameDataController.CharacterType.Tank)
        {
            return baseAttackSpdTank;
        }
        else if (charType == OtherGameDataController.CharacterType.Berzerker)
        {
            return baseAttackSpdBerzerker;
        }
        else if (charType == OtherGameDataController.CharacterType.Ranger)
        {
            return baseAttackSpdRanger;
        }
        else if (charType == OtherGameDataController.CharacterType.Healer)
        {
            return baseAttackSpdHealer;
        }

        return 1;
    }

    /// <summary>
    /// Replaces ISM with a newly constructed object whose fields take their declared initial
    /// values. Static fields are not reassigned here, so every static multiplier, counter and flag
    /// keeps whatever value it has when reset() runs.
    /// </summary>
    public static void reset()
    {
        ISM = new InitalStatsDataController();
    }

    private void Awake()
    {
        // Runs reset() when Unity wakes this component, so ISM points to the object reset()
        // builds, not to this component.
        reset();
    }


    /// <summary>
    /// Base maximum health per class, read-write and shared across all callers.
    /// </summary>
    public static float baseMaxHPTank = 550;
    public static float baseMaxHPBerzerker = 320;
    public static float baseMaxHPRanger = 210;
    public static float baseMaxHPHealer = 240;

    /// <summary>
    /// Tank is the only class whose elemental and nemesis taken values start below 1 (0.97 and
    /// 0.98); every other class starts its taken values at 1.
    /// </summary>
    public static float TankFireDmgTaken = .97f;
    public static float TankIceDmgTaken = .97f;
    public static float TankLightningDmgTaken = 0.97f;

    public static float BerzerkerFireDmgTaken = 1f;
    public static float BerzerkerIceDmgTaken = 1f;
    public static float BerzerkerLightningDmgTaken = 1f;


    public static float RangerFireDmgTaken = 1f;
    public static float RangerIceDmgTaken = 1f;
    public static float RangerLightningDmgTaken = 1f;

    public static float HealerFireDmgTaken = 1f;
    public static float HealerIceDmgTaken = 1f;
    public static float HealerLightningDmgTaken = 1f;


    //Base Tank
    public static float basePhysicalDamageTank = 15;
    /// <summary>
    /// Berzerker's base physical damage sits here next to the Tank's; the Ranger and Healer
    /// equivalents are declared later within their own groups.
    /// </summary>
    public static float basePhysicalDamageBerzerker = 38;

    public static float baseCritChanceTank = 0.01f;
    /// <summary>
    /// Copies the value of GlobalConfigManager.BASE_CRIT_MULTI when the static fields are
    /// initialised; being a float, later changes to the source are not reflected here. The same
    /// holds for the other crit multipliers in this class.
    /// </summary>
    public static float baseCritDamangeMultiTank = GlobalConfigManager.BASE_CRIT_MULTI;
    /// <summary>
    /// Returned by getBaseAttackSpeedByChar for the Tank type.
    /// </summary>
    public static float baseAttackSpdTank = 1.2f;
    public static float baseRegenTank = 0f;
    /// <summary>
    /// Tank is the only class with a non-zero base block chance; Ranger is the only one with a
    /// non-zero base dodge chance.
    /// </summary>
    public static float baseBlockChanceTank = 0.01f;
    public static float baseDodgeChanceTank = 0;

    /// <summary>
    /// These current multipliers start at 1 and are static, so a change made during play persists
    /// until code writes them back; reset() does not restore them.
    /// </summary>
    public static float currentTankRegenMulit = 1;
    public static float currentTankHPMulti = 1;
    public static float currentTankDamageMulti = 1;
    public static float currentTankAttackSpdMulti = 1;
    public static float TankDamageTakenPercent = 1;
    public static float TankHealReceivePercent = 1;
    public static float TankFlatLifeOnAttack = 0;

    /// <summary>
    /// Base elemental damage starts at 0 for the Tank.
    /// </summary>
    public static float baseFireDamageTank = 0;
    public static float baseIceDamageTank = 0;
    public static float baseLightningDamageTank = 0;
    public static float baseNemesisDamageTank = 0;

    /// <summary>
    /// Two separate per-element multiplier sets exist for each class, the Base set and the plain
    /// set, both starting at 1; they are distinct fields and changing one does not change the
    /// other.
    /// </summary>
    public static float TankBasePhysicalDmgMulti = 1;
    public static float TankBaseFireDmgMulti = 1;
    public static float TankBaseIceDmgMulti = 1;
    public static float TankBaseLightningDmgMulti = 1;
    public static float TankBaseNemesisDmgMulti = 1;


    public static float TankPhysicalDmgMulti = 1;
    public static float TankFireDmgMulti = 1;
    public static float TankIceDmgMulti = 1;
    public static float TankLightningDmgMulti = 1;
    public static float TankNemesisDmgMulti = 1;

    /// <summary>
    /// Penetration values per element, starting at 0 for every class.
    /// </summary>
    public static float TankPhysicalPen = 0;
    public static float TankFirePen = 0;
    public static float TankIcePen = 0;
    public static float TankLightningPen = 0;
    public static float TankNemesisPen = 0;

    public static float TankPhysicalDmgTaken = 1;
    public static float TankNemesisDmgTaken = 0.98f;

    /// <summary>
    /// Starts false; CanCastChaosStrike further down is a separate flag that starts true.
    /// </summary>
    public static bool TankCastsChaosStrike = false;

    //Base Berzerker
    public static float baseCritChanceBerzerker = 0.01f;
    public static float baseCritDamangeMultiBerzerker = GlobalConfigManager.BASE_CRIT_MULTI;
    /// <summary>
    /// Returned by getBaseAttackSpeedByChar for the Berzerker type.
    /// </summary>
    public static float baseAttackSpdBerzerker = 2.7f;
    public static float baseRegenBerzerker = 0f;
    public static float baseBlockChanceBerzerker = 0;
    public static float baseDodgeChanceBerzerker = 0;

    public static float currentBerzerkerRegenMulit = 1;
    public static float currentBerzerkerHPMulti = 1;
    public static float currentBerzerkerDamageMulti = 1;
    public static float currentBerzerkerAttackSpdMulti = 1;
    public static float BerzerkerDamageTakenPercent = 1;
    public static float BerzerkerHealReceivePercent = 1;
    public static float BerzerkerFlatLifeOnAttack = 0;

    public static float baseFireDamageBerzerker = 0;
    public static float baseIceDamageBerzerker = 0;
    public static float baseLightningDamageBerzerker = 0;
    public static float baseNemesisDamageBerzerker = 0;

    public static float BerzerkerBasePhysicalDmgMulti = 1;
    public static float BerzerkerBaseFireDmgMulti = 1;
    public static float BerzerkerBaseIceDmgMulti = 1;
    public static float BerzerkerBaseLightningDmgMulti = 1;
    public static float BerzerkerBaseNemesisDmgMulti = 1;


    public static float BerzerkerPhysicalDmgMulti = 1;
    public static float BerzerkerFireDmgMulti = 1;
    public static float BerzerkerIceDmgMulti = 1;
    public static float BerzerkerLightningDmgMulti = 1;
    public static float BerzerkerNemesisDmgMulti = 1;

    public static float BerzerkerPhysicalPen = 0;
    public static float BerzerkerFirePen = 0;
    public static float BerzerkerIcePen = 0;
    public static float BerzerkerLightningPen = 0;
    public static float BerzerkerNemesisPen = 0;

    /// <summary>
    /// Present only in the Berzerker group; the other classes have no matching field.
    /// </summary>
    public static float BerzerkerNemesisDmg = 1;

    public static float BerzerkerPhysicalDmgTaken = 1;
    public static float BerzerkerNemesisDmgTaken = 1;

    //Base Ranger
    public static float baseCritChanceRanger = 0.01f;
    public static float baseCritDamangeMultiRanger = GlobalConfigManager.BASE_CRIT_MULTI;
    /// <summary>
    /// Returned by getBaseAttackSpeedByChar for the Ranger type.
    /// </summary>
    public static float baseAttackSpdRanger = 0.75f;
    public static float baseRegenRanger = 0f;
    public static float baseBlockChanceRanger = 0;
    public static float baseDodgeChanceRanger = 0.01f;

    public static float currentRangerRegenMulit = 1;
    public static float currentRangerHPMulti = 1;
    public static float currentRangerDamageMulti = 1;
    public static float currentRangerAttackSpdMulti = 1;
    public static float RangerDamageTakenPercent = 1;
    public static float RangerHealReceivePercent = 1;
    public static float RangerFlatLifeOnAttack = 0;

    public static float basePhysicalDamageRanger = 12;
    public static float baseFireDamageRanger = 0;
    public static float baseIceDamageRanger = 0;
    public static float baseLightningDamageRanger = 0;
    public static float baseNemesisDamageRanger = 0;

    public static float RangerBasePhysicalDmgMulti = 1;
    public static float RangerBaseFireDmgMulti = 1;
    public static float RangerBaseIceDmgMulti = 1;
    public static float RangerBaseLightningDmgMulti = 1;
    public static float RangerBaseNemesisDmgMulti = 1;

    public static float RangerPhysicalDmgMulti = 1;
    public static float RangerFireDmgMulti = 1;
    public static float RangerIceDmgMulti = 1;
    public static float RangerLightningDmgMulti = 1;
    public static float RangerNemesisDmgMulti = 1;

    public static float RangerPhysicalPen = 0;
    public static float RangerFirePen = 0;
    public static float RangerIcePen = 0;
    public static float RangerLightningPen = 0;
    public static float RangerNemesisPen = 0;

    public static float RangerPhysicalDmgTaken = 1;
    public static float RangerNemesisDmgTaken = 1;


    //Base Healer

    public static float baseCritChanceHealer = 0.01f;
    public static float baseCritDamangeMultiHealer = GlobalConfigManager.BASE_CRIT_MULTI;
    /// <summary>
    /// Returned by getBaseAttackSpeedByChar for the Healer type; it equals that method's fallback
    /// of 1.
    /// </summary>
    public static float baseAttackSpdHealer = 1f;
    public static float baseRegenHealer = 0f;
    public static float baseBlockChanceHealer = 0;
    public static float baseDodgeChanceHealer = 0;

    public static float currentHealerRegenMulit = 1;
    public static float currentHealerHPMulti = 1;
    public static float currentHealerDamageMulti = 1;
    public static float currentHealerAttackSpdMulti = 1;
    public static float HealerDamageTakenPercent = 1;
    public static float HealerHealReceivePercent = 1;
    public static float HealerFlatLifeOnAttack = 0;

    public static float basePhysicalDamageHealer = 10;
    public static float baseFireDamageHealer = 0;
    public static float baseIceDamageHealer = 0;
    public static float baseLightningDamageHealer = 0;
    public static float baseNemesisDamageHealer = 0;

    public static float HealerBasePhysicalDmgMulti = 1;
    public static float HealerBaseFireDmgMulti = 1;
    public static float HealerBaseIceDmgMulti = 1;
    public static float HealerBaseLightningDmgMulti = 1;
    public static float HealerBaseNemesisDmgMulti = 1;

    public static float HealerPhysicalDmgMulti = 1;
    public static float HealerFireDmgMulti = 1;
    public static float HealerIceDmgMulti = 1;
    public static float HealerLightningDmgMulti = 1;
    public static float HealerNemesisDmgMulti = 1;

    public static float HealerPhysicalPen = 0;
    public static float HealerFirePen = 0;
    public static float HealerIcePen = 0;
    public static float HealerLightningPen = 0;
    public static float HealerNemesisPen = 0;

    public static float HealerPhysicalDmgTaken = 1;
    public static float HealerNemesisDmgTaken = 1;


    ///Cleric Global
    public static float healerManaRegenPS = 8.5f;
    /// <summary>
    /// Starts at 1 alongside the base regeneration of 8.5.
    /// </summary>
    public static float healerManaRegenPSMulti = 1;

    /// <summary>
    /// Starts at 1000, with a separate multiplier starting at 1.
    /// </summary>
    public static float healerMaxMana = 1000f;
    public static float healerMaxManaMulti = 1;

    /// <summary>
    /// A float multiplier starting at 1 and an int flat modifier starting at 0 are kept as two
    /// fields.
    /// </summary>
    public static float globalManaCostMulti = 1;
    public static int globalFlatManaCostModi = 0;

    /// <summary>
    /// Spell crit chance and multiplier are kept apart from the heal spell pair below, though both
    /// pairs start with the same values.
    /// </summary>
    public static float spellCritChance = 0.01f;
    public static float spellCritMulti = GlobalConfigManager.BASE_CRIT_MULTI;

    public static float healSpellCritChance = 0.01f;
    public static float healSpellCritMulti = GlobalConfigManager.BASE_CRIT_MULTI;

    public static float healerCastSpeedMulti = 1;


    //Mat Global
    public static float matDropQuantityMulti = 1;
    public static float expMulti = 1;
    public static float goldMulti = 1;
    /// <summary>
    /// Static and separate from the instance field GLOBAL_COOLDOWN, which starts at 0 on the ISM
    /// object.
    /// </summary>
    public static float globalCooldownMulti = 1; 
    public static float dropRateMulti = 1;

    //Health Power Global
    public static float currentFlatHealPower = 0;
    /// <summary>
    /// Flat heal power starts at 0 and the two heal multipliers start at 1.
    /// </summary>
    public static float currentHealPowerMulti = 1;
    public static float currentHealingDoneMulti = 1;

    public static float currentFlatShieldPower = 0;
    /// <summary>
    /// Mirrors the heal power group for shields; the bonus duration starts at 0.
    /// </summary>
    public static float currentShieldPowerMulti = 1;
    public static float currentShieldDoneMulti = 1;
    public static float bonusShieldDruation = 0;

    public static float AllAuraEffectiveness = 1; //multi to all aura effectiveness
    public static float AuraManaReudctionPercent = 1; //percentage of mana reudction of all auras

    /// <summary>
    /// An int count starting at 6.
    /// </summary>
    public static int RapidShotArrow = 6;

    public static float AnguishProcChance = 0;

    public static float MotivationCritChance = 0;

    /// <summary>
    /// Minimum and maximum cooldown pair, 7 and 10, with the cast flag starting true.
    /// </summary>
    public static float ChaosStrikeMinCooldown = 7f;
    public static float ChaosStrikeMaxCooldown = 10f;
    public static bool CanCastChaosStrike = true;
    public static float ChaosStrikeBonusDamage = 1;

    public static float LeadershipEffect = 1;

    public static float InfectedArmorDamage = 1;

    public static float PoisonBonusDamage = 1;

    /// <summary>
    /// Minimum and maximum cooldown pair, 6 and 9.
    /// </summary>
    public static float RapidShotMinCooldown = 6f;
    public static float RapidShotMaxCooldown = 9f;
    public static float RapidShotBonusDamage = 1;
    public static bool CanCastRapidShot = true;


    public static float ShiledBashBonusDamamge = 1;

    public static float InspireDamageBuffBonus = 0;
    /// <summary>
    /// Unlike the other cooldown pairs, these two are ints, 6 and 8.
    /// </summary>
    public static int InspireMinCooldown = 6;
    public static int InspireMaxCooldown = 8;
    public static bool CanCastInspire = true;

    public static float SiphonLifeBonusDamage = 1;
    public static float SiphonLifeBonusHealing = 1;
    /// <summary>
    /// Enemy heal and regeneration multipliers start at 1 and are shared by all enemies.
    /// </summary>
    public static float EnemyHealReceiveMulti = 1;
    public static float EnemyRegenMulti = 1;

    public static float RaptureBonusDamage = 1;
    public static float DecayAuraBonusDamage = 1;

    /// <summary>
    /// Static flags and counters like this one keep their value through reset(), so anything that
    /// must clear between runs has to be written back by other code.
    /// </summary>
    public static bool sacrificeApplied = false;


    public static bool DivinePurposeHealPowerActive = false;

    public static int ThunderAssultCounter = 0;

    //Elemental Conversion
    public static float ElementalToPhysicalConversion = 0;
    /// <summary>
    /// Conversion values start at 0 and the three only-element flags start false.
    /// </summary>
    public static float FireConversion = 0;
    public static float LightningConversion = 0;
    public static float IceConversion = 0;
    public static bool onlyFire = false;
    public static bool onlyIce = false;
    public static bool onlyLightning = false;

    /// <summary>
    /// An int counter starting at 0; it is static, unlike the instance counter at the top of the
    /// class.
    /// </summary>
    public static int manaEaterManaCounter = 0;


    public static float holyShieldMulti = 1;

    public static float prevSerpantBloodHealpowerBonus = 0;

    public static float SmiteDamageAmpBonusMulti = 0;

    /// <summary>
    /// Two phase flags, both starting false.
    /// </summary>
    public static bool TelFordSecondPhase = false;
    public static bool TelFordThirdPhase = false;


    //Monster Power Configs
    public static int MIN_DROP_QUALITY_ROLL = 1;
    /// <summary>
    /// Minimum and maximum quality roll bounds, 1 and 10.
    /// </summary>
    public static int MAX_DROP_QUALITY_ROLL = 10;

    /// <summary>
    /// Boss HP and cast time modifiers start at 1, while the damage, resistance, block and dodge
    /// modifiers start at 0; any code that restores these must keep that split.
    /// </summary>
    public static float EXTRA_MOD_BOSS_HP = 1;
    public static float EXTRA_MOD_BOSS_DMG = 0;
    public static float EXTRA_MOD_BOSS_PHYS_RES = 0;
    public static float EXTRA_MOD_BOSS_FIRE_RES = 0;
    public static float EXTRA_MOD_BOSS_ICE_RES = 0;
    public static float EXTRA_MOD_BOSS_LIGHTNING_RES = 0;
    public static float EXTRA_MOD_BOSS_NEMESIS_RES = 0;
    public static float EXTRA_MOD_BOSS_BLOCK = 0;
    public static float EXTRA_MOD_BOSS_DODGE = 0;
    public static float EXTRA_MOD_BOSS_CAST_TIME = 1f;


    //Configs

    public static bool CHARACTERS_CAN_SELF_CAST = true;

    public static bool CHARACTERS_CAN_ATTACK = true;

    /// <summary>
    /// Cast permission starts true and the already-has flag starts false, with its damage
    /// multiplier at 1.
    /// </summary>
    public static bool ABLE_TO_CAST_CATA = true;
    public static float CATA_BONUS_DMG_MULTI = 1f;
    public static bool ALREADY_HAS_CATA = false;

    /// <summary>
    /// All five override flags start false, one per damage element.
    /// </summary>
    public static bool OVERRIDE_DEAL_NO_PHYS = false;
    public static bool OVERRIDE_DEAL_NO_FIRE = false;
    public static bool OVERRIDE_DEAL_NO_ICE = false;
    public static bool OVERRIDE_DEAL_NO_LIGHTNING = false;
    public static bool OVERRIDE_DEAL_NO_NEMESIS = false;

    public static float DAMAGE_PERCENT_FROM_TALENT_MULTI = 1;

    public static float HEALTH_PERCENT_FROM_TALENT_MULTI = 1;

    public static float VAMPIRISM_MULTI = 1;

    public static float STAR_CALL_DMG_MULTI = 1f;

    public static float SMITE_DMG_MULTI = 1f;

    public static float REGEN_ARUA_EFFECT = 1f;

    public static float BLOSSOM_HEALMULTI = 1;

    public static int SPIRIT_RITUAL_MAX_STACK = 3;

    public static float SHADE_ACTIVATION_CD = 5f;

    public static float SHADE_REGEN_AMOUNT_MULTI = 1;

    /// <summary>
    /// Starts as Fire, while SMITE_ELEMENT below starts as Lightning; both are static and can be
    /// reassigned at run time.
    /// </summary>
    public static DamageData.DamageElement CATA_ELEMENT = DamageData.DamageElement.Fire;

    public static DamageData.DamageElement SMITE_ELEMENT = DamageData.DamageElement.Lightning;

    public static bool STAR_LIGHT_CAN_CRIT = false;

    /// <summary>
    /// Poison starts limited to one stack, lasting 7 with a 0.15 chance.
    /// </summary>
    public static int MAX_POISON_STACK = 1;

    public static float POISON_DURATION = 7f;

    public static float POISON_CHANCE = .15f;

    public static int TWISTED_BARGAIN_MANA_COUNTER = 0;

    public static int SERPANT_CLAW_COUNTER = 0;


    /// <summary>
    /// Caps of 0.75 for block and dodge chance, far above the class base chances of 0.01 or 0.
    /// </summary>
    public static float MAX_BLOCK_CHANCE = 0.75f;

    /// <summary>
    /// Starts at 0.
    /// </summary>
    public static float BLOCK_DAMAGE_MULTI = 0;

    public static float MAX_DODGE_CHANCE = .75f;

    /// <summary>
    /// Spirit orb stack limit 2, duration 12 and effect bonus 1.
    /// </summary>
    public static int MAX_SPIRIT_ORB_STACK = 2;

    public static float SPIRIT_ORB_DURATION = 12;

    public static float SPIRIT_ORB_EFFECT_BONUS = 1;

    /// <summary>
    /// Crafting limits, both 5.
    /// </summary>
    public static int CRAFTING_MAX_AUG_TIER = 5;

    public static int CRAFTING_MAX_BASE_ATTR_UPGRADE = 5;

}

/// <summary>
/// Plain pair of an item key and a floor number, with no behaviour of its own.
/// </summary>
public class CorruptedItemStats
{
    public string itemKey;
    public int floor;
}

/// <summary>
/// An entry's identity in MultiList is the combination of skillKey, sourceKey and type; multi and
/// globalEffect play no part in matching.
/// </summary>
public class MultiListItem
{
    public string skillKey;
    public string sourceKey;
    public OneTimeMultiListItemType type;
    public float multi;
    public EffectData globalEffect;
}

/// <summary>
/// Keyed list of MultiListItem entries. Adding ignores duplicates of the identity triple. The two
/// remove methods build a new list and replace the field, while clear() empties the existing list
/// in place.
/// </summary>
public class MultiList
{
    /// <summary>
    /// Public and reassigned by both remove methods, so a reference to the list taken before a
    /// removal keeps pointing at the old list and does not see the change.
    /// </summary>
    public List<MultiListItem> multiList = new List<MultiListItem>();

    public MultiList()
    {

    }

    /// <summary>
    /// Adds the item only when no entry shares its skillKey, sourceKey and type. The first entry is
    /// kept as is, so re-adding with a new multi does not update it. Example: with ("a","s",T,1.5)
    /// stored, adding ("a","s",T,2) changes nothing, while ("a","t",T,2) is appended.
    /// </summary>
    public void addMutliItem(MultiListItem listItem)
    {
        MultiListItem existingItem = multiList.Find(item => (item.skillKey == listItem.skillKey && item.sourceKey == listItem.sourceKey && item.type == listItem.type));
        if(existingItem == null)
        {
            multiList.Add(listItem);
        }
    }

    /// <summary>
    /// Keeps every entry whose skillKey, sourceKey and type do not all match the given item, and
    /// drops the rest; only the item's identity is compared, not its multi.
    /// </summary>
    public void removeListItemBySkillKeyAndSourceKey(MultiListItem listItem)
    {
        multiList = multiList.Where(item => !(item.skillKey == listItem.skillKey && item.sourceKey == listItem.sourceKey && item.type == listItem.type)).ToList();
    }

    /// <summary>
    /// Drops every entry with this skill key, whatever its source or type; if none match, the
    /// result is a new list with the same entries.
    /// </summary>
    public void removeListItemBySkillKey(string key)
    {
        multiList = multiList.Where(x => (x.skillKey != key)).ToList();
    }

    /// <summary>
    /// Empties the current list object in place, so holders of the same reference see it empty.
    /// </summary>
    public void clear()
    {
        multiList.Clear();
    }
}
