/*
 * Defines serializable monster modifier data: a list wrapper, an attribute type and a save record.
 * The attribute carries display text, a value range, tier and reward ranges, and three hook
 * events. The save record names a modifier type with a quality and a tier. The attribute's handler
 * methods raise its events with such a record and the battle manager. Any behavior subscribed to a
 * modifier therefore runs at pre-engage, engage or boss-modification time.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonsterModData
{
    public List<MonsterModAttribute> MonsterModAttributes;
}

[System.Serializable]
public class MonsterModAttribute {
    /// <summary>
    /// Unity serializes enum fields by their integer value. Inserting or reordering members here
    /// would shift the meaning of any stored mod types.
    /// </summary>
    public enum ModType {
        CRUEL,
        WICKED,
        RABID,
        FEROCIOUS,
        SAVAGE,
        DISPIRITING,
        BLAZING,
        INFERNO,
        GLACIAL,
        ICY,
        SHOCKING,
        ELECTRIC,
        FORMIDABLE,
        IMPOSING,
        DAUNTING,
        NIMBLE,
        VIGOROUS,
        UNBREAKABLE,
        UNYIELDING,
        THORN,
        DROUGHT,
        RUST,
        HEAVY,
        DECAY,
        INFECTION,
        WEAKEN,
        BAD_BLOOD,
        MISERY,
        TORMENT,
        DESOLATION,
        LETHARGY,
        FIRE_WALKER,
        ICE_WALKER,
        LIGHTNING_WALKER,
        ELEMENTAL,
        BEASTLY,
        WISE,
        TOUGH_SKINNED,
        TITANIC,
        FIRE_ENCHANTED,
        ICE_ENCHANTED,
        LIGHTNING_ENCHANTED,
        HOLY_ENCHANTED,
        AURA_ENCHANTED,
        RELENTLESS,
        CLEAVE,
        EXPLOSIVE,
        PACIFIED
    }

    public enum ModeCategory {
        OFFENSE,
        DEFENSE,
        SPECIAL
    }

    public enum DepthModCategory {
        STRONGER,
        ENCHANTED, 
        ENHANCED,
        ENVIRONMENTAL
    }

    public enum DepthModeColor {
        RED,
        YELLOW,
        BLUE,
        PURPLE,
        GREEN
    }

    public ModType modType;
    public ModeCategory modeCategory;
    public DepthModCategory depthModCategory;
    public bool isDepthMod;
    public string nameText;
    public string preEffectText = string.Empty;
    public string effectText;
    public bool shouldShowMod;
    public bool shouldShowNumber = true;
    public bool isNegative;
    public bool depreciated;
    public bool applyOnlyOnce;
    public bool roundToInt = true;

    public float MIN;
    public float MAX;
    public float TierMulti;
    public float TierQuality;
    public float TierQualityOverlap;
    public float rollQuality = 10f;
    public float EXP_REWARD_MIN;
    public float EXP_REWARD_MAX;
    public float GOLD_REWARD_MIN;
    public float GOLD_REWARD_MAX;
    public float DROP_RATE_REWARD_MIN;
    public float DROP_RATE_REWARD_MAX;
    public int weight = 15;
    public DepthModeColor depthModeColor;

    public MonsterModAttribute() { }

    /// <summary>
    /// Copies every field and all three event delegates. Delegates are immutable, so the copy
    /// starts with the same subscribers, but later subscribing to or unsubscribing from either
    /// object does not affect the other.
    /// </summary>
    public MonsterModAttribute(MonsterModAttribute _attribute) {
        this.modType = _attribute.modType;
        this.modeCategory = _attribute.modeCategory;
        this.depthModCategory = _attribute.depthModCategory;
        this.isDepthMod = _attribute.isDepthMod;
        this.nameText = _attribute.nameText;
        this.preEffectText = _attribute.preEffectText;
        this.effectText = _attribute.effectText;
        this.shouldShowMod = _attribute.shouldShowMod;
        this.shouldShowNumber = _attribute.shouldShowNumber;
        this.roundToInt = _attribute.roundToInt;
        this.isNegative = _attribute.isNegative;
        this.depreciated = _attribute.depreciated;
        this.applyOnlyOnce = _attribute.applyOnlyOnce;
        this.MIN = _attribute.MIN;
        this.MAX = _attribute.MAX;
        this.TierMulti = _attribute.TierMulti;
        this.TierQuality = _attribute.TierQuality;
        this.TierQualityOverlap = _attribute.TierQualityOverlap;
        this.rollQuality = _attribute.rollQuality;
        this.EXP_REWARD_MIN = _attribute.EXP_REWARD_MIN;
        this.EXP_REWARD_MAX = _attribute.EXP_REWARD_MAX;
        this.GOLD_REWARD_MIN = _attribute.GOLD_REWARD_MIN;
        this.GOLD_REWARD_MAX = _attribute.GOLD_REWARD_MAX;
        this.DROP_RATE_REWARD_MIN = _attribute.DROP_RATE_REWARD_MIN;
        this.DROP_RATE_REWARD_MAX = _attribute.DROP_RATE_REWARD_MAX;
        this.weight = _attribute.weight;
        this.depthModeColor = _attribute.depthModeColor;
        this.OnPreEngage = _attribute.OnPreEngage;
        this.OnEngage = _attribute.OnEngage;
        this.OnBossModification = _attribute.OnBossModification;
    }

    public delegate void OnPreEngageEventHandler(MonsterModSaveAttribute saveAttribute, BattleManager battleManager);
    /// <summary>
    /// Unity's serializer does not store delegates, so these events are not part of the serialized
    /// data.
    /// </summary>
    public event OnPreEngageEventHandler OnPreEngage;

    public delegate void OnEngageEventHandler(MonsterModSaveAttribute saveAttribute, BattleManager battleManager);
    public event OnEngageEventHandler OnEngage;

    /// <summary>
    /// Boss modification also receives the boss's Character and its Boss data, beyond the save
    /// record and battle manager the other two hooks get.
    /// </summary>
    public delegate void OnBossModificationHandler(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj);
    public event OnBossModificationHandler OnBossModification;

    public void PreEngageHandler(MonsterModSaveAttribute saveAttribute, BattleManager battlemanager)
    {
        // Each handler checks for subscribers first, so an attribute with no behavior attached
        // does nothing at that stage.
        if (OnPreEngage != null) {
            OnPreEngage(saveAttribute, battlemanager);
        }
    }

    public void EngageHandler(MonsterModSaveAttribute saveAttribute, BattleManager battlemanager)
    {
        if (OnEngage != null) {
            OnEngage(saveAttribute, battlemanager);
        }
    }

    public void BossModificationHandler(MonsterModSaveAttribute saveAttribute, BattleManager battleManager, Character BossCharacterObj, Boss BossObj)
    {
        if (OnBossModification != null) {
            OnBossModification(saveAttribute, battleManager, BossCharacterObj, BossObj);
        }
    }
}

[System.Serializable]
public class MonsterModSaveAttribute {
    public MonsterModAttribute.ModType modType;
    public int quality;
    public float tier;
}
