/*
 * Holds one boss's attack, defence and reward numbers for a difficulty, together with a set of
 * battle hook events that other code can subscribe to. The default constructor seeds neutral
 * values, and the copy constructor copies every field from a source, sharing its lists by
 * reference. It copies the events only when copyDelegate is true. Each handler method raises its
 * matching event only if it has subscribers, passing its arguments through unchanged. phaseExists
 * looks up a key in the context list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BossDifficultyData
{

    public Level.DifficultyData Difficulty;

    public int BaseSpellPower;
    public float BaseAttackSpeed;
    public float initalAttackDelay;


    /// <summary>
    /// PhysicalDmg is set to 1 by both constructors, while FireDmg, IceDmg, LightningDmg and
    /// NemesisDmg keep the C# default of 0 unless data sets them.
    /// </summary>
    public float PhysicalDmg;
    public float FireDmg;
    public float IceDmg;
    public float LightningDmg;
    public float NemesisDmg;

    /// <summary>
    /// All five damage multipliers start at 1 in both constructors, so a value that is never set
    /// stays neutral rather than 0.
    /// </summary>
    public float PhysicalDmgMulti;
    public float FireDmgMulti;
    public float IceDmgMulti;
    public float LightningDmgMulti;
    public float NemesisDmgMulti;

    //Defensive
    public long BaseHealth;
    public float BaseHealthRegen;

    /// <summary>
    /// Each damage-taken factor also starts at 1 in both constructors.
    /// </summary>
    public float PhysicalDmgTaken;
    public float FireDmgTaken;
    public float IceDmgTaken;
    public float LightningDmgTaken;
    public float NemesisDmgTaken;

    /// <summary>
    /// The resist values have no constructor default, so they are 0 until data sets them.
    /// </summary>
    public float PhysicalResist;
    public float FireResist;
    public float IceResist;
    public float LightningResist;
    public float NemesisResist;

    /// <summary>
    /// Dodge and block chance likewise start at 0.
    /// </summary>
    public float BaseDodgeChance;
    public float BaseBlockhance;


    //Base Exp Reward
    public long BaseExperience;

    //How Long hero stays exhausted when reviving
    public float maxExhaustedTime = 2;

    /// <summary>
    /// The value 0.5 is set both here and again in each constructor, so a change has to be made in
    /// all three places to take effect.
    /// </summary>
    public float EssenceExpMulti = 0.5f;

    /// <summary>
    /// SkillList holds names and SkillListObj holds Skill objects; nothing in this class keeps the
    /// two lists in step with each other.
    /// </summary>
    public List<string> SkillList = new List<string>();
    public List<Skill> SkillListObj = new List<Skill>();

    //Boss Loot
    public long BaseGoldReward = 50;

    /// <summary>
    /// In each delegate that has it, modSaveAttribute defaults to null, so subscribers must accept
    /// a null value.
    /// </summary>
    public delegate void OnDeathEventHandler(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null);
    public event OnDeathEventHandler OnDeath;

    public event OnDeathEventHandler OnBeforeDeath;

    public delegate void OnCharacterPostTakeDamageEventHandler(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null);
    public event OnCharacterPostTakeDamageEventHandler OnPostTakeDamage;

    public delegate void OnPostPartyCharacterHealEventHandler(Character character, int amount, BattleManager battleManager);
    public event OnPostPartyCharacterHealEventHandler OnPostPartyCharacterHeal;

    public delegate void OnHealthChangeEventHandler(Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute = null);
    public event OnHealthChangeEventHandler OnHealthChange;

    public delegate void OnPreEngageEventHandler(Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute = null);
    public event OnPreEngageEventHandler OnPreEngage;

    public delegate void OnPostEngageEventHandler(Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute = null);
    public event OnPostEngageEventHandler OnPostEngage;

    public delegate void OnSpawnEventHandler(Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute = null);
    public event OnSpawnEventHandler OnSpawn;

    public delegate void OnPreAttackEventHandler(Character character, DamageData damageData, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute = null, Character target = null);
    public event OnPreAttackEventHandler OnPreAttack;

    /// <summary>
    /// This event passes two characters: the one about to die first, then the boss.
    /// </summary>
    public delegate void OnCharacterPreDeathEventHandler(Character deadCharacter, Character boss, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null);
    public event OnCharacterPreDeathEventHandler OnCharacterPreDeath;

    public delegate void OnCastEventHandler(Character self, Character caster, List<Character> targets, Skill skill, BattleManager battleManager);
    public event OnCastEventHandler OnCast;

    /// <summary>
    /// These are the keys that phaseExists searches; the list starts empty.
    /// </summary>
    public List<string> context;
    /// <summary>
    /// This list starts with a single weight of 100.
    /// </summary>
    public List<int> attributeTierWeight;

    /// <summary>
    /// Sets neutral defaults and fresh empty lists, so no list field is null after construction.
    /// </summary>
    public BossDifficultyData()
    {
        PhysicalDmg = 1f;
        PhysicalDmgMulti = 1f;
        FireDmgMulti = 1f;

        IceDmgMulti = 1f;
        LightningDmgMulti = 1f;
        NemesisDmgMulti = 1f;

        PhysicalDmgTaken = 1f;
        FireDmgTaken = 1f;
        IceDmgTaken = 1f;

        LightningDmgTaken = 1f;
        NemesisDmgTaken = 1f;

        EssenceExpMulti = 0.5f;

        maxExhaustedTime = 2f;

        SkillList = new List<string>();
        SkillListObj = new List<Skill>();

        BaseGoldReward = 50;

        context = new List<string>();
        attributeTierWeight = new List<int>() { 100 };
    }

    //Copy Constructor
    public BossDifficultyData(BossDifficultyData _bossDifficultyData, bool copyDelegate = true)
    {
        PhysicalDmg = 1f;
        PhysicalDmgMulti = 1f;
        FireDmgMulti = 1f;

        IceDmgMulti = 1f;
        LightningDmgMulti = 1f;
        NemesisDmgMulti = 1f;

        PhysicalDmgTaken = 1f;
        FireDmgTaken = 1f;
        IceDmgTaken = 1f;

        LightningDmgTaken = 1f;
        NemesisDmgTaken = 1f;

        maxExhaustedTime = 2f;

        EssenceExpMulti = 0.5f;

        SkillList = new List<string>();
        SkillListObj = new List<Skill>();

        BaseGoldReward = 50;
        context = new List<string>();
        attributeTierWeight = new List<int>() { 100 };

        // A null source throws a NullReferenceException here, at the first read from it.
        Difficulty = _bossDifficultyData.Difficulty;
        BaseSpellPower = _bossDifficultyData.BaseSpellPower;
        BaseAttackSpeed = _bossDifficultyData.BaseAttackSpeed;
        initalAttackDelay = _bossDifficultyData.initalAttackDelay;

        PhysicalDmg = _bossDifficultyData.PhysicalDmg;

        FireDmg = _bossDifficultyData.FireDmg;
        IceDmg = _bossDifficultyData.IceDmg;
        LightningDmg = _bossDifficultyData.LightningDmg;
        NemesisDmg = _bossDifficultyData.NemesisDmg;


        PhysicalDmgMulti = _bossDifficultyData.PhysicalDmgMulti;
        FireDmgMulti = _bossDifficultyData.FireDmgMulti;
        IceDmgMulti = _bossDifficultyData.IceDmgMulti;
        LightningDmgMulti = _bossDifficultyData.LightningDmgMulti;
        NemesisDmgMulti = _bossDifficultyData.NemesisDmgMulti;

        //Defensive
        BaseHealth = _bossDifficultyData.BaseHealth;
        BaseHealthRegen = _bossDifficultyData.BaseHealthRegen;

        PhysicalDmgTaken = _bossDifficultyData.PhysicalDmgTaken;
        FireDmgTaken = _bossDifficultyData.FireDmgTaken;
        IceDmgTaken = _bossDifficultyData.IceDmgTaken;
        LightningDmgTaken = _bossDifficultyData.LightningDmgTaken;
        NemesisDmgTaken = _bossDifficultyData.NemesisDmgTaken;

        PhysicalResist = _bossDifficultyData.PhysicalResist;
        FireResist = _bossDifficultyData.FireResist;

        IceResist = _bossDifficultyData.IceResist;
        LightningResist = _bossDifficultyData.LightningResist;
        NemesisResist = _bossDifficultyData.NemesisResist;

        BaseDodgeChance = _bossDifficultyData.BaseDodgeChance;
        BaseBlockhance = _bossDifficultyData.BaseBlockhance;

        //Base Exp Reward
        BaseExperience = _bossDifficultyData.BaseExperience;

        maxExhaustedTime = _bossDifficultyData.maxExhaustedTime;

        EssenceExpMulti = _bossDifficultyData.EssenceExpMulti;

        // The four lists are shared with the source, not duplicated. Adding a skill name to this
        // copy's SkillList also adds it to the source's list, and the reverse holds too.
        SkillList = _bossDifficultyData.SkillList;
        SkillListObj = _bossDifficultyData.SkillListObj;

        //Boss Loot
        BaseGoldReward = _bossDifficultyData.BaseGoldReward;

        context = _bossDifficultyData.context;
        attributeTierWeight = _bossDifficultyData.attributeTierWeight;

        // When copyDelegate is false, every event in the copy has no subscribers, even if the
        // source had some.
        if (copyDelegate)
        {
            // A delegate is immutable, so the copy gets the source's subscribers as they stand
            // now. Later subscribing or unsubscribing on either object does not change the other.
            OnDeath = _bossDifficultyData.OnDeath;
            OnBeforeDeath = _bossDifficultyData.OnBeforeDeath;
            OnPostTakeDamage = _bossDifficultyData.OnPostTakeDamage;
            OnPostPartyCharacterHeal = _bossDifficultyData.OnPostPartyCharacterHeal;
            OnHealthChange = _bossDifficultyData.OnHealthChange;
            OnPreEngage = _bossDifficultyData.OnPreEngage;
            OnPostEngage = _bossDifficultyData.OnPostEngage;
            OnSpawn = _bossDifficultyData.OnSpawn;
            OnPreAttack = _bossDifficultyData.OnPreAttack;
            OnCast = _bossDifficultyData.OnCast;
            OnCharacterPreDeath = _bossDifficultyData.OnCharacterPreDeath;
        }
    }

    /// <summary>
    /// Does a linear, case-sensitive scan using string equality. For example, with context holding
    /// "Phase2", phaseExists("Phase2") returns true and phaseExists("phase2") returns false. An
    /// empty list returns false, and a null context throws.
    /// </summary>
    public bool phaseExists(string phaseKey)
    {
        foreach (string context in context)
        {
            if (context == phaseKey)
            {

                return true;
            }

        }

        return false;
    }

    //Events
    public void PreAttackHandler(Character character, DamageData damageData, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute = null, Character target = null)
    {
        // The null check means the method does nothing when no one has subscribed. Subscribers run
        // synchronously in the order they were added, and an exception in one stops the rest from
        // running.
        if (OnPreAttack != null)
        {
            OnPreAttack(character, damageData, battleManager, modSaveAttribute, target);
        }
    }

    /// <summary>
    /// self and caster are passed separately, so a subscriber can tell whether this boss cast the
    /// skill or some other character did.
    /// </summary>
    public void CastHandler(Character self, Character caster, List<Character> targets, Skill skill, BattleManager battleManager)
    {

        if (OnCast != null)
        {

            OnCast(self, caster, targets, skill, battleManager);
        }
    }

    /// <summary>
    /// Raises OnPostTakeDamage with the DamageData object passed in.
    /// </summary>
    public void PostTakeDamageHandler(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

        if (OnPostTakeDamage != null)
        {
            OnPostTakeDamage(character, damageData, battlemanager, modSaveAttribute);
        }
    }

    /// <summary>
    /// Unlike most of the other handlers, this one takes no modSaveAttribute, and the heal amount
    /// is passed as an int.
    /// </summary>
    public void PostPartyCharacterHealHandler(Character character, int amount, BattleManager battleManager)
    {
        if (OnPostPartyCharacterHeal != null)
        {
            OnPostPartyCharacterHeal(character, amount, battleManager);
        }

    }

    /// <summary>
    /// DeathHandler and BeforeDeathHandler are separate events; the order in which they fire
    /// depends on the callers.
    /// </summary>
    public void DeathHandler(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

        if (OnDeath != null)
        {
            OnDeath(character, battlemanager, modSaveAttribute);
        }
    }

    public void BeforeDeathHandler(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

        // The modSaveAttribute given by the caller is passed on to OnBeforeDeath subscribers.
        if (OnBeforeDeath != null)
        {
            OnBeforeDeath(character, battlemanager, modSaveAttribute);
        }
    }

    /// <summary>
    /// Raises OnHealthChange with the arguments given, and does nothing if there are no
    /// subscribers.
    /// </summary>
    public void HealthChangeHandler(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

        if (OnHealthChange != null)
        {
            OnHealthChange(character, battlemanager, modSaveAttribute);
        }
    }

    /// <summary>
    /// PreEngageHandler and PostEngageHandler raise separate events; as with death, callers decide
    /// the order.
    /// </summary>
    public void PreEngageHandler(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

        if (OnPreEngage != null)
        {
            OnPreEngage(character, battlemanager, modSaveAttribute);
        }

    }

    public void PostEngageHandler(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

        if (OnPostEngage != null)
        {
            OnPostEngage(character, battlemanager, modSaveAttribute);
        }

    }

    /// <summary>
    /// The arguments are forwarded in the same order as the delegate: the dying character first,
    /// then the boss.
    /// </summary>
    public void CharacterPreDeathHandler(Character deadCharacter, Character boss, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        if (OnCharacterPreDeath != null)
        {
            OnCharacterPreDeath(deadCharacter, boss, battlemanager, modSaveAttribute);
        }
    }

    /// <summary>
    /// Raises OnSpawn with the arguments given, and does nothing if there are no subscribers.
    /// </summary>
    public void SpawnHandler(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        if (OnSpawn != null)
        {
            OnSpawn(character, battlemanager, modSaveAttribute);
        }

    }

}
