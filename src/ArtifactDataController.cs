/*
 * Holds, on one Unity component, a reference to an ArtifactsData object, a static reference named
 * ADM, and a long list of public Sprite fields that Unity serializes and shows in the Inspector.
 * This declaration has no methods, so every value here comes from assignment: sprites dragged into
 * the Inspector slots, or other code writing the public fields. Unity saves each sprite reference
 * in the scene or prefab under the field's name. That makes the exact name of each field matter,
 * not its position in the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.EventSystems;

public partial class ArtifactDataController : MonoBehaviour
{
    /// <summary>
    /// Nothing in this declaration gives this field a value, so it keeps its type's default until
    /// something assigns it. That could be the Inspector or any code holding a reference to this
    /// component.
    /// </summary>
    public ArtifactsData artifactData;
    /// <summary>
    /// Because this field is static, one value is shared by every ArtifactDataController instance
    /// and lasts across scene loads. Unity does not serialize static fields, so this one cannot be
    /// set in the Inspector and is only filled by code. If the component it points at is destroyed,
    /// Unity's overloaded equality makes the reference compare equal to null even though the field
    /// still holds it.
    /// </summary>
    public static ArtifactDataController ADM;
    /// <summary>
    /// The public Sprite fields start here and run to the end of the class. Unity serializes each
    /// one, and it is filled by dragging a sprite asset onto its Inspector slot. A slot left empty
    /// reads as null at runtime. The M_ prefix on these three is part of the field names as they
    /// stand.
    /// </summary>
    public Sprite M_CryptMapIcon;
    public Sprite M_WarehouseMapIcon;
    public Sprite M_FirelandMapIcon;
    public Sprite SimpleSwordIcon;
    /// <summary>
    /// Unity matches saved values to fields by name. Renaming any of these fields therefore drops
    /// its saved sprite from every scene and prefab unless the old name is kept with the
    /// FormerlySerializedAs attribute.
    /// </summary>
    public Sprite SimpleShiledIcon;
    public Sprite SimpleHelmIcon;
    public Sprite SimpleBowIcon;
    public Sprite SimpleBootIcon;
    public Sprite SimpleAxeIcon;
    public Sprite SimpleHatIcon;
    public Sprite IqsiorCapeIcon;
    public Sprite SimpleDaggerIcon;
    public Sprite MoonOrbIcon;
    /// <summary>
    /// This field, like several others below, does not end in Icon. Code reading it must use the
    /// exact declared name.
    /// </summary>
    public Sprite SimpleRing;
    public Sprite SepitusClawIcon;
    /// <summary>
    /// Fields that share a prefix, such as Simple, Fortified, Reinforced, Enchanted or Demonic, are
    /// independent members. Nothing in the code groups them, so each one needs its own assignment
    /// and can hold any sprite.
    /// </summary>
    public Sprite FortifiedHelmIcon;
    public Sprite FortifiedAxeIcon;
    public Sprite FortifiedShieldIcon;
    public Sprite FortifiedArrowIcon;
    public Sprite FortifiedWandIcon;
    public Sprite FortifiedRingIcon;
    public Sprite ManaCrystalIcon;
    public Sprite SkeletonSwordIcon;
    public Sprite GumpEyeIcon;
    public Sprite IqsiorStaffIcon;
    public Sprite HouYiBowIcon;
    public Sprite GemOfRichesIcon;
    public Sprite ImmortalityIcon;
    public Sprite ReinforcedAxeIcon;
    public Sprite ReinforcedArmorIcon;
    public Sprite AstonishingGloveIcon;
    public Sprite DespairAmuletIcon;
    public Sprite SoulEaterIcon;
    public Sprite BookofDreadIcon;
    public Sprite AnguishIcon;
    public Sprite ReinforcedCapeIcon;
    public Sprite ReinforcedBowIcon;
    public Sprite EternalRingIcon;
    public Sprite LuminousWordIcon;
    public Sprite PartnershipIcon;
    public Sprite ShootingStarIcon;
    public Sprite ReinforcedRingIcon;
    public Sprite NorrixFluteIcon;
    public Sprite LuxuryIcon;
    public Sprite ToonAndNailIcon;
    public Sprite MotivationIcon;
    public Sprite TolmonCrueltyIcon;
    public Sprite AffluenceIcon;
    public Sprite GenerosityIcon;
    public Sprite ThorIcon;
    public Sprite EnchantedArrowIcon;
    public Sprite EnchantedSwordIcon;
    public Sprite DemonicCloakIcon;
    public Sprite ArcaneKnowledgeIcon;
    public Sprite RubikCubeIcon;
    public Sprite WisdomIcon;
    public Sprite EnchantedHatIcon;
    public Sprite EnchantedArmorIcon;
    public Sprite DemonicGloveIcon;
    public Sprite DazzlingLightIcon;
    public Sprite MeekCunningIcon;
    public Sprite RampageIcon;
    public Sprite FuryIcon;
    public Sprite TempestIcon;
    public Sprite SerenityIcon;
    public Sprite LightVigilIcon;
    /// <summary>
    /// The six CorruptedArtifact fields differ only in their last word and have no Icon suffix.
    /// Each is a separate slot in the Inspector with its own saved value.
    /// </summary>
    public Sprite CorruptedArtifactAxe;
    public Sprite CorruptedArtifactSword;
    public Sprite CorruptedArtifactWand;
    public Sprite CorruptedArtifactBow;
    public Sprite CorruptedArtifactArmor;
    public Sprite CorruptedArtifactAccessory;
    public Sprite EnchantedBowIcon;
    public Sprite EnchantedHelmicon;
    public Sprite RequiemIcon;
    public Sprite IvoryConquerorIcon;
    public Sprite EndlessGloryIcon;
    public Sprite WindforceIcon;
    public Sprite RubikSphereIcon;
    public Sprite EnchantedWandIcon;
    public Sprite EnchantedAmuletIcon;
    public Sprite FluxIcon;
    public Sprite ValhallaIcon;
    public Sprite EdgeofEternityIcon;
    public Sprite DoomGuardIcon;
    public Sprite VengenceIcon;
    public Sprite MercyIcon;
    public Sprite SimpleBeltIcon;
    public Sprite ReinforcedWandIcon;
    public Sprite ReinforcedBootIcon;
    public Sprite FortifiedSwordIcon;
    public Sprite NorrixCarcassIcon;
    public Sprite DemonicArmorIcon;
    public Sprite WindWisperIcon;
    public Sprite SongofHopeIcon;
    public Sprite HolyWoolIcon;
    public Sprite SeismIcon;
    public Sprite RainBowSoulIcon;
    public Sprite DemonicSwordIcon;
    public Sprite DemonicBootIcon;
    public Sprite DemonicRingIcon;
    public Sprite ForestPouchIcon;
    public Sprite NatureTunicIcon;
    public Sprite HandofMadnessIcon;
    public Sprite SunlightIcon;
    public Sprite FaithkeeperIcon;
    public Sprite DawnlightIcon;
    /// <summary>
    /// This field and DragonHeartIcon, declared near the end of the class, are two distinct fields
    /// because C# names are case-sensitive. Assigning a sprite to one leaves the other at null.
    /// </summary>
    public Sprite DragonheartIcon;
    public Sprite ShiverspineIcon;
    public Sprite ShroudEternalWarsIcon;
    public Sprite GauntletsofHolyMightIcon;
    public Sprite FrostfireArmorIcon;
    public Sprite BlackWandIcon;
    public Sprite FortifiedBowIcon;
    public Sprite FortifiedBootIcon;
    public Sprite RiddleIcon;
    public Sprite LionHeartIcon;
    public Sprite FortifiedBatteplateIcon;
    public Sprite FortifiedLoopIcon;
    public Sprite BlessedHelmIcon;
    public Sprite ToxicMakeIcon;
    public Sprite CowlOfSacredHopeIcon;
    public Sprite JerkinOfFadeMagicIcon;
    public Sprite VileGreatAxe;
    public Sprite PenetrtaionIcon;
    public Sprite HauntedGauntletIcon;
    public Sprite StormBringerIcon;
    public Sprite RestoredLegwrapsIcon;
    public Sprite ShamanicCodexIcon;
    public Sprite FallenFlamesIcon;
    public Sprite SpellSongIcon;
    public Sprite LightningAegisIcon;
    public Sprite FrozenSpiritIcon;
    public Sprite NightKissIcon;
    public Sprite LightningFistIcon;
    public Sprite HellsEdgeIcon;
    public Sprite RemorseIcon;
    public Sprite InsanityIcon;
    public Sprite ReinforcedHelmIcon;
    public Sprite ReinforcedBeltIcon;
    public Sprite ReinforcedSwordIcon;
    public Sprite ReinforcedShieldIcon;
    public Sprite ReinforcedArrowIcon;
    public Sprite ReinforcedChestplateIcon;
    public Sprite ElementalGreatStaffIcon;
    public Sprite VoodooTotemIcon;
    public Sprite StormWalkerIcon;
    public Sprite FireEmblemIcon;
    public Sprite TriuneStoneIcon;
    public Sprite EnchantedGloveIcon;
    public Sprite EnchantedAxeIcon;
    public Sprite EnchantedShieldIcon;
    public Sprite EnchantedChestPlateIcon;
    public Sprite InnerFlameIcon;
    public Sprite StarRecurveIcon;
    public Sprite TheButcherIcon;
    public Sprite ThePurifierIcon;
    public Sprite MeditationIcon;
    public Sprite AnarchyIcon;
    public Sprite DarkIntentIcon;
    public Sprite PenanceIcon;
    public Sprite ManaEaterIcon;
    public Sprite SouloftheThunderIcon;
    public Sprite EquilibriumIcon;
    public Sprite ElementalistIcon;
    public Sprite SoulForgeIcon;
    public Sprite InterventionIcon;
    public Sprite SerpantBloodIcon;
    public Sprite ReachOfTheSunIcon;
    public Sprite ZombificationIcon;
    public Sprite VenomIcon;
    public Sprite ScalesOfTheDeepIcon;
    public Sprite BoneChillIcon;
    public Sprite TwisterIcon;
    public Sprite InfusedMantleIcon;
    public Sprite StoneOfMadnessIcon;
    public Sprite AlterationOfMindIcon;
    public Sprite TwistedBargainIcon;
    public Sprite TheSunwalkerIcon;
    public Sprite ExtraOfferingIcon;
    public Sprite SuperNovaIcon;
    public Sprite FrozenHellIcon;
    public Sprite RevengeIcon;
    public Sprite StarlightIcon;
    public Sprite ProlongedPainIcon;
    public Sprite SprinterOfTheFOrestIcon;
    public Sprite TempestFuryIcon;
    public Sprite PrimoridalSteelIcon;
    /// <summary>
    /// Adding a new Sprite field anywhere in this list leaves it null in every existing scene and
    /// prefab until it is assigned. Its position does not disturb the other saved values, because
    /// they are matched by name rather than by order.
    /// </summary>
    public Sprite InpureGlobeIcon;
    public Sprite InfinityIcon;
    public Sprite SwordofSunMoonIcon;
    public Sprite EssenceScuplotricon;
    public Sprite TributeOfTheQueenIcon;
    public Sprite RuneForgedBladeIcon;
    public Sprite AshwoodIcon;
    public Sprite ObsidianGloryIcon;
    public Sprite EdgeofTimeIcon;
    public Sprite UnholySteelIcon;
    public Sprite EqualityIcon;
    public Sprite SolarFlareIcon;
    public Sprite DraculaWillIcon;
    public Sprite MiasmaIcon;
    public Sprite LoyaltyIcon;
    public Sprite ScourgeborneIcon;
    public Sprite PersistenceIcon;
    public Sprite DividedJusticeIcon;
    public Sprite StarGraspsIcon;
    public Sprite LifemenderIcon;
    public Sprite TheOminousOneIcon;
    public Sprite HollowedCoreIcon;
    public Sprite GridleofSpringIcon;
    public Sprite BlackIceIcon;
    public Sprite RadiantPrideIcon;
    public Sprite TheHeartStopperIcon;
    public Sprite SoullessBeaconIcon;
    public Sprite FlourishIcon;
    public Sprite LanternofReckoningIcon;
    public Sprite GhostIcon;
    public Sprite ChilledMaulIcon;
    public Sprite SculptorOfTheSunIcon;
    public Sprite GiftOfTheMoonIcon;
    public Sprite PeacesongIcon;
    public Sprite MaliceIcon;
    public Sprite ReactiveArmorIcon;
    public Sprite SeveranceIcon;
    public Sprite FierySoulIcon;
    public Sprite ValkyireIcon;
    public Sprite DeathBargainIcon;
    public Sprite InsightIcon;
    public Sprite DreamshadowIcon;
    public Sprite ThiefKiltIcon;
    public Sprite AzureIcon;
    public Sprite ZealousCrusadeIcon;
    public Sprite FortuneoftheWildIcon;
    public Sprite LifeEdgeIcon;
    public Sprite RighteousMightIcon;
    public Sprite PurityIcon;
    /// <summary>
    /// This name has no Icon suffix either, so searches for Icon-ending fields will not find it.
    /// </summary>
    public Sprite LateSpring;
    public Sprite RedemptionIcon;
    public Sprite SerpantHideIcon;
    public Sprite SilentShadowIcon;
    public Sprite DelegationIcon;
    public Sprite ShroudIcon;
    public Sprite UmbraLightningIcon;
    public Sprite WoefulSilverIcon;
    public Sprite ApprenticeCompendiumIcon;
    public Sprite UnbreakableWillIcon;
    public Sprite DevilTailIcon;
    public Sprite GluttonyIcon;
    public Sprite InnerPeaceIcon;
    public Sprite OverflowingChaosIcon;
    public Sprite IllumiaIcon;
    public Sprite VampricChestGuardIcon;
    public Sprite WindstalkerIcon;
    public Sprite StarGazerIcon;
    public Sprite SurgeOfClarityIcon;
    public Sprite DeathrazeIcon;
    public Sprite AuramancerStoneIcon;
    public Sprite EnigmaIcon;
    public Sprite TheCorruptedIcon;
    public Sprite VoidAuraIcon;
    public Sprite DancingFencerIcon;
    public Sprite OmenIcon;
    public Sprite StormguardBattleplateIcon;
    public Sprite ForesightIcon;
    public Sprite SynergyIcon;
    public Sprite InevitableFateIcon;
    public Sprite RecreationIcon;
    public Sprite InfectedStrikerIcon;
    public Sprite FavorOfLightIcon;
    public Sprite EyeOfTheEmptyVoidIcon;
    public Sprite OrraHammerIcon;
    public Sprite MevorDaggerIcon;
    public Sprite EdwinStaffIcon;
    public Sprite HonorIcon;
    public Sprite LightningApprenticeIcon;
    public Sprite TheFaithfulIcon;
    public Sprite ChaosSongIcon;
    public Sprite FlameRunnerIcon;
    public Sprite StewardOfDefianceIcon;
    public Sprite TheHolyFlameIcon;
    public Sprite TranquilShpereIcon;
    public Sprite DivinityIcon;
    public Sprite MirageIcon;
    public Sprite VanquisherIcon;
    public Sprite TheTitanIcon;
    public Sprite LuminaryIcon;
    public Sprite ThundercrackIcon;
    /// <summary>
    /// Each field holds a reference to a sprite asset, not a copy of it. If one asset is dropped
    /// into several slots, all of them show the same sprite, and editing that asset in the project
    /// changes what every slot shows.
    /// </summary>
    public Sprite PutridityIcon;
    public Sprite LeechIcon;
    public Sprite BloodLustIcon;
    public Sprite AmbienceIcon;
    public Sprite TheLichIcon;
    public Sprite AdaptationIcon;
    public Sprite PuristHearIcon;
    public Sprite MaelstromIcon;
    public Sprite TowerofFearIcon;
    public Sprite WickedWingIcon;
    public Sprite BlightsporeIcon;
    public Sprite ThunderTorrentIcon;
    public Sprite DispersionIcon;
    public Sprite EnchantedFlamestoneIcon;
    public Sprite EarthBarricadeIcon;
    public Sprite TorrentOfElementsIcon;
    public Sprite MerlinGiftIcon;
    public Sprite MinotaurFaceguardIcon;
    public Sprite TheGargoyleIcon;
    public Sprite TheLostTreasureIcon;
    public Sprite HopelessSpiralIcon;
    public Sprite ScorpionIcon;
    public Sprite AngelTuneIcon;
    public Sprite OvergrowthIcon;
    public Sprite ElectricPurificationIcon;
    public Sprite HallowedMindIcon;
    public Sprite WildFireicon;
    public Sprite DelayedRedemptionIcon;
    public Sprite TheChallengerIcon;
    public Sprite UnShakenedStanceIcon;
    public Sprite NetherlightIcon;
    public Sprite ThunderCloudIcon;
    public Sprite VisageOfTruthIcon;
    public Sprite GiftOfTearsIcon;
    public Sprite TheHarbringerIcon;
    public Sprite TheInterrogatorIcon;
    public Sprite TheTaintedIcon;
    public Sprite ReplicaIcon;
    public Sprite BurningSoulIcon;
    public Sprite AlloraIcon;
    public Sprite CometfallIcon;
    public Sprite ZeusWrathIcon;
    public Sprite ThePurgerIcon;
    public Sprite FesterIcon;
    public Sprite TheSaintIcon;
    public Sprite SerpantsHungerIcon;
    public Sprite ClemencyIcon;
    public Sprite FleetingAidIcon;
    public Sprite ResonanceIcon;
    /// <summary>
    /// These four carry general names rather than the name of a single item. Like the rest, they
    /// are plain serialized slots with no default sprite, so each stays null until it is filled.
    /// </summary>
    public Sprite WeaponIcon;
    public Sprite ArmorIcon;
    public Sprite AccessoryIcon;
    public Sprite MapIcon;
    /// <summary>
    /// Placed among the general entries, this field is still an ordinary Sprite slot that behaves
    /// the same as the item fields above.
    /// </summary>
    public Sprite BleedIcon;
    /// <summary>
    /// This is the differently cased counterpart of DragonheartIcon. The two can hold different
    /// sprites, and code reading one never sees what was assigned to the other.
    /// </summary>
    public Sprite DragonHeartIcon;
    /// <summary>
    /// Unity lays out the Inspector in declaration order, so this last field's slot appears at the
    /// bottom of the component's long list. Moving declarations only changes that layout, not the
    /// saved values.
    /// </summary>
    public Sprite EternalWarIcon;
}
