using UnityEngine;
using Random=UnityEngine.Random;

/// <summary>
/// Controle des bonus de taillent
/// </summary>
public partial class TalentDataController : MonoBehaviour {
	/// <summary>
	/// Compétence en jeu à un instant t
	/// /!\ Attention cette mannière de fonctionner n'est valable que parce que nous avons uniquement un seul joueur en cours de jeu
	/// si nous avions plusieurs joueurs, nous devrions changer le talentData en son équivalent d'un seul joueur, par une liste de tous les joueurs de la liste
	/// </summary>
	public TalentData talentData;
	/// <summary>
	/// Instance du gestionnaire des talents
	/// </summary>
	public static TalentDataController TDM;
	//Compétences Druide	
	//Compétence base	
	public Sprite NatureBlessingIcon,ConjurationIcon,EclipseIcon,HymnIcon,HarmonyIcon;
	//compétence tronc principal	
	public Sprite AbundantGrowthIcon,PoisonIcon,RegenAuraIcon,TreefolkAspectIcon,WildGrowthIcon,JungleSurvivalIcon;
	//compétence secondaire	
	public Sprite FocusedShotIcon,BotanistIcon,NewSpringIcon;
	//compétences niveau 50	
	public Sprite ForestBlessingIcon,NimbleIcon,TranquilityIcon,TyphoonIcon,EvergreenIcon,ShadeIcon;
	/// <summary>
	/// These sprite fields carry no class heading here, so which class or specialisation each
	/// belongs to is set only by the Inspector assignments, not by this list.
	/// </summary>
	public Sprite InfectedArmorIcon,NatureGiftIcon,SpiritRitualIcon,HeightenedSensesIcon,StarCallIcon,TrollBlessingIcon,OsmosisIcon,ReactiveInstinctIcon,AstralShiftIcon,BearFormIcon,RenewingMistIcon,CarefulAimIcon;
	//compétence endgame	
	public Sprite FrostBiteIcon,DeepMinIcon,InvigorateIcon,FrozenTouchIcon,ElementalInfusionIcon,BlossomIcon,ResilienceIcon,StrengthenIcon;
	//Compétences Paladin
	//Compétence base	
	public Sprite PathOfLightIcon,AbsolutionIcon;
	//Compétence tronc principal
	public Sprite RampartIcon;
	//Compétence secondaire
	public Sprite VirtuousSpiritIcon,PathsEndIcon,LightsGuidanceIcon,PeacefulMindIcon;
	//Compétences niveau 50
	//Spécialisation Tank
	public Sprite FortificationIcon,HelpingHandsIcon,UndefiledIcon,UnityIcon;
	//Spécialisation Healer
	public Sprite HeroismIcon,LeaderShipIcon,TimeinNeedIcon,DivineAegisIcon;
	//compétence endgame
	public Sprite ShieldBashIcon,EnergyAuraIcon,FlameAuraIcon,FrostAuraIcon,ProtectionAuraIcon,AuraMasteryIcon,LastStandIcon,ShockIcon,BlessedWingsIcon,PietyIcon,BodyAndMindIcon,RaptureIcon,OracleIcon,TwistOfFateIcon,FinalVerdictIcon;
	//Compétence Prêtre
	//Compétence base
	public Sprite HolyHaloIcon,LightningInfustionIcon;
	//Compétence tronc principal
	public Sprite AuraOfRetributionIcon,HolyFuryIcon,DivinePurposeIcon;
	//Compétence secondaire
	public Sprite FocusedPrayerIcon,ThunderAssultIcon,BurningJusticeIcon;
	//Compétences niveau 50
	public Sprite SalvationIcon;
	//Base
	public Sprite DarkMagicIcon,DemonKnowledgeIcon,EradicationIcon,MightNightPulseIcon,SoulBoostIcon,VampirismIcon,DecayAuraIcon;
	//Moins resource
	public Sprite DeceptionIcon,ChaosStrikenIcon,ObliterateIcon,VoodooMagicIcon,SurgeIcon,HavocAuraIcon,MarkofDeathIcon,Anticipation;
	//Plus de resource
	public Sprite UnstableMagicIcon,SacrificeIcon,HexingIcon,MiseryIcon,UnholyMightIcon,BloodRitualIcon,ReaperofSoulsIcon,VoidChainIcon,DemonSkinIcon,CataclysmIcon;
	//Affliction
	public Sprite ImmolateIcon;
	/// <summary>
	/// This is the only GameObject in a list of Sprite fields: it holds the visual effect for
	/// Immolate, while its icon is the Sprite field just above.
	/// </summary>
	public GameObject ImmolateVFX;
	//Destruction
	public Sprite ShadowFuryIcon,ChaoticInfusionIcon,WickedBloomIcon,ForbiddenChapterIcon,NemesisInfusionIcon,VoidInfluenceIcon;
	//Demonologies
	public Sprite WhisperOfTheDeadIcon,RuneOfDespairIcon,ReposeOfTheArcaneIcon,VortexIcon,HypocrisyIcon;
}
