using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A status effect on a character, or a global effect on the battle when the character is null.
/// Character and BattleManager own the life cycle (add, stack, dispel, remove); this holds the
/// state and raises the events that the skill, artifact and boss code subscribe with +=.
/// Each event is raised through its public ...Handler method, which does nothing when no one has
/// subscribed. OnEndEffect, OnDispelEffect and OnCastEffect are plain delegate fields because the
/// callers invoke them directly (OnEndEffect starts as an empty delegate since it is invoked
/// without a null check), and OnUpdate because a boss phase clears it by assigning null.
/// </summary>
[System.Serializable]
public class EffectData
{
    /// <summary>
    /// The callers compare only Buff and Debuff, so the other names the code uses for a helpful or
    /// harmful effect are the same value under another name. None is an effect of neither kind.
    /// </summary>
    public enum EffectType
    {
        Buff = 0,
        BUFF = Buff,
        BENEFICIAL = Buff,
        Positive = Buff,
        StatBuff = Buff,
        ELEMENTALMASTERYBUFF = Buff,
        // Boss self-buffs (Embolden, Bulkwork, Fire/Ice Walker); Bulkwork is negatable, which
        // removes Buff-typed effects only.
        Neutral = Buff,
        // Crave and Blood Lust on the party, which the code calls a buff.
        StatusEffect = Buff,

        Debuff = 1,
        DEBUFF = Debuff,
        DETRIMENTAL = Debuff,
        Negative = Debuff,
        NEGATIVE = Debuff,
        NeutralDebuff = Debuff,
        DamageOverTime = Debuff,
        // Afflictions (feared, hazard cloud, rune zones, sun ray); a dispelable hazard cloud must be
        // removed by DISPEL, which removes Debuff-typed effects only.
        Status = Debuff,
        STATUS = Debuff,

        None = 2,
    }

    public enum EffectCharacterisic
    {
        // The value of a plain effect, so a new effect is none of the three below.
        None = 0,
        Environment,
        Aura,
        Shield,
    }

    public delegate void StateEventHandler(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect);
    public delegate void UpdateEventHandler(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect);
    public delegate void TickEventHandler(Character character, EffectData effect, BattleManager battleManager);
    public delegate void OnStackChangedHandler(EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks);
    public delegate DamageData CharacterPreDamageEventHandler(Character character, EffectData effect, DamageData damageData, BattleManager battleManager);
    public delegate DamageData OnCharacterPostTakeDamageEventHandler(Character character, DamageData damageData, BattleManager battleManager);
    public delegate int CharacterPreHealEventHandler(Character character, int amount, string associatedSkillKey, BattleManager battleManager);
    public delegate void CharacterHealEventHandler(Character character, int amount, BattleManager battleManager);
    public delegate void CharacterPreDeathEventHandler(Character character, EffectData effect, BattleManager battleManager);
    public delegate void CharacterEventHandler(Character character, BattleManager battleManager);
    public delegate void CastEventHandler(Character character, Skill skill, EffectData effect, BattleManager battleManager);
    public delegate Skill PreCastFinishedEventHandler(Character character, Skill skill, EffectData effect, BattleManager battleManager);
    public delegate void OverHealedEventHandler(EffectData effect, Character caster, Character target, Skill usedSkill, BattleManager battleManager, int originalAmount, int overHealedAmount);
    public delegate void BossModificationEventHandler(EffectData effect, BattleManager battleManager, Character bossCharacterObj, Boss bossObj);
    public delegate void CharacterAttackEventHandler(Character attacker, Character target, EffectData effect, DamageData damageData, BattleManager battleManager);

    public Skill ParentSkill;
    public Sprite EffectIcon;
    public EffectType type = EffectType.Buff;
    public EffectCharacterisic characterisic = EffectCharacterisic.None;

    public bool isDispelable = true;
    public bool isStackable;
    public bool trackStacksTogether;
    public bool isPermanent;
    public bool shouldShowIcon = true;
    public bool onDispelTriggerOnEnd = true;
    public bool isMasterAura;

    public int currentStack = 1;
    // No cap unless the effect sets one.
    public int maxStackSize = int.MaxValue;

    public float maxDuration;
    public float currentDuration;
    public float leftOverDuration;

    public int sortOrder;
    public DateTime AppliedTime;

    public float currentShieldValue;
    public float regenProvidedPS;

    public int idOverride;
    public List<string> descriptionOverride = new List<string>();
    public List<ArtifactAttribute> attributes = new List<ArtifactAttribute>();
    public List<GameObject> VFXs = new List<GameObject>();

    public GameObject StatusIcon;
    public Icon Tooltip;

    public event StateEventHandler OnBeginEffect;
    public StateEventHandler OnEndEffect = delegate { };
    public StateEventHandler OnDispelEffect;
    public UpdateEventHandler OnUpdate;
    public event TickEventHandler OnTick;
    public event TickEventHandler OnExpire;
    public event OnStackChangedHandler OnStackChanged;
    public event CharacterPreDamageEventHandler OnCharacterPreDamage;
    public event CharacterPreDamageEventHandler OnCharacterPreDamageElementalCalculation;
    public event OnCharacterPostTakeDamageEventHandler OnCharacterPostTakeDamage;
    public event CharacterPreHealEventHandler OnCharacterPreHeal;
    public event CharacterHealEventHandler OnCharacterHeal;
    public event CharacterPreDeathEventHandler OnCharacterPreDeath;
    public event CharacterEventHandler OnHealthChange;
    public event CharacterEventHandler OnHealpowerChange;
    public CastEventHandler OnCastEffect;
    public event CastEventHandler OnPreCastEffect;
    public event PreCastFinishedEventHandler OnPreCastFinishedEffect;
    public event OverHealedEventHandler OnOverHealed;
    public event BossModificationEventHandler OnBossModification;
    public event CharacterAttackEventHandler OnCharacterAttack;

    public void BeginHandler(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
    {
        if (OnBeginEffect != null) OnBeginEffect(character, currentEnemies, currentCharacters, battleManager, effect);
    }

    public void EndHandler(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
    {
        if (OnEndEffect != null) OnEndEffect(character, currentEnemies, currentCharacters, battleManager, effect);
    }

    public void UpdateHandler(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
    {
        if (OnUpdate != null) OnUpdate(character, deltaTime, statusIcon, battleManager, effect);
    }

    public void TickHandler(Character character, EffectData effect, BattleManager battleManager)
    {
        if (OnTick != null) OnTick(character, effect, battleManager);
    }

    public void ExpireHandler(Character character, EffectData effect, BattleManager battleManager)
    {
        if (OnExpire != null) OnExpire(character, effect, battleManager);
    }

    public void StackChangedHandler(EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
    {
        if (OnStackChanged != null) OnStackChanged(effect, character, battleManager, oldNumOfStacks);
    }

    /// <summary>
    /// Each subscriber gets the damage the one before it returned, and the last result is written
    /// back through the ref.
    /// </summary>
    public void CharacterPreDamageHandler(Character character, EffectData effect, ref DamageData damageData, BattleManager battleManager)
    {
        if (OnCharacterPreDamage == null) return;
        foreach (CharacterPreDamageEventHandler handler in OnCharacterPreDamage.GetInvocationList())
        {
            damageData = handler(character, effect, damageData, battleManager);
        }
    }

    public void CharacterPreDamageElementalCalculationHandler(Character character, EffectData effect, ref DamageData damageData, BattleManager battleManager)
    {
        if (OnCharacterPreDamageElementalCalculation == null) return;
        foreach (CharacterPreDamageEventHandler handler in OnCharacterPreDamageElementalCalculation.GetInvocationList())
        {
            damageData = handler(character, effect, damageData, battleManager);
        }
    }

    /// <summary>
    /// The hit has landed; each subscriber gets the damage the one before it returned.
    /// </summary>
    public void CharacterPostTakeDamageHandler(Character character, DamageData damageData, BattleManager battleManager)
    {
        if (OnCharacterPostTakeDamage == null) return;
        foreach (OnCharacterPostTakeDamageEventHandler handler in OnCharacterPostTakeDamage.GetInvocationList())
        {
            damageData = handler(character, damageData, battleManager);
        }
    }

    /// <summary>
    /// The heal amount passes through every subscriber in turn; returning 0 cancels the heal.
    /// </summary>
    public void CharacterPreHealHandler(Character character, ref int amount, string associatedSkillKey, BattleManager battleManager)
    {
        if (OnCharacterPreHeal == null) return;
        foreach (CharacterPreHealEventHandler handler in OnCharacterPreHeal.GetInvocationList())
        {
            amount = handler(character, amount, associatedSkillKey, battleManager);
        }
    }

    public void CharacterHealHandler(Character character, int amount, BattleManager battleManager)
    {
        if (OnCharacterHeal != null) OnCharacterHeal(character, amount, battleManager);
    }

    public void CharacterPreDeathHandler(Character character, EffectData effect, BattleManager battleManager)
    {
        if (OnCharacterPreDeath != null) OnCharacterPreDeath(character, effect, battleManager);
    }

    public void HealthChangeHandler(Character character, BattleManager battleManager)
    {
        if (OnHealthChange != null) OnHealthChange(character, battleManager);
    }

    public void HealpowerChangeHandler(Character character, BattleManager battleManager)
    {
        if (OnHealpowerChange != null) OnHealpowerChange(character, battleManager);
    }

    public void CastHandler(Character character, Skill skill, EffectData effect, BattleManager battleManager)
    {
        if (OnCastEffect != null) OnCastEffect(character, skill, effect, battleManager);
    }

    public void PreCastHandler(Character character, Skill skill, EffectData effect, BattleManager battleManager)
    {
        if (OnPreCastEffect != null) OnPreCastEffect(character, skill, effect, battleManager);
    }

    /// <summary>
    /// Subscribers may change or replace the skill before the cast resolves; each gets the skill the
    /// one before it returned.
    /// </summary>
    public void PreCastFinishedHandler(Character character, ref Skill skill, EffectData effect, BattleManager battleManager)
    {
        if (OnPreCastFinishedEffect == null) return;
        foreach (PreCastFinishedEventHandler handler in OnPreCastFinishedEffect.GetInvocationList())
        {
            skill = handler(character, skill, effect, battleManager);
        }
    }

    public void OverHealedHandler(EffectData effect, Character caster, Character target, Skill usedSkill, BattleManager battleManager, int originalAmount, int overHealedAmount)
    {
        if (OnOverHealed != null) OnOverHealed(effect, caster, target, usedSkill, battleManager, originalAmount, overHealedAmount);
    }

    public void BossModificationHandler(EffectData effect, BattleManager battleManager, Character bossCharacterObj, Boss bossObj)
    {
        if (OnBossModification != null) OnBossModification(effect, battleManager, bossCharacterObj, bossObj);
    }

    public void CharacterAttackHandler(Character attacker, Character target, EffectData effect, DamageData damageData, BattleManager battleManager)
    {
        if (OnCharacterAttack != null) OnCharacterAttack(attacker, target, effect, damageData, battleManager);
    }
}
