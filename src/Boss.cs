/*
 * Serializable boss or minion record used as data: display and model references, UI head
 * placement, color-shift parameters, damage composition and per-difficulty data. The copy
 * constructor copies every field one by one and rebuilds Difficulties through BossDifficultyData's
 * own copy constructor. Unity objects and the two lists are assigned by reference, so the copy
 * shares them with its source. getBossMonsterModLabels turns monsterModAttributes into one
 * rich-text string by asking MonsterModManager.MMC for each mod's name and color.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// <para> Data container specifically designed for bosses/minions/characters added late specifically for non-combatants in battle.</para>
/// </summary>
[System.Serializable]
public class Boss  
{
	public string BossName;
	public string Key;
	public string Description = string.Empty;
	public GameObject Model; //For models that cannot use sprite headshots
	public Boss.BossType Type;
	public Boss.Position enemyPosition;
	public OtherGameDataController.CharacterType characterType = OtherGameDataController.CharacterType.GENERIC_ENEMY;
    public bool doesAttack = true;
    public float scale = -1.3f;
    public bool isFriendly;
    public bool showModelOnDescription = true;
    public int cleaveTargets;
    public float hpBarPosOffset;
	/// <summary>
	/// The copy constructor copies this array element by element, keeping the order, so a copy
	/// never shares the source array.
	/// </summary>
	public BossDifficultyData[] Difficulties;

	//NEW VERSION
	public GameObject BossHeadPrefab;           //Current prefab handler
	public GameObject BossHeadPrefab_Sprite;    //Legacy sprite handler
	public EntryAnimation entryAnimation;
	public float MODEL_SCALE_X = 1f, MODEL_SCALE_Y = 1f, MODEL_SCALE_Z = 1f;


	public bool hasColorShift;
	public float _Alpha =  1, _Tolerance = 1, _HueShift = 180, _Saturation = 1, _ValueBrightness = 1;
	/// <summary>
	/// The default is RGBA (0, 1, 1, 1): no red, full green and blue, fully opaque.
	/// </summary>
	public Color _Color = new Color (0, 1, 1, 1);

	public bool UI_MAP_HEAD_IS_MAIN_BOSS = false;
	public float UI_MAP_HEAD_SCALE_X = 1, UI_MAP_HEAD_SCALE_Y = 1, UI_MAP_HEAD_SCALE_Z = 1;
	public float UI_ATLAS_HEAD_SCALE_X = -1, UI_ATLAS_HEAD_SCALE_Y = -1, UI_ATLAS_HEAD_SCALE_Z = -1;
	public float UI_MAP_HEAD_OFFSET_X, UI_MAP_HEAD_OFFSET_Y;
	/// <summary>
	/// Only PhysicalDmgCompo has an initializer. The other four declared on this line start at 0,
	/// so a new Boss defaults to purely physical composition.
	/// </summary>
	public float PhysicalDmgCompo = 1, FireDmgCompo, IceDmgCompo, LightningDmgCompo, NemesisDmgCompo;

	public enum Position : int{
		Mid = 0,
		Left = 1,
		Right = 2
	}

	public enum BossType : int{
		Boss = 0,
		Minion = 1
	}

	public enum EntryAnimation : int{
		None = 0,
		Walk = 1,
		Fall = 2
	}

	public Boss()
	{

	}

	/// <summary>
	/// Value fields and enums are duplicated. Model and the two head prefabs are references, so the
	/// copy points at the same Unity objects as the source.
	/// </summary>
	public Boss(Boss _boss, bool copyDelegate = true)
	{
		this.BossName = _boss.BossName;
		this.Key = _boss.Key;
		this.Description = _boss.Description;
		this.Model = _boss.Model;

		this.Type = _boss.Type;
		this.enemyPosition = _boss.enemyPosition;
		this.characterType = _boss.characterType;

		this.doesAttack = _boss.doesAttack;
		this.scale = _boss.scale;
		this.hpBarPosOffset = _boss.hpBarPosOffset;

		this.isFriendly = _boss.isFriendly;
        this.showModelOnDescription = _boss.showModelOnDescription;

        List<BossDifficultyData> newDiff = new List<BossDifficultyData>();
        // A source whose Difficulties is null throws here, so a boss passed to this constructor
        // needs an array, even if it is empty.
        foreach (BossDifficultyData diff in _boss.Difficulties)
        {
			// copyDelegate is passed through unchanged; what it controls is decided inside
			// BossDifficultyData.
			BossDifficultyData newD = new BossDifficultyData(diff, copyDelegate);
            newDiff.Add(newD);
        }
        this.Difficulties = newDiff.ToArray();

		this.BossHeadPrefab = _boss.BossHeadPrefab;
		this.BossHeadPrefab_Sprite = _boss.BossHeadPrefab_Sprite;
		this.MODEL_SCALE_X = _boss.MODEL_SCALE_X;
		this.MODEL_SCALE_Y = _boss.MODEL_SCALE_Y;
		this.MODEL_SCALE_Z = _boss.MODEL_SCALE_Z;

		this.entryAnimation = _boss.entryAnimation;

		this.hasColorShift = _boss.hasColorShift;
		this._Alpha = _boss._Alpha;
		this._Tolerance = _boss._Tolerance;
		this._HueShift = _boss._HueShift;
		this._Saturation = _boss._Saturation;
		this._ValueBrightness = _boss._ValueBrightness;

		this.PhysicalDmgCompo = _boss.PhysicalDmgCompo;
		this.FireDmgCompo = _boss.FireDmgCompo;
		this.IceDmgCompo = _boss.IceDmgCompo;
		this.LightningDmgCompo = _boss.LightningDmgCompo;
		this.NemesisDmgCompo = _boss.NemesisDmgCompo;

		this.UI_MAP_HEAD_IS_MAIN_BOSS = _boss.UI_MAP_HEAD_IS_MAIN_BOSS;
		this.UI_MAP_HEAD_SCALE_X = _boss.UI_MAP_HEAD_SCALE_X;
		this.UI_MAP_HEAD_SCALE_Y = _boss.UI_MAP_HEAD_SCALE_Y;
		this.UI_MAP_HEAD_SCALE_Z = _boss.UI_MAP_HEAD_SCALE_Z;
		this.UI_ATLAS_HEAD_SCALE_X = _boss.UI_ATLAS_HEAD_SCALE_X;
		this.UI_ATLAS_HEAD_SCALE_Y = _boss.UI_ATLAS_HEAD_SCALE_Y;
		this.UI_ATLAS_HEAD_SCALE_Z = _boss.UI_ATLAS_HEAD_SCALE_Z;
		this.UI_MAP_HEAD_OFFSET_X = _boss.UI_MAP_HEAD_OFFSET_X;
		this.UI_MAP_HEAD_OFFSET_Y = _boss.UI_MAP_HEAD_OFFSET_Y;

		this._Color = _boss._Color;
		this.cleaveTargets = _boss.cleaveTargets;

		// A copy keeps the defaults for any field left out of this list of copied fields.
		this.depthWeight = _boss.depthWeight;
		this.depthBonusHealth = _boss.depthBonusHealth;
		this.depthBonusAttackDamage = _boss.depthBonusAttackDamage;
		this.depthBonusSpellpower = _boss.depthBonusSpellpower;
		// Both lists are assigned by reference, so the copy and its source share one list. Adding
		// to or removing from either list changes both.
		this.monsterModAttributes = _boss.monsterModAttributes;
		this.depthLoot = _boss.depthLoot;

	}

	//SIMULATOR BOSS DATA HOLDER
	public List<MonsterModSaveAttribute> monsterModAttributes = new List<MonsterModSaveAttribute>();
	public float depthWeight = 10f;
	public float depthBonusHealth = 1;
	public float depthBonusAttackDamage = 1;
	public float depthBonusSpellpower = 1;
	public List<string> depthLoot = new List<string>();

	/// <summary>
	/// Each mod becomes a color tag with its name, a trailing comma for every entry but the last,
	/// and a trailing space. The entries are then joined with " ". Two mods A and B give
	/// "&lt;color=#x&gt;A,&lt;/color&gt;  &lt;color=#y&gt;B&lt;/color&gt; " with a double space
	/// between them. An empty list gives an empty string.
	/// </summary>
	public string getBossMonsterModLabels(){

		List<string> sortedMods = new List<string> ();
		for (int i = 0; i < monsterModAttributes.Count; i++) {
			// MonsterModManager.MMC must be set before this runs, because each attribute's name
			// and color come from the base attribute it returns for the mod's type.
			MonsterModAttribute attr = MonsterModManager.MMC.getBaseAttributeByType (monsterModAttributes[i].modType);
			sortedMods.Add (string.Format ("<color=#{0}>{1}{2}</color> ", MonsterModManager.MMC.getDepthModColorByColor(attr.depthModeColor), attr.nameText, i == monsterModAttributes.Count-1? string.Empty : ","));
		}
		return string.Join (" ", sortedMods.ToArray () );
	}
}
