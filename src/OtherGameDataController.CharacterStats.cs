/*
 * Resets and derives the party's combat numbers. All state is static fields of this partial class.
 * ResetCharacterStats copies every default back from InitalStatsDataController, and the getters
 * turn those fields into usable values such as heal power, shield power and healer max mana. The
 * skill helpers combine a skill's own numbers with player level, skill level and heal power or
 * mana to produce effect sizes. The two buff methods add level growth on top of whatever the
 * fields hold. They belong after a reset, because each call without one adds the growth again.
 */
using UnityEngine;

public partial class OtherGameDataController : MonoBehaviour
{
    /// <summary>
    /// Puts every listed stat back to its starting value, group by group: Tank, Berzerker, Ranger
    /// and Healer; healer mana and spell stats; global loot, experience and cooldown multipliers;
    /// skill and talent flags; boss phase flags; dungeon state; boss extra modifiers; and crafting
    /// caps. The order of the copies has no effect on the outcome. Each right-hand side reads only
    /// InitalStatsDataController or a literal, never a field written earlier in this method.
    /// Anything buffDamagefromLevel or buffHealpowerfromLevel added is wiped here, so those methods
    /// have to run again afterwards.
    /// </summary>
    public static void ResetCharacterStats()
    {
        //Base Stats
        baseMaxHPTank = InitalStatsDataController.baseMaxHPTank;
        baseCritChanceTank = InitalStatsDataController.baseCritChanceTank;
        baseCritDamangeMultiTank = InitalStatsDataController.baseCritDamangeMultiTank;
        baseAttackSpdTank = InitalStatsDataController.baseAttackSpdTank;
        baseRegenTank = InitalStatsDataController.baseRegenTank;
        baseBlockChanceTank = InitalStatsDataController.baseBlockChanceTank;
        baseDodgeChanceTank = InitalStatsDataController.baseDodgeChanceTank;

        // These "current" multipliers are restored too, so any increase applied to them during
        // play is lost on reset.
        currentTankRegenMulit = InitalStatsDataController.currentTankRegenMulit;
        currentTankHPMulti = InitalStatsDataController.currentTankHPMulti;
        currentTankDamageMulti = InitalStatsDataController.currentTankDamageMulti;
        currentTankAttackSpdMulti = InitalStatsDataController.currentTankAttackSpdMulti;

        // Per-class damage-taken, heal-received and flat life-on-attack values are restored
        // alongside the base stats.
        TankDamageTakenPercent = InitalStatsDataController.TankDamageTakenPercent;
        TankHealReceivePercent = InitalStatsDataController.TankHealReceivePercent;
        TankFlatLifeOnAttack = InitalStatsDataController.TankFlatLifeOnAttack;

        //Damage
        basePhysicalDamageTank = InitalStatsDataController.basePhysicalDamageTank;
        baseFireDamageTank = InitalStatsDataController.baseFireDamageTank;
        baseIceDamageTank = InitalStatsDataController.baseIceDamageTank;
        baseLightningDamageTank = InitalStatsDataController.baseLightningDamageTank;
        baseNemesisDamageTank = InitalStatsDataController.baseNemesisDamageTank;

        //Damage BASE MULTI
        TankBasePhysicalDmgMulti = InitalStatsDataController.TankBasePhysicalDmgMulti;
        TankBaseFireDmgMulti = InitalStatsDataController.TankBaseFireDmgMulti;
        TankBaseIceDmgMulti = InitalStatsDataController.TankBaseIceDmgMulti;
        TankBaseLightningDmgMulti = InitalStatsDataController.TankBaseLightningDmgMulti;
        TankBaseNemesisDmgMulti = InitalStatsDataController.TankBaseNemesisDmgMulti;

        //Damage Multi
        TankPhysicalDmgMulti = InitalStatsDataController.TankPhysicalDmgMulti;
        TankFireDmgMulti = InitalStatsDataController.TankFireDmgMulti;
        TankIceDmgMulti = InitalStatsDataController.TankIceDmgMulti;
        TankLightningDmgMulti = InitalStatsDataController.TankLightningDmgMulti;
        TankNemesisDmgMulti = InitalStatsDataController.TankNemesisDmgMulti;

        //Damage Penetration
        TankPhysicalPen = InitalStatsDataController.TankPhysicalPen;
        TankFirePen = InitalStatsDataController.TankFirePen;
        TankIcePen = InitalStatsDataController.TankIcePen;
        TankLightningPen = InitalStatsDataController.TankLightningPen;
        TankNemesisPen = InitalStatsDataController.TankNemesisPen;

        //Damage Taken
        TankPhysicalDmgTaken = InitalStatsDataController.TankPhysicalDmgTaken;
        TankFireDmgTaken = InitalStatsDataController.TankFireDmgTaken;
        TankIceDmgTaken = InitalStatsDataController.TankIceDmgTaken;
        TankLightningDmgTaken = InitalStatsDataController.TankLightningDmgTaken;
        TankNemesisDmgTaken = InitalStatsDataController.TankNemesisDmgTaken;

        //Berzerker ===================


        TankCastsChaosStrike = InitalStatsDataController.TankCastsChaosStrike;
        //Base Stats
        baseMaxHPBerzerker = InitalStatsDataController.baseMaxHPBerzerker;
        baseCritChanceBerzerker = InitalStatsDataController.baseCritChanceBerzerker;
        baseCritDamangeMultiBerzerker = InitalStatsDataController.baseCritDamangeMultiBerzerker;
        baseAttackSpdBerzerker = InitalStatsDataController.baseAttackSpdBerzerker;
        baseRegenBerzerker = InitalStatsDataController.baseRegenBerzerker;
        baseBlockChanceBerzerker = InitalStatsDataController.baseBlockChanceBerzerker;
        baseDodgeChanceBerzerker = InitalStatsDataController.baseDodgeChanceBerzerker;

        currentBerzerkerRegenMulit = InitalStatsDataController.currentBerzerkerRegenMulit;
        currentBerzerkerHPMulti = InitalStatsDataController.currentBerzerkerHPMulti;
        currentBerzerkerDamageMulti = InitalStatsDataController.currentBerzerkerDamageMulti;
        currentBerzerkerAttackSpdMulti = InitalStatsDataController.currentBerzerkerAttackSpdMulti;

        BerzerkerDamageTakenPercent = InitalStatsDataController.BerzerkerDamageTakenPercent;
        BerzerkerHealReceivePercent = InitalStatsDataController.BerzerkerHealReceivePercent;
        BerzerkerFlatLifeOnAttack = InitalStatsDataController.BerzerkerFlatLifeOnAttack;

        //Damage
        basePhysicalDamageBerzerker = InitalStatsDataController.basePhysicalDamageBerzerker;
        baseFireDamageBerzerker = InitalStatsDataController.baseFireDamageBerzerker;
        baseIceDamageBerzerker = InitalStatsDataController.baseIceDamageBerzerker;
        baseLightningDamageBerzerker = InitalStatsDataController.baseLightningDamageBerzerker;
        baseNemesisDamageBerzerker = InitalStatsDataController.baseNemesisDamageBerzerker;

        //Damage BASE MULTI
        BerzerkerBasePhysicalDmgMulti = InitalStatsDataController.BerzerkerBasePhysicalDmgMulti;
        BerzerkerBaseFireDmgMulti = InitalStatsDataController.BerzerkerBaseFireDmgMulti;
        BerzerkerBaseIceDmgMulti = InitalStatsDataController.BerzerkerBaseIceDmgMulti;
        BerzerkerBaseLightningDmgMulti = InitalStatsDataController.BerzerkerBaseLightningDmgMulti;
        BerzerkerBaseNemesisDmgMulti = InitalStatsDataController.BerzerkerBaseNemesisDmgMulti;

        //Damage Multi
        BerzerkerPhysicalDmgMulti = InitalStatsDataController.BerzerkerPhysicalDmgMulti;
        BerzerkerFireDmgMulti = InitalStatsDataController.BerzerkerFireDmgMulti;
        BerzerkerIceDmgMulti = InitalStatsDataController.BerzerkerIceDmgMulti;
        BerzerkerLightningDmgMulti = InitalStatsDataController.BerzerkerLightningDmgMulti;
        BerzerkerNemesisDmgMulti = InitalStatsDataController.BerzerkerNemesisDmgMulti;


        //Damage Penetration
        BerzerkerNemesisPen = InitalStatsDataController.BerzerkerNemesisPen;
        BerzerkerPhysicalPen = InitalStatsDataController.BerzerkerPhysicalPen;
        BerzerkerFirePen = InitalStatsDataController.BerzerkerFirePen;
        BerzerkerIcePen = InitalStatsDataController.BerzerkerIcePen;
        BerzerkerLightningPen = InitalStatsDataController.BerzerkerLightningPen;
        BerzerkerNemesisPen = InitalStatsDataController.BerzerkerNemesisPen;


        //Damage Taken
        BerzerkerPhysicalDmgTaken = InitalStatsDataController.BerzerkerPhysicalDmgTaken;
        BerzerkerFireDmgTaken = InitalStatsDataController.BerzerkerFireDmgTaken;
        BerzerkerIceDmgTaken = InitalStatsDataController.BerzerkerIceDmgTaken;
        BerzerkerLightningDmgTaken = InitalStatsDataController.BerzerkerLightningDmgTaken;
        BerzerkerNemesisDmgTaken = InitalStatsDataController.BerzerkerNemesisDmgTaken;


        //Ranger ===================


        //Base Stats
        baseMaxHPRanger = InitalStatsDataController.baseMaxHPRanger;
        baseCritChanceRanger = InitalStatsDataController.baseCritChanceRanger;
        baseCritDamangeMultiRanger = InitalStatsDataController.baseCritDamangeMultiRanger;
        baseAttackSpdRanger = InitalStatsDataController.baseAttackSpdRanger;
        baseRegenRanger = InitalStatsDataController.baseRegenRanger;
        baseBlockChanceRanger = InitalStatsDataController.baseBlockChanceRanger;
        baseDodgeChanceRanger = InitalStatsDataController.baseDodgeChanceRanger;

        currentRangerRegenMulit = InitalStatsDataController.currentRangerRegenMulit;
        currentRangerHPMulti = InitalStatsDataController.currentRangerHPMulti;
        currentRangerDamageMulti = InitalStatsDataController.currentRangerDamageMulti;
        currentRangerAttackSpdMulti = InitalStatsDataController.currentRangerAttackSpdMulti;

        RangerDamageTakenPercent = InitalStatsDataController.RangerDamageTakenPercent;
        RangerHealReceivePercent = InitalStatsDataController.RangerHealReceivePercent;
        RangerFlatLifeOnAttack = InitalStatsDataController.RangerFlatLifeOnAttack;

        //Damage
        basePhysicalDamageRanger = InitalStatsDataController.basePhysicalDamageRanger;
        baseFireDamageRanger = InitalStatsDataController.baseFireDamageRanger;
        baseIceDamageRanger = InitalStatsDataController.baseIceDamageRanger;
        baseLightningDamageRanger = InitalStatsDataController.baseLightningDamageRanger;
        baseNemesisDamageRanger = InitalStatsDataController.baseNemesisDamageRanger;

        //Damage BASE MULTI
        RangerBasePhysicalDmgMulti = InitalStatsDataController.RangerBasePhysicalDmgMulti;
        RangerBaseFireDmgMulti = InitalStatsDataController.RangerBaseFireDmgMulti;
        RangerBaseIceDmgMulti = InitalStatsDataController.RangerBaseIceDmgMulti;
        RangerBaseLightningDmgMulti = InitalStatsDataController.RangerBaseLightningDmgMulti;
        RangerBaseNemesisDmgMulti = InitalStatsDataController.RangerBaseNemesisDmgMulti;

        //Damage Multi
        RangerPhysicalDmgMulti = InitalStatsDataController.RangerPhysicalDmgMulti;
        RangerFireDmgMulti = InitalStatsDataController.RangerFireDmgMulti;
        RangerIceDmgMulti = InitalStatsDataController.RangerIceDmgMulti;
        RangerLightningDmgMulti = InitalStatsDataController.RangerLightningDmgMulti;
        RangerNemesisDmgMulti = InitalStatsDataController.RangerNemesisDmgMulti;


        //Damage Penetration
        RangerNemesisPen = InitalStatsDataController.RangerNemesisPen;
        RangerPhysicalPen = InitalStatsDataController.RangerPhysicalPen;
        RangerFirePen = InitalStatsDataController.RangerFirePen;
        RangerIcePen = InitalStatsDataController.RangerIcePen;
        RangerLightningPen = InitalStatsDataController.RangerLightningPen;
        RangerNemesisPen = InitalStatsDataController.RangerNemesisPen;


        //Damage Taken
        RangerPhysicalDmgTaken = InitalStatsDataController.RangerPhysicalDmgTaken;
        RangerFireDmgTaken = InitalStatsDataController.RangerFireDmgTaken;
        RangerIceDmgTaken = InitalStatsDataController.RangerIceDmgTaken;
        RangerLightningDmgTaken = InitalStatsDataController.RangerLightningDmgTaken;
        RangerNemesisDmgTaken = InitalStatsDataController.RangerNemesisDmgTaken;

        //HEALER ===================


        //Base Stats
        baseMaxHPHealer = InitalStatsDataController.baseMaxHPHealer;
        baseCritChanceHealer = InitalStatsDataController.baseCritChanceHealer;
        baseCritDamangeMultiHealer = InitalStatsDataController.baseCritDamangeMultiHealer;
        baseAttackSpdHealer = InitalStatsDataController.baseAttackSpdHealer;
        baseRegenHealer = InitalStatsDataController.baseRegenHealer;
        baseBlockChanceHealer = InitalStatsDataController.baseBlockChanceHealer;
        baseDodgeChanceHealer = InitalStatsDataController.baseDodgeChanceHealer;

        currentHealerRegenMulit = InitalStatsDataController.currentHealerRegenMulit;
        currentHealerHPMulti = InitalStatsDataController.currentHealerHPMulti;
        currentHealerDamageMulti = InitalStatsDataController.currentHealerDamageMulti;
        currentHealerAttackSpdMulti = InitalStatsDataController.currentHealerAttackSpdMulti;

        HealerDamageTakenPercent = InitalStatsDataController.HealerDamageTakenPercent;
        HealerHealReceivePercent = InitalStatsDataController.HealerHealReceivePercent;
        // Each line is a straight copy from the same-named InitalStatsDataController field.
        // Repeating a field that was already copied leaves it with that same value.
        BerzerkerFlatLifeOnAttack = InitalStatsDataController.BerzerkerFlatLifeOnAttack;
        HealerFlatLifeOnAttack = InitalStatsDataController.HealerFlatLifeOnAttack;

        //Damage
        basePhysicalDamageHealer = InitalStatsDataController.basePhysicalDamageHealer;
        baseFireDamageHealer = InitalStatsDataController.baseFireDamageHealer;
        baseIceDamageHealer = InitalStatsDataController.baseIceDamageHealer;
        baseLightningDamageHealer = InitalStatsDataController.baseLightningDamageHealer;
        baseNemesisDamageHealer = InitalStatsDataController.baseNemesisDamageHealer;

        //Damage BASE MULTI
        HealerBasePhysicalDmgMulti = InitalStatsDataController.HealerBasePhysicalDmgMulti;
        HealerBaseFireDmgMulti = InitalStatsDataController.HealerBaseFireDmgMulti;
        HealerBaseIceDmgMulti = InitalStatsDataController.HealerBaseIceDmgMulti;
        HealerBaseLightningDmgMulti = InitalStatsDataController.HealerBaseLightningDmgMulti;
        HealerBaseNemesisDmgMulti = InitalStatsDataController.HealerBaseNemesisDmgMulti;

        //Damage Multi
        HealerPhysicalDmgMulti = InitalStatsDataController.HealerPhysicalDmgMulti;
        HealerFireDmgMulti = InitalStatsDataController.HealerFireDmgMulti;
        HealerIceDmgMulti = InitalStatsDataController.HealerIceDmgMulti;
        HealerLightningDmgMulti = InitalStatsDataController.HealerLightningDmgMulti;
        HealerNemesisDmgMulti = InitalStatsDataController.HealerNemesisDmgMulti;


        //Damage Penetration
        HealerPhysicalPen = InitalStatsDataController.HealerPhysicalPen;
        HealerFirePen = InitalStatsDataController.HealerFirePen;
        HealerIcePen = InitalStatsDataController.HealerIcePen;
        HealerLightningPen = InitalStatsDataController.HealerLightningPen;
        HealerNemesisPen = InitalStatsDataController.HealerNemesisPen;


        //Damage Taken
        HealerPhysicalDmgTaken = InitalStatsDataController.HealerPhysicalDmgTaken;
        HealerFireDmgTaken = InitalStatsDataController.HealerFireDmgTaken;
        HealerIceDmgTaken = InitalStatsDataController.HealerIceDmgTaken;
        HealerLightningDmgTaken = InitalStatsDataController.HealerLightningDmgTaken;
        HealerNemesisDmgTaken = InitalStatsDataController.HealerNemesisDmgTaken;

        // The healer's mana pool and regeneration base values are restored here.
        // getCurrentHealerMaxMana and getCurrenthealerManaRegenPSMulti read them later.
        healerManaRegenPS = InitalStatsDataController.healerManaRegenPS;
        healerManaRegenPSMulti = InitalStatsDataController.healerManaRegenPSMulti;
        healerMaxMana = InitalStatsDataController.healerMaxMana;
        healerMaxManaMulti = InitalStatsDataController.healerMaxManaMulti;


        globalManaCostMulti = InitalStatsDataController.globalManaCostMulti;
        globalFlatManaCostModi = InitalStatsDataController.globalFlatManaCostModi;
        spellCritChance = InitalStatsDataController.spellCritChance;
        spellCritMulti = InitalStatsDataController.spellCritMulti;
        healSpellCritChance = InitalStatsDataController.healSpellCritChance;
        healSpellCritMulti = InitalStatsDataController.healSpellCritMulti;
        healerCastSpeedMulti = InitalStatsDataController.healerCastSpeedMulti;

        // Global multipliers for material drops, experience, gold, cooldowns and drop rate return
        // to their defaults along with the character stats.
        matDropQuantityMulti = InitalStatsDataController.matDropQuantityMulti;
        expMulti = InitalStatsDataController.expMulti;
        goldMulti = InitalStatsDataController.goldMulti;
        globalCooldownMulti = InitalStatsDataController.globalCooldownMulti;
        dropRateMulti = InitalStatsDataController.dropRateMulti;


        // currentFlatHealPower is the value buffHealpowerfromLevel adds to. Restoring it here
        // keeps the level bonus from stacking across resets.
        currentFlatHealPower = InitalStatsDataController.currentFlatHealPower;
        currentHealPowerMulti = InitalStatsDataController.currentHealPowerMulti;
        currentHealingDoneMulti = InitalStatsDataController.currentHealingDoneMulti;

        currentFlatShieldPower = InitalStatsDataController.currentFlatShieldPower;
        currentShieldPowerMulti = InitalStatsDataController.currentShieldPowerMulti;
        currentShieldDoneMulti = InitalStatsDataController.currentShieldDoneMulti;
        bonusShieldDruation = InitalStatsDataController.bonusShieldDruation;

        AllAuraEffectiveness = InitalStatsDataController.AllAuraEffectiveness;
        AuraManaReudctionPercent = InitalStatsDataController.AuraManaReudctionPercent;

        RapidShotArrow = InitalStatsDataController.RapidShotArrow;

        AnguishProcChance = InitalStatsDataController.AnguishProcChance;
        MotivationCritChance = InitalStatsDataController.MotivationCritChance;

        CanCastChaosStrike = InitalStatsDataController.CanCastChaosStrike;
        ChaosStrikeMinCooldown = InitalStatsDataController.ChaosStrikeMinCooldown;
        ChaosStrikeMaxCooldown = InitalStatsDataController.ChaosStrikeMaxCooldown;
        ChaosStrikeBonusDamage = InitalStatsDataController.ChaosStrikeBonusDamage;
        LeadershipEffect = InitalStatsDataController.LeadershipEffect;

        InfectedArmorDamage = InitalStatsDataController.InfectedArmorDamage;
        PoisonBonusDamage = InitalStatsDataController.PoisonBonusDamage;

        RapidShotMinCooldown = InitalStatsDataController.RapidShotMinCooldown;
        RapidShotMaxCooldown = InitalStatsDataController.RapidShotMaxCooldown;
        RapidShotBonusDamage = InitalStatsDataController.RapidShotBonusDamage;
        CanCastRapidShot = InitalStatsDataController.CanCastRapidShot;

        ShiledBashBonusDamamge = InitalStatsDataController.ShiledBashBonusDamamge;
        InspireDamageBuffBonus = InitalStatsDataController.InspireDamageBuffBonus;
        InspireMinCooldown = InitalStatsDataController.InspireMinCooldown;
        InspireMaxCooldown = InitalStatsDataController.InspireMaxCooldown;
        CanCastInspire = InitalStatsDataController.CanCastInspire;

        SiphonLifeBonusDamage = InitalStatsDataController.SiphonLifeBonusDamage;
        SiphonLifeBonusHealing = InitalStatsDataController.SiphonLifeBonusHealing;
        EnemyHealReceiveMulti = InitalStatsDataController.EnemyHealReceiveMulti;
        EnemyRegenMulti = InitalStatsDataController.EnemyRegenMulti;
        RaptureBonusDamage = InitalStatsDataController.RaptureBonusDamage;
        DecayAuraBonusDamage = InitalStatsDataController.DecayAuraBonusDamage;

        // Runtime counters and toggles such as sacrificeApplied, ThunderAssultCounter and
        // manaEaterManaCounter are reset too, so no count carries over.
        sacrificeApplied = InitalStatsDataController.sacrificeApplied;
        DivinePurposeHealPowerActive = InitalStatsDataController.DivinePurposeHealPowerActive;
        ThunderAssultCounter = InitalStatsDataController.ThunderAssultCounter;

        ElementalToPhysicalConversion = InitalStatsDataController.ElementalToPhysicalConversion;
        FireConversion = InitalStatsDataController.FireConversion;
        IceConversion = InitalStatsDataController.IceConversion;
        LightningConversion = InitalStatsDataController.LightningConversion;

        onlyFire = InitalStatsDataController.onlyFire;
        onlyIce = InitalStatsDataController.onlyIce;
        onlyLightning = InitalStatsDataController.onlyLightning;

        manaEaterManaCounter = InitalStatsDataController.manaEaterManaCounter;
        holyShieldMulti = InitalStatsDataController.holyShieldMulti;
        prevSerpantBloodHealpowerBonus = InitalStatsDataController.prevSerpantBloodHealpowerBonus;

        //talent
        SmiteDamageAmpBonusMulti = InitalStatsDataController.SmiteDamageAmpBonusMulti;


        //boss
        TelFordSecondPhase = InitalStatsDataController.TelFordSecondPhase;
        TelFordThirdPhase = InitalStatsDataController.TelFordThirdPhase;

        //dungeon
        allPartyMemberAlive = true;
        isDungeonCleared = false;

        // The bounds for drop quality rolls return to their defaults.
        MIN_DROP_QUALITY_ROLL = InitalStatsDataController.MIN_DROP_QUALITY_ROLL;
        MAX_DROP_QUALITY_ROLL = InitalStatsDataController.MAX_DROP_QUALITY_ROLL;



        // Every extra boss modifier (HP, damage, each resistance, block, dodge, cast time) is put
        // back, so modifiers from an earlier run do not carry into the next.
        EXTRA_MOD_BOSS_HP = InitalStatsDataController.EXTRA_MOD_BOSS_HP;
        EXTRA_MOD_BOSS_DMG = InitalStatsDataController.EXTRA_MOD_BOSS_DMG;
        EXTRA_MOD_BOSS_PHYS_RES = InitalStatsDataController.EXTRA_MOD_BOSS_PHYS_RES;
        EXTRA_MOD_BOSS_FIRE_RES = InitalStatsDataController.EXTRA_MOD_BOSS_FIRE_RES;
        EXTRA_MOD_BOSS_ICE_RES = InitalStatsDataController.EXTRA_MOD_BOSS_ICE_RES;
        EXTRA_MOD_BOSS_LIGHTNING_RES = InitalStatsDataController.EXTRA_MOD_BOSS_LIGHTNING_RES;
        EXTRA_MOD_BOSS_NEMESIS_RES = InitalStatsDataController.EXTRA_MOD_BOSS_NEMESIS_RES;
        EXTRA_MOD_BOSS_BLOCK = InitalStatsDataController.EXTRA_MOD_BOSS_BLOCK;
        EXTRA_MOD_BOSS_DODGE = InitalStatsDataController.EXTRA_MOD_BOSS_DODGE;
        EXTRA_MOD_BOSS_CAST_TIME = InitalStatsDataController.EXTRA_MOD_BOSS_CAST_TIME;

        CHARACTERS_CAN_SELF_CAST = InitalStatsDataController.CHARACTERS_CAN_SELF_CAST;
        CHARACTERS_CAN_ATTACK = InitalStatsDataController.CHARACTERS_CAN_ATTACK;

        ABLE_TO_CAST_CATA = InitalStatsDataController.ABLE_TO_CAST_CATA;
        CATA_BONUS_DMG_MULTI = InitalStatsDataController.CATA_BONUS_DMG_MULTI;
        ALREADY_HAS_CATA = InitalStatsDataController.ALREADY_HAS_CATA;


        OVERRIDE_DEAL_NO_PHYS = InitalStatsDataController.OVERRIDE_DEAL_NO_PHYS;
        OVERRIDE_DEAL_NO_FIRE = InitalStatsDataController.OVERRIDE_DEAL_NO_FIRE;
        OVERRIDE_DEAL_NO_ICE = InitalStatsDataController.OVERRIDE_DEAL_NO_ICE;
        OVERRIDE_DEAL_NO_LIGHTNING = InitalStatsDataController.OVERRIDE_DEAL_NO_LIGHTNING;
        OVERRIDE_DEAL_NO_NEMESIS = InitalStatsDataController.OVERRIDE_DEAL_NO_NEMESIS;


        DAMAGE_PERCENT_FROM_TALENT_MULTI = InitalStatsDataController.DAMAGE_PERCENT_FROM_TALENT_MULTI;
        HEALTH_PERCENT_FROM_TALENT_MULTI = InitalStatsDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;

        VAMPIRISM_MULTI = InitalStatsDataController.VAMPIRISM_MULTI;
        STAR_CALL_DMG_MULTI = InitalStatsDataController.STAR_CALL_DMG_MULTI;
        SMITE_DMG_MULTI = InitalStatsDataController.SMITE_DMG_MULTI;
        REGEN_ARUA_EFFECT = InitalStatsDataController.REGEN_ARUA_EFFECT;
        BLOSSOM_HEALMULTI = InitalStatsDataController.BLOSSOM_HEALMULTI;
        SPIRIT_RITUAL_MAX_STACK = InitalStatsDataController.SPIRIT_RITUAL_MAX_STACK;

        SHADE_ACTIVATION_CD = InitalStatsDataController.SHADE_ACTIVATION_CD;
        SHADE_REGEN_AMOUNT_MULTI = InitalStatsDataController.SHADE_REGEN_AMOUNT_MULTI;

        CATA_ELEMENT = InitalStatsDataController.CATA_ELEMENT;
        SMITE_ELEMENT = InitalStatsDataController.SMITE_ELEMENT;
        STAR_LIGHT_CAN_CRIT = InitalStatsDataController.STAR_LIGHT_CAN_CRIT;

        TWISTED_BARGAIN_MANA_COUNTER = InitalStatsDataController.TWISTED_BARGAIN_MANA_COUNTER;

        SERPANT_CLAW_COUNTER = InitalStatsDataController.SERPANT_CLAW_COUNTER;
        MAX_POISON_STACK = InitalStatsDataController.MAX_POISON_STACK;
        POISON_DURATION = InitalStatsDataController.POISON_DURATION;
        POISON_CHANCE = InitalStatsDataController.POISON_CHANCE;
        MAX_BLOCK_CHANCE = InitalStatsDataController.MAX_BLOCK_CHANCE;
        BLOCK_DAMAGE_MULTI = InitalStatsDataController.BLOCK_DAMAGE_MULTI;
        MAX_DODGE_CHANCE = InitalStatsDataController.MAX_DODGE_CHANCE;


        MAX_SPIRIT_ORB_STACK = InitalStatsDataController.MAX_SPIRIT_ORB_STACK;
        SPIRIT_ORB_DURATION = InitalStatsDataController.SPIRIT_ORB_DURATION;
        SPIRIT_ORB_EFFECT_BONUS = InitalStatsDataController.SPIRIT_ORB_EFFECT_BONUS;

        CRAFTING_MAX_AUG_TIER = InitalStatsDataController.CRAFTING_MAX_AUG_TIER;
        CRAFTING_MAX_BASE_ATTR_UPGRADE = InitalStatsDataController.CRAFTING_MAX_BASE_ATTR_UPGRADE;

        // The collections are emptied in place rather than replaced. Code that already holds a
        // reference to these same collection objects sees them empty afterwards.
        materialAcquired.Clear();
        OneTimeMultiList.clear();


        // The disabled artifact types and slots, and their exception lists, are emptied so no
        // artifact restriction survives the reset.
        disabledArtifactType.Clear();
        disabledArtifactSlot.Clear();

        disabledArtifactSlotException.Clear();
        disabledArtifactTypeException.Clear();
    }

    /// <summary>
    /// Multiplies healerMaxMana by healerMaxManaMulti and rounds the product. For example, 100 ×
    /// 1.25 gives 125. When manaVoidExist is true, that rounded figure is scaled again by
    /// BossDataController.MANA_VOID_MANA_MULTI and rounded a second time. Mathf.RoundToInt sends an
    /// exact .5 to the even integer, so an intermediate 62.5 becomes 62.
    /// </summary>
    public static int getCurrentHealerMaxMana(bool manaVoidExist = false)
    {
        // A zero or negative multiplier returns 0 directly, so this method never reports negative
        // max mana from a negative multiplier.
        if (healerMaxManaMulti <= 0)
        {
            return 0;
        }
        int mana = Mathf.RoundToInt(healerMaxMana * healerMaxManaMulti);

        // The mana void scaling applies only when the caller passes true. getScaledSkillNumber
        // calls this method with no argument, so its mana-based numbers never include the mana
        // void factor.
        if (manaVoidExist)
        {
            mana = Mathf.RoundToInt(mana * BossDataController.MANA_VOID_MANA_MULTI);
        }

        return mana;
    }
    /// <summary>
    /// Returns the mana regeneration multiplier with a floor of 0. The floor is written back into
    /// the static field, so after a negative value is read, the stored multiplier stays 0 and later
    /// changes start from there.
    /// </summary>
    public static float getCurrenthealerManaRegenPSMulti()
    {
        if (healerManaRegenPSMulti < 0)
        {
            healerManaRegenPSMulti = 0;
        }
        return healerManaRegenPSMulti;
    }

    /// <summary>
    /// Heal power is the flat value times (currentHealPowerMulti + mod), rounded. It is 0 when flat
    /// power is zero or negative, or when the GLUTTONY artifact is equipped. With OMEN equipped
    /// during a battle, mod adds 0.8% for each point of average enemy fire resistance. For example,
    /// flat 200, multiplier 1.0 and average resistance 50 give mod 0.4, and 200 × 1.4 = 280.
    /// </summary>
    public static int getCurrentHealPower()
    {
        if (currentFlatHealPower <= 0 || PlayerDataController.PDM.isArtifactEquipped("GLUTTONY"))
        {
            return 0;
        }

        float mod = 0;
        // The bonus needs a battle manager in the current scene. When the check on bm fails, mod
        // stays 0 and only the base multiplier applies.
        BattleManager bm = UtilsManager.getCurrentSceneBattleManager();
        if (bm && PlayerDataController.PDM.isArtifactEquipped("OMEN"))
        {
            float fireAverage = bm.getAverageResistByElement(DamageData.DamageElement.Fire);
            // A negative average fire resistance is raised to 0, so OMEN can add to heal power but
            // never lower it.
            if (fireAverage <= 0)
            {
                fireAverage = 0;
            }
            mod += fireAverage * 0.8f / 100;
        }

        // The OMEN bonus is added to the multiplier rather than applied as a separate factor. Both
        // scale the same flat value.
        return Mathf.RoundToInt(currentFlatHealPower * (currentHealPowerMulti + mod));
    }
    /// <summary>
    /// Shield power is the flat value times its multiplier, rounded. Unlike heal power there is no
    /// floor, so a negative flat value or multiplier produces a negative result.
    /// </summary>
    public static int getCurrentShieldPower()
    {
        return Mathf.RoundToInt(currentFlatShieldPower * currentShieldPowerMulti);
    }

    //NUMBERS

    public static float getScaledSkillNumber(Skill skill, bool baseGiven = false, float baseHeal = 0, bool isSecondary = false, bool multiGiven = false, float multiBase = 0, int skillLevelOverride = -1, bool useMana = false, bool isThird = false)
    {
        // Computes a skill's effect size. First it picks a power source: healer max mana when
        // useMana is set, otherwise current heal power. multiGiven replaces that source with
        // multiBase. The value is then scaled base number + power × scaled multiplier, and
        // baseGiven replaces the whole sum with baseHeal. The result is finally multiplied by
        // skill.EffectNumberMulit. For example, base 50, power 200 and multiplier 0.5 give 150,
        // and an EffectNumberMulit of 2 turns that into 300.
        float goingHealPower;
        if(useMana)
        {
            goingHealPower = getCurrentHealerMaxMana();
        } else
        {
            goingHealPower = getCurrentHealPower();

        }
        // The power getters above have already run by this point, including their artifact checks,
        // even when this override discards their result.
        if (multiGiven)
        {
            goingHealPower = multiBase;
        }
        // The base number is requested with showDecimal true, so fractional level scaling survives
        // into the sum instead of being rounded away first.
        float healValue = (getScaledBaseNumberBySkill(skill, isSecondary, skillLevelOverride, true, isThird)
            + goingHealPower * getScaledBaseMulti(skill, isSecondary, skillLevelOverride, true, isThird));

        // baseGiven takes priority over multiGiven because it replaces the whole sum, including
        // the part that multiBase fed into.
        if (baseGiven)
        {
            healValue = baseHeal;
        }
        // skill.EffectNumberMulit applies in every case, including when baseHeal was supplied.
        float totalHealOverTime = healValue * skill.EffectNumberMulit;
        return totalHealOverTime;
    }

    /// <summary>
    /// Returns number + player-level scaling × player level + level scaling × skill level. isThird
    /// wins over isSecondary, and base numbers are used when neither is set. Without an override,
    /// the skill level is the current skill level minus 1, so a level-1 skill adds no level
    /// scaling. An override is used as given, and -1 means no override. For example, base 10,
    /// player scaling 2 at player level 5, and level scaling 3 at skill level 3 give 10 + 10 + 6 =
    /// 26. showDecimal defaults to false here, so the result is rounded unless the caller asks
    /// otherwise.
    /// </summary>
    public static float getScaledBaseNumberBySkill(Skill skill, bool isSecondary = false, int skillLevelOverride = -1, bool showDecimal = false, bool isThird = false)
    {
        int skillLevel = skillLevelOverride == -1 ? (PlayerDataController.PDM.getCurrentSkillLevel(skill.Key) - 1) : skillLevelOverride;
        float result = isThird ? skill.ThirdEffectNumber + (skill.ThirdScalingWithPlayerLevel * (PlayerDataController.PDM.currentPlayerData.currentLevel)) + (skill.ThirdEffectNumberLevelScaling * skillLevel)
           : isSecondary ? skill.SecondaryEffectNumber + (skill.SecondaryScalingWithPlayerLevel * (PlayerDataController.PDM.currentPlayerData.currentLevel)) + (skill.SecondaryEffectNumberLevelScaling * skillLevel)
            : skill.BaseEffectNumber + (skill.BaseScalingWithPlayerLevel * (PlayerDataController.PDM.currentPlayerData.currentLevel)) + (skill.BaseEffectNumberLevelScaling * skillLevel);
        return showDecimal ? result : Mathf.RoundToInt(result);
    }
    /// <summary>
    /// The multiplier scales only with skill level, not player level. For example, 0.5 + 0.1 × 2 =
    /// 0.7. showDecimal defaults to true here because rounding would turn 0.7 into 1, so callers
    /// that pass false lose the fractional multiplier.
    /// </summary>
    public static float getScaledBaseMulti(Skill skill, bool isSecondary = false, int skillLevelOverride = -1, bool showDecimal = true, bool isThird = false)
    {
        int skillLevel = skillLevelOverride == -1 ? (PlayerDataController.PDM.getCurrentSkillLevel(skill.Key) - 1) : skillLevelOverride;
        float result = isThird ? skill.ThirdEffectMulti + (skill.ThirdEffectMultiLevelScaling * skillLevel) :
            isSecondary ? skill.SecondaryEffectMulti + (skill.SecondaryEffectMultiLevelScaling * skillLevel)
        : skill.BaseEffectMulti + (skill.BaseEffectMultiLevelScaling * skillLevel);

        return showDecimal ? result : Mathf.RoundToInt(result);
    }

    /// <summary>
    /// Returns a multiplier that starts at 1 and grows with talent points invested in each linked
    /// class. For example, 10 points with a synergy multiplier of 0.02 give 1 + 0.2 = 1.2. A null
    /// synergy list returns 1, and an empty list also ends at 1 because the loop adds nothing.
    /// </summary>
    public static float getScaledBaseOnSynergy(Skill skill)
    {
        float mod = 1;
        if (skill.TalentSyergies == null)
        {
            return 1;

        }
        else
        {
            foreach (TalentSynergy ts in skill.TalentSyergies)
            {
                // Synergies of any type other than Class are ignored by this method.
                if (ts.type == TalentSynergy.SynergyType.Class)
                {
                    // Several Class synergies on one skill add their bonuses together rather than
                    // multiplying them.
                    int goingPoints = PlayerDataController.PDM.getTotalPointsInvested(ts.talentClassType);
                    mod += goingPoints * ts.syergyMulti;
                }

            }
        }
        return mod;
    }

    /// <summary>
    /// Adds level growth to currentFlatHealPower on top of its current value, so it belongs right
    /// after ResetCharacterStats. The first loop runs currentLevel - 1 times: level 1 adds nothing,
    /// and level 0 or below also skips it. If healPowerGrowth has a fraction, the (int) cast drops
    /// it on every pass, so 2.7 adds 2 per level, or 8 over four levels rather than 10.8.
    /// </summary>
    public static void buffHealpowerfromLevel()
    {
        int currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        for (int i = 1; i < currentLevel; i++)
        {
            currentFlatHealPower += (int)healPowerGrowth;
        }

        int currentEssenseLevel = PlayerDataController.PDM.currentPlayerData.currentEssenseLevel;
        // Each essence level adds healPowerGrowth divided by essenseLevelGrowthMod, rounded. The
        // loop runs once per essence level, so essence level 0 adds nothing. For example, with
        // growth 4 and divisor 2, three essence levels add 3 × 2 = 6.
        for (int i = 0; i < currentEssenseLevel; i++)
        {
            currentFlatHealPower += Mathf.RoundToInt(healPowerGrowth / essenseLevelGrowthMod);
        }
    }

    /// <summary>
    /// Raises only the physical base damage of the four classes; elemental base damages are
    /// untouched. The result is cumulative on the current values, so calling it twice without a
    /// reset doubles the bonus. The level term is (level - 1) × growth. For example, level 10 with
    /// dmgGrowthTank 3 adds 27 to the Tank.
    /// </summary>
    public static void buffDamagefromLevel()
    {
        int currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        basePhysicalDamageTank += (currentLevel - 1) * dmgGrowthTank;
        basePhysicalDamageBerzerker += (currentLevel - 1) * dmgGrowthBezerker;
        basePhysicalDamageRanger += (currentLevel - 1) * dmgGrowthRanger;
        basePhysicalDamageHealer += (currentLevel - 1) * dmgGrowthHealer;

        int currentEssenseLevel = PlayerDataController.PDM.currentPlayerData.currentEssenseLevel;
        // The essence term also uses level minus 1 and is divided by essenseLevelGrowthMod. For
        // example, essence level 5, growth 3 and divisor 2 give 4 × 3 / 2 = 6.
        basePhysicalDamageTank += (currentEssenseLevel - 1) * dmgGrowthTank / essenseLevelGrowthMod;
        basePhysicalDamageBerzerker += (currentEssenseLevel - 1) * dmgGrowthBezerker / essenseLevelGrowthMod;
        basePhysicalDamageRanger += (currentEssenseLevel - 1) * dmgGrowthRanger / essenseLevelGrowthMod;
        basePhysicalDamageHealer += (currentEssenseLevel - 1) * dmgGrowthHealer / essenseLevelGrowthMod;
    }
}
