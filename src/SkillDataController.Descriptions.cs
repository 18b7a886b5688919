/*
 * Builds the multi-line detail text shown for skills and runs the cast effects of two heals. Each
 * OnGetDetailedDesc_ method reads the player's current upgrade level for the skill and asks
 * OtherGameDataController for each number twice: once with -1 as the level argument, for the shown
 * value, and once with that upgrade level, for the comparison value. Each line shows the first
 * value, then an orange rich-text color tag; when displayUpgrades is true the tag holds the
 * difference between the two values, otherwise it is empty. The lines are joined with
 * Environment.NewLine. OnCast_LesserHeal and OnCast_Renew start the caster's "skill" animation and
 * heal or consume on targets, depending on equipped artifacts and, for LesserHeal, on whether the
 * caster is an enemy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public partial class SkillDataController : MonoBehaviour{

	/// <summary>
	/// Builds eight lines: four combat bonuses, a blank separator, and three regeneration lines. It
	/// reads nothing from caster, so a null caster does not matter here. Example for one line, with
	/// a shown value of 12.5 and a comparison value of 15 while displayUpgrades is true: "Elemental
	/// resistances bonus: 12.5&lt;color=#FF911F&gt;(+2.5)&lt;/color&gt;%". With displayUpgrades
	/// false the same line becomes "Elemental resistances bonus:
	/// 12.5&lt;color=#FF911F&gt;&lt;/color&gt;%".
	/// </summary>
	public	static string OnGetDetailedDesc_BlessingOfGaia(Skill skill, Character caster, bool displayUpgrades = false){
	//get upgrade level
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	// The separator is a single space rather than an empty string, so the joined text keeps a
	// visible blank row between the groups.
	string emptyLine = String.Format(" ");
	
	// The shown value is passed with -1 as the level argument and the comparison value with
	// skillUpgradeLevel. Every "(+x)" below is the second value minus the first.
	float baseResistScaled = OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1);
	float baseResistScaledUpgrade = OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, skillUpgradeLevel);
	
	float baseDmgMultiScaled = OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1);
	float baseDmgMultiScaledUpgrade = OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, skillUpgradeLevel);
	
	// Crit and dodge pass true as the fourth argument, where the resist and damage lines pass
	// false.
	float baseCritScaled = OtherGameDataController.getScaledSkillNumber (skill, false, -1, true, false, 0, -1);
	float baseCritScaledUpgrade = OtherGameDataController.getScaledSkillNumber (skill, false, 0 , true, false, 0, skillUpgradeLevel);
	
	float baseDodgeScaled = OtherGameDataController.getScaledSkillNumber (skill, false, -1, true, false, 0, -1);
	float baseDodgeScaledUpgrade = OtherGameDataController.getScaledSkillNumber (skill, false, 0, true, false, 0, skillUpgradeLevel);

	// The shown value uses default float formatting, but the difference is formatted with "F1"
	// (one decimal). A difference of 2.5 therefore prints "+2.5" and a difference of 3 prints
	// "+3.0".
	string baseResistText = string.Format ("Elemental resistances bonus: {0}<color=#FF911F>{1}</color>%",
	        baseResistScaled,
	        displayUpgrades ?  String.Format("(+{0})", (baseResistScaledUpgrade - baseResistScaled).ToString("F1")) : String.Empty);
	
	string baseDmgMultiText = string.Format ("Base damage bonus: {0}<color=#FF911F>{1}</color>%",
	                                          baseDmgMultiScaled,
	                                          displayUpgrades ?  String.Format("(+{0})", (baseDmgMultiScaledUpgrade - baseDmgMultiScaled).ToString("F1")) : String.Empty);
	
	string baseCritText = string.Format("Critical strike chance bonus: {0}<color=#FF911F>{1}</color>%",
	                                    baseCritScaled,
	                                    displayUpgrades ?  String.Format("(+{0})", (baseCritScaledUpgrade - baseCritScaled).ToString("F1")) : String.Empty);

	
	string baseDodgeText = string.Format ("Dodge chance bonus: {0}<color=#FF911F>{1}</color>%",
	                                      baseDodgeScaled,
	                                      displayUpgrades ?  String.Format("(+{0})", (baseDodgeScaledUpgrade - baseDodgeScaled).ToString("F1")) : String.Empty);

	
	//healing
	float baseHealing = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, -1, false, true);
	float baseHealingUpgrade = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, skillUpgradeLevel, false, true);

	// getScaledBaseMulti returns a multiplier, and it is scaled by 100 so it prints as a
	// percentage. For example, 0.25 becomes 25 in the "Healpower bonus" line.
	float baseHealpowerMulti = OtherGameDataController.getScaledBaseMulti(skill, true, -1, true, true) * 100;
	float baseHealpowerMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, true, skillUpgradeLevel, true, true) * 100;

	// The trailing "false, true" arguments select the healing variant of the scaled number.
	// RoundToInt rounds to the nearest integer with halves going to the even neighbour, so 12.5
	// becomes 12 and 13.5 becomes 14.
	int scaledBaseHeal = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, true, false, 0, -1, false, true));
	int scaledBaseHealUpgrade =Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, true, false, 0, skillUpgradeLevel, false, true));
	
	// Neither baseHealing nor its difference is passed through "F1", so both print in default
	// float format.
	string baseHealpowerText = string.Format("Base health regeneration: {0}<color=#FF911F>{1}</color> per second",
	                                         baseHealing,
	                                         displayUpgrades ?  String.Format("(+{0})", baseHealingUpgrade - baseHealing) : String.Empty);
	
	string baseHealpowerMultiText = string.Format("Healpower bonus: {0}<color=#FF911F>{1}</color>%",
	                                              baseHealpowerMulti,
	                                              displayUpgrades ?  String.Format("(+{0})", (baseHealpowerMultiUpgrade - baseHealpowerMulti).ToString("F1")) : String.Empty);

	string finalHealingText = string.Format ("Total health regeneration: {0}<color=#FF911F>{1}</color> per second",
	                                         scaledBaseHeal,
	                                         displayUpgrades ?  String.Format("(+{0})", scaledBaseHealUpgrade - scaledBaseHeal) : String.Empty);
	
	// The list order is the order the lines are displayed in. emptyLine sits between the combat
	// bonuses and the regeneration lines.
	List<string> text = new List<string> {baseResistText,
	baseDmgMultiText,
	baseCritText,
	baseDodgeText,
	emptyLine,
	baseHealpowerText,
	baseHealpowerMultiText,
	finalHealingText};
	
	// Joins with the platform newline and adds no trailing newline. An empty list would give an
	// empty string, but every method here builds at least one line.
	return String.Join (Environment.NewLine, text.ToArray ());
}

	/// <summary>
	/// Builds three lines for a damage skill: base damage, healpower bonus, and the current damage
	/// after multipliers.
	/// </summary>
	public static string OnGetDetailedDesc_StarCall(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base numbers
	int baseNum = Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, -1));
	int baseNumUpgrade =  Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel));
	
	//healing
	float baseHealpowerMulti = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true, false) * 100;
	float baseHealpowerMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, false, skillUpgradeLevel, true, false) * 100;
	
	//healing done
	int battleDmg = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1));
	int battleDmgUpgrade = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, skillUpgradeLevel));

	// The scaled number is rounded once, multiplied by skill.oneTimeMulti and STAR_CALL_DMG_MULTI,
	// then rounded again. Example: 10.4 rounds to 10; with multipliers of 1.5 and 2 it becomes 30.
	// The comparison value goes through the same steps, so the shown difference compares like with
	// like.
	battleDmg = Mathf.RoundToInt (battleDmg * skill.oneTimeMulti * OtherGameDataController.STAR_CALL_DMG_MULTI);
	battleDmgUpgrade = Mathf.RoundToInt (battleDmgUpgrade * skill.oneTimeMulti * OtherGameDataController.STAR_CALL_DMG_MULTI);

	
	string healText = string.Format("Base damage: {0}<color=#FF911F>{1}</color>", 
	                                baseNum,
	                                displayUpgrades ?  String.Format("(+{0})", baseNumUpgrade - baseNum) : String.Empty);
	
	// Both the shown multiplier and its difference are formatted with "F1" here, so 25 prints as
	// "25.0".
	string healpowerText = string.Format("Healpower bonus: {0}<color=#FF911F>{1}</color>%", 
	                                     baseHealpowerMulti.ToString ("F1"),
	                                     displayUpgrades ?  String.Format("(+{0})", (baseHealpowerMultiUpgrade - baseHealpowerMulti).ToString("F1")) : String.Empty);
	
	string healpowerDoneText = string.Format("Current damage: {0}<color=#FF911F>{1}</color>", 
	                                     battleDmg,
	                                     displayUpgrades ?  String.Format("(+{0})", battleDmgUpgrade - battleDmg) : String.Empty);
	
	List<string> text = new List<string> {healText,
	healpowerText,
	healpowerDoneText};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	/// <summary>
	/// Builds a single percentage line. The fourth argument, true, is used by the percentage-style
	/// base numbers elsewhere in this class. The value is printed in default format and the
	/// difference with "F1".
	/// </summary>
	public static string OnGetDetailedDesc_IronVines(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base numbers
	float baseMulti = OtherGameDataController.getScaledBaseNumberBySkill (skill, false, -1, true, false);
	float baseMultiUpgrade = OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel, true, false);
	
	//healing
	string healText = string.Format("Damage reduction: {0}<color=#FF911F>{1}</color>%", 
	                                baseMulti,
	                                displayUpgrades ?  String.Format("(+{0})", (baseMultiUpgrade - baseMulti).ToString("F1")) : String.Empty);
	
	List<string> text = new List<string> {healText};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	/// <summary>
	/// The SERPANT_HUNGER check is done once and passed as the eighth argument of both healing
	/// calls. That way the current and comparison healing include the same artifact effect, and the
	/// difference reflects only the level.
	/// </summary>
	public static string OnGetDetailedDesc_AmpleHeal(Skill skill, Character caster, bool displayUpgrades = false){
	bool isSerpantArtifactEquiped = PlayerDataController.PDM.isArtifactEquipped("SERPANT_HUNGER");
	
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base numbers
	int baseNum = Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1, false, false));
	//skill level
	int baseNumUpgrade =  Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel, false, false));
	
	//healing multi
	float baseMulti = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true, false);
	float baseMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, false, skillUpgradeLevel, true, false);
	
	int healing = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1, isSerpantArtifactEquiped));
	int healingUpgrade = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, skillUpgradeLevel, isSerpantArtifactEquiped));

	// The first two lines are built by the shared helpers getBaseHealText and
	// getHealpowerBonusText. Each receives the skill, the shown value, the flag, and the
	// precomputed difference. baseMulti is passed without the ×100 scaling that other methods
	// apply before their own "%" text.
	string baseAddText = getBaseHealText(skill, baseNum, displayUpgrades, baseNumUpgrade - baseNum);
	string healpowerMultiText = getHealpowerBonusText (skill, baseMulti, displayUpgrades, baseMultiUpgrade - baseMulti);
	
	string healingText = string.Format("Current healing: {0}<color=#FF911F>{1}</color>", 
	                                   healing,
	                                   displayUpgrades ?  String.Format("(+{0})", healingUpgrade - healing) : String.Empty);
	
	List<string> text = new List<string> {
	baseAddText,
	healpowerMultiText,
	healingText};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	/// <summary>
	/// Builds base shield, healpower bonus, and current shield lines for a shield skill.
	/// </summary>
	public static string OnGetDetailedDesc_HolyShield(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base numbers
	int baseNum = Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, -1));
	int baseNumUpgrade =  Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel));
	
	//healing
	float baseMulti = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true, false) * 100;
	float baseMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, false, skillUpgradeLevel, true, false) * 100;
	
	//healing done
	int shield = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1));
	// The rounded shield is scaled by holyShieldMulti and by currentShieldDoneMulti, both read at
	// the moment the text is built. The result is then rounded again, so the text follows whatever
	// shield multiplier is set at that time. Example: 40 × 1.5 × 1.2 = 72.
	shield = Mathf.RoundToInt (shield * OtherGameDataController.holyShieldMulti * OtherGameDataController.currentShieldDoneMulti);
	int shieldUpgrade = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, skillUpgradeLevel));
	shieldUpgrade = Mathf.RoundToInt (shieldUpgrade * OtherGameDataController.holyShieldMulti * OtherGameDataController.currentShieldDoneMulti);


	string baseAddText = String.Format("Base shield value: {0}<color=#FF911F>{1}</color>", 
	                                   baseNum,
	                                   displayUpgrades ?  String.Format("(+{0})", baseNumUpgrade - baseNum) : String.Empty);
	
	// Here baseMulti was already multiplied by 100. Its shown value prints in default format, and
	// only the difference uses "F1".
	string healpowerText = String.Format("Healpower bonus: {0}<color=#FF911F>{1}</color>%", 
	                                     baseMulti,
	                                     displayUpgrades ?  String.Format("(+{0})", (baseMultiUpgrade - baseMulti).ToString ("F1")) : String.Empty);
	
	string shieldText = String.Format("Current shield value: {0}<color=#FF911F>{1}</color>", 
	                                  shield,
	                                  displayUpgrades ?  String.Format("(+{0})", shieldUpgrade - shield) : String.Empty);
	
	List<string> text = new List<string> {baseAddText, healpowerText, shieldText};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	/// <summary>
	/// Builds three healing lines through the shared helpers, then a blank row, then two lines
	/// about received healing and shielding.
	/// </summary>
	public static string OnGetDetailedDesc_HeavenMelody(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base numbers
	int baseNum = Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, -1));
	int baseNumUpgrade =  Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel));
	
	//healing
	float baseMulti = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true, false);
	float baseMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, false, skillUpgradeLevel, true, false);
	
	//healing done
	int healing = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1));
	int healingUpgrade = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, skillUpgradeLevel));
	
	
	string baseAddText = getBaseHealText(skill, baseNum, displayUpgrades, baseNumUpgrade - baseNum);
	string healpowerText = getHealpowerBonusText (skill, baseMulti, displayUpgrades, baseMultiUpgrade - baseMulti);
	
	string healingText = String.Format("Current healing: {0}<color=#FF911F>{1}</color>", 
	                                   healing,
	                                   displayUpgrades ?  String.Format("(+{0})", healingUpgrade - healing) : String.Empty);
	
	string emptyLine = String.Format(" ");

	//upgrade effect
	float recPercent = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, -1, true);
	float recPercentUpgrade = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, skillUpgradeLevel, true);
	
	string recoverHealText = String.Format("Increase healing received by: {0}<color=#FF911F>{1}</color>%",
	                                     recPercent,
	                                     displayUpgrades ?  String.Format("(+{0})", (recPercentUpgrade - recPercent).ToString ("F1")) : String.Empty);
	
	string shieldHealText = String.Format("Increase shielding received by: {0}<color=#FF911F>{1}</color>%",
	                                     recPercent,
	                                     displayUpgrades ?  String.Format("(+{0})",(recPercentUpgrade - recPercent).ToString ("F1") ) : String.Empty);
	
	List<string> text = new List<string>{baseAddText, 
		healpowerText, 
		healingText, 
		emptyLine,
		recoverHealText,
		shieldHealText
		};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	/// <summary>
	/// Builds two percentage lines. The second argument selects which base number is read: false
	/// for maximum health, true for physical resists. The two lines are separated by a blank row.
	/// </summary>
	public static string OnGetDetailedDesc_Toughen(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base numbers
	float baseHealth = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1, true);
	float baseHealthUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, skillUpgradeLevel, true);
	
	float baseResist = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, -1, true);
	float baseResistpUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, skillUpgradeLevel, true);
	
	string baseHealthText = string.Format ("Increase maximum health by: {0}<color=#FF911F>{1}</color>%",
	                                       baseHealth,
	                                       displayUpgrades ?  String.Format("(+{0})", (baseHealthUpgrade - baseHealth).ToString("F1")) : String.Empty);
	
	string emptyLine = string.Format (" ");

	string baseResistText = String.Format("Increase Physical resists by: {0}<color=#FF911F>{1}</color>%",
	                                      baseResist,
	                                      displayUpgrades ?  String.Format("(+{0})", (baseResistpUpgrade - baseResist).ToString("F1")) : String.Empty);

	List<string> text = new List<string>{baseHealthText, emptyLine, baseResistText};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	/// <summary>
	/// Unlike most description methods here, this one reads caster.
	/// caster.getTotalCurrentDmg(false) feeds the damage line, so a null caster would throw before
	/// any text is built.
	/// </summary>
	public static string OnGetDetailedDesc_Smite(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base numbers
	int baseNum = Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1));
	int baseNumUpgrade =  Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel));
	
	//healing
	float baseMulti = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true, false) * 100;
	float baseMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, false, skillUpgradeLevel, true, false) * 100;

	//healing done
	int dmg = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, true, (caster.getTotalCurrentDmg(false) * skill.oneTimeMulti * OtherGameDataController.SMITE_DMG_MULTI), -1));
	int dmgUpgrade = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, true, (caster.getTotalCurrentDmg(false) * skill.oneTimeMulti * OtherGameDataController.SMITE_DMG_MULTI), skillUpgradeLevel));
	
	string baseAddText = string.Format ("Base damage: {0}<color=#FF911F>{1}</color>", 
	                                    baseNum,
	                                    displayUpgrades ?  String.Format("(+{0})", baseNumUpgrade - baseNum) : String.Empty);
	
	// Although the variable name mentions healpower, this line is labelled as an attack damage
	// bonus. baseMulti was already scaled ×100 above.
	string healpowerText = string.Format ("Attack damage bonus: {0}<color=#FF911F>{1}</color>%", 
	                                      baseMulti,
	                                      displayUpgrades ?  String.Format("(+{0})", (baseMultiUpgrade - baseMulti).ToString ("F1")) : String.Empty);
	
	string dmgText = string.Format ("Damage value: {0}<color=#FF911F>{1}</color>", 
	                                dmg,
	                                displayUpgrades ?  String.Format("(+{0})", dmgUpgrade - dmg) : String.Empty);

	//upgrade effect
	string emptyLine = String.Format(" ");
	// The second argument, true, reads the skill's secondary base number. Here it is shown as the
	// increase in damage taken.
	float recPercent = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, -1, true);
	float recPercentUpgrade = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, skillUpgradeLevel, true);

	string recoverHealText = String.Format("Increase damage taken by: {0}<color=#FF911F>{1}</color>%",
	                                     recPercent,
	                                     displayUpgrades ?  String.Format("(+{0})", (recPercentUpgrade - recPercent).ToString("F1")) : String.Empty);
	
	List<string> text = new List<string> {baseAddText,
	healpowerText,
	dmgText,
	emptyLine,
	recoverHealText};
	return String.Join (Environment.NewLine, text.ToArray ());
}

	/// <summary>
	/// Builds healpower increase, cast speed, and mana cost lines, each separated by a blank row.
	/// </summary>
	public static string OnGetDetailedDesc_AngelicInfusion(Skill skill, Character caster, bool displayUpgrades = false){
		int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
		
		// The second argument, false, gives the healpower buff and true gives the mana cost
		// reduction. Neither difference is formatted with "F1", so both print in default float
		// format.
		float baseBuff = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1);
		float baseBuffUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, skillUpgradeLevel);
		
		float baseCost = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, -1);
		float baseCostUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, skillUpgradeLevel);
		
		string baseBuffText = string.Format ("Healpower increase: {0}<color=#FF911F>{1}</color>%",
		                                       baseBuff,
		                                       displayUpgrades ?  String.Format("(+{0})", baseBuffUpgrade - baseBuff) : String.Empty);
		
		string emptyLine = string.Format (" ");
		
		// The cast speed line has no upgrade part. It comes from the TalentDataController constant
		// scaled by 100, so a value of 0.2 prints "Cast speed increase: 20%".
		string baseSip = String.Format("Cast speed increase: {0}%",
		                                      TalentDataController.AngelicInfustionCastSpeedMulit * 100);
		
		string baseCostText = String.Format("Mana cost reduction: {0}<color=#FF911F>{1}</color>%",
		                                  baseCost,
		                                  displayUpgrades ?  String.Format("(+{0})", baseCostUpgrade - baseCost) : String.Empty);

		// The same emptyLine string is added twice, which gives two separate blank rows.
		List<string> text = new List<string>{
			baseBuffText, 
			emptyLine, 
			baseSip,
			emptyLine,
			baseCostText
		};
		return String.Join (Environment.NewLine, text.ToArray ());
	}

	/// <summary>
	/// Builds three damage-over-time lines, two healing lines, and a talent bonus line, with blank
	/// rows between the groups.
	/// </summary>
	public static string OnGetDetailedDesc_SiphonLife(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	//base numbers
	int baseNum = Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, -1));
	int baseNumUpgrade =  Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel));
	
	//healing
	float baseMulti = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true, false) * 100;
	float baseMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, false, skillUpgradeLevel, true, false) * 100;
	
	//healing done
	int damage = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1));
	// The rounded damage is multiplied by SiphonLifeBonusDamage and rounded again, and the
	// comparison value is treated the same way. Example: 20 × 1.25 = 25.
	damage = Mathf.RoundToInt (damage * OtherGameDataController.SiphonLifeBonusDamage);
	int damageUpgrade = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, skillUpgradeLevel));
	damageUpgrade = Mathf.RoundToInt (damageUpgrade * OtherGameDataController.SiphonLifeBonusDamage);
	
	// The first argument, true, reads the secondary multiplier, which is shown as the percentage
	// of healpower healed. It is scaled ×100 like the other multipliers.
	float scaledHealPercent = OtherGameDataController.getScaledBaseMulti(skill, true, -1, true, false) * 100;
	float scaledHealPercentUpgrade = OtherGameDataController.getScaledBaseMulti(skill, true, skillUpgradeLevel, true, false) * 100;
	
	// The fourth argument, true, gives the heal amount, where the damage calls pass false.
	int scaledBaseHeal = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, true, false, 0, -1));
	int scaledBaseHealUpgrade =Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, true, false, 0, skillUpgradeLevel));
	
	string baseAddText = string.Format ("Base damage: {0}<color=#FF911F>{1}</color> per second", 
	                                    baseNum,
	                                    displayUpgrades ?  String.Format("(+{0})", baseNumUpgrade - baseNum) : String.Empty);
	
	string healpowerText = string.Format ("Healpower bonus: {0}<color=#FF911F>{1}</color>%", 
	                                      baseMulti.ToString("F1"),
	                                      displayUpgrades ?  String.Format("(+{0})", (baseMultiUpgrade - baseMulti).ToString("F1")) : String.Empty);
	
	string dmgText = string.Format ("Current Damage: {0}<color=#FF911F>{1}</color> per second", 
	                                damage,
	                                displayUpgrades ?  String.Format("(+{0})", damageUpgrade - damage) : String.Empty);
	
	string emptyLine = string.Format (" ");
	
	string healText = String.Format("Heals for {0}<color=#FF911F>{1}</color>% of the healpower", 
	                                     scaledHealPercent,
	                                     (displayUpgrades ?  String.Format("(+{0})", (scaledHealPercentUpgrade - scaledHealPercent).ToString("F1")) : String.Empty));
	
	string healathText = String.Format("Heals for {0}<color=#FF911F>{1}</color>", 
	                                   scaledBaseHeal,
	                                   displayUpgrades ?  String.Format("(+{0})", scaledBaseHealUpgrade - scaledBaseHeal) : String.Empty);
	
	// The format string uses {0} twice, so the one argument appears in both places. Example:
	// SiphonLifeDamagePerSac 0.05 prints "5% more damage and heals for 5% more".
	string extrabonus = String.Format("Siphon life deals {0}% more damage and heals for {0}% more per sacrificed talent point",
	                                  TalentDataController.SiphonLifeDamagePerSac * 100);
	
	List<string> text = new List<string> {baseAddText,
	healpowerText,
	dmgText,
	emptyLine,
	healText,
	healathText,
	emptyLine,
	extrabonus
	};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	//REAPER
	public static string OnGetDetailedDesc_Banish(Skill skill, Character caster, bool displayUpgrades = false){
	// Builds a single line. The percentage comes from the primary base number, with the difference
	// in "F1".
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//base damage change
	float baseAtkNerf = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1, true);
	float baseAtkNerfUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, skillUpgradeLevel, true);
	
	string baseAtkNerfText = string.Format ("Damage reduction: {0}<color=#FF911F>{1}</color>%", 
	                                        baseAtkNerf,
	                                        displayUpgrades ?  String.Format("(+{0})", (baseAtkNerfUpgrade - baseAtkNerf).ToString("F1")) : String.Empty);
	
	List<string> text = new List<string> {baseAtkNerfText};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	/// <summary>
	/// Builds two lines: a damage increase and a reduction in healing received.
	/// </summary>
	public static string OnGetDetailedDesc_VoidZone(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//total damage boost
	float totalDmgBoost = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1, true);
	float totalDmgBoostUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, skillUpgradeLevel, true);
	
	float healingReceiveDebuff = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, -1, true);
	float healingReceiveDebuffUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, skillUpgradeLevel, true);
	
	
	string DmgText = string.Format ("Damage increase: {0}<color=#FF911F>{1}</color>%", 
	                                totalDmgBoost,
	                                displayUpgrades ?  String.Format("(+{0})", (totalDmgBoostUpgrade - totalDmgBoost).ToString("F1")) : String.Empty);
	
	// Unlike the other lines, this upgrade part uses "({0})" without a plus sign, so the sign
	// comes from the number itself. A difference of -5 prints "(-5.0)" and a difference of 5
	// prints "(5.0)".
	string Healing = string.Format ("Healing received reduction: {0}<color=#FF911F>{1}</color>%", 
	                                healingReceiveDebuff,
	                                displayUpgrades ?  String.Format("({0})", (healingReceiveDebuffUpgrade - healingReceiveDebuff).ToString("F1")) : String.Empty);
	
	
	List<string> text = new List<string> {
	DmgText,
	Healing,
	};
	
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	public static string OnGetDetailedDesc_ShadowRipple(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	//base numbers
	int baseNum = Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, -1));
	int baseNumUpgrade =  Mathf.RoundToInt (OtherGameDataController.getScaledBaseNumberBySkill (skill, false, skillUpgradeLevel));
	
	//healing
	float baseMulti = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true, false);
	float baseMultiUpgrade = OtherGameDataController.getScaledBaseMulti(skill, false, skillUpgradeLevel, true, false);
	
	//healing done
	int healing = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1));
	int healingUpgrade = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, skillUpgradeLevel));
	
	
	string baseAddText = getBaseHealText (skill, baseNum, displayUpgrades, baseNumUpgrade - baseNum);
	string healpowerMultiText = getHealpowerBonusText (skill, baseMulti, displayUpgrades, baseMultiUpgrade - baseMulti); 
	
	string healingText = string.Format ("Current healing: {0}<color=#FF911F>{1}</color>", 
	                                    healing,
	                                    displayUpgrades ?  String.Format("(+{0})", healingUpgrade - healing) : String.Empty);
	
	List<string> text = new List<string> {baseAddText, 
		healpowerMultiText, 
		healingText};
	return String.Join (Environment.NewLine, text.ToArray ());
}
	public static string OnGetDetailedDesc_DemonicContract(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	//divide by duration every effect triggers each battleturn
	float baseManaMulti = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1, true) / skill.duration;
	float baseManaMultiUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, skillUpgradeLevel, true) / skill.duration;
	
	string emptyLine = String.Format (" ");
	float baseSacrificeHpMulti = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, -1, true);
	float baseSacrificeHpMultiUpgrade = OtherGameDataController.getScaledBaseNumberBySkill (skill, true, skillUpgradeLevel, true);
	
	string baseManaMultiText = string.Format ("Mana gain: {0}<color=#FF911F>{1}</color>% of maximum mana per second", 
	                                          baseManaMulti,
	                                          displayUpgrades ?  String.Format("(+{0})", (baseManaMultiUpgrade - baseManaMulti).ToString("F1")) : String.Empty);
	
	// The health loss line also prints its difference without a forced plus sign, so the sign
	// comes from the value.
	string baseSacTxt = string.Format ("Health loss: {0}<color=#FF911F>{1}</color>% of all party members' maximum health", 
	                                   baseSacrificeHpMulti,
	                                   displayUpgrades ?  String.Format("({0})", (baseSacrificeHpMultiUpgrade -baseSacrificeHpMulti).ToString("F1")) : String.Empty);
	
	List<string> text = new List<string> {baseManaMultiText,
	emptyLine,
	baseSacTxt};
	
	return String.Join (Environment.NewLine, text.ToArray ());
}
	
	/// <summary>
	/// Builds a single percentage line, labelled as a healpower increase, from the primary base
	/// number.
	/// </summary>
	public static string OnGetDetailedDesc_MindRush(Skill skill, Character caster, bool displayUpgrades = false){
	int skillUpgradeLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
	
	//total damage boost
	float totalDmgBoost = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1, true);
	float totalDmgBoostUpgrade = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, skillUpgradeLevel, true);
	
	string healpowerMultiText = string.Format ("Healpower increase: {0}<color=#FF911F>{1}</color>%", 
	                                           totalDmgBoost,
	                                           displayUpgrades ?  String.Format("(+{0})", (totalDmgBoostUpgrade - totalDmgBoost).ToString("F1")) : String.Empty);
	
	List<string> text = new List<string> {healpowerMultiText};
	return String.Join (Environment.NewLine, text.ToArray ());
}

	/// <summary>
	/// Player casts go through skill.targets, not through the targets parameter. Enemy casts heal
	/// one enemy character and ignore both lists. The "skill" trigger requires an Animator on
	/// caster.characterModel; otherwise GetComponent returns null and SetTrigger throws.
	/// </summary>
	public static void OnCast_LesserHeal(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){
	caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
	
	// Each healing VFX spawn is passed this duration, 1.2.
	float healDuration = 1.2f;
	if(!caster.isEnemy){
		foreach(Character target in skill.targets){
			SpriteManager.SPM.SpawnVFXInterface(target, SDM.LesserHealEffectPrefab, healDuration);
			// With FORESIGHT equipped, each target gets four spirit orb effects instead of a
			// direct heal. Each orb is built from the SPIRIT_ORB skill with battleManager.Healer
			// as the source.
			if(PlayerDataController.PDM.isArtifactEquipped("FORESIGHT")){
				for(int i = 0; i < 4; i++){
					target.AddOngoingEffect(SDM.getSpiritOrbEffect(SDM.getSkillByKey("SPIRIT_ORB"), battleManager.Healer), false);
				}
			}else{
				bool isSerpantArtifactEquiped = PlayerDataController.PDM.isArtifactEquipped("SERPANT_HUNGER");
				
				// The direct heal uses the same scaled number and SERPANT_HUNGER flag as the
				// AmpleHeal description, rounded to an integer.
				int HealingDone = Mathf.RoundToInt (OtherGameDataController.getScaledSkillNumber (skill, false, 0, false, false, 0, -1, isSerpantArtifactEquiped));
				
				target.heal (HealingDone, false, true, skill.Key) ;
			}
			// The effect with key "AGE" is removed from every player target, on both the FORESIGHT
			// and the direct-heal path.
			target.removeEffectByKey("AGE");
		}
	}else{
		// Only the first container whose BossCharacterObj is set gets healed, and the break stops
		// the loop there. If no container has one, the cast heals nobody.
		foreach(EnemyContainer container in battleManager.allEnemiesContainers){
			if(container.BossCharacterObj != null){
				
				// The enemy heal is the caster's spell power times skill.BaseEffectMulti, rounded.
				// Example: 200 × 0.75 = 150.
				int HealingDone = Mathf.RoundToInt(caster.getPlayerSpellPowerValue () * skill.BaseEffectMulti);
				
				SpriteManager.SPM.SpawnVFXInterface(container.BossCharacterObj, SDM.LesserHealEffectPrefab, healDuration);
				container.BossCharacterObj.heal (HealingDone, false, true, skill.Key) ;
				break;
			}
		}
	}
}
	
	/// <summary>
	/// With SONG_OF_HOPE equipped, skill.Consume runs on every living character in the battle and
	/// skill.targets is ignored. Otherwise it runs on each entry of skill.targets.
	/// </summary>
	public static void OnCast_Renew(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){
	caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
	
	if(PlayerDataController.PDM.isArtifactEquipped("SONG_OF_HOPE")){
		foreach(Character character in battleManager.currentCharacters){
			if(!character.isDead){
				skill.Consume(character, caster);
			}
		}
		// When either named battle effect exists, the mid-position boss character also receives
		// the consume. This happens only on the SONG_OF_HOPE path.
		if(battleManager.effectExist("ORRA_CHALLENGE") || battleManager.effectExist("SAVE_THE_SPIRIT")){
			skill.Consume(battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj, caster);
		}
	}else if(skill.targets.Count > 0){
		foreach(Character target in skill.targets){
			skill.Consume(target, caster);
		}
	}
}
}
