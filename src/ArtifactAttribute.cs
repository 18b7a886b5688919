/*
 * Describes one stat modifier that an artifact can carry, as a serializable record. It holds the
 * modifier's kind, how it was added, its display text, per-tier value ranges, crafting flags and
 * quality. Behaviour that varies by attribute is attached through events rather than subclasses.
 * Each public wrapper method raises its event if anyone has subscribed, and otherwise falls back
 * to a fixed default: no action, an empty list, true or false. Handlers must therefore be
 * subscribed before the wrappers are called, or callers silently get the defaults. When an event
 * has several subscribers, C# multicast invocation returns only the last handler's value.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ArtifactAttribute
{
    /// <summary>
    /// Every member has an explicit number, so inserting a new name anywhere does not shift the
    /// numbers of later members. C# accepts two names with the same number without complaint, so a
    /// new member must be given a number not already used, such as 317 after JUDGEMENT_DAMAGE.
    /// </summary>
    public enum AttriubteType
    {
        // Attribute List
        INCREASE_TANK_DAMAGE_FLAT = 0,
        INCREASE_TANK_DAMAGE_PERCENT = 1,
        INCREASE_TANK_HP_FLAT = 2,
        INCREASE_TANK_HP_PERCENT = 3,
        INCREASE_TANK_CRIT_CHANCE = 4,
        INCREASE_TANK_CRIT_DAMAGE = 5,
        INCREASE_TANK_ATT_SPD_PERCENT = 6,
        INCREASE_TANK_REGEN_FLAT = 7,
        INCREASE_TANK_REGEN_PERCENT = 8,
        INCREASE_TANK_BLOCKCHANCE = 9,
        INCREASE_TANK_DODGECHANCE = 10,
        INCREASE_BERZERKER_DAMAGE_FLAT = 11,
        INCREASE_BERZERKER_DAMAGE_PERCENT = 12,
        INCREASE_BERZERKER_HP_FLAT = 13,
        INCREASE_BERZERKER_HP_PERCENT = 14,
        INCREASE_BERZERKER_CRIT_CHANCE = 15,
        INCREASE_BERZERKER_CRIT_DAMAGE = 16,
        INCREASE_BERZERKER_ATT_SPD_PERCENT = 17,
        INCREASE_BERZERKER_REGEN_FLAT = 18,
        INCREASE_BERZERKER_REGEN_PERCENT = 19,
        INCREASE_BERZERKER_BLOCKCHANCE = 20,
        INCREASE_BERZERKER_DODGECHANCE = 21,
        INCREASE_RANGER_DAMAGE_FLAT = 22,
        INCREASE_RANGER_DAMAGE_PERCENT = 23,
        INCREASE_RANGER_HP_FLAT = 24,
        INCREASE_RANGER_HP_PERCENT = 25,
        INCREASE_RANGER_CRIT_CHANCE = 26,
        INCREASE_RANGER_CRIT_DAMAGE = 27,
        INCREASE_RANGER_ATT_SPD_PERCENT = 28,
        INCREASE_RANGER_REGEN_FLAT = 29,
        INCREASE_RANGER_REGEN_PERCENT = 30,
        INCREASE_RANGER_BLOCKCHANCE = 31,
        INCREASE_RANGER_DODGECHANCE = 32,
        INCREASE_HEALER_DAMAGE_FLAT = 33,
        INCREASE_HEALER_DAMAGE_PERCENT = 34,
        INCREASE_HEALER_HP_FLAT = 35,
        INCREASE_HEALER_HP_PERCENT = 36,
        INCREASE_HEALER_CRIT_CHANCE = 37,
        INCREASE_HEALER_CRIT_DAMAGE = 38,
        INCREASE_HEALER_ATT_SPD_PERCENT = 39,
        INCREASE_HEALER_REGEN_FLAT = 40,
        INCREASE_HEALER_REGEN_PERCENT = 41,
        INCREASE_HEALER_BLOCKCHANCE = 42,
        INCREASE_HEALER_DODGECHANCE = 43,
        INCREASE_ALL_DAMAGE_PERCENT = 44,
        INCREASE_ALL_HP_PERCENT = 45,
        INCREASE_ALL_CRIT_CHANCE = 46,
        INCREASE_ALL_CRIT_DAMANGE = 47,
        INCREASE_HEALPOWER_FLAT = 48,
        INCREASE_HEALPOWER_PERCENT = 49,
        INCREASE_MANA_FLAT = 50,
        INCREASE_MANA_PERCENT = 51,
        NOTHING = 52,
        QUALITY_MOD = 53,
        MUTATE_ARROW = 54,
        MUTATE_BLOCK_CHANCE = 55,
        MUTATE_EXP = 56,
        MUTATE_GOLD = 57,
        MUTATE_PROC_CHANCE = 58,
        INCREASE_DROP_RATE = 59,
        INCREASE_AURA_EFFECT = 60,
        INCREASE_ALL_ATTKSPD_PERCENT = 61,
        INCREASE_CASTSPD_PERCENT = 62,
        INCREASE_CHAOS_STRIKE_DAMAGE = 63,
        INCREASE_RAPID_SHOT_DAMAGE = 64,
        INCREASE_LESS_HEAL_EFFECT = 65,
        INCREASE_RADIANT_HEAL_EFFECT = 66,
        INCREASE_TALENT_QUALITY_CONJURATION = 67,
        INCREASE_TALENT_QUALITY_ECLIPSE = 68,
        INCREASE_TALENT_QUALITY_HARMONY = 69,
        INCREASE_TALENT_QUALITY_POSION = 70,
        INCREASE_TALENT_QUALITY_RAPID_SHOT = 71,
        INCREASE_TALENT_QUALITY_RESILIENCE = 72,
        INCREASE_TALENT_QUALITY_PATH_OF_LIGHT = 73,
        INCREASE_TALENT_QUALITY_STRENGTHEN = 74,
        INCREASE_TALENT_QUALITY_SHIELD_BASH = 75,
        INCREASE_TALENT_QUALITY_LEADERSHIP = 76,
        INCREASE_TALENT_QUALITY_DARK_MAGIC = 77,
        INCREASE_TALENT_QUALITY_DEMON_KNOWLEDGE = 78,
        INCREASE_TALENT_QUALITY_OBLITERATE = 79,
        INCREASE_TALENT_QUALITY_CHAOS_STRIKE = 80,
        DECREASE_TANK_DAMAGE_TAKEN = 81,
        DECREASE_BERZERKER_DAMAGE_TAKEN = 82,
        DECREASE_RANGER_DAMAGE_TAKEN = 83,
        DECREASE_HEALER_DAMAGE_TAKEN = 84,
        DECREASE_AURA_MANA_RESERVE_PERCENTAGE = 85,
        INCREASE_RAPID_SHOT_ARROW = 86,
        INCREASE_ALL_HEALING_RECEIVED = 87,
        DECREASE_ALL_DAMAGE_TAKEN = 88,
        INCREASE_RENEW_EFFECT = 89,
        DECREASE_RENEW_EFFECT = 90,
        INCREASE_RENEW_COOLDOWN = 91,
        DECREASE_RENEW_COOLDOWN = 92,
        DECREASE_BERZERKER_CRIT_CHANCE = 93,
        INCREASE_MANA_REGEN_PERCENT = 94,
        DECREASE_MANA_REGEN_PERCENT = 95,
        INCREASE_HEALING_DEALT = 96,
        DECREASE_HEALING_DEALT = 97,
        INCREASE_TANK_PHYSICAL_DAMAGE_FLAT = 98,
        INCREASE_TANK_FIRE_DAMAGE_FLAT = 99,
        INCREASE_TANK_ICE_DAMAGE_FLAT = 100,
        INCREASE_TANK_LIGHTNING_DAMAGE_FLAT = 101,
        INCREASE_TANK_NEMESIS_DAMAGE_FLAT = 102,
        INCREASE_TANK_PHYSICAL_DAMAGE_MULTI = 103,
        INCREASE_TANK_FIRE_DAMAGE_MULTI = 104,
        INCREASE_TANK_ICE_DAMAGE_MULTI = 105,
        INCREASE_TANK_LIGHTNING_DAMAGE_MULTI = 106,
        INCREASE_TANK_NEMESIS_DAMAGE_MULTI = 107,
        INCREASE_TANK_PHYSICAL_RESIST = 108,
        INCREASE_TANK_FIRE_RESIST = 109,
        INCREASE_TANK_ICE_RESIST = 110,
        INCREASE_TANK_LIGHTNING_RESIST = 111,
        INCREASE_TANK_NEMESIS_RESIST = 112,
        INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT = 113,
        INCREASE_BERZERKER_FIRE_DAMAGE_FLAT = 114,
        INCREASE_BERZERKER_ICE_DAMAGE_FLAT = 115,
        INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT = 116,
        INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT = 117,
        INCREASE_BERZERKER_PHYSICAL_DAMAGE_MULTI = 118,
        INCREASE_BERZERKER_FIRE_DAMAGE_MULTI = 119,
        INCREASE_BERZERKER_ICE_DAMAGE_MULTI = 120,
        INCREASE_BERZERKER_LIGHTNING_DAMAGE_MULTI = 121,
        INCREASE_BERZERKER_NEMESIS_DAMAGE_MULTI = 122,
        INCREASE_BERZERKER_PHYSICAL_RESIST = 123,
        INCREASE_BERZERKER_FIRE_RESIST = 124,
        INCREASE_BERZERKER_ICE_RESIST = 125,
        INCREASE_BERZERKER_LIGHTNING_RESIST = 126,
        INCREASE_BERZERKER_NEMESIS_RESIST = 127,
        INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT = 128,
        INCREASE_RANGER_FIRE_DAMAGE_FLAT = 129,
        INCREASE_RANGER_ICE_DAMAGE_FLAT = 130,
        INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT = 131,
        INCREASE_RANGER_NEMESIS_DAMAGE_FLAT = 132,
        INCREASE_RANGER_PHYSICAL_DAMAGE_MULTI = 133,
        INCREASE_RANGER_FIRE_DAMAGE_MULTI = 134,
        INCREASE_RANGER_ICE_DAMAGE_MULTI = 135, 
        INCREASE_RANGER_LIGHTNING_DAMAGE_MULTI = 136,
        INCREASE_RANGER_NEMESIS_DAMAGE_MULTI = 137,
        INCREASE_RANGER_PHYSICAL_RESIST = 138,
        INCREASE_RANGER_FIRE_RESIST = 139,
        INCREASE_RANGER_ICE_RESIST = 140,
        INCREASE_RANGER_LIGHTNING_RESIST = 141,
        INCREASE_RANGER_NEMESIS_RESIST = 142,
        INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT = 143,
        INCREASE_HEALER_FIRE_DAMAGE_FLAT = 144,
        INCREASE_HEALER_ICE_DAMAGE_FLAT = 145,
        INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT = 146,
        INCREASE_HEALER_NEMESIS_DAMAGE_FLAT = 147,
        INCREASE_HEALER_PHYSICAL_DAMAGE_MULTI = 148,
        INCREASE_HEALER_FIRE_DAMAGE_MULTI = 149,
        INCREASE_HEALER_ICE_DAMAGE_MULTI = 150,
        INCREASE_HEALER_LIGHTNING_DAMAGE_MULTI = 151,
        INCREASE_HEALER_NEMESIS_DAMAGE_MULTI = 152,
        INCREASE_HEALER_PHYSICAL_RESIST = 153,
        INCREASE_HEALER_FIRE_RESIST = 154,
        INCREASE_HEALER_ICE_RESIST = 155,
        INCREASE_HEALER_LIGHTNING_RESIST = 156,
        INCREASE_HEALER_NEMESIS_RESIST = 157,
        INCREASE_ALL_PHYSICAL_DAMAGE_FLAT = 158,
        INCREASE_ALL_FIRE_DAMAGE_FLAT = 159,
        INCREASE_ALL_ICE_DAMAGE_FLAT = 160,
        INCREASE_ALL_LIGHTNING_DAMAGE_FLAT = 161,
        INCREASE_ALL_NEMESIS_DAMAGE_FLAT = 162,
        INCREASE_ALL_PHYSICAL_DAMAGE_MULTI = 163,
        INCREASE_ALL_FIRE_DAMAGE_MULTI = 164,
        INCREASE_ALL_ICE_DAMAGE_MULTI = 165,
        INCREASE_ALL_LIGHTNING_DAMAGE_MULTI = 166,
        INCREASE_ALL_NEMESIS_DAMAGE_MULTI = 167,
        INCREASE_ALL_PHYSICAL_RESIST = 168,
        INCREASE_ALL_FIRE_RESIST = 169,
        INCREASE_ALL_ICE_RESIST = 170,
        INCREASE_ALL_LIGHTNING_RESIST = 171,
        INCREASE_ALL_NEMESIS_RESIST = 172,
        INCREASE_TANK_FIRE_DAMAGE_WEAPONELE = 173,
        INCREASE_TANK_ICE_DAMAGE_WEAPONELE = 174,
        INCREASE_TANK_LIGHTNING_DAMAGE_WEAPONELE = 175,
        INCREASE_TANK_NEMESIS_DAMAGE_WEAPONELE = 176,
        INCREASE_BERZERKER_FIRE_DAMAGE_WEAPONELE = 177,
        INCREASE_BERZERKER_ICE_DAMAGE_WEAPONELE = 178,
        INCREASE_BERZERKER_LIGHTNING_DAMAGE_WEAPONELE = 179,
        INCREASE_BERZERKER_NEMESIS_DAMAGE_WEAPONELE = 180,
        INCREASE_RANGER_FIRE_DAMAGE_WEAPONELE = 181,
        INCREASE_RANGER_ICE_DAMAGE_WEAPONELE = 182,
        INCREASE_RANGER_LIGHTNING_DAMAGE_WEAPONELE = 183,
        INCREASE_RANGER_NEMESIS_DAMAGE_WEAPONELE = 184,
        INCREASE_HEALER_FIRE_DAMAGE_WEAPONELE = 185,
        INCREASE_HEALER_ICE_DAMAGE_WEAPONELE = 186,
        INCREASE_HEALER_LIGHTNING_DAMAGE_WEAPONELE = 187,
        INCREASE_HEALER_NEMESIS_DAMAGE_WEAPONELE = 188,
        INCREASE_ALL_FIRE_DAMAGE_WEAPONELE = 189,
        INCREASE_ALL_ICE_DAMAGE_WEAPONELE = 190,
        INCREASE_ALL_LIGHTNING_DAMAGE_WEAPONELE = 191,
        INCREASE_ALL_NEMESIS_DAMAGE_WEAPONELE = 192,
        INCREASE_ALL_HP_FLAT = 193,

        INCREASE_ALL_HPREGEN_FLAT = 194,

        INCREASE_ALL_SHIELD_EFFECT = 195,
        POISON_DAMAGE = 196,
        DECAY_AURA_DMG = 197,

        INCREASE_ALL_ELE_RESISTS = 198,
        HOLY_SHIELD_ABSORBSION = 199,
        ALL_BLOCK_CHANCE = 200,
        
        ALL_ELE_DAMAGE_MULTI = 201,

        MOD_BOSS_HP = 202,
        MOD_BOSS_DAMAGE = 203,
        MOD_BOSS_PHY_RESIST = 204,
        MOD_BOSS_NEMESIS_RESIST = 205,
        MOD_BOSS_ELE_RESIST = 206,
        ALL_DODGE_CHANCE = 207,
        CATA_BONUS_DAMAGE = 208,
        POISON_CHANCE = 209,

        EXP_MULTI = 210,
        GOLD_MULTI = 211,

        TANK_ELE_DMG_FLAT = 212,
        BERZERKER_ELE_DMG_FLAT = 213,
        RANGER_ELE_DMG_FLAT = 214,
        HEALER_ELE_DMG_FLAT = 215,

        MOD_BOSS_BLOCK = 216,
        MOD_BOSS_DODGE = 217,
        
        POISON_STACK = 218,

        VAMPRISM_MULTI = 219,
        STAR_CALL_DMG_MULTI = 220,

        TANK_DMG_TAKEN_PERCENT = 221,

        BLOSSOM_HEAL_MULTI = 222,
        RAPTURE_DMG_MULTI =223,

        MOD_BOSS_HEALING_REGEN = 224,

        CRITICAL_HEAL_CHANCE = 225,
        CRITICAL_HEAL_MULTI =226,

        MANA_REGEN_FLAT = 227,

        MAXIMUM_ALL_PHY_RES = 228,
        MAXIMUM_ALL_FIRE_RES = 229,
        MAXIMUM_ALL_ICE_RES = 230,
        MAXIMUM_ALL_LIGHTNING_RES = 231,
        MAXIMUM_ALL_NEMESIS_RES = 232,
        MAXIMUM_ALL_BLOCK_CHANCE = 233,
        MAXIMUM_ALL_DODGE_CHANCE = 234,

        MANA_COST_OF_SPELL = 235,

        SHADE_ACTIVATION_CD = 236,

        SHADE_REGEN_AMOUNT_MULTI = 237,
        SPIRIT_RITUAL_STACK = 238,

        MAXIMUM_ALL_ELE_RES = 239,

        RADIANT_HEAL_MANA_COST_FLAT = 240,

        ALL_FLAT_LIFE_ON_HIT = 241,

        HOLY_SHIELD_COOLDOWN = 242,

        SIPHON_LIFE_DAMAGE = 243,

        INCREASE_SHADOW_RIPPLE_EFFECT = 244,


        SPIRIT_ORB_STACK = 245,
        SPIRIT_ORB_DURATION = 246,
        SPIRIT_ORB_EFFECT = 247,

        INCREASE_FLASH_HEAL_EFFECT = 248,

        NATURE_GIFT_EFFECT = 249,

        SPIRIT_RITUAL_EFFECT = 250,

        SHIELD_BASH_DAMAGE = 251,
        LEADERSHIP_EFFECT = 252,

        INFECTED_ARMOR_DAMAGE = 253,
        
        TRIO_CRAFT_INCREASE_AUG_QUALITY = 254,
        TRIO_CRAFT_INCREASE_MUT_QUALITY = 255,
        TRIO_CRAFT_RE_AUG = 256,

        SMITE_DAMAGE = 257,

        FLASH_HEAL_CD = 258,

        RENEW_DURATION = 259,
        ABUNDANT_GROWTH_CHANCE = 260,
        AURA_RESERVE_NO_MANA = 261,
        BLESSING_OF_THE_FOREST_EFFECT = 262,
        BOTANIST_SECOND = 263,
        TYPHOON_EFFECT = 264,
        EVERGREEN_CD_REDUCTION = 265,
        NEW_SPRING_HEALTH_RESTORED = 266,
        FLAT_SKILL_COOLDOWN = 267,
        HEIGHTENED_SENSE_DURATION = 268,
        HEIGHTENED_SENSE_ICE_DMG_AND_HP = 269,
        DUMMY_ATTRIBUTE_NO_EFFECT = 270,
        ASTRAL_SHIFT_EFFECT = 271,
        RENEWING_MIST_CHANCE = 272,
        FROZEN_TOUCH_HEAL_PERCENTAGE =273,
        ANGELIC_INFUSTION_DURATION = 274,
        SALVATION_DURATION = 275,
        BANISH_DURATION = 276,
        TALENT_LEVEL = 277,
        AURA_TALENT_LEVEL = 278,

        DEPTH_LEVEL = 279,
        MAXIMUM_DEPTH_LEVEL = 280,

        ALL_REGEN_PERCENT = 281,

        GUARENTEED_LEGENDARY_DROP = 282,

        INCREASE_ALL_SHIELD_DURATION = 283,


        ALL_RES = 284,

        MAX_ALL_RES = 285,

        ENHANCE_ATTR_PHYSICAL = 286,
        ENHANCE_ATTR_FIRE = 287,
        ENHANCE_ATTR_ICE = 288,
        ENHANCE_ATTR_LIGHTNING = 289,
        ENHANCE_ATTR_NEMESIS = 290,
        ENHANCE_ATTR_MANA = 291,
        ENHANCE_ATTR_HEALTH = 292,
        ENHANCE_ATTR_CRITIAL = 293,
        ENHANCE_ATTR_HEALPOWER = 294,
        WEAKEN_ATTR_PHYSICAL = 295,
        WEAKEN_ATTR_FIRE = 296,
        WEAKEN_ATTR_ICE = 297,
        WEAKEN_ATTR_LIGHTNING = 298,
        WEAKEN_ATTR_NEMESIS = 299,
        WEAKEN_ATTR_MANA = 300,
        WEAKEN_ATTR_HEALTH = 301,
        WEAKEN_ATTR_CRITIAL = 302,
        WEAKEN_ATTR_HEALPOWER = 303,

        TRIO_CRAFT_SOCKET_JEWEL_TO_RUNE = 304,
        TRIO_CRAFT_SOCKET_RUNE_TO_JEWEL = 305,
        HEIGHTENED_SENSE_ICE_DMG = 306,

        CONTAINS_CURSED_ITEMS = 307,

        COMPLETE_DEPTH_TIER = 308,

        AOE_RADIUS = 309,

        RESTORATION_TOTEM_EFFECT = 310,

        AMPLE_HEAL_EFFECT =311,

        MOVEMENT_SPEED =312,

        CLEANSING_RAY_EFFECT = 313,

        AOE_EFFECT = 314,

        SKILL_LEVEL = 315,
        JUDGEMENT_DAMAGE = 316
    }

    /// <summary>
    /// Records how an attribute came to be on an artifact. New instances start as BASE through the
    /// addedType field initializer below, not as ROLL, which is the zero value.
    /// </summary>
    public enum AddedType
    {
        ROLL = 0,
        AUGMENTATION = 1,
        MUTATION = 2,
        BASE = 3,
        ROLL_BASE = 4,
        TRIO_CRAFT = 5,
        STAND_ALONE = 6,
        DEPTH = 7,
        NONE = 8,
    }

    /// <summary>
    /// Unlike preText and postText, this has no initializer, so it is null until assigned; code
    /// that concatenates or measures it should allow for that.
    /// </summary>
    public string text;
    public string preText = string.Empty;
    public string postText = string.Empty;

    public string refId = string.Empty;

    /// <summary>
    /// When not set, this field holds the enum's zero value, INCREASE_TANK_DAMAGE_FLAT, not
    /// NOTHING. A freshly constructed attribute therefore already looks like a real modifier.
    /// </summary>
    public ArtifactAttribute.AttriubteType attributeType;
    /// <summary>
    /// Each instance gets its own empty list, so adding a tag to one attribute never affects
    /// another.
    /// </summary>
    public List<AttributeTag> tags = new List<AttributeTag>();

    /// <summary>
    /// These three flags default to false, so an attribute can only be augmented, mutated or rolled
    /// once it has been explicitly enabled.
    /// </summary>
    public bool isNegative;

    public bool isAugmentable;
    public bool isMutatable;
    public bool isRollable;

    /// <summary>
    /// These display and upgrade flags default to true, the opposite of the flags above, so each
    /// must be turned off explicitly where it should not apply.
    /// </summary>
    public bool isUpgradeAble = true;
    public bool intOnly = true;
    public bool hasSymbol = true;
    public bool hasTier = true;
    public bool showNumber = true;

    /// <summary>
    /// Plain booleans that default to false; nothing in this class reads them.
    /// </summary>
    public bool isWeaponEleDmg;
    public bool OrraCrafting;
    public bool MevorCrafting;
    public bool EdwinCrafting;

    /// <summary>
    /// With both bounds at 1, an unconfigured trio-craft range can only produce 1 until the bounds
    /// are set.
    /// </summary>
    public float T1_TRIO_CRAFT_MIN = 1;
    public float T1_TRIO_CRAFT_MAX = 1;
    public int trioCraftUnlockLevel = 1;

    /// <summary>
    /// Per-tier minimum and maximum pairs, all defaulting to 1. Each pair is a degenerate range,
    /// [1,1], until configured, so a tier that was never set up still yields a value instead of 0.
    /// </summary>
    public float T1_MIN = 1;
    public float T1_MAX = 1;
    public float T2_MIN = 1;
    public float T2_MAX =1;
    public float T3_MIN = 1;
    public float T3_MAX =1;

    /// <summary>
    /// No initializer, so both overrides start at 0.
    /// </summary>
    public float T0_MIN_BASE_OVERRIDE;
    public float T0_MAX_BASE_OVERRIDE;

    /// <summary>
    /// Starts at 10, the same number rollQuality starts at.
    /// </summary>
    public int maxQuality = 10;

    /// <summary>
    /// The tier starts at 1, which matches the T1 range fields being the first configured pair.
    /// </summary>
    public int tier = 1;
    /// <summary>
    /// A float that starts at 10, held separately from the integer quality field further down,
    /// which starts at 0.
    /// </summary>
    public float rollQuality = 10;

    /// <summary>
    /// Both of these start at 0.
    /// </summary>
    public float tierQuality;
    public float tierQualityOverlap;

    /// <summary>
    /// Ratio defaults: 1.3 for the two bonus ratios here and 0.3 for augmentTierBonusRatio. They
    /// are stored as plain multipliers with no clamping, so any float value is accepted.
    /// </summary>
    public float mythicalTierBonusRatio = 1.3f;

    public float trioCraftingRatio = 1.3f;
    public float augmentTierBonusRatio = 0.3f;

    /// <summary>
    /// Without assignment this holds the zero value of DamageData.DamageElement.
    /// </summary>
    public DamageData.DamageElement associatedElement;

    /// <summary>
    /// A float that defaults to 1, so unordered attributes all compare as equal.
    /// </summary>
    public float sortOrder =1;

    /// <summary>
    /// Callers that create attributes by rolling, augmenting, mutating and so on must overwrite
    /// this; otherwise the attribute stays marked as BASE.
    /// </summary>
    public ArtifactAttribute.AddedType addedType = ArtifactAttribute.AddedType.BASE;
    /// <summary>
    /// An integer quality that starts at 0 and is distinct from rollQuality and maxQuality above.
    /// </summary>
    public int quality;

    /// <summary>
    /// Unlike AttriubteType, these members have no explicit numbers. They take their positions 0 to
    /// 8, so inserting or reordering a name changes the number behind every later tag.
    /// </summary>
    public enum AttributeTag
    {
        PHYSICAL,
        FIRE,
        ICE,
        LIGHTNING,
        NEMESIS,
        MANA,
        HEALTH,
        HEALPOWER,
        CRITICAL,        
    }

    /// <summary>
    /// Defaults to false, so attributes start unlocked.
    /// </summary>
    public bool isLocked;

    /// <summary>
    /// Trio-craft handlers receive the attribute as an argument instead of reading it from the
    /// instance that raised the event. The caller decides which attribute is passed, and it need
    /// not be this one.
    /// </summary>
    public delegate void OnTrioCraftHandler(ArtifactAttribute baseAttribute,Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier);
    public event OnTrioCraftHandler OnTrioCraftUse;

    public delegate List<TrioCraftRequirement> OnTrioCraftGetReqHandler(ArtifactAttribute baseAttribute, int tier);
    public event OnTrioCraftGetReqHandler OnTrioCraftGetReq;

    public delegate bool OnTrioCraftGetIsValidHandler(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo);
    public event OnTrioCraftGetIsValidHandler OnTrioCraftGetIsValid;

    /// <summary>
    /// Raises OnTrioCraftUse when it has subscribers and does nothing otherwise. An attribute with
    /// no handler therefore accepts the trio-craft call with no effect and no error.
    /// </summary>
    public void TrioCraft(ArtifactAttribute baseAttribute,Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        if (OnTrioCraftUse != null)
        {
            OnTrioCraftUse(baseAttribute,artifact, artifactSaveInfo, tier);
        }
    }

    /// <summary>
    /// Returns the subscribed handler's list. With several subscribers, only the last one's list
    /// comes back.
    /// </summary>
    public List<TrioCraftRequirement> GetTrioCraftReq(ArtifactAttribute baseAttribute, int tier)
    {
        if (OnTrioCraftGetReq != null)
        {
            return OnTrioCraftGetReq(baseAttribute, tier);
        }

        // A new empty list is built on every call without a handler, so callers can modify the
        // result without touching shared state. An attribute with no handler reports that it has
        // no requirements.
        return new List<TrioCraftRequirement>();
    }

    /// <summary>
    /// Validity check used for trio crafting.
    /// </summary>
    public bool GetTrioCraftIsValid(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo)
    {
        if(OnTrioCraftGetIsValid != null)
        {
            return OnTrioCraftGetIsValid(baseAttribute,artifact,artifactSaveInfo);
        }

        // Defaulting to true means an attribute with no validation handler treats every artifact
        // and save state as valid.
        return true;
    }

    /// <summary>
    /// Depth-completion hook. It passes only the attribute, so a handler gets no artifact or save
    /// context from here.
    /// </summary>
    public delegate void OnDepthCompleteHandler(ArtifactAttribute baseAttribute);
    public event OnDepthCompleteHandler OnDepthComplete;
    /// <summary>
    /// Raises OnDepthComplete if subscribed; otherwise this is a no-op.
    /// </summary>
    public void DepthComplete(ArtifactAttribute baseAttribute)
    {
        if(OnDepthComplete!= null)
        {
            OnDepthComplete(baseAttribute);
        }
    }

    /// <summary>
    /// The handler receives the current roll count, letting it make its decision depend on how many
    /// rolls have already happened.
    /// </summary>
    public delegate bool OnRollDropNoDropHandler(int currentRollCount,ArtifactAttribute baseAttribute);
    public event OnRollDropNoDropHandler OnRollDropNoDrop;

    /// <summary>
    /// Returns the handler's decision for the given roll count and attribute. With several
    /// subscribers, only the last handler's answer is used.
    /// </summary>
    public bool RollDropNoDrop(int currentRollCount,ArtifactAttribute baseAttribute)
    {
        if(OnRollDropNoDrop != null)
        {
            return OnRollDropNoDrop(currentRollCount, baseAttribute);
        }

        // With no handler, the answer is always false.
        return false;
    }

    /// <summary>
    /// A parameterless hook that returns artifacts; all context must come from the handler's own
    /// captured state.
    /// </summary>
    public delegate List<Artifact> OnAcquireArtifactHandler();
    public event OnAcquireArtifactHandler OnAcquireArtifactEvent;

    /// <summary>
    /// Despite its event-style name, this is the method that raises OnAcquireArtifactEvent. It
    /// returns the handler's list, or a new empty list when nothing is subscribed.
    /// </summary>
    public List<Artifact> OnAcquireArtifact()
    {
        if (OnAcquireArtifactEvent != null)
        {
            return OnAcquireArtifactEvent();
        }

        return new List<Artifact>();
    }

    /// <summary>
    /// Same pattern as the artifact hook, but for material acquisition data.
    /// </summary>
    public delegate List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterialHandler();
    public event OnAcquireMaterialHandler OnAcquireMaterialEvent;

    /// <summary>
    /// Raises OnAcquireMaterialEvent and returns its list. With no subscriber it returns a fresh
    /// empty list, so "no handler" and "handler found nothing" look the same to callers.
    /// </summary>
    public List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterial()
    {
        if (OnAcquireMaterialEvent != null)
        {
            return OnAcquireMaterialEvent();
        }

        return new List<OtherGameDataController.MaterialAcquiredData>();
    }
}
