/*
 * Shows a debug panel of live enemy and character combat stats during battle, switched on by a
 * PlayerPrefs flag. Each frame Update checks the flag and, when it is set, rebuilds every Text
 * from the enemy container and the character currently selected in the BattleManager. Either half
 * of the panel is hidden when its selection is missing. Values come from Character methods and
 * static OtherGameDataController helpers. Element lines are wrapped in rich-text color tags whose
 * hex comes from the same element-color lookup used for damage text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BattleBetaInfoManager : MonoBehaviour
{
	/// <summary>
	/// Source of both the selected enemy container and the selected character read each frame.
	/// </summary>
	public BattleManager battleManager;
	/// <summary>
	/// Outer panel toggled by the flag; the enemy and character containers inside it are shown or
	/// hidden separately.
	/// </summary>
	public GameObject betaInfoContainer;

	public GameObject enemyInfoContainer;
	public GameObject characterInfoContainer;

	public int decayAuraDamage;

	// enemy info
	public Text EnemyName;
	/// <summary>
	/// Filled by updateEnemyInfo from the selected enemy's Character.
	/// </summary>
	public Text EnemyCurrentHealth;
	public Text EnemyAttackDmg;
	public Text EnemySpellpower;
	public Text EnemyPhysRes;
	public Text EnemyFireRes;
	public Text EnemyIceRes;
	public Text EnemyLightningRes;
	public Text EnemyNemesisRes;
	public Text EnemyBlockChance;
	public Text EnemyDodgeChance;
	public Text EnemyHealthRegen;


	// character info
	public Text CurrentHealpower;
	/// <summary>
	/// Filled by updateCharacterInfo from the selected player character and static per-character
	/// totals.
	/// </summary>
	public Text PhysDmg;
	public Text FireDmg;
	public Text IceDmg;
	public Text LightningDmg;
	public Text NemDmg;
	public Text Attkspd;
	public Text PhysRes;
	public Text FireRes;
	public Text IceRes;
	public Text LightningRes;
	public Text NemRes;
	public Text Blockchance;
	public Text DodgeChance;
	public Text HealthRegen;



	private void Update()
	{
		
		// only update if has checked info context
		if (PlayerPrefs.GetInt(OtherGameDataController.SHOW_MORE_INFO_KEY) == 1)
		{
			betaInfoContainer.SetActive(true);
			updateEnemyInfo();
			updateCharacterInfo();
		}
		else
		{
			// Deactivates only when still active, avoiding a SetActive call every frame while the
			// panel is off.
			if (betaInfoContainer.activeInHierarchy)
			{
				betaInfoContainer.SetActive(false);
			}
        }
        
	}

	// update enemy info
	private void updateEnemyInfo()
	{
		// if no enemy container selected, hide info container
		if (battleManager.getSelectedEnemyContainer() == null)
		{
			// Hiding just the enemy half leaves the character half updating on its own.
			enemyInfoContainer.SetActive(false);
			return;
		}
		
		Character character = battleManager.getSelectedEnemyContainer().BossCharacterObj;

		// if invalid enemy object, hide info container
		if (character == null)
		{
			enemyInfoContainer.SetActive(false);
			return;
		}
		
		enemyInfoContainer.SetActive(true);
		EnemyName.text = $"Enemy Name: {character.characterName}";


		// "n0" rounds and groups digits per the current culture, e.g. 12345.6 shows as "12,346".
		EnemyCurrentHealth.text = $"HP: {character.currentHealth.ToString("n0")}";
		
		// One colored line per element, Physical through Nemesis; the "#" is added here, so the
		// color lookup supplies only the hex digits.
		EnemyAttackDmg.text = $"Attack Damage: \n" +
		                      $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Physical)}>Physical: {character.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, true)}</color>\n" +
		                      $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire)}>Fire: {character.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, true)}</color>\n" +
		                      $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice)}>Ice: {character.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, true)}</color>\n" +
		                      $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning)}>Lightning: {character.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, true)}</color>\n" +
		                      $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Nemesis)}>Nemesis: {character.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, true)}</color>";

		EnemySpellpower.text = $"Spell power: {character.getPlayerSpellPowerValue()}";

		// Each resist line shows the raw resist field, then getTotalResistByElement in
		// parentheses, both to two decimals, e.g. 12.5 shows as "12.50".
		EnemyPhysRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Physical)}>Physical Resist: {character.PhysicalResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Physical, 0f).ToString("F2")})%</color>";
		EnemyFireRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire)}>Fire Resist: {character.FireResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Fire, 0f).ToString("F2")})%</color>";
		EnemyIceRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice)}>Ice Resist: {character.IceResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Ice, 0f).ToString("F2")})%</color>";
		EnemyLightningRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning)}>Lightning Resist: {character.LightningResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Lightning, 0f).ToString("F2")})%</color>";
		EnemyNemesisRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Nemesis)}>Nemesis Resist: {character.NemesisResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Nemesis, 0f).ToString("F2")})%</color>";

		// Enemy chances are fractions scaled to percent with no format string, e.g. 0.15 shows as
		// "15%".
		EnemyBlockChance.text = $"Block Chance: {character.enemyBlockChance * 100f}%";
		EnemyDodgeChance.text = $"Dodge Chance: {character.enemyDodgeChance * 100f}%";
		EnemyHealthRegen.text = $"Health Regen: {character.getTotalRegenPS()}";
	}
	
	// update character info
	private void updateCharacterInfo()
	{
		// The later lines read battleManager.currentSelectedCharacter directly, which is this same
		// object within the frame.
		Character character = battleManager.currentSelectedCharacter;

		// if invalid character object, hide character info container
		if (character == null)
		{
			characterInfoContainer.SetActive(false);
			return;
		}

		// show character info container
		characterInfoContainer.SetActive(true);
		
		// Heal power comes from a static helper rather than the selected character, so it reads
		// the same whichever character is selected.
		CurrentHealpower.text = $"Healpower: \n{OtherGameDataController.getCurrentHealPower().ToString("n0")}";
		PhysDmg.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Physical)}>Physical Damage: {battleManager.currentSelectedCharacter.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, true)}</color>";
		FireDmg.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire)}>Fire Damage: {battleManager.currentSelectedCharacter.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, true)}</color>";
		IceDmg.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice)}>Ice Damage: {battleManager.currentSelectedCharacter.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, true)}</color>";
		LightningDmg.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning)}>Lightning Damage: {battleManager.currentSelectedCharacter.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, true)}</color>";
		NemDmg.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Nemesis)}>Nemesis Damage: {battleManager.currentSelectedCharacter.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, true)}</color>";
		// Shows the reciprocal of the per-character value, e.g. 0.8 shows as "1.25".
		Attkspd.text = $"Attack speed: {(1f / OtherGameDataController.getTotalCurrentAttackSpdByChar(battleManager.currentSelectedCharacter.characterType)).ToString("n2")}";
		
		PhysRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Physical)}>Physical Resist: {character.PhysicalResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Physical, 0f).ToString("F2")})%</color>";
		FireRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire)}>Fire Resist: {character.FireResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Fire, 0f).ToString("F2")})%</color>";
		IceRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice)}>Ice Resist: {character.IceResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Ice, 0f).ToString("F2")})%</color>";
		LightningRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning)}>Lightning Resist: {character.LightningResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Lightning, 0f).ToString("F2")})%</color>";
		NemRes.text = $"<color=#{OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Nemesis)}>Nemesis Resist: {character.NemesisResist.ToString("F2")}% ({character.getTotalResistByElement(DamageData.DamageElement.Nemesis, 0f).ToString("F2")})%</color>";
		
		// Player block and dodge come from static totals keyed by characterType and are formatted
		// to two decimals, e.g. 0.125 shows as "12.50%".
		Blockchance.text = $"Block chance: {(OtherGameDataController.getTotalBlockChanceByChar(battleManager.currentSelectedCharacter.characterType, true) * 100f).ToString("F2")}%";
		DodgeChance.text = $"Dodge chance: {(OtherGameDataController.getTotalDodgeChanceByChar(battleManager.currentSelectedCharacter.characterType, true) * 100f).ToString("F2")}%";
		// Regen is rounded to a whole number with "F0", while the enemy line shows the unformatted
		// value.
		HealthRegen.text = $"Health Regen: {character.getTotalRegenPS().ToString("F0")}";

	}
}
