/*
 * Holds references to skill icons (Sprite) and effect prefabs (GameObject) that other code reads
 * through one component, grouped in the Inspector by Header labels. The class declares only fields
 * and no methods, so it does no work of its own. Its values come from what is assigned in the
 * Unity Inspector on whatever scene object or prefab carries the component. The static SDM field
 * offers a single shared access point once some code assigns it.
 */
using UnityEngine;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Unity serializes public fields by name, so renaming any field here drops the value saved in
    /// scenes and prefabs unless the rename is migrated. Reordering fields keeps the saved values
    /// but can move a field under a different Header label.
    /// </summary>
    public SkillData skillData;
    /// <summary>
    /// A Header attribute labels only the field directly after it. Every following field without
    /// its own Header still appears under the most recent label, so the groups are purely visual.
    /// </summary>
    [Header("Skills")]
    public Sprite LessHealIcon;
    public GameObject LesserHealEffectPrefab;
    public Sprite RenewIcon;
    public GameObject RenewEffectPrefab;
    public Sprite DispelIcon;
    public GameObject DispelEffectPrefab;
    public Sprite NegateIcon;
    public GameObject NegateEffectPrefab;
    public Sprite RadiantHealIcon;
    public GameObject RadiantHealEffectPrefab;
    public Sprite FlashHealIcon;
    public GameObject FlashHealEffectPrefab;
    public Sprite RejuvenateIcon;
    public GameObject RejuvenateEffectPrefab;
    public Sprite SpiritOrbIcon;
    /// <summary>
    /// The start, beam and end pieces are three independent prefab references. Each one must be
    /// assigned on its own, and nothing here links them or checks that all three are set together.
    /// </summary>
    public GameObject CleasningRayPrefabStart;
    public GameObject CleasningRayPrefabBeam;
    public GameObject CleasningRayPrefabEnd;
    public GameObject HolyFuryCleansingRayWheel;
    public Sprite FocusedShotIcon;
    public GameObject RapidShotPrefab;
    public Sprite InspiredIcon;
    public Sprite ChaosStrikeIcon;
    public GameObject ChaosStrikePrefab;
    public GameObject InspireEffectPrefab;
    public Sprite ShadowRippleIcon;
    public GameObject ShadowRippleEffectPrefab;
    public Sprite DemonicContractIcon;
    public GameObject DemonicContractEffectPrefab;
    public Sprite AmpleHealIcon;
    public GameObject AmpleHealPrefab;
    public Sprite HolyShieldIcon;
    public Sprite HeavenMelodyIcon;
    public GameObject HeavenMelodyEffectPrefab;
    public Sprite ToughenIcon;
    public GameObject ToughenEffectPrefab;
    public Sprite RestorationIcon;
    public GameObject RestorationEffectPrefab;
    public Sprite IronVinesIcon;
    public GameObject IronVinesEffectPrefab;
    public Sprite MindRushIcon;
    public GameObject MindRushEffectPrefab;
    public Sprite VoidZoneIcon;
    public GameObject VoidZoneEffectPrefab;
    public GameObject HealingTotemPrefab;
    public Sprite SmiteIcon;
    public GameObject SmiteEffectPrefab;
    public Sprite AngelicInfusionIcon;
    public Sprite NatureGiftIcon;
    public GameObject NatureGiftPrefab;
    public Sprite SpiritRitualIcon;
    public Sprite StarCallIcon;
    public GameObject StarCallPrefab;
    public Sprite SiphonLifeIcon;
    public GameObject SiphonLifeVFXPrefab;
    public Sprite BanishIcon;
    public GameObject BanishEffectPrefab;
    public Sprite CataclysmIcon;
    public GameObject CataEffectPrefab;
    public GameObject CataEffectPermPrefab;
    public Sprite BlossomIcon;
    public GameObject BlossomEffectPrefab;
    public Sprite SalvationIcon;
    public GameObject SalvationEffectPrefab;
    public Sprite LightsFaithIcon;
    public GameObject LightsFaithEffectPrefab;
    public GameObject MirroredRadiantHealEffectPrefab;

    /// <summary>
    /// Each enemy or boss section below is only an Inspector label. Code reads these fields by
    /// name, so the grouping has no effect on lookups.
    /// </summary>
    [Header("Bone Knight Skills")]
    public Sprite SlamIcon;
    public GameObject SwordTossPrefab;
    public Sprite BleedIcon;
    public Sprite EnrageIcon;
    public Sprite ThorwBoulderIcon;

    [Header("Gump Skills")]
    public Sprite FearfulHowlIcon;
    public Sprite NoxiousWindIcon;
    public Sprite SummonIcon;
    public Sprite CorruptingStrikeIcon;
    public Sprite CorruptingHealIcon;
    public GameObject CorruptingHealPrefab;

    [Header("Iqsior Skills")]
    public Sprite IcyTombIcon;
    public GameObject RingOfFlamePrefab;
    public GameObject RingOfFrostPrefab;
    public Sprite IceShardsIcon;
    public Sprite BlizzardIcon;
    public Sprite IceArmorIcon;

    [Header("S&L Skills")]
    public Sprite SunSpearIcon;
    public Sprite FlareIcon;
    public Sprite CresentSweepIcon;
    public Sprite LunarBlessingIcon;
    public Sprite OrbofNightIcon;
    public Sprite MirrorOfTheMoonIcon;
    public GameObject MirrorOfTheMoonSkillEffectPrefab;

    [Header("Sepitus Skills")]
    public Sprite SwipeIcon;
    public Sprite SilentIcon;
    public Sprite CrystalizeIcon;
    public Sprite InvigorateIcon;
    public GameObject ManaBurnPrefab;

    [Header("Despair Skills")]
    public Sprite HauntIcon;
    public Sprite ReapIcon;
    public Sprite SoulWeaveIcon;
    public Sprite NightmareIcon;
    public GameObject HushZonePrefab;

    [Header("Cassandra Skills")]
    public Sprite ArmorUpIcon;
    public Sprite BerzerkIcon;
    public Sprite HeavyStrikeIcon;
    public Sprite TripleSlashIcon;
    public Sprite StompIcon;
    public Sprite WhirlwindIcon;

    [Header("Norrix Skills")]
    public Sprite SoulBlastIcon;
    public Sprite SoulExplosionIcon;
    public Sprite SoulpocalypseIcon;
    public Sprite ShakelIcon;
    public Sprite ConsumeSoulIcon;
    public Sprite MindBlastIcon;

    [Header("Tolmon Skills")]
    public Sprite TormentIcon;
    public Sprite SweepIcon;
    public Sprite DrenchIcon;
    public GameObject StaticFieldPrefab;
    public GameObject BallLightningPrefab;

    [Header("Grunzar Skills")]
    public GameObject PoisonCloudPrefab;
    public Sprite ImpairIcon;
    public Sprite HemorrhageIcon;
    public Sprite CrushIcon;
    public Sprite InfectionIcon;
    public Sprite EmpowerIcon;

    [Header("Izki Skills")]
    public Sprite PetrifyIcon;
    public Sprite NoxiousGustIcon;
    public GameObject PetrifiedWallEffectPrefab;
    public GameObject NoxiousGustEffectsPrefab;
    public Sprite ToxicSweepIcon;
    public Sprite CorrodeIcon;
    public Sprite BiteIcon;
    public Sprite LeechIcon;

    [Header("Sargaris Skills")]
    public Sprite ChannelHealIcon;
    public Sprite DecayIcon;
    public Sprite UnholyMightIcon;

    [Header("Droto Skills")]
    public GameObject FreezeTrapPrefab;
    public Sprite DrainShotIcon;
    public Sprite SoothingRoarIcon;

    [Header("Atiel Skills")]
    public Sprite DefileIcon;
    public Sprite WitherIcon;
    public Sprite PerpetualBlowIcon;
    public Sprite GarroteIcon;
    public Sprite HarmonizeIcon;
    public Sprite DeathCallingIcon;
    public Sprite ImbuePoisonIcon;
    public Sprite CullTheWeakIcon;
    public Sprite ElementalShotIcon;
    public GameObject MirroredChaosStrikeEffectPrefab;

    [Header("Orra Skills")]
    public GameObject PyroHammerPrefab;
    public Sprite DrainMagicIcon;

    [Header("Mevor Skills")]
    public GameObject VFX_STEALTH_PREFAB;

    [Header("Edwin Skills")]
    public GameObject HolyJusticePrefab;
    public GameObject LightningArrowPrefab;

    /// <summary>
    /// The static field belongs to the class rather than to any instance. Unity does not serialize
    /// static fields, so it never shows in the Inspector and stays null until code assigns it. If
    /// several instances exist, whichever assignment runs last wins.
    /// </summary>
    public static SkillDataController SDM;

    [Header("A&B Skills")]
    public GameObject SunRayPrefab;

    [Header("Mump Skills")]
    public GameObject EyeBatPrefab;
    public GameObject BanefulBlastPrefab;
    public GameObject RuneZonePrefab;
    public Sprite SwingOfDarknessIcon;

    [Header("Zix Skills")]
    public GameObject SiphonManaPrefab;
    public GameObject ManaSpringPrefab;
    public Sprite NumbingStrikeIcon;
    public Sprite ManaSparkIcon;

    [Header("Clara Skills")]
    public Sprite UnholyMagicIcon;
    public Sprite UnreachableBalanceIcon;
    public Sprite NullifyIcon;
    public Sprite BrutalSlamIcon;
    public Sprite NoMagicIcon;
    public Sprite HyperdriveIcon;

    [Header("Beezt Skills")]
    public GameObject TerrifyPrefab;
    public GameObject IceBlastPrefab;
    public Sprite LightningNovaIcon;

    [Header("Retsu Skills")]
    public Sprite UnholyChantIcon;
    public Sprite StealEssenceIcon;
    public Sprite GiveEssenceIcon;
    public Sprite TimeLockIcon;

    [Header("Volkan Skills")]
    public GameObject UnstableConcoctionPrefab;
    public Sprite SparkBlastIcon;
    public Sprite ShockTherpyIcon;

    [Header("Raldon Skills")]
    public GameObject FireTotemPrefab;
    public GameObject IceTotemPrefab;
    public GameObject LightningTotemPrefab;
    public GameObject FrozenGravePrefab;
    public Sprite FieryDeathIcon;
    public Sprite FrozenGraveIcon;

    /// <summary>
    /// This Header has no field before the next Header. Both attributes therefore attach to
    /// OpenVeinIcon, and the Inspector draws the two labels stacked above it with no fields under
    /// the first.
    /// </summary>
    [Header("Sid Skills")]

    [Header("T&M Skills")]
    public Sprite OpenVeinIcon;
    public Sprite PinStrikeIcon;
    public Sprite BulkworkIcon;
    public Sprite UnholyNovaIcon;

    [Header("Lom Skills")]
    public Sprite RiseMyBrotherIcon;
    public Sprite BlackBrewIcon;

    /// <summary>
    /// No Header precedes this field or any of those that follow, so all of them, through to
    /// DroughtIcon, are drawn under the Lom Skills label in the Inspector. The blank lines between
    /// groups have no effect there.
    /// </summary>
    public Sprite SufferingIcon;
    public Sprite EmboldenIcon;
    public Sprite StringedPuppetIcon;
    public Sprite BlackoutSlashIcon;
    public Sprite LycanCurseIcon;
    public Sprite MadnessSwipIcon;
    public Sprite CurseTormentIcon;
    public Sprite SealedFateIcon;
    public Sprite CalloftheWildIcon;
    public Sprite EnoughIsEnoughIcon;
    public Sprite BloodThirstyBiteIcon;
    public Sprite IntimidatingHowlIcon;
    public Sprite LycanBlessingIcon;
    public Sprite GifOfTheElderIcon;

    public Sprite UnstableSealIcon;
    public Sprite SummonSealGuardianIcon;
    public Sprite UnholyThrustIcon;
    public Sprite DecayingStrikeIcon;
    public Sprite ReflectiveShieldIcon;
    public Sprite RaiseTheAlarmIcon;
    public Sprite BlightIcon;

    public Sprite FrozenPunchIcon;
    public Sprite ChillToBoneIcon;
    public Sprite GazeIntoAbyssIcon;
    public Sprite BoulderSmashIcon;
    public Sprite PenetratingPunchIcon;
    public Sprite CrumblingEarthIcon;
    public Sprite ExterminationPunchIcon;

    public Sprite RegenerateIcon;
    public Sprite WeakenSpriitIcon;
    public Sprite WeakenMuscleIcon;
    public Sprite RockSolidIcon;

    public Sprite ShadowSlashIcon;
    public Sprite ATrueWorldIcon;
    public Sprite DreamStateIcon;
    public Sprite RealityStateIcon;
    /// <summary>
    /// The dream and reality portals are separate prefab references that need separate assignment.
    /// Nothing here pairs them or ensures both are set.
    /// </summary>
    public GameObject DreamPortalPrefab;
    public GameObject RealityPortalPrefab;
    public Sprite ShatterRealityIcon;
    public Sprite ShatterDreamIcon;
    public Sprite MindSearIcon;
    public Sprite BodySearIcon;
    public Sprite SilencingStrikeIcon;
    public Sprite HeartPiercingBlowIcon;

    public Sprite FlameOnIcon;
    public GameObject FlameMistEffectPrefab;
    public Sprite TurnUpTheHeatIcon;
    public Sprite MaximumFireIcon;
    public Sprite FieryWrathIcon;
    public Sprite LivingBombIcon;
    public Sprite MoltenSurgeIcon;
    public Sprite MagmaRuptureIcon;
    public Sprite SealOfFlameIcon;
    public Sprite WelcomeToTheDepthIcon;

    public Sprite SharpenedBladeIcon;
    public Sprite AnnihilationStabicon;
    public Sprite DissectIcon;
    public Sprite NightmareHowlIcon;
    public Sprite PuppetStringIcon;
    public Sprite AbsorbFearIcon;
    /// <summary>
    /// A second sprite alongside AbsorbFearIcon. Both are plain references, and nothing in this
    /// class decides which one is shown.
    /// </summary>
    public Sprite AbsorbFearDisabledIcon;
    public Sprite PuppetMasterAwakenIcon;
    public Sprite PuppetfyIcon;

    public Sprite PoisonGeyserIcon;
    public Sprite EruptionIcon;
    public Sprite BlightBurstIcon;
    public Sprite CausticStrikeIcon;
    public Sprite DelayedDischargeIcon;
    public Sprite ParalyzeIcon;
    /// <summary>
    /// A general prefab field placed among sprite fields. Its position affects only the Inspector
    /// layout, not how code reaches it.
    /// </summary>
    public GameObject PoisonPrefab;

    /// <summary>
    /// Unlike the fields around it, this holds a Skill rather than a Sprite or GameObject. How it
    /// appears and saves in the Inspector depends on how Skill is declared: as a Unity object it is
    /// a reference, while a serializable plain class is stored inline.
    /// </summary>
    public Skill IcyTombSkill;
    public GameObject AngelicInfusionEffectPrefab;
    public Sprite ElementalInfustionIcon;


    /// <summary>
    /// The last field, still drawn under the Lom Skills label because no later Header intervenes.
    /// New fields added below it will appear in that same group unless they are given their own
    /// Header.
    /// </summary>
    public Sprite DroughtIcon;
}
