/*
 * Holds the data for one artifact item: rarity, slot and type, prices, drop and depth settings,
 * elemental modifier ranges, sprite and tint settings, and a large set of events, each raised
 * through a public wrapper method that does nothing when the event has no subscribers. Display
 * values are resolved against an optional ArtifactSaveInfo. For the ten ROLLED_ keys, the save's
 * overrides change the rarity and hidden level. A runeword found by SocketDataController replaces
 * the name and forces Legendary rarity. A sprite index routes icon lookup to LootTableManager. The
 * copy constructor copies data fields but no event subscriptions, so each instance needs its own
 * handlers attached.
 */
using System.Collections.Generic;
using Assets.FantasyInventory.Scripts.Enums;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store the public fields of this class, and Unity stores enum fields by
/// their integer value, so inserting or reordering enum members below changes what already stored
/// data means.
/// </summary>
[System.Serializable]
public class Artifact
{
    /// <summary>
    /// getArtifactName and getRarity cast saveInfo.rarityOverride straight to this enum, so stored
    /// integers 0 to 3 map to Uncommon, Rare, Epic and Legendary in declaration order.
    /// </summary>
    public enum RarityType
    {
        Uncommon,
        Rare,
        Epic,
        Legendary,
    }

    /// <summary>
    /// SlotType is stored independently of Type on the artifact, and nothing in this class ties one
    /// to the other.
    /// </summary>
    public enum ArtifactSlotType
    {
        WEAPON,
        ARMOR,
        ACCESSORY,
        CHAOS,
        MAP,
        TAROT,
        GEM,
        OTHER,
    }

    /// <summary>
    /// getIcon passes this type together with a sprite index to
    /// LootTableManager.LTM.getSpriteFromSpriteIndex, so the sprite lookup is keyed by both values.
    /// </summary>
    public enum ArtifactType
    {
        AXE,
        SWORD,
        WAND,
        BOW,
        SHIELD,
        BODYARMOR,
        HELM,
        GLOVE,
        RELIC,
        DAGGER,
        CLAW,
        ARROW,
        RING,
        AMULET,
        STAFF,
        HAMMER,
        BELT,
        BOOT,
        TRINKET,
        PANTS,
        MAP,
    }
    
    /// <summary>
    /// Used as the element type of MutationPoolType, which is a list, so one artifact can name
    /// several of these pools at once.
    /// </summary>
    public enum ArtifactCharacterType
    {
        TANK_OFFENSIVE,
        TANK_DEFENSIVE,
        BERZERKER_OFFENSIVE,
        BERZERKER_DEFENSIVE,
        RANGER_OFFENSIVE,
        RANGER_DEFENSIVE,
        HEALER_OFFENSIVE,
        HEALER_DEFENSIVE,
        All_OFFENSIVE,
        ALL_DEFENSIVE,
        ALL,
    }

    /// <summary>
    /// Used as the element type of the artifactVFXSpawnType list, so one artifact can carry several
    /// of these values.
    /// </summary>
    public enum ArtifactVFXSpawnType
    {
        Tank,
        Berzerker,
        Ranger,
        Healer,
        AllBoss,
        CurrentTarget
    }
    
    public string ArtifactName;
    /// <summary>
    /// Key drives several branches here: the ten ROLLED_ keys switch on save overrides and the
    /// rarity-prefixed name, and Icon builds its resource path from it.
    /// </summary>
    public string Key;
    public RarityType Rarity;
    public ArtifactSlotType SlotType;
    public ArtifactType Type;
    /// <summary>
    /// Has no initializer, so it stays null until assigned; the copy constructor hands the source's
    /// list object to the copy.
    /// </summary>
    public List<ArtifactCharacterType> MutationPoolType;
    /// <summary>
    /// Returned by getHiddenItemLevel unless a rolled key has a save override other than -1.
    /// </summary>
    public int HiddenItemLevel = 1;
    public int SellPrice;
    public int UpgradePrice;
    public float DropRate;

    public float weight = 10;
    public int depthAppearMinTier = 1;
    
    public float procCooldown;
    /// <summary>
    /// The copy constructor carries this value over too, so a copy starts with the same remaining
    /// cooldown as its source at the moment of copying.
    /// </summary>
    public float procCooldownRemaining;
    public float scale = -1;
    public float rigidBodyX = -1;
    public float rigidBodyY = -1;

    public bool hasInitialProcCooldown;

    /// <summary>
    /// Each new instance gets its own list seeded with QUALITY_MOD, but the copy constructor swaps
    /// in the source's list object, so an Add or Remove through a copy also shows up on the source.
    /// </summary>
    public List<ArtifactAttribute.AttriubteType> possibleMutationAttributes = new List<ArtifactAttribute.AttriubteType>()
    {
        ArtifactAttribute.AttriubteType.QUALITY_MOD,
    };
    /// <summary>
    /// Starts empty for each new instance; the copy constructor shares the source's list object in
    /// the same way.
    /// </summary>
    public List<ArtifactAttribute.AttriubteType> possibleRolledAttributes = new List<ArtifactAttribute.AttriubteType>()
    {
    };

    /// <summary>
    /// When true, the Icon getter ignores m_Icon and loads from ImgResourcePath followed by Key.
    /// </summary>
    public bool useImgResourcePath = false;
    public string ImgResourcePath = "Image/Artifacts/";
    /// <summary>
    /// Backing field for Icon; it is returned only while useImgResourcePath is false.
    /// </summary>
    private Sprite m_Icon;
    /// <summary>
    /// -1 means no index; getIcon uses this value only when it is called without a save record.
    /// </summary>
    public int spriteIndex = -1;

    public ItemId ItemId;

    public EffectData relatedEffect;
    public bool isEquippable = true;
    public bool isMutateable = true;
    public bool isAugmentable = true;
    public bool isRaidArtifact;
    public bool isUltraRare;
    public bool isCursed;
    public bool isChaotic;
    public bool isDivine;
    public bool isDiscoverable = true;
    public bool isLockedInAtlas = true;
    public bool isDepth = false;
    public bool isFromDepthBoss = false;
    public Level.DifficultyData difficulty;
    public int minEleDmgMod;
    public int maxEleDmgMod;
    public float minEleDmgModMulti = 0.16f;
    public float maxEleDmgModMulti = 0.18f;
    public float hasEleDmgChance = 0.6f;
    public ArtifactEleModChance eleModChance = new ArtifactEleModChance();
    public ArtifactEleDamageLootTable eleDamageLootTable = new ArtifactEleDamageLootTable();
    public int minEleResistMod;
    public int maxEleResistMod;
    public int eleResistTier = 1;
    public float hasEleResistChance = 0.6f;
    public ArtifactEleResistChance damageResistChance = new ArtifactEleResistChance();
    public int maxAttributeUpgradeOverride = -1;
    /// <summary>
    /// Both temp lists are shared by reference with any copy made by the copy constructor.
    /// </summary>
    public List<ArtifactSaveAttribute> tempRolledSavedAttributes = new List<ArtifactSaveAttribute>();
    public List<Socket> tempRolledSockets = new List<Socket>();
    public List<ArtifactVFXSpawnType> artifactVFXSpawnType = new List<ArtifactVFXSpawnType>();
    public float VFXTime = 1;
    
    public bool hasColorShift;
    public float _Alpha = 1;
    public float _Tolerance = 1;
    public float _HueShift = 180;
    public float _Saturation = 1;
    public float _ValueBrightness = 1;
    /// <summary>
    /// Color is a struct, so this default and any copied value belong to each instance separately.
    /// </summary>
    public Color _Color = new Color(0, 1, 1, 1);

    /// <summary>
    /// Returns the plain ArtifactName, without the rarity prefix or runeword title that
    /// getArtifactName can produce.
    /// </summary>
    public string getSearchstring()
    {
        return ArtifactName;
    }
    
    /// <summary>
    /// Builds the display name in three tiers. A runeword title found for the save comes first.
    /// Next, a ROLLED_ key gets a rarity word in front of ArtifactName. Otherwise the plain
    /// ArtifactName is returned. Example: Key "ROLLED_RING", ArtifactName "Ring", Rarity Rare and
    /// no save gives "Rare Ring". With a save whose rarityOverride is 2 and that has no runeword,
    /// the result is "Epic Ring".
    /// </summary>
    public string getArtifactName(ArtifactSaveInfo saveInfo = null)
    {
        var displayRarity = Rarity;
        // With a save present, the save's stored integer replaces the artifact's own rarity for
        // the prefix. It is cast through RarityType's declaration order.
        if (saveInfo != null)
        {
            displayRarity = (RarityType)saveInfo.rarityOverride;
        }

        // Only Rare and Epic replace this default word below.
        string rarityString = "Uncommon";

        if (displayRarity == RarityType.Rare)
        {
            rarityString = "Rare";
        } else if (displayRarity == RarityType.Epic)
        {
            rarityString = "Epic";
        }

        // This check runs before the key check, so a runeword title wins over both the rolled
        // prefix and ArtifactName for every key.
        if (SocketDataController.getRunewordByArtifactSaveInfo(saveInfo) != null)
        {
            return SocketDataController.getRunewordByArtifactSaveInfo(saveInfo).title;
        }

        // The same ten keys are listed again in getRarity and getHiddenItemLevel; a key added to
        // one list and not the others makes the name, rarity and level disagree about whether the
        // item is rolled.
        if (Key == "ROLLED_AMULET" || 
            Key == "ROLLED_RING" || 
            Key == "ROLLED_BODY_ARMOR" || 
            Key == "ROLLED_HELM" ||
            Key == "ROLLED_PANTS" ||
            Key == "ROLLED_SHIELD" ||
            Key == "ROLLED_AXE" ||
            Key == "ROLLED_BOW" ||
            Key == "ROLLED_STAFF" ||
            Key == "ROLLED_SWORD")
        {
            // Example: rarityString "Epic" and ArtifactName "Axe" give "Epic Axe".
            return $"{rarityString} {ArtifactName}";
        }


        // Keys not in the rolled list ignore the rarity word entirely, even when a save was
        // passed.
        return ArtifactName;
    }


    /// <summary>
    /// Resolves the rarity in two steps. First, a rolled key may take the save's rarityOverride.
    /// Then a runeword on the save forces Legendary regardless of that result. Example: a
    /// ROLLED_SWORD with Rarity Uncommon and a save with rarityOverride 1 returns Rare. The same
    /// save with a runeword returns Legendary. A non-rolled key with the same save and no runeword
    /// returns its own Rarity.
    /// </summary>
    public RarityType getRarity(ArtifactSaveInfo saveInfo = null)
    {
        var displayRarity = Rarity;

        var isRolled = Key == "ROLLED_AMULET" || 
                       Key == "ROLLED_RING" || 
                       Key == "ROLLED_BODY_ARMOR" || 
                       Key == "ROLLED_HELM" ||
                       Key == "ROLLED_PANTS" ||
                       Key == "ROLLED_SHIELD" ||
                       Key == "ROLLED_AXE" ||
                       Key == "ROLLED_BOW" ||
                       Key == "ROLLED_STAFF" ||
                       Key == "ROLLED_SWORD";
        
        // Non-rolled artifacts never take a rarity override, whatever the save holds.
        if (isRolled)
        {
            // -1 marks "no override" in the save; any other value is cast to RarityType by its
            // integer position.
            if (saveInfo != null && saveInfo.rarityOverride != -1)
            {
                displayRarity = (RarityType) saveInfo.rarityOverride;
            }
        }
        
        // The null check means calling without a save skips the runeword lookup and returns the
        // field or override value directly.
        if (saveInfo != null && SocketDataController.getRunewordByArtifactSaveInfo(saveInfo) != null)
        {
            return RarityType.Legendary;
        }

        return displayRarity;
    }

    /// <summary>
    /// Returns the save's hiddenLevelOverride only for the ten rolled keys and only when it is not
    /// -1; every other case falls back to HiddenItemLevel, which defaults to 1. Example:
    /// ROLLED_HELM with override 12 returns 12; the same save on a non-rolled key returns
    /// HiddenItemLevel.
    /// </summary>
    public int getHiddenItemLevel(ArtifactSaveInfo saveInfo = null)
    {
        var isRolled = Key == "ROLLED_AMULET" || 
                       Key == "ROLLED_RING" || 
                       Key == "ROLLED_BODY_ARMOR" || 
                       Key == "ROLLED_HELM" ||
                       Key == "ROLLED_PANTS" ||
                       Key == "ROLLED_SHIELD" ||
                       Key == "ROLLED_AXE" ||
                       Key == "ROLLED_BOW" ||
                       Key == "ROLLED_STAFF" ||
                       Key == "ROLLED_SWORD";
        
        if (isRolled)
        {
            if (saveInfo != null && saveInfo.hiddenLevelOverride != -1)
            {
                return saveInfo.hiddenLevelOverride;
            }
        }
        return HiddenItemLevel;
    }

    /// <summary>
    /// Resolves the sprite either from a resource path or from the stored m_Icon. The
    /// useImgResourcePath flag decides which, and it is checked on every read.
    /// </summary>
    public Sprite Icon
    {
        get
        {
            if (useImgResourcePath)
            {
                // The path is a plain concatenation, so ImgResourcePath must end with its own
                // separator: "Image/Artifacts/" with Key "ROLLED_RING" gives
                // "Image/Artifacts/ROLLED_RING".
                return SpriteManager.loadSpriteFromResource($"{ImgResourcePath}{Key}");
            } 
            
            // Anything assigned through the setter is returned only on this branch; while
            // useImgResourcePath is true, the stored sprite is not read.
            return m_Icon;
        }
        set
        {
            // Assigning the same sprite again returns early without touching the field.
            if (m_Icon == value)
            {
                return;
            }
            m_Icon = value;
        }
    }

    /// <summary>
    /// Picks the sprite in order of precedence. A save with a sprite index comes first. Next, the
    /// artifact's own spriteIndex is used, but only when no save was passed. Otherwise the Icon
    /// property is used. Example: a save whose spriteIndex is -1 skips both index branches even if
    /// the artifact's spriteIndex is 4, and the result comes from Icon.
    /// </summary>
    public Sprite getIcon(ArtifactSaveInfo saveInfo = null)
    {
        if (saveInfo != null && saveInfo.spriteIndex != -1)
        {
            // The lookup is keyed by both the artifact's Type and the save's index.
            return LootTableManager.LTM.getSpriteFromSpriteIndex(Type, saveInfo.spriteIndex);
        }

        // Requiring saveInfo == null here means a save record without its own index does not fall
        // back to the artifact's index.
        if (saveInfo == null && spriteIndex != -1)
        {
            return LootTableManager.LTM.getSpriteFromSpriteIndex(Type, spriteIndex);
        }
        
        return Icon;
    }

    /// <summary>
    /// The equip and unequip delegates have identical signatures but are separate types, so a
    /// handler method fits either event.
    /// </summary>
    public delegate void OnEquipEventHandler(Artifact artifact, int quality, ArtifactSaveInfo saveInfo);
    public delegate void OnUnEquipEventHandler(Artifact artifact, int quality, ArtifactSaveInfo saveInfo);

    /// <summary>
    /// These five events are raised only through the matching wrapper methods below.
    /// </summary>
    public event OnEquipEventHandler OnEquip;
    public event OnUnEquipEventHandler OnUnEquip;

    public event OnEquipEventHandler OnAddCurrentBonus;
    public event OnEquipEventHandler OnAddCurrentBonusLast;
    public event OnUnEquipEventHandler OnRemoveCurrentBonus;

    /// <summary>
    /// Each wrapper takes the artifact as a parameter instead of passing this, so subscribers
    /// receive whatever artifact the caller supplies; with no subscribers, the call does nothing.
    /// </summary>
    public void Equip(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){ if (OnEquip != null) OnEquip(artifact, quality, saveInfo); }
    public void UnEquip(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){ if (OnUnEquip != null) OnUnEquip(artifact, quality, saveInfo); }
    public void AddCurrentBonus(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){ if (OnAddCurrentBonus != null) OnAddCurrentBonus(artifact, quality, saveInfo); }
    public void AddCurrentBonusLast(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){ if (OnAddCurrentBonusLast != null) OnAddCurrentBonusLast(artifact, quality, saveInfo); }
    public void RemoveCurrentBonus(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){ if (OnRemoveCurrentBonus != null) OnRemoveCurrentBonus(artifact, quality, saveInfo); }
    
    #region Artifact Handlers

    /// <summary>
    /// Each delegate type below fixes the argument order its events pass. Some put the artifact
    /// first and some put it after the characters, so a handler must match the exact signature of
    /// the event it joins.
    /// </summary>
    public delegate void OnEngageEventHandler(List<Character> characters, Artifact artifact, BattleManager battleManager);
    public delegate void OnEnemyEngageEventHandler(Artifact artifact, BattleManager battleManager);
    public delegate void OnAttackEventHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData);
    public delegate void OnCastEventHandler(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager);
    public delegate void OnBattleTimeProcEventHandler(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager);
    public delegate void OnDebuffStartEventHandler(List<Character> characters, Character character, List<Character> targets, Skill skill, BattleManager battleManager);
    public delegate void OnDebuffEndEventHandler(List<Character> characters, Character character, List<Character> targets, Skill skill, BattleManager battleManager);
    public delegate void OnHealEventHandler(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager);
    /// <summary>
    /// Unlike the other handler types, this one returns a DamageData, which PreTakeDamageRefHandler
    /// writes back through its ref parameter.
    /// </summary>
    public delegate DamageData CharacterPreTakeDamageRefHandler(Character character, Artifact artifact, DamageData damageData, BattleManager battleManager);
    public delegate void OnEnemyPreDeathEventHandler(Artifact artifact, Character enemy, BattleManager battleManager);
    public delegate void OnEffectEventHandler(Character character, EffectData effect, Artifact artifact, BattleManager battleManager);
    public delegate void OnShieldEventHandler(List<Character> characters, Artifact artifact, Character character, Character target, int shieldAmount, BattleManager battleManager);
    public delegate void OnUnShieldEventHandler(List<Character> characters, Artifact artifact, Character character, Character target, int shieldAmount, BattleManager battleManager);
    public delegate void OnHealthChangeEventHandler(Character character, Artifact artifact, BattleManager battleManager);
    public delegate void OnManaChangeEventHandler(int currentMana, int maxMana, Artifact artifact, BattleManager battleManager);
    public delegate void OnManaSpentEventHandler(int totalManaSpent, string associatedSkillKey, Artifact artifact, BattleManager battleManager);
    public delegate void OnEffectAddRemoveEventHandler(Character character, Artifact artifact, BattleManager battleManager);

    /// <summary>
    /// Every event in this region starts with no subscribers; the copy constructor does not carry
    /// subscriptions to copies.
    /// </summary>
    public event OnEngageEventHandler OnEngage;
    public event OnEnemyEngageEventHandler OnEnemyEngage;
    
    public event OnAttackEventHandler OnAttack;
    public event OnCastEventHandler OnCast;
    public event OnCastEventHandler OnChannelStart;
    public event OnCastEventHandler OnChannelTick;
    public event OnCastEventHandler OnChannelEnd;
    
    public event OnAttackEventHandler OnBlock;
    public event OnAttackEventHandler OnDodge;
    public event OnBattleTimeProcEventHandler OnBattleTimeProc;

    public event OnDebuffStartEventHandler OnDebuffStart;
    public event OnDebuffEndEventHandler OnDebuffEnd;
    public event OnHealEventHandler OnHeal;
    public event OnHealEventHandler OnHealCrit;
    /// <summary>
    /// OnPreTakeDamage only notifies, because damage is passed by value; OnPreTakeDamageRef is the
    /// one whose return value replaces the caller's DamageData.
    /// </summary>
    public event OnAttackEventHandler OnPreTakeDamage;
    public event CharacterPreTakeDamageRefHandler OnPreTakeDamageRef;
    public event OnAttackEventHandler OnPostTakeDamage;
    
    /// <summary>
    /// The element-specific pre and post events are raised only through their own wrappers, so a
    /// subscriber sees just the element whose wrapper the caller invokes.
    /// </summary>
    public event OnAttackEventHandler OnPreTakePhysDamage;
    public event OnAttackEventHandler OnPreTakeFireDamage;
    public event OnAttackEventHandler OnPreTakeIceDamage;
    public event OnAttackEventHandler OnPreTakeLightningDamage;
    public event OnAttackEventHandler OnPreTakeNemesisDamage;
    
    public event OnAttackEventHandler OnPostTakePhysDamage;
    public event OnAttackEventHandler OnPostTakeFireDamage;
    public event OnAttackEventHandler OnPostTakeIceDamage;
    public event OnAttackEventHandler OnPostTakeLightningDamage;
    public event OnAttackEventHandler OnPostTakeNemesisDamage;

    public event OnEnemyPreDeathEventHandler OnEnemyPreDeath;
    public event OnEffectEventHandler OnEffectStart;
    public event OnEffectEventHandler OnEffectEnd;
    
    public event OnShieldEventHandler OnShield;
    public event OnUnShieldEventHandler OnUnShield;
    
    /// <summary>
    /// The Enemy-prefixed events use the same attack signature as the ones above; only the wrapper
    /// the caller chooses decides which set fires.
    /// </summary>
    public event OnAttackEventHandler OnEnemyPreTakeDamage;
    public event OnAttackEventHandler OnEnemyPostTakeDamage;
    
    public event OnAttackEventHandler OnEnemyPreTakePhysDamage;
    public event OnAttackEventHandler OnEnemyPreTakeFireDamage;
    public event OnAttackEventHandler OnEnemyPreTakeIceDamage;
    public event OnAttackEventHandler OnEnemyPreTakeLightningDamage;
    public event OnAttackEventHandler OnEnemyPreTakeNemesisDamage;
    
    public event OnAttackEventHandler OnEnemyPostTakePhysDamage;
    public event OnAttackEventHandler OnEnemyPostTakeFireDamage;
    public event OnAttackEventHandler OnEnemyPostTakeIceDamage;
    public event OnAttackEventHandler OnEnemyPostTakeLightningDamage;
    public event OnAttackEventHandler OnEnemyPostTakeNemesisDamage;
    
    public event OnCastEventHandler OnEnemyCast;
    
    public event OnHealthChangeEventHandler OnHealthChange;
    public event OnManaChangeEventHandler OnManaChange;
    public event OnManaSpentEventHandler OnManaSpent;
    public event OnEffectAddRemoveEventHandler OnEffectAddRemove;
    
    /// <summary>
    /// Returns the new damage value; GetBaseAttackDamageHandler writes this return into its ref
    /// argument.
    /// </summary>
    public delegate int OnGetBaseAttackDamageHandler(Artifact artifact, Character attacker, int damage, DamageData.DamageElement element, BattleManager battleManager);

    /// <summary>
    /// A plain delegate field, not an event, so outside code can replace all handlers with = or
    /// invoke it directly. If several methods are combined into it, C# returns only the last one's
    /// result, and the earlier results are discarded.
    /// </summary>
    public OnGetBaseAttackDamageHandler OnGetBaseAttackDamage;
    
    
    public event OnAttackEventHandler OnCrit;
    public event OnAttackEventHandler OnNonCrit;
    
    
    public delegate int OnCharacterPreHealEventHandler(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager);
    /// <summary>
    /// Also a plain delegate field, with the same rule: assignment replaces existing handlers, and
    /// a combined delegate yields only its last method's heal amount.
    /// </summary>
    public OnCharacterPreHealEventHandler OnCharacterPreHeal;
    
    /// <summary>
    /// Engage wrappers forward the arguments unchanged, and they do nothing when no handler is
    /// attached.
    /// </summary>
    public void EngageHandler(List<Character> characters, Artifact artifact, BattleManager battleManager){ if ( OnEngage != null ) OnEngage(characters, artifact, battleManager); }
    public void EnemyEngageHandler(Artifact artifact, BattleManager battleManager){ if ( OnEnemyEngage != null ) OnEnemyEngage(artifact, battleManager); }
    
    /// <summary>
    /// With no delegate attached, damage keeps its incoming value; otherwise it becomes the
    /// delegate's return. Example: 100 going in with a delegate that adds 20 leaves the caller's
    /// variable at 120.
    /// </summary>
    public void GetBaseAttackDamageHandler(Artifact artifact, Character attacker, ref int damage, DamageData.DamageElement element, BattleManager battleManager) { if ( OnGetBaseAttackDamage != null ) damage = OnGetBaseAttackDamage(artifact, attacker, damage, element, battleManager); }
    
    /// <summary>
    /// The attack, crit, non-crit, block and dodge wrappers share one signature and simply forward
    /// to their own event.
    /// </summary>
    public void AttackHandler(List<Character> characters, Artifact artifact, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnAttack != null ) OnAttack(characters, artifact, character, target, damage, battleManager, damageData); }
    public void CritHandler(List<Character> characters, Artifact artifact, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnCrit != null ) OnCrit(characters, artifact, character, target, damage, battleManager, damageData); }
    public void NonCritHandler(List<Character> characters, Artifact artifact, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnNonCrit != null ) OnNonCrit(characters, artifact, character, target, damage, battleManager, damageData); }
    public void BlockHandler(List<Character> characters, Artifact artifact, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnBlock != null ) OnBlock(characters, artifact, character, target, damage, battleManager, damageData); }
    public void DodgeHandler(List<Character> characters, Artifact artifact, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnDodge != null ) OnDodge(characters, artifact, character, target, damage, battleManager, damageData); }
    /// <summary>
    /// Cast and channel wrappers forward the skill and target list unchanged; any change a
    /// subscriber makes to the list object is seen by the caller, since the same list reference is
    /// passed.
    /// </summary>
    public void CastHandler(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager){ if ( OnCast != null ) OnCast(characters, artifact, character, targets, skill, battleManager); }
    public void ChannelStartHandler(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager){ if ( OnChannelStart != null ) OnChannelStart(characters, artifact, character, targets, skill, battleManager); }
    public void ChannelTickHandler(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager){ if ( OnChannelTick != null ) OnChannelTick(characters, artifact, character, targets, skill, battleManager); }
    public void ChannelEndHandler(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager){ if ( OnChannelEnd != null ) OnChannelEnd(characters, artifact, character, targets, skill, battleManager); }
    public void BattleTimeProcHandler(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager){ if ( OnBattleTimeProc != null ) OnBattleTimeProc(characters, character, targets, artifact, battleManager); }
    public void DebuffStartHandler(List<Character> characters, Character character, List<Character> targets, Skill skill, BattleManager battleManager){ if ( OnDebuffStart != null ) OnDebuffStart(characters, character, targets, skill, battleManager); }
    public void DebuffEndHandler(List<Character> characters, Character character, List<Character> targets, Skill skill, BattleManager battleManager){ if ( OnDebuffEnd != null ) OnDebuffEnd(characters, character, targets, skill, battleManager); }
    
    /// <summary>
    /// Same ref pattern as GetBaseAttackDamageHandler: healAmount is replaced by the delegate's
    /// return, or left as is when nothing is attached. Example: 50 in, with a delegate that halves
    /// it, leaves 25.
    /// </summary>
    public void CharacterPreHealHandler(Character healedCharacter, Artifact artifact, ref int healAmount, string associatedSkillKey, BattleManager battleManager){ if ( OnCharacterPreHeal != null ) healAmount = OnCharacterPreHeal(healedCharacter, artifact, healAmount, associatedSkillKey, battleManager); }
    /// <summary>
    /// Heal and heal-crit notifications receive the amount by value, so they cannot change it;
    /// adjustments belong in CharacterPreHealHandler.
    /// </summary>
    public void HealHandler(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager){ if ( OnHeal != null ) OnHeal(healedCharacter, artifact, healAmount, associatedSkillKey, battleManager); }
    public void HealCritHandler(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager){ if ( OnHealCrit != null ) OnHealCrit(healedCharacter, artifact, healAmount, associatedSkillKey, battleManager); }
    
    public void EnemyPreDeathHandler(Artifact artifact, Character enemy, BattleManager battleManager) { if ( OnEnemyPreDeath != null ) OnEnemyPreDeath(artifact, enemy, battleManager); }
    
    public void HealthChangeHandler(Character character, Artifact artifact, BattleManager battleManager){ if ( OnHealthChange != null ) OnHealthChange(character, artifact, battleManager); }
    /// <summary>
    /// Mana wrappers pass plain integers, so subscribers observe the values but cannot change them
    /// for the caller.
    /// </summary>
    public void ManaChangeHandler(int currentMana, int maxMana, Artifact artifact, BattleManager battleManager){ if ( OnManaChange != null ) OnManaChange(currentMana, maxMana, artifact, battleManager); }
    public void ManaSpentHandler(int manaSpent, string associatedSkillKey, Artifact artifact, BattleManager battleManager){ if ( OnManaSpent != null ) OnManaSpent(manaSpent, associatedSkillKey, artifact, battleManager); }
    
    public void ShieldHandler(List<Character> characters, Artifact artifact, Character character, Character target, int shieldAmount, BattleManager battleManager){ if ( OnShield != null ) OnShield(characters, artifact, character, target, shieldAmount, battleManager); }
    public void UnShieldHandler(List<Character> characters, Artifact artifact, Character character, Character target, int shieldAmount, BattleManager battleManager){ if ( OnUnShield != null ) OnUnShield(characters, artifact, character, target, shieldAmount, battleManager); }
    
    public void EffectAddRemoveHandler(Character character, Artifact artifact, BattleManager battleManager){ if ( OnEffectAddRemove != null ) OnEffectAddRemove(character, artifact, battleManager); }
    public void EnemyCastHandler(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager){ if ( OnEnemyCast != null ) OnEnemyCast(characters, artifact, character, targets, skill, battleManager); }
    
    /// <summary>
    /// The effect wrappers are prefixed with On, unlike the others, but behave the same way: a null
    /// check, then a forward.
    /// </summary>
    public void OnEffectStartHandler(Character character, EffectData effect, Artifact artifact, BattleManager battleManager){ if ( OnEffectStart != null ) OnEffectStart(character, effect, artifact, battleManager); }
    public void OnEffectEndHandler(Character character, EffectData effect, Artifact artifact, BattleManager battleManager){ if ( OnEffectEnd != null ) OnEffectEnd(character, effect, artifact, battleManager); }

    /// <summary>
    /// Notification only; the damage integer is a copy, so subscribers cannot change the amount the
    /// caller applies.
    /// </summary>
    public void PreTakeDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPreTakeDamage != null ) OnPreTakeDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    /// <summary>
    /// The caller's DamageData variable is overwritten with whatever the last subscribed delegate
    /// returns; a handler that returns null would leave the caller holding null.
    /// </summary>
    public void PreTakeDamageRefHandler(Character character, Artifact artifact, ref DamageData damageData, BattleManager battleManager){ if ( OnPreTakeDamageRef != null ) damageData = OnPreTakeDamageRef(character, artifact, damageData, battleManager); }
    public void PostTakeDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPostTakeDamage != null ) OnPostTakeDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }

    /// <summary>
    /// Per-element pre-damage wrappers, one per element event declared above.
    /// </summary>
    public void PreTakePhysDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPreTakePhysDamage != null ) OnPreTakePhysDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PreTakeFireDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPreTakeFireDamage != null ) OnPreTakeFireDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PreTakeIceDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPreTakeIceDamage != null ) OnPreTakeIceDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PreTakeLightningDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPreTakeLightningDamage != null ) OnPreTakeLightningDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PreTakeNemesisDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPreTakeNemesisDamage != null ) OnPreTakeNemesisDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    
    /// <summary>
    /// Per-element post-damage wrappers, mirroring the pre-damage set.
    /// </summary>
    public void PostTakePhysDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPostTakePhysDamage != null ) OnPostTakePhysDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PostTakeFireDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPostTakeFireDamage != null ) OnPostTakeFireDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PostTakeIceDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPostTakeIceDamage != null ) OnPostTakeIceDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PostTakeLightningDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPostTakeLightningDamage != null ) OnPostTakeLightningDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void PostTakeNemesisDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnPostTakeNemesisDamage != null ) OnPostTakeNemesisDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    
    /// <summary>
    /// Enemy-side wrappers mirror the player-side ones exactly, each raising its own Enemy-prefixed
    /// event.
    /// </summary>
    public void EnemyPreTakeDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPreTakeDamage != null ) OnEnemyPreTakeDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPostTakeDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPostTakeDamage != null ) OnEnemyPostTakeDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }

    public void EnemyPreTakePhysDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPreTakePhysDamage != null ) OnEnemyPreTakePhysDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPreTakeFireDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPreTakeFireDamage != null ) OnEnemyPreTakeFireDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPreTakeIceDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPreTakeIceDamage != null ) OnEnemyPreTakeIceDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPreTakeLightningDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPreTakeLightningDamage != null ) OnEnemyPreTakeLightningDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPreTakeNemesisDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPreTakeNemesisDamage != null ) OnEnemyPreTakeNemesisDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    
    public void EnemyPostTakePhysDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPostTakePhysDamage != null ) OnEnemyPostTakePhysDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPostTakeFireDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPostTakeFireDamage != null ) OnEnemyPostTakeFireDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPostTakeIceDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPostTakeIceDamage != null ) OnEnemyPostTakeIceDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPostTakeLightningDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPostTakeLightningDamage != null ) OnEnemyPostTakeLightningDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }
    public void EnemyPostTakeNemesisDamageHandler(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){ if ( OnEnemyPostTakeNemesisDamage != null ) OnEnemyPostTakeNemesisDamage(characters, artifact, attacker, target, damage, battleManager, damageData); }

    #endregion
    
    /// <summary>
    /// Leaves every field at its initializer value, such as weight 10, HiddenItemLevel 1 and
    /// spriteIndex -1.
    /// </summary>
    public Artifact()
    {
    }
    
    /// <summary>
    /// Copies the data fields from an existing artifact. Events and the two delegate fields
    /// (OnGetBaseAttackDamage and OnCharacterPreHeal) are not copied, so the new instance has no
    /// handlers attached. Lists and other reference-type fields are assigned by reference and stay
    /// shared with the source.
    /// </summary>
    public Artifact(Artifact _Artifact)
    {
        ArtifactName = _Artifact.ArtifactName;
        Key = _Artifact.Key;
        Rarity = _Artifact.Rarity;
        Type = _Artifact.Type;
        SlotType = _Artifact.SlotType;
        Type = _Artifact.Type;
        // Shared reference: the copy and the source point at the same list, or both at null.
        MutationPoolType = _Artifact.MutationPoolType;
        HiddenItemLevel = _Artifact.HiddenItemLevel;
        SellPrice = _Artifact.SellPrice;
        UpgradePrice = _Artifact.UpgradePrice;
        DropRate = _Artifact.DropRate;
        procCooldown = _Artifact.procCooldown;
        procCooldownRemaining = _Artifact.procCooldownRemaining;
        scale = _Artifact.scale;
        rigidBodyX = _Artifact.rigidBodyX;
        rigidBodyY = _Artifact.rigidBodyY;
        useImgResourcePath = _Artifact.useImgResourcePath;
        hasInitialProcCooldown = _Artifact.hasInitialProcCooldown;
        // Assigning the source's list replaces the fresh QUALITY_MOD list created by the field
        // initializer, so the copy and source share one list.
        possibleMutationAttributes = _Artifact.possibleMutationAttributes;
        possibleRolledAttributes = _Artifact.possibleRolledAttributes;
        // Both temp lists become shared with the source, so rolling into one artifact's list fills
        // the other's too.
        tempRolledSockets = _Artifact.tempRolledSockets;
        tempRolledSavedAttributes = _Artifact.tempRolledSavedAttributes;
        // Reading Icon may take the resource-path branch, since useImgResourcePath has already
        // been copied above; the direct m_Icon assignment on the next line decides the final
        // stored value.
        Icon = _Artifact.Icon;
        // Setting the backing field directly leaves the copy's m_Icon equal to the source's
        // m_Icon, whatever the Icon getter returned.
        m_Icon = _Artifact.m_Icon;
        spriteIndex = _Artifact.spriteIndex;
        ItemId = _Artifact.ItemId;
        weight = _Artifact.weight;
        relatedEffect = _Artifact.relatedEffect;
        isEquippable = _Artifact.isEquippable;
        isMutateable = _Artifact.isMutateable;
        isAugmentable = _Artifact.isAugmentable;
        isRaidArtifact = _Artifact.isRaidArtifact;
        isUltraRare = _Artifact.isUltraRare;
        isCursed = _Artifact.isCursed;
        isChaotic = _Artifact.isChaotic;
        isDivine = _Artifact.isDivine;
        isDiscoverable = _Artifact.isDiscoverable;
        isLockedInAtlas = _Artifact.isLockedInAtlas;
        isDepth = _Artifact.isDepth;
        isFromDepthBoss = _Artifact.isFromDepthBoss;
        depthAppearMinTier = _Artifact.depthAppearMinTier;
        ImgResourcePath = _Artifact.ImgResourcePath;
        difficulty = _Artifact.difficulty;
        minEleDmgMod = _Artifact.minEleDmgMod;
        maxEleDmgMod = _Artifact.maxEleDmgMod;
        minEleDmgModMulti = _Artifact.minEleDmgModMulti;
        maxEleDmgModMulti = _Artifact.maxEleDmgModMulti;
        hasEleDmgChance = _Artifact.hasEleDmgChance;
        // Both chance objects and the loot table are shared by reference, so changing their
        // contents through the copy also changes the source.
        eleModChance = _Artifact.eleModChance;
        eleDamageLootTable = _Artifact.eleDamageLootTable;
        minEleResistMod = _Artifact.minEleResistMod;
        maxEleResistMod = _Artifact.maxEleResistMod;
        eleResistTier = _Artifact.eleResistTier;
        hasEleResistChance = _Artifact.hasEleResistChance;
        damageResistChance = _Artifact.damageResistChance;
        maxAttributeUpgradeOverride = _Artifact.maxAttributeUpgradeOverride;
        // The VFX spawn list is shared with the source like the other lists.
        artifactVFXSpawnType = _Artifact.artifactVFXSpawnType;
        VFXTime = _Artifact.VFXTime;
        hasColorShift = _Artifact.hasColorShift;
        _Alpha = _Artifact._Alpha;
        _Tolerance = _Artifact._Tolerance;
        _HueShift = _Artifact._HueShift;
        _Saturation = _Artifact._Saturation;
        _ValueBrightness = _Artifact._ValueBrightness;
        // Color is a value type, so the copy gets its own tint value, unlike the list fields
        // above.
        _Color = _Artifact._Color;
    }
}
