/*
 * Defines the data model for skills: SkillData holds a serializable array of Skill entries plus a
 * name-keyed map, and Skill carries a skill's configuration, its event hooks and the formulas for
 * its runtime costs. Battle code raises a skill's phases through the handler methods, and each
 * forwards its arguments to the matching event only when something has subscribed. The cost
 * methods read global multipliers from OtherGameDataController and InitalStatsDataController and
 * the shared one-time multiplier list. The mana and cast-time methods can remove matching entries
 * from that list, so one call can change the result of later calls. The copy constructor builds a
 * new Skill that shares most reference-type members with its source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class SkillData
{


	/// <summary>
	/// The serializable list of skills; a public array of a [Serializable] class is a form that
	/// Unity's serializer and JsonUtility can fill.
	/// </summary>
	public Skill[] Skills;

	/// <summary>
	/// Unity's serializer does not handle Dictionary fields, so this map is not filled by
	/// deserialization and starts empty on every new instance.
	/// </summary>
	public Dictionary<string,Skill> skillsMap = new Dictionary<string, Skill>();
}
// As it says in the name.  This is where all the pertinent information on our skills are stored.
[Serializable]
public class Skill{
    /// <summary>
    /// Selects whether the skill resolves as a single cast or as a channel; getTotalManaCost bases
    /// its channel rules on the Channel tag, not on this value.
    /// </summary>
    public enum CastType
    {
        Cast,
        Channel,
    }

    public enum TargetBehaviourEnum
    {
        Random,
        Tank,
        DPS,
        Healer,
        Self
    }

    public enum TargetBehaviourExcludeEnum {
        Tank,
        DPS,
        Healer,
        Berzerker,
        Ranger,
    }

    public enum Tag{
        Healing,
        Heal_Overtime,
        Offensive,
        Buff,
        Physical,
        Fire,
        Ice,
        Lightning,
        Nemesis,
        Unblockable,
        Undodgeable,
        Dispelable,
        Negatable,
        NonDispelable,
        NonNegateable,
        Passive,
        Channel,
        Area_Of_Effect
    }

    public delegate void ConsumeEventHandler(Character consumer, Character caster);
    public delegate void OnCastEventHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null, float castTimeSpent = 0f);
    public delegate string OnGetDetailDescHandler(Skill skill, Character caster, bool showNextLevel = false);
    public delegate void OnOverHealedHandler(Character caster, Character target, Skill skill, BattleManager battleManager, int originalAmount, int overHealedAmount, EnemyContainer bossContainer = null);
    public delegate void OnPreCastEventHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null);

    public string SkillName;

    /// <summary>
    /// Identifies the skill when matching entries in the one-time multiplier list, and forms the
    /// last part of the resource path that the Icon getter loads.
    /// </summary>
    public string Key = string.Empty;

    public string SFXKey = string.Empty;

    public Talent.ClassType classType = Talent.ClassType.None;

    /// <summary>
    /// Searched by getTotalManaCost for Tag.Channel and by getAoeRadius for Tag.Area_Of_Effect; it
    /// starts as an empty array so those Array.Exists lookups have an array to search.
    /// </summary>
    public Tag[] tags = new Tag[0];

    public DamageData.DamageElement[] relatedElements = new DamageData.DamageElement[0];

    public string Description;

	public bool useImgResourcePath;

	/// <summary>
	/// The prefix is joined directly to Key with no separator added, so the trailing slash in the
	/// default is what divides the folder from the key.
	/// </summary>
	public string ImgResourcePath = "Image/Skills/";

	/// <summary>
	/// Backing field for Icon, read only when useImgResourcePath is false.
	/// </summary>
	private Sprite m_Icon;
	
	public int unlockLevel;
	
	public int talentInvestmentPointsNeeded;

    public CastType Type;


    public TargetBehaviourEnum TargetBehaviour;

    public List<string> TargetEffectExclude = new List<string>();

    public List<TargetBehaviourExcludeEnum> TargetExcludeBehaviour = new List<TargetBehaviourExcludeEnum>();

    public int numOfTarget;

    public bool isDisabledByGame;

    public bool isBase = true;

	public bool isHealingspell;
	
	public bool canCriticallyHeal; 
	
	public bool hasDamage = true;
	
	
	public bool isAOE;

	public bool isCastable;
	
	public bool depthCompatable = true;

    public GameObject VFXPrefab;

    public OtherGameDataController.CharacterType defaultCaster = OtherGameDataController.CharacterType.Healer;

    public float VFXTime;
	
	public bool importantVFX;

    public float castTime = 1f;

    public float duration = 5f;

    public float channelTime = 3f;

    public float VFX_X_OFFSET;
    public float VFX_Y_OFFSET;

    public float VFX_X_RANGE;
    public float VFX_Y_RANGE;

    /// <summary>
    /// The flat cost before modifiers; getTotalManaCost adds the global flat modifier to it and
    /// clamps that sum at zero before any multiplier applies.
    /// </summary>
    public int manaCost = 1;

    public float manaCostMulti = 1;

	/// <summary>
	/// A bonus talent source which may apply to the spell, you can write script at the talentdatacontroller to adjust it
	/// </summary>
	public TalentSynergy[] TalentSyergies;

    public float initalCooldown;

    public float baseCooldownWhenUsed = 1f;

    /// <summary>
    /// The lower bound that getTotalCooldownWhenUsed applies after its multipliers; the enemy
    /// cooldown method does not use it.
    /// </summary>
    public float minimumCD;

    public float cooldownMulti = 1f;
	
	/// <summary>
	/// The size of the random shift that getEnemyCastCooldownWhenUsed adds or subtracts; with 0 the
	/// enemy cooldown equals baseCooldownWhenUsed.
	/// </summary>
	public float randomCooldownModifier;

    public float cooldownRemaining;

    public DamageCompo damageElementCompo = new DamageCompo();


    public int BaseUpgradeCost = 1;

    public int MaxSkillUpgradeLevel = 15;

    public int BaseEffectNumber;

    public float BaseScalingWithPlayerLevel;

    public float BaseEffectNumberLevelScaling;

    public float BaseEffectMulti = 1f;

    public float bonusCritChance;

    public float BaseEffectMultiLevelScaling;


    public int additionalLevel;

    public float SecondaryEffectNumber;

    public float SecondaryScalingWithPlayerLevel;

    public float SecondaryEffectNumberLevelScaling;

    public float SecondaryEffectMulti = 1f;

    public float SecondaryEffectMultiLevelScaling = 1f;

    public float ThirdEffectNumber;

    public float ThirdEffectNumberLevelScaling;

    public float ThirdEffectMulti = 1f;

    public float EffectNumberMulit = 1f;

    public float oneTimeMulti = 1f;

    public List<string> oneTimeMultiContribution = new List<string>();

    public float ThirdScalingWithPlayerLevel;

    public float ThirdEffectMultiLevelScaling = 1f;

    /// <summary>
    /// The copy constructor hands this same list reference to the copy, so a skill and its copies
    /// add to and read from one list.
    /// </summary>
    public List<Character> targets = new List<Character>();

    public bool isOneTime;

    public int maxTime;

    public int remainingTime;

    
    public float HPThreshold = 100f;

    public float HPThresholdLow;
    public bool showTarget = true;

    public bool isLocked = false;
    public bool isInfintieChannel;

    public int priority = 1;

	public List<string> requiredEffect = new List<string>();

	public List<string> conflictedEffect = new List<string>();

	public List<string> conflictedSkillKey = new List<string>();


	/// <summary>
	/// The raw radius; getAoeRadius scales it by the global AOE multiplier only when the skill
	/// carries the Area_Of_Effect tag.
	/// </summary>
	public float aoeRadius = 0f;
	
	public int currentCharge = 1;
	 
	public int maximumCharge = 1;

	public List<string> requiredPhase = new List<string>();

	public List<string> disabledPhase = new List<string>();
	
	public bool genericVFX = true;
	
	public List<GameObject> spawnedVFX = new List<GameObject>();

    /// <summary>
    /// These are the hooks that the handler methods below raise; each stays null until something
    /// subscribes, and the handlers check for that before invoking.
    /// </summary>
    public event ConsumeEventHandler OnConsume;
    public event OnPreCastEventHandler OnPreCast;
    public event OnCastEventHandler OnCastStart;
    public event OnCastEventHandler OnCast;
	public event OnGetDetailDescHandler OnGetDetailedDesc;
	public event OnCastEventHandler OnChannelStart;
    public event OnCastEventHandler OnChannelTick;
    public event OnCastEventHandler OnChannelEnd;

    public event OnOverHealedHandler OnOverHealed;
	
	public Skill(){}
	/// <summary>
	/// Copies values field by field, with arrays, lists and talent synergies assigned by reference,
	/// so changing their contents through the copy changes the source too. Fields not assigned
	/// here, such as cooldownRemaining, additionalLevel, randomCooldownModifier, isLocked,
	/// isInfintieChannel, the VFX offsets and spawnedVFX, keep their initializer values in the
	/// copy.
	/// </summary>
	public Skill(Skill _skill){ 
		SkillName = _skill.SkillName;
		Key = _skill.Key;
		SFXKey = _skill.SFXKey;
		useImgResourcePath = _skill.useImgResourcePath;
		ImgResourcePath = _skill.ImgResourcePath;
		Description = _skill.Description;
		unlockLevel = _skill.unlockLevel;
		talentInvestmentPointsNeeded = _skill.talentInvestmentPointsNeeded;
		classType = _skill.classType;  
		tags  = _skill.tags;     
		relatedElements = _skill.relatedElements; 
        Type  = _skill.Type;
        TargetBehaviour = _skill.TargetBehaviour;
        TargetEffectExclude = _skill.TargetEffectExclude;
		TargetExcludeBehaviour = _skill.TargetExcludeBehaviour;
        numOfTarget = _skill.numOfTarget;
        isDisabledByGame = _skill.isDisabledByGame;
        isBase = _skill.isBase;
        isHealingspell = _skill.isHealingspell; 
		canCriticallyHeal = _skill.canCriticallyHeal;
		hasDamage = _skill.hasDamage; 
		isAOE = _skill.isAOE;
		isCastable = _skill.isCastable; 
		depthCompatable = _skill.depthCompatable;
		defaultCaster = _skill.defaultCaster;
		castTime = _skill.castTime;
		duration = _skill.duration;
		channelTime = _skill.channelTime;
		manaCost = _skill.manaCost;
		manaCostMulti = _skill.manaCostMulti;
		initalCooldown = _skill.initalCooldown;
		baseCooldownWhenUsed = _skill.baseCooldownWhenUsed;
		minimumCD = _skill.minimumCD;
		damageElementCompo = _skill.damageElementCompo;
		BaseUpgradeCost = _skill.BaseUpgradeCost;
		MaxSkillUpgradeLevel = _skill.MaxSkillUpgradeLevel; 
		

		BaseEffectNumber = _skill.BaseEffectNumber;
		BaseScalingWithPlayerLevel = _skill.BaseScalingWithPlayerLevel;
		BaseEffectNumberLevelScaling  = _skill.BaseEffectNumberLevelScaling;
		BaseEffectMulti  = _skill.BaseEffectMulti;
		BaseEffectMultiLevelScaling  = _skill.BaseEffectMultiLevelScaling;
		
		
		SecondaryEffectNumber = _skill.SecondaryEffectNumber;
		SecondaryScalingWithPlayerLevel = _skill.SecondaryScalingWithPlayerLevel;
		SecondaryEffectNumberLevelScaling = _skill.SecondaryEffectNumberLevelScaling;
		SecondaryEffectMulti = _skill.SecondaryEffectMulti;
		SecondaryEffectMultiLevelScaling = _skill.SecondaryEffectMultiLevelScaling;

		ThirdEffectNumber = _skill.ThirdEffectNumber;
		ThirdScalingWithPlayerLevel = _skill.ThirdScalingWithPlayerLevel;
		ThirdEffectNumberLevelScaling = _skill.ThirdEffectNumberLevelScaling;
		ThirdEffectMulti = _skill.ThirdEffectMulti;
		ThirdEffectMultiLevelScaling = _skill.ThirdEffectMultiLevelScaling;

		bonusCritChance = _skill.bonusCritChance;
		
		TalentSyergies  = _skill.TalentSyergies;

		EffectNumberMulit = _skill.EffectNumberMulit;

		oneTimeMulti  = _skill.oneTimeMulti;
		oneTimeMultiContribution = _skill.oneTimeMultiContribution;
		
		targets = _skill.targets;
		initalCooldown = _skill.initalCooldown;
		numOfTarget = _skill.numOfTarget;
		cooldownMulti = _skill.cooldownMulti;
		
		isOneTime = _skill.isOneTime;
		maxTime = _skill.maxTime;
		remainingTime = _skill.remainingTime;
		
		HPThreshold = _skill.HPThreshold; 
		showTarget = _skill.showTarget;
		HPThresholdLow = _skill.HPThresholdLow;
			
		priority = _skill.priority;
		aoeRadius = _skill.aoeRadius;
		currentCharge = _skill.currentCharge;
		maximumCharge = _skill.maximumCharge;
		requiredEffect = _skill.requiredEffect;
		conflictedEffect = _skill.conflictedEffect;
		conflictedSkillKey = _skill.conflictedSkillKey;

		requiredPhase = _skill.requiredPhase;
		disabledPhase = _skill.disabledPhase;
		
		// Reads through the Icon getter, so when the source uses a resource path this loads the
		// sprite and stores it in the copy's m_Icon; the copy still returns the resource sprite
		// while useImgResourcePath is true.
		Icon  = _skill.Icon; 
        defaultCaster = _skill.defaultCaster;
		VFXTime = _skill.VFXTime;

		VFXPrefab = _skill.VFXPrefab;
        genericVFX = _skill.genericVFX;
        importantVFX = _skill.importantVFX;
        VFX_X_RANGE = _skill.VFX_X_RANGE;
        VFX_Y_RANGE = _skill.VFX_Y_RANGE;

        // Copies the source's current delegates. Delegates are immutable, so subscribing to the
        // copy later adds nothing to the source, but handlers already attached fire for both.
        OnPreCast = _skill.OnPreCast;
		OnCast  = _skill.OnCast;
		OnChannelStart  = _skill.OnChannelStart;
		OnChannelTick  = _skill.OnChannelTick;
		OnChannelEnd  = _skill.OnChannelEnd;
		OnOverHealed = _skill.OnOverHealed;
		OnConsume  = _skill.OnConsume;
		OnGetDetailedDesc  = _skill.OnGetDetailedDesc;
		OnCastStart = _skill.OnCastStart;
	}

    public Sprite Icon
    {
        get
        {
            if (useImgResourcePath)
            {
                // Example: the default prefix and a Key of "ABC" give "Image/Skills/ABC"; the
                // loader is called on every get, and the result is not stored in m_Icon.
                string pth = string.Format("{0}{1}", ImgResourcePath, Key);
                return SpriteManager.loadSpriteFromResource(pth);

            }
            else
            {
                return m_Icon;
            }
        }
        set
        {
            // Setting the sprite already held does nothing; the value is stored even when
            // useImgResourcePath makes the getter ignore it.
            if (m_Icon == value) return;

            m_Icon = value;
        }
    }
    
    /// <summary>
    /// Forwards an overheal, with the original amount and the excess, to OnOverHealed; it does
    /// nothing when there are no subscribers.
    /// </summary>
    public void OverHealedHandler(Character caster, Character target, Skill skill, BattleManager battleManager, int originalAmount, int overHealedAmount, EnemyContainer bossContainer = null)
    {
        if (OnOverHealed != null)
            OnOverHealed(caster, target, skill, battleManager, originalAmount, overHealedAmount ,bossContainer);
    }

    /// <summary>
    /// The channel and pre-cast handlers use delegate types that carry castTimeSpent but never pass
    /// it, so subscribers receive its default of 0.
    /// </summary>
    public void ChannelStartHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null)
    {
        if (OnChannelStart != null)
            OnChannelStart(caster, targets, skill, battleManager, bossContainer);
    }

    public void ChannelTickHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null)
    {
        if (OnChannelTick != null)
            OnChannelTick(caster, targets, skill, battleManager, bossContainer);
    }

    public void ChannelEndHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null)
    {
        if (OnChannelEnd != null)
            OnChannelEnd(caster, targets, skill, battleManager, bossContainer );
    }

    public void PreCastHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null)
    {
        if (OnPreCast != null)
            OnPreCast(caster, targets, skill, battleManager, bossContainer);
    }

    /// <summary>
    /// Unlike the channel and pre-cast handlers, the two cast handlers forward castTimeSpent to
    /// their subscribers.
    /// </summary>
    public void CastStartHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null, float castTimeSpent = 0)
    {
        if (OnCastStart != null)
            OnCastStart(caster, targets, skill, battleManager, bossContainer, castTimeSpent);
    }

    public void CastHandler(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer = null, float castTimeSpent = 0)
    {
        if (OnCast != null)
            OnCast(caster, targets, skill, battleManager, bossContainer, castTimeSpent);
    }

    public void Consume(Character c, Character caster)
    {
        if (OnConsume != null)
            OnConsume(c , caster);
    }

    /// <summary>
    /// With several subscribers, a multicast invoke returns only the last subscriber's string; with
    /// none, the description is empty.
    /// </summary>
    public string GetDetailedDescHandler(Skill skill, Character caster, bool showNextLevel = false)
    {
        if (OnGetDetailedDesc != null)
            return OnGetDetailedDesc(skill, caster, showNextLevel);
        return string.Empty;
    }

    public int getTotalManaCost(bool consumeOneTimeMulti = false, BattleManager battleManager = null)
    {
        // Example: manaCost 10 with a global flat modifier of 2 gives 12; a manaCostMulti of 1.5
        // and a global multiplier of 1 make 18; one matching Mana entry of 0.5 makes 9, which a
        // skill without the Channel tag returns.
        int totalManaCost = manaCost + OtherGameDataController.globalFlatManaCostModi;

        if (totalManaCost <= 0)
        {
            totalManaCost = 0;
        }

        float modifiedManaCost = (totalManaCost * manaCostMulti * OtherGameDataController.globalManaCostMulti);

        // Walks the shared list backwards so that removing the current entry does not shift
        // entries still to be visited; every matching entry multiplies the cost, so two 0.5
        // entries quarter it.
        for (int i = OtherGameDataController.OneTimeMultiList.multiList.Count - 1; i >= 0; i--)
        {
            MultiListItem item = OtherGameDataController.OneTimeMultiList.multiList[i];
            if (item.skillKey == Key && item.type == OneTimeMultiListItemType.Mana)
            {
                modifiedManaCost *= item.multi;
                // Entries are removed only when the caller asks to consume them, so other calls
                // leave the list unchanged; a removal also clears global effects keyed by the
                // entry's parent skill when a battle manager is given.
                if (consumeOneTimeMulti)
                {
                    OtherGameDataController.OneTimeMultiList.multiList.Remove(item);
                    if (battleManager != null && item.globalEffect != null)
                    {
                        battleManager.removeAllGlobalEffectByKey(item.globalEffect.ParentSkill.Key);
                    }
                }
            }
        }

        // Channel-tagged skills get two extra adjustments: a talent factor while the healer moves,
        // then a flat subtraction that can push the cost below zero before the final clamp.
        if (System.Array.Exists(tags, (t) => { return t == Tag.Channel; }))
        {
            {
                int stealthLvl = PlayerDataController.PDM.getTalentCurrentLevel("FEATHERED_FOOTWORK");
                // Applies only when the talent has a level above zero and there is a battle
                // manager whose Healer model has a CharacterManager with nonzero horizontal
                // movement.
                if (stealthLvl > 0 && battleManager != null && battleManager.Healer !=null && battleManager.Healer.characterModel.GetComponent<CharacterManager>() != null && battleManager.Healer.characterModel.GetComponent<CharacterManager>().horizontalMove != 0)
                {
                    // The factor is 1 plus the talent's base value minus the level times its
                    // per-level reduction; the signs of those constants decide whether it raises
                    // or lowers the cost.
                    float percentageReduction = TalentDataController.FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_CHANNEL_COST - stealthLvl * TalentDataController.FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_CHANNEL_COST_REDUCTION;
                    modifiedManaCost *= (1 + percentageReduction);
                }               
            }

            modifiedManaCost -= InitalStatsDataController.ISM.CHANNEL_MANA_COST_REDUCTION_FLAT;
        }

        if (modifiedManaCost < 0)
            modifiedManaCost = 0;

        // Mathf.RoundToInt rounds halves to the nearest even integer, so 2.5 becomes 2 and 3.5
        // becomes 4.
        return Mathf.RoundToInt(modifiedManaCost);
    }
    
    public float getTotalCastTime(bool isBoss = false, BattleManager battleManager = null)
    {
        // A boss cast time gets only the boss modifier; it neither reads nor consumes the one-time
        // list, and it ignores the healer's cast speed.
        if (isBoss)
        {
            return castTime * OtherGameDataController.EXTRA_MOD_BOSS_CAST_TIME;
        }
        else
        {
            float totalCastTime = castTime;

            for (int i = OtherGameDataController.OneTimeMultiList.multiList.Count - 1; i >= 0; i--)
            {
                MultiListItem item = OtherGameDataController.OneTimeMultiList.multiList[i];
                // Unlike the mana path, this path always removes matching CastTime entries, so a
                // second call no longer sees them.
                if (item.skillKey == Key && item.type == OneTimeMultiListItemType.CastTime)
                {
                    totalCastTime *= item.multi; 
                    OtherGameDataController.OneTimeMultiList.multiList.Remove(item);
                    if (battleManager != null && item.globalEffect != null)
                    {
                        battleManager.removeAllGlobalEffectByKey(item.globalEffect.ParentSkill.Key);
                    }
                }
            }

            // Dividing by the healer's cast speed multiplier: castTime 2 with one 0.5 entry gives
            // 1, and a speed multiplier of 1.25 turns that into 0.8.
            return totalCastTime * (1 / OtherGameDataController.healerCastSpeedMulti);
        }
    }

    public float getAoeRadius()
    {
        // Example: radius 3 with a multiplier of 1.5 gives 4.5 when tagged and stays 3 otherwise.
        if (System.Array.Exists(tags, (t) => { return t == Tag.Area_Of_Effect; }))
        {
            return aoeRadius * InitalStatsDataController.ISM.aoeRadiusMulti;
        }
        else
        {
            return aoeRadius;
        }
    }
    
    public float getTotalCooldownWhenUsed() {
        // Example: base 4, global 0.5 and a skill multiplier of 1 give 2, and a minimumCD of 3
        // raises that to 3; the zero floor matters only when minimumCD is not positive.
        float modifiedCool = baseCooldownWhenUsed * OtherGameDataController.globalCooldownMulti * cooldownMulti;
        if (modifiedCool < minimumCD)
            return minimumCD;
        return modifiedCool>0?modifiedCool:0;
    }

    //add randomness to the cd for enemy cast
	public float getEnemyCastCooldownWhenUsed() {
        // Random.value lies in [0, 1], so the shift is added or subtracted with roughly even odds,
        // and base 5 with modifier 1 gives 4 or 6. The cooldown multipliers and minimumCD are not
        // applied here, and a negative result becomes 0.
        float adjustment = UnityEngine.Random.value < 0.5 ? randomCooldownModifier : -randomCooldownModifier;
		float modifiedCool = baseCooldownWhenUsed + adjustment;
		return modifiedCool>0?modifiedCool:0;    }
}
