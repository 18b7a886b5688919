/*
 * Holds the Inspector-assigned assets for bosses: for most bosses a main prefab, usually a head
 * prefab and often a head "sprite" object, plus shared effect prefabs and status icon sprites.
 * Unity serializes the public instance fields of this MonoBehaviour, so each slot is filled in the
 * Inspector and saved with the scene or prefab, and an unfilled slot reads as null at runtime. Two
 * static members, BDM and summonCrystalHandler, are not serialized and hold a single value for the
 * whole program rather than one per component.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class BossDataController : MonoBehaviour
{
	/// <summary>
	/// Serialized like the other public fields, so it stays null unless assigned in the Inspector
	/// or from code.
	/// </summary>
	public BossData bossData;
	public GameObject SkeletonPrefab;
	public GameObject SK_Level_Prefab;
	/// <summary>
	/// Despite the Sprite suffix, this and the other HeadPrefabSprite fields are GameObject
	/// references, so their Inspector slots take a prefab or scene object, not a Sprite asset.
	/// </summary>
	public GameObject SKHeadPrefabSprite;

	public GameObject GumpPrefab;
	public GameObject GUMP_Level_Prefab;
	public GameObject GumpHeadPrefabSprite;

	public GameObject LumpPrefab;

	public GameObject IqsiorPrefab;
	public GameObject IQSIOR_Level_Prefab;
	public GameObject IqsiorHeadPrefabSprite;

	public GameObject SolariaPrefab;
	public GameObject LunariaPrefab;
	public GameObject SolariaHeadPrefab;
	public GameObject LunariaHead_Prefab;
	public GameObject SolariaHeadPrefabSprite;
	public GameObject HowlingPrefab;

	public GameObject SepitusCrystalPrefab;
	public GameObject SeptitusHeadPrefab;
	public GameObject SeptitusHeadPrefabSprite;
	/// <summary>
	/// Unity does not serialize static fields, so this never appears in the Inspector and is null
	/// until code assigns it; being a delegate, it can combine several handlers through += and -=.
	/// </summary>
	public static BossDifficultyData.OnPreEngageEventHandler summonCrystalHandler;
	public GameObject DespairPrefab;
	public GameObject DespairHead_Prefab;
	public GameObject DespairHeadPrefabSprite;

	public GameObject CassandraPrefab;
	public GameObject CassHead_Prefab;
	public GameObject CassHead_PrefabSprite;

	public GameObject NorrixPrefab;
	public GameObject NorrixHead_Prefab;
	public GameObject NorrixHead_PrefabSprite;

	public GameObject NorrixPipePrefab;

	public GameObject TolmonPrefab;
	public GameObject TolmonHead_Prefab;
	public GameObject TolmonHead_PrefabSprite;

	public GameObject Mirror_Tank_Prefab;
	public GameObject Mirror_TankHead_Prefab;

	public GameObject Mirror_Healer_Prefab;

	public GameObject Mirror_Berzerker_Prefab;

	public GameObject Mirror_Ranger_Prefab;
	public GameObject Mirror_HealerHead_Prefab;
	public GameObject Mirror_HealerHead_Prefab_Sprite;
	public GameObject Mirror_ZerkerHead_Prefab;
	public GameObject Mirror_RangerHead_Prefab;

	public GameObject BloodDemonPrefab;
	public GameObject PiousPrefab;

	public GameObject GrunzarPrefab;
	public GameObject GrunzarHead_Prefab;
	public GameObject GrunzarHead_PrefabSprite;

	public GameObject IzkiPrefab;
	public GameObject IzkiHead_Prefab;
	public GameObject IzkiHead_PrefabSprite;

	public GameObject SargarisPrefab;
	public GameObject SargarisHead_Prefab;
	public GameObject SargarisHead_PrefabSprite;

	public GameObject DrotoPrefab;
	public GameObject DrotoHead_Prefab;
	public GameObject DrotoHead_PrefabSprite;

	public GameObject LockJawPrefab;
	public GameObject BloodDemonHead_Prefab;
	public GameObject BloodDemonHead_PrefabSprite;
	public GameObject PiousHead_Prefab;

	public GameObject AteilPrefab;
	public GameObject AtielHead_Prefab;
	public GameObject AtielHead_PrefabSprite;

	public GameObject OrraPrefab;
	public GameObject OrraHeadPrefab;
	public GameObject MevorPrefab;
	public GameObject MevorHeadPrefab;

	public GameObject EdwinPrefab;
	public GameObject EdwinHeadPrefab;
	public GameObject TrioGolemPrefab;
	public GameObject TrioGolemHeadPrefab;
	public GameObject StoneGolemPrefab;
	public GameObject StoneGolemHeadPrefab;
	public GameObject ArneyPrefab;
	public GameObject ArneyHeadPrefab;
	public GameObject ArneyHeadPrefabSprite;
	public GameObject BrneyPrefab;
	public GameObject BrneyHeadPrefab;

	public GameObject GorlPrefab;
	public GameObject GorlHeadPrefab;
	public GameObject GorlHeadPrefabSprite;

	public GameObject AlbertPrefab;
	public GameObject AlbertHead_Prefab;
	public GameObject AlbertHeadPrefabSprite;

	public GameObject VolkanPrefab;
	public GameObject VolkanHead_Prefab;
	public GameObject VolkanHeadPrefabSprite;

	/// <summary>
	/// Renaming a serialized field such as this one drops the value already assigned in the
	/// Inspector unless the old name is kept through FormerlySerializedAs.
	/// </summary>
	public GameObject SidPrefeb;
	public GameObject SidHeadPrefab;
	public GameObject SidHeadPrefabSprite;

	public GameObject LumpHead_Prefab;
	public GameObject SepCrystalHead_Prefab;
	public GameObject NorrixPipeHeadPrefab;
	public GameObject LockJawHead_Prefab;

	public GameObject LomPrefab;
	public GameObject LomHeadPrefab;
	public GameObject LomHeadPrefabSprite;
	/// <summary>
	/// Unlike the GameObject slots, Sprite fields take image assets directly.
	/// </summary>
	public Sprite PuppetMasterIcon;
	public Sprite DecayingSkinIcon;

	public GameObject RusherroxPrefab;
	public GameObject RusherroxHeadPrefab;
	public GameObject RusherroxHeadPrefabSprite;

	public GameObject AurdonPrefab;
	public GameObject AurdonHeadPrefab;
	public GameObject AurdonHeadPrefabSprite;

	public GameObject SealDemonPrefab;
	public GameObject SealDemonHeadPrefab;
	public Sprite SaveTheSpiritIcon;
	public Sprite AncientSealIcon;
	public Sprite SealGuardianIcon;
	public Sprite FocusedIcon;

	public GameObject IgnatiusPrefab;
	public GameObject IgnatiusHeadPrefab;
	public GameObject IgnatiusHeadPrefabSprite;

	public GameObject SedokPrefab;
	public GameObject SedokHeadPrefab;
	public GameObject SedokHeadPrefabSprite;
	public Sprite TrioGolemBuffIcon;

	public GameObject OrraHeadPrefabSprite;
	public GameObject MevorHeadPrefabSprite;

	/// <summary>
	/// Edwin's two protection effects live in separate slots, so the ally and enemy versions can
	/// use different prefabs.
	/// </summary>
	public GameObject EdwinDivineProtectionVFX;

	public GameObject EdwinEnemyDivineProtectionVFX;

	public GameObject EdwinHeadPrefabSprite;

	/// <summary>
	/// KetoProfab, KetoHeadPrefeab and KetoCrystalProfab are used as they stand, with the same
	/// serialization caveat on renaming as the other misspelled fields.
	/// </summary>
	public GameObject KetoProfab;
	public GameObject KetoHeadPrefeab;
	public GameObject KetoCrystalProfab;
	public Sprite DreadIcon;
	public Sprite AbsorbingFearDisabledIcon;
	public GameObject BragonPrefab;

	public GameObject BragonHeadPrefabSprite;
	public Sprite StoneGolemnIcon;
	public Sprite MinionIcon;
	/// <summary>
	/// Three empower effect prefabs, one per color, each assigned on its own.
	/// </summary>
	public GameObject GeneralEnpowerPrefab_PURPLE;
	public GameObject GeneralEnpowerPrefab_RED;
	public GameObject VFX_COMMON_EMPOWER_BLUE;
	public Sprite SoulLinkIcon;
	public Sprite FrenzyIcon;
	public Sprite CorruptionIcon;
	public Sprite PoisonGeyserIcon;
	public Sprite MovementIcon;
	public GameObject PS_bossInVulnerable;

	/// <summary>
	/// Static and unserialized, so it holds one controller reference for the whole program, starts
	/// as null, and keeps whichever value was assigned last if several controllers write to it.
	/// </summary>
	public static BossDataController BDM;

	/// <summary>
	/// Icon sprites continue after the static reference; where a field sits in the file does not
	/// change how it is serialized.
	/// </summary>
	public Sprite UnholyBlessingIcon;
	public Sprite StressIcon;
	public Sprite TimeWarpIcon;
	public Sprite StoneSkinIcon;
	public Sprite SpectreSkinIcon;
	public Sprite MercliessPresenceIcon;
	public Sprite ClarasCurseIcon;
	public Sprite HealthLinkIcon;
}
