/*
 * Turns learned talents into stat changes and timed battle effects. The learn handlers multiply a
 * talent's total level by a per-level constant and add the result to shared static fields on
 * OtherGameDataController and InitalStatsDataController. Some of them add an extra fixed bonus
 * when both the level and the mastery level reach 2 or 3. The battle handlers build EffectData
 * objects: OnBeginEffect applies a change, OnEndEffect subtracts the same captured amount, and
 * OnUpdate counts down, fills the icon's overlay and removes the effect when time runs out.
 * Because the stat fields are shared and changed by addition, every add has to be matched by a
 * subtract.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using DG.Tweening;

public partial class TalentDataController : MonoBehaviour {

	/// <summary>
	/// Adds flat heal power and raises the SPIRIT_RITUAL skill's effect multiplier. The ritual
	/// constant is divided by 100 after the multiply, so it reads as a percentage per level.
	/// </summary>
	public static void OnLearnSpiritConnection(List<Character> characters, Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.currentFlatHealPower+=totallevel*SpiritConnectionHealpower;
		SkillDataController.SDM.getSkillByKey("SPIRIT_RITUAL").EffectNumberMulit+=totallevel*SpiritConnectionSpiritRitualEffect/100;
	}

	/// <summary>
	/// Adds the same per-level value to the nemesis damage multiplier of all four classes, then
	/// raises poison bonus damage and ranger base crit chance. Everything is added on top of what
	/// the fields already hold, not assigned.
	/// </summary>
	public static void OnLearnPoisonMastery(List<Character> characters, Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.TankNemesisDmgMulti+=totallevel*PoisonMasteryNemesisDmgMulti;;
		OtherGameDataController.BerzerkerNemesisDmgMulti+=totallevel*PoisonMasteryNemesisDmgMulti;;
		OtherGameDataController.RangerNemesisDmgMulti+=totallevel*PoisonMasteryNemesisDmgMulti;;
		OtherGameDataController.HealerNemesisDmgMulti+=totallevel*PoisonMasteryNemesisDmgMulti;;
		OtherGameDataController.PoisonBonusDamage+=totallevel*PoisonMasteryMulti;
        OtherGameDataController.baseCritChanceRanger += totallevel * PoisonMasteryRangerCrit;
	}

	/// <summary>
	/// Adds per-level heal power and damage to the values that getHeightedSenseEffect later reads.
	/// For example, level 3 with mastery 3 gives 3 times each per-level value, plus 4 to each, plus
	/// 60 to the buff duration.
	/// </summary>
	public static void OnLearn_HeightenedSenses(List<Character> characters, Talent parentTalent,int totallevel,int totalMasteryLevel){
		InitalStatsDataController.ISM.HEIGHTEND_SENSES_HEALPOWER+=totallevel*HeightenedSenseHealpower;
		InitalStatsDataController.ISM.HEIGHTEND_SENSES_DAMAGE+=totallevel*HeightenedSenseDmg;

		// Both thresholds must hold: level 2 with mastery 1 gets only the per-level part.
		if(totallevel>=2 && totalMasteryLevel>=2){
			InitalStatsDataController.ISM.HEIGHTEND_SENSES_HEALPOWER+=4;
			InitalStatsDataController.ISM.HEIGHTEND_SENSES_DAMAGE+=4;
		}
		if(totallevel>=3 && totalMasteryLevel>=3){
			InitalStatsDataController.ISM.HEIGHTNED_SENSES_DURATION+=60;

		}
	}
	/// <summary>
	/// Runs only when a player character dodged; an enemy dodge returns at once. Every character in
	/// the battle manager's current list then gains one stack of the stackable buff, whichever
	/// character dodged.
	/// </summary>
	public static void OnDodge_HeightenedSense(List<Character> characters,Talent parentTalent,Character attacker,Character dodgedCharacter,int damage,BattleManager battleManager,DamageData damageDataInput){
		if(dodgedCharacter.isEnemy){
			return;	
		}
		foreach(Character character in battleManager.currentCharacters){
			character.AddOngoingEffect(getHeightedSenseEffect(parentTalent));
			// Either variant of the ADAPTATION artifact adds a second stack, so each dodge gives
			// two stacks per character.
			if(PlayerDataController.PDM.isArtifactEquipped("ADAPTATION") || PlayerDataController.PDM.isArtifactEquipped("ADAPTATION_DIVINE")){
				character.AddOngoingEffect(getHeightedSenseEffect(parentTalent));
			}
			
		}

			
			
	}

	/// <summary>
	/// Builds one stack of the Heightened Senses buff through UtilsManager.getGenericSkillEffect:
	/// not permanent, not dispelable, stackable, with its duration taken from the learned duration.
	/// </summary>
	public static EffectData getHeightedSenseEffect(Talent parentTalent){	
		Skill skill = new Skill
		{
			SkillName = parentTalent.TalentName,
			Key = "HEIGHTENED_SENSES",
			Icon = parentTalent.Icon
		};
		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
		args.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
		args.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
		args.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
		args.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, InitalStatsDataController.ISM.HEIGHTNED_SENSES_DURATION);
		EffectData HeightenedSenseEffect= UtilsManager.getGenericSkillEffect(skill,EffectData.EffectType.Buff,args);

		int currentLevel= PlayerDataController.PDM.getTalentCurrentLevel("HEIGHTENED_SENSES");
		// The heal power and ice damage amounts are copied into locals here. OnEndEffect therefore
		// removes exactly what OnBeginEffect added, even if the learned values change while the
		// stack is active.
		float healpowerIncrease=InitalStatsDataController.ISM.HEIGHTEND_SENSES_HEALPOWER;
		float iceDamageIncrease=InitalStatsDataController.ISM.HEIGHTEND_SENSES_DAMAGE;

		HeightenedSenseEffect.OnBeginEffect += (Character characterInput, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
		{
			// Heal power is a global static, so every stack on every character adds to it once.
			// With four characters receiving a stack, the global rises four times.
			OtherGameDataController.currentFlatHealPower+=healpowerIncrease;
			characterInput.baseIceDamage+=iceDamageIncrease;
		};
		HeightenedSenseEffect.OnEndEffect += (Character characterInput, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
		{
			OtherGameDataController.currentFlatHealPower-=healpowerIncrease;
			characterInput.baseIceDamage-=iceDamageIncrease;
		};
        return HeightenedSenseEffect;
	}

	public static void OnLearn_StarCall(List<Character> characters, Talent parentTalent,int totallevel,int totalMasteryLevel){
		// Adds the per-level Star Call value, divided by 100 as a percentage, to one global damage
		// multiplier.
		OtherGameDataController.STAR_CALL_DMG_MULTI+=(totallevel*StarCallDmgMulti/100);
	}

	/// <summary>
	/// Raises max-health multipliers and base dodge chance for all four classes. It also grows the
	/// separate dodge amount that OnEnemyCast_ReactiveInstinct grants for a short time.
	/// </summary>
	public static void OnLearn_ReactiveInstinct(List<Character> characters, Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.currentTankHPMulti+=totallevel*ReactiveHealth;
		OtherGameDataController.currentBerzerkerHPMulti+=totallevel*ReactiveHealth;
		OtherGameDataController.currentRangerHPMulti+=totallevel*ReactiveHealth;
		OtherGameDataController.currentHealerHPMulti+=totallevel*ReactiveHealth;

		OtherGameDataController.baseDodgeChanceTank+=totallevel*ReactiveDodge;
		OtherGameDataController.baseDodgeChanceBerzerker+=totallevel*ReactiveDodge;
		OtherGameDataController.baseDodgeChanceRanger+=totallevel*ReactiveDodge;
		OtherGameDataController.baseDodgeChanceHealer+=totallevel*ReactiveDodge;

		InitalStatsDataController.ISM.REACTIVE_INSTINCT_DODGE_CHANCE+=totallevel*ReactiveInstinctDodge;
		// At level 3 with mastery 3, the timed dodge amount gains a further flat 0.03.
		if(totallevel>=3 && totalMasteryLevel>=3){
			InitalStatsDataController.ISM.REACTIVE_INSTINCT_DODGE_CHANCE+=0.03f;

		}

	}

	/// <summary>
	/// Each time an enemy casts, every living character gets a fresh 3-second dodge buff. Dead
	/// characters are skipped. The dodge amount is read once per cast and captured by the buff's
	/// begin and end handlers.
	/// </summary>
	public static void OnEnemyCast_ReactiveInstinct(List<Character> characters,Talent parentTalent,Character character,List<Character> targets,Skill skill,BattleManager battleManager){
		float totalDodgeChance= InitalStatsDataController.ISM.REACTIVE_INSTINCT_DODGE_CHANCE;
		foreach(Character characterTarget in battleManager.currentCharacters){
			if(characterTarget.isDead){
				continue;
			}
			EffectData ReactiveInstinctEffect = new EffectData();
			Skill realSkill = new Skill();
			realSkill.SkillName = parentTalent.TalentName;
			realSkill.Key = "REACTIVE_INSTINCT";
			realSkill.Icon = parentTalent.Icon;
			ReactiveInstinctEffect.ParentSkill = realSkill;
			ReactiveInstinctEffect.isDispelable = false;
			// The buff is not stackable, so a new cast while it is still running relies on
			// EffectData's own handling of a second non-stackable copy.
			ReactiveInstinctEffect.isStackable = false;
			ReactiveInstinctEffect.type = EffectData.EffectType.Buff;
			ReactiveInstinctEffect.EffectIcon = parentTalent.Icon;
			
			float maxDuration = 
			3f;
			float currentDuration = maxDuration;
			// Counts the 3 seconds down by frame time. The fill is |current/max − 1|, which equals
			// 1 − current/max, so the overlay grows from 0 to 1. With 1.5 of 3 seconds left, it is
			// at 0.5.
			ReactiveInstinctEffect.OnUpdate += (Character characterInput, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect) =>
			{
				int prevSecond = Mathf.FloorToInt(currentDuration);
				currentDuration -= deltaTime;
				if (statusIcon)
				{

					// Expects a child object named RemainingTimeOverlay that holds an Image on the
					// status icon.
					Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
					remainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
				}
				if (currentDuration <= 0)
				{
					characterInput.removeEffect(ReactiveInstinctEffect);
				}
			};
			
			
			
			ReactiveInstinctEffect.OnBeginEffect += (Character characterInput, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
			{
				// Passes the positive amount on begin and the negative amount on end, so the end
				// call undoes the begin call for that character's class.
				OtherGameDataController.setCurrentDodgeChanceByChar(characterInput.characterType,totalDodgeChance);
			
			};
			ReactiveInstinctEffect.OnEndEffect += (Character characterInput, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
			{
				OtherGameDataController.setCurrentDodgeChanceByChar(characterInput.characterType,-totalDodgeChance);
			};
			characterTarget.AddOngoingEffect(ReactiveInstinctEffect);
		}
		
	}
	

	/// <summary>
	/// When the talent is learned, starts the Astral Shift cycle as a battle-wide effect by adding
	/// phase one.
	/// </summary>
	public static void OnEngage_AstralShift(List<Character> characters, Talent parentTalent,Character attackingCharacter, List<Character> currentTargets, BattleManager battleManager){
		if(parentTalent.currentLevel==0){
			return;
		}
		battleManager.addOngoingGlobalEffect(getAstralShiftP1(parentTalent));
	}
	/// <summary>
	/// Phase one raises the global heal power multiplier for half of AstralShiftDuration; with a
	/// duration of 10, each phase lasts 5 seconds. On expiry it removes itself and adds phase two,
	/// and phase two adds phase one again, so the phases alternate for as long as the battle
	/// manager keeps updating them.
	/// </summary>
	public static EffectData getAstralShiftP1(Talent parentTalent){

		EffectData AstralShiftEffect = new EffectData();
		Skill realSkill = new Skill();
		realSkill.SkillName = "Astral Shift Healpower";
		realSkill.Key = "ASTRAL_SHIFT";
		realSkill.Icon = parentTalent.Icon;
		AstralShiftEffect.ParentSkill = realSkill;
		AstralShiftEffect.isDispelable = false;
		AstralShiftEffect.isStackable = false;
		AstralShiftEffect.type = EffectData.EffectType.Buff;
		AstralShiftEffect.EffectIcon = parentTalent.Icon;

		float maxDuration = 
		AstralShiftDuration/2;
		float currentDuration = maxDuration;
		// The bonus comes from the level of the talent looked up by the ASTRAL_SHIFT key, not from
		// parentTalent. It is fixed for this phase instance.
		float AstralHealpowerTotalBonus=TDM.FindTalentByKey("ASTRAL_SHIFT").currentLevel*AstralShiftHealpower;
		AstralShiftEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
		{
			int prevSecond = Mathf.FloorToInt(currentDuration);

			if (statusIcon)
			{
				Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
			}
			currentDuration -= deltaTime;
			
			// The old phase is removed before the next one is added, so this phase's handlers stop
			// once the next phase is created.
			if (currentDuration <= 0)
			{
				battleManager.RemoveGlobalOngoingEffect(AstralShiftEffect);
				battleManager.addOngoingGlobalEffect(getAstralShiftP2(parentTalent));
				
			}
		};
		AstralShiftEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			OtherGameDataController.currentHealPowerMulti+=AstralHealpowerTotalBonus;
		};
		AstralShiftEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			OtherGameDataController.currentHealPowerMulti-=AstralHealpowerTotalBonus;
			
		};
		return AstralShiftEffect;
	}
	/// <summary>
	/// Phase two works the same way as phase one, but the bonus goes to the healer cast speed
	/// multiplier. On expiry it adds a new phase one.
	/// </summary>
	public static EffectData getAstralShiftP2(Talent parentTalent){

		EffectData AstralShiftEffect = new EffectData();
		Skill realSkill = new Skill();
		realSkill.SkillName = "Astral Shift Cast Speed";
		realSkill.Key = "ASTRAL_SHIFT";
		realSkill.Icon = parentTalent.Icon;
		AstralShiftEffect.ParentSkill = realSkill;
		AstralShiftEffect.isDispelable = false;
		AstralShiftEffect.isStackable = false;
		AstralShiftEffect.type = EffectData.EffectType.Buff;
		AstralShiftEffect.EffectIcon = parentTalent.Icon;

		float maxDuration = 
		AstralShiftDuration/2;
		float currentDuration = maxDuration;
		float AstralCastspeedTotalBonus=TDM.FindTalentByKey("ASTRAL_SHIFT").currentLevel*AstralShiftCastSpeed;
		AstralShiftEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
		{
			int prevSecond = Mathf.FloorToInt(currentDuration);

			if (statusIcon)
			{
				Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
			}
			currentDuration -= deltaTime;
			if (currentDuration <= 0)
			{
				battleManager.RemoveGlobalOngoingEffect(AstralShiftEffect);
				battleManager.addOngoingGlobalEffect(getAstralShiftP1(parentTalent));
				
			}
		};
		AstralShiftEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			OtherGameDataController.healerCastSpeedMulti+=AstralCastspeedTotalBonus;
		};
		AstralShiftEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			OtherGameDataController.healerCastSpeedMulti-=AstralCastspeedTotalBonus;
			
		};
		return AstralShiftEffect;
	}

	/// <summary>
	/// The tank gets a damage multiplier and its own health constant, while the other three classes
	/// share another health constant. The resistance constant is multiplied by 100, so a per-level
	/// 0.02 at level 3 adds 6 to each class's physical resistance.
	/// </summary>
	public static void OnLearn_StoneForm(List<Character> characters, Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.currentTankDamageMulti+=totallevel*StoneFormDmgMulti;
		OtherGameDataController.currentTankHPMulti+=totallevel*StoneFormTankHealthMulti;
		OtherGameDataController.currentBerzerkerHPMulti+=totallevel*StoneFormHealthMulti;
		OtherGameDataController.currentRangerHPMulti+=totallevel*StoneFormHealthMulti;
		OtherGameDataController.currentHealerHPMulti+=totallevel*StoneFormHealthMulti;

		InitalStatsDataController.ISM.TankPhysicalResistance+=totallevel*StoneFormPhyRes*100;
		InitalStatsDataController.ISM.BerzerkerPhysicalResistance+=totallevel*StoneFormPhyRes*100;
		InitalStatsDataController.ISM.RangerPhysicalResistance+=totallevel*StoneFormPhyRes*100;
		InitalStatsDataController.ISM.HealerPhysicalResistance+=totallevel*StoneFormPhyRes*100;

	}

	/// <summary>
	/// Raises the heal power multiplier and the Renewing Mist proc chance. At level 3 with mastery
	/// 3, the chance gets a further flat 0.08.
	/// </summary>
	public static void OnLearn_RenewingMist(List<Character> characters, Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.currentHealPowerMulti+=totallevel*RenewingMistHealpowerMulti;

		InitalStatsDataController.ISM.RENEWING_MIST_CHANCE+=totallevel*RenewingMistChance;
		if(totallevel>=3 && totalMasteryLevel>=3){
			InitalStatsDataController.ISM.RENEWING_MIST_CHANCE+=0.08f;
		}
	}

	/// <summary>
	/// Changes the RAPID_SHOT skill's cast time directly on the shared skill data. It shifts the
	/// minimum and maximum cooldown by the same amount, so the gap between them stays the same.
	/// </summary>
	public static void OnLearn_CarefulAim(List<Character> characters,Talent parentTalent,int totallevel,int totalMasteryLevel){
		SkillDataController.SDM.getSkillByKey("RAPID_SHOT").castTime+=totallevel*CarefulAimCastSpeed;
		OtherGameDataController.RapidShotMinCooldown+=totallevel*CarefulAimCD;
		OtherGameDataController.RapidShotMaxCooldown+=totallevel*CarefulAimCD;
		OtherGameDataController.RapidShotBonusDamage+=totallevel*CarefulAimRSDamage;;
		OtherGameDataController.RapidShotArrow+=totallevel*CarefulAimArrow;

	}

	public static void OnLearnPoison(List<Character> characters,Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.RangerPhysicalDmgMulti+=totallevel*POISON_RANGER_PHYS_DMG_P;
		OtherGameDataController.RangerNemesisDmgMulti+=totallevel*POISON_RANGER_NEM_DMG_P;
		// Level 1 adds no extra stacks; each level after that allows one more. Level 3 raises the
		// cap by 2.
		OtherGameDataController.MAX_POISON_STACK+=totallevel-1;
	}
	public static void OnQualityLearnPoison(List<Character> characters,Talent parentTalent,int totallevel,int totalMasteryLevel){
		// Scales poison bonus damage by the talent's quality, with the constant read as a
		// percentage per quality point.
		OtherGameDataController.PoisonBonusDamage+=(PoisonQualityIncrease/100)*parentTalent.quality;
	}

	/// <summary>
	/// Applies poison only when all of these hold: the talent is learned, a selected enemy
	/// container has a boss object, and the attacker is a player ranger, or a tank wearing either
	/// TOXIC_MAKER variant. Healers and berzerkers return early.
	/// </summary>
	public static void OnAttackPoison(List<Character> characters,Talent parentTalent,Character attackingCharacter,Character currentTarget,int damage,BattleManager battleManagerInput,DamageData damageDataInput){
		if(parentTalent.currentLevel==0){
			return;
		}
		if(battleManagerInput.getSelectedEnemyContainer()==null || battleManagerInput.getSelectedEnemyContainer().BossCharacterObj==null){
			return;
			
		}
		
		if(attackingCharacter.isEnemy ||attackingCharacter.characterType==OtherGameDataController.CharacterType.Healer ||attackingCharacter.characterType==OtherGameDataController.CharacterType.Berzerker){
			
			return;
			
		}

		if(attackingCharacter.characterType==OtherGameDataController.CharacterType.Tank && !(PlayerDataController.PDM.isArtifactEquipped("TOXIC_MAKER") ||PlayerDataController.PDM.isArtifactEquipped("TOXIC_MAKER_DIVINE"))){
				return;
		}
	
		// Random.value is drawn from 0 to 1, so with POISON_CHANCE 0.25 roughly a quarter of
		// eligible hits go on to add stacks.
		if(UnityEngine.Random.value>OtherGameDataController.POISON_CHANCE){
			
			return;
		}

		if(attackingCharacter.characterType==OtherGameDataController.CharacterType.Berzerker){
			battleManagerInput.spawnArtifactVFX(ArtifactDataController.ADM.getArtifactByKey("TOXIC_MAKER"));
		}
		
		TDM.gainPoisonStack(parentTalent,currentTarget,battleManagerInput);
	}
	/// <summary>
	/// Adds one poison stack, plus extra stacks from FESTER. The plain FESTER is checked first, and
	/// the divine bonus applies only when the plain one is not equipped. Each stack is a separate
	/// effect from getPoisonEffect.
	/// </summary>
	public void gainPoisonStack(Talent parentTalent, Character target,BattleManager battleManagerInput){
		int additionalStacks=1;
		if(PlayerDataController.PDM.isArtifactEquipped("FESTER")){
			additionalStacks+=ArtifactDataController.FESTER_ADDITIONAL_STACK;
		}else if(PlayerDataController.PDM.isArtifactEquipped("FESTER_DIVINE")){
			additionalStacks+=ArtifactDataController.FESTER_ADDITIONAL_STACK_DIVINE;
		}
		for(int i=0;i<additionalStacks;i++){
			target.AddOngoingEffect(TDM.getPoisonEffect(parentTalent,battleManagerInput));
		}
	}

	/// <summary>
	/// Builds one poison stack, a non-dispelable stackable debuff. Its stack cap is the current
	/// MAX_POISON_STACK, read when the stack is built.
	/// </summary>
	private EffectData getPoisonEffect(Talent parentTalent,BattleManager battleManagerInput){
		EffectData poisonEffect = new EffectData();
		Skill realSkill = new Skill();
		realSkill.SkillName = parentTalent.TalentName;
		realSkill.Key = "POISON";
		realSkill.Icon = parentTalent.Icon;
		poisonEffect.ParentSkill = realSkill;
		poisonEffect.isDispelable = false;
		poisonEffect.isStackable = true;
		poisonEffect.maxStackSize = OtherGameDataController.MAX_POISON_STACK;
		poisonEffect.type = EffectData.EffectType.Debuff;
		poisonEffect.EffectIcon = parentTalent.Icon;

		float maxDuration = OtherGameDataController.POISON_DURATION;
		float duration = maxDuration;
		float dmgReduction=0;
		float healingDoneIncrease=0;
		// SCORPION lowers the poisoned target's damage multiplier. FESTER_DIVINE is checked after
		// FESTER, so if both are equipped, the divine value overwrites the plain one.
		if(PlayerDataController.PDM.isArtifactEquipped("SCORPION")){
			dmgReduction=ArtifactDataController.ScorpionDmgReduction;
		}
		if(PlayerDataController.PDM.isArtifactEquipped("FESTER")){
			healingDoneIncrease=ArtifactDataController.FESTER_HEALING_DONE;
		}
		if(PlayerDataController.PDM.isArtifactEquipped("FESTER_DIVINE")){
			healingDoneIncrease=ArtifactDataController.FESTER_HEALING_DONE_DIVINE;
		}

		// The damage is fixed when the stack is built, using DPS2's current total damage. Later
		// growth in that total does not change stacks that already exist.
		int totaldmg=battleManagerInput.DPS2.getTotalCurrentDmg();

		// For example, level 2, base 10, total damage 100 and multiplier 0.1 give 20 + 20 = 40.
		// With a bonus of 1.5 that becomes 60, and over a 6-second duration it is 10 per tick.
		float basePoisonDamage = parentTalent.currentLevel*POISON_BASE_DMG+((float)totaldmg*(float)parentTalent.currentLevel*POISON_RANGER_DMG_MULTI);
		
		int totalPoisonDamage= Mathf.RoundToInt(basePoisonDamage*OtherGameDataController.PoisonBonusDamage);

		int totalDamagePerSecond= Mathf.RoundToInt(totalPoisonDamage/OtherGameDataController.POISON_DURATION);

		poisonEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
		{
			int prevSecond = Mathf.FloorToInt(duration);
			duration -= deltaTime;
			if (statusIcon)
			{
				Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
			}
			// A tick fires whenever the remaining time drops below a whole second. Starting at
			// exactly 6, the first update (6 to 5.98) ticks, and so does crossing below 0, so
			// there is one tick per crossing of 6, 5, 4, 3, 2, 1 and 0. A frame longer than a
			// second still gives one tick.
			if(Mathf.FloorToInt(duration) < prevSecond) {
				DamageData damageData = new DamageData();
				damageData.Amount = totalDamagePerSecond;
				damageData.element=DamageData.DamageElement.Nemesis;
				damageData.DamageSource=battleManager.DPS2;
                if (PlayerDataController.PDM.getTalentCurrentLevel("POISON_MASTERY") > 0) {
                    // With Poison Mastery, ticks can crit using a fraction of DPS2's crit chance
                    // and crit bonus. For example, a fraction of 0.5, crit chance 0.4 and crit
                    // multiplier 2 give a 0.2 chance to deal 1.5 times the tick.
                    float damageIncreasePercent = PlayerDataController.PDM.getTalentCurrentLevel("POISON_MASTERY") * PoisonMasteryRangerCritPercent_growth + PoisonMasteryRangerCritPercent_base;
                    float CritChance = damageIncreasePercent * battleManager.DPS2.getTotalCritChance();
                    float CritDamage =damageIncreasePercent * (battleManager.DPS2.getTotalCritMulti()-1);
                    if(UnityEngine.Random.value<CritChance){
                        damageData.Amount = Mathf.RoundToInt(damageData.Amount * (1+CritDamage));
				        damageData.isCrit=true;
                    }
                }
                
				character.damage(damageData,true);
				SpriteManager.SPM.SpawnVFXInterface(character,SkillDataController.SDM.PoisonPrefab,1);

			}
			if (duration<= 0)
			{
				character.RemoveOngoingEffect(poisonEffect);
			}
		};
		// Each stack applies its own SCORPION reduction and FESTER healing bonus, so these effects
		// add up with the number of active stacks.
		poisonEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			character.damageMulti-=dmgReduction;
			OtherGameDataController.currentHealingDoneMulti+=healingDoneIncrease;
		};
		poisonEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			character.damageMulti+=dmgReduction;
			OtherGameDataController.currentHealingDoneMulti-=healingDoneIncrease;
		};
		return poisonEffect;
	}

	public static void OnLearnShade(List<Character> characters,Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.currentFlatHealPower+=totallevel*SHADE_HP;
		if(totallevel >= 3 && totalMasteryLevel >= 3){
			// At level 3 with mastery 3, the delay before Shade's regeneration starts is half a
			// second shorter.
			OtherGameDataController.SHADE_ACTIVATION_CD-=0.5f;
		}
	}
	public static void onEngage_Shade(List<Character> characters, Talent parentTalent,Character attackingCharacter,List<Character> currentTargets, BattleManager battlemanager){
		if(parentTalent.currentLevel==0){
			return;
		}
		// Every character passed in gets its own Shade effect, whoever attacked.
		foreach(Character character in characters){
			character.AddOngoingEffect(TDM.getShadeEffect(parentTalent,battlemanager));
		}
	}

	/// <summary>
	/// Shade stays hidden while it counts the time since the character last took damage. When the
	/// count reaches the activation delay, read when the effect is built, it turns on regeneration
	/// and shows its icon. Any damage resets the count and turns regeneration off.
	/// </summary>
	public EffectData getShadeEffect(Talent parentTalent, BattleManager battleManagerInput){	
		bool isRegening=false;
		float currentCounter = 0;
		float maxCounter = OtherGameDataController.SHADE_ACTIVATION_CD;
		EffectData shadeEffect = new EffectData();
		Skill realSkill = new Skill();
		realSkill.SkillName = parentTalent.TalentName;
		realSkill.Key = parentTalent.Key;
		realSkill.Icon = parentTalent.Icon;
		shadeEffect.ParentSkill = realSkill;
		shadeEffect.isDispelable = false;
		shadeEffect.isStackable = false;
		shadeEffect.shouldShowIcon=false;
		shadeEffect.type = EffectData.EffectType.Buff;
		shadeEffect.EffectIcon = parentTalent.Icon;
		float hpScaling=parentTalent.currentLevel*SHADE_HP_REGEN;
		int currentRegenAmount=0;
		shadeEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
		{
			int prevSecond=Mathf.FloorToInt(currentCounter);
			currentCounter+=deltaTime;
			if(currentCounter>=maxCounter && !isRegening){
				// For example, 1000 max health, level 2 with 0.01 per level and a multiplier of 1
				// give 20 per second. Max health is read at the moment regeneration starts.
				currentRegenAmount=Mathf.RoundToInt((character.maxHealth*hpScaling)*OtherGameDataController.SHADE_REGEN_AMOUNT_MULTI);
				isRegening=true;
				shadeEffect.regenProvidedPS=currentRegenAmount;
				// The icon flag is set both on the effect found by this talent's key on the
				// character and on this instance itself.
				character.getEffectByKey(parentTalent.Key).shouldShowIcon=true;
				shadeEffect.shouldShowIcon=true;
				character.setUpTotalStatusIcon();
				// SILENT_SHADOW crit is added here and taken away in the damage handler. Both sit
				// behind the isRegening flag, so each add is paired with one remove.
				if(PlayerDataController.PDM.isArtifactEquipped("SILENT_SHADOW")){
					character.critChance+=ArtifactDataController.SilentShadowCritChanceBonus;
					character.AddOngoingEffect(ArtifactDataController.ADM.getSilentShadowEffect(ArtifactDataController.ADM.getArtifactByKey("SILENT_SHADOW")));
				}
				character.setRegenHP();


			}
			
		};
		shadeEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
		
		};
		shadeEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{

		};

		// Returns the damage unchanged. Any hit restarts the wait, including hits taken before
		// regeneration has started.
		shadeEffect.OnCharacterPostTakeDamage += (Character character, DamageData damageData, BattleManager battleManager) =>{
			currentCounter=0;
			if(isRegening){
				shadeEffect.regenProvidedPS=0;
				isRegening=false;
				shadeEffect.shouldShowIcon=false;
				character.setUpTotalStatusIcon();
				if(PlayerDataController.PDM.isArtifactEquipped("SILENT_SHADOW")){
					character.critChance-=ArtifactDataController.SilentShadowCritChanceBonus;
				}
			}	
			return damageData;
		};

		return shadeEffect;
	}

	/// <summary>
	/// Gives rangers flat physical damage, and gives tanks health and resistances. Physical, the
	/// three elements and nemesis each use their own constant scaled by 100.
	/// </summary>
	public static void OnLearnTreefolkAspect(List<Character> characters,Talent parentTalent,int totallevel,int totalMasteryLevel){
		OtherGameDataController.basePhysicalDamageRanger+=totallevel*TREEFOLK_ASPECT_RANGER_DMG;
		OtherGameDataController.currentTankHPMulti+=totallevel*TREEFOLK_ASPECT_TANK_HEALTH_P;
		InitalStatsDataController.ISM.TankPhysicalResistance+=totallevel*TREEFOLK_ASPECT_TANK_PHY_RES*100;
		InitalStatsDataController.ISM.TankFireResistance+=totallevel*TREEFOLK_ASPECT_TANK_ELEM_RES*100;
		InitalStatsDataController.ISM.TankIceResistance+=totallevel*TREEFOLK_ASPECT_TANK_ELEM_RES*100;
		InitalStatsDataController.ISM.TankLightningResistance+=totallevel*TREEFOLK_ASPECT_TANK_ELEM_RES*100;
		InitalStatsDataController.ISM.TankNemesisResistance+=totallevel*TREEFOLK_ASPECT_TANK_NEM_RES*100;

	}

	public static void OnLearnRegenAura(List<Character> characters,Talent parentTalent,int totallevel,int totalMasteryLevel){
		// The max-mana penalty applies unless both level and mastery reach 3. It is the level
		// times the per-level reduction times the global aura reduction percent.
		if(totallevel<3 || totalMasteryLevel<3){
			OtherGameDataController.healerMaxManaMulti-=totallevel*REGEN_AURA_MANA_REDUCTION*OtherGameDataController.AuraManaReudctionPercent;
		}
		
	}

	public static void OnEngageRegenAura(List<Character> characters, Talent parentTalent,Character attackingCharacter,List<Character> currentTargets, BattleManager battlemanager){
		if(parentTalent.currentLevel==0){
			return;
		}
		float percentageBonus=parentTalent.currentLevel*REGEN_AURA_MULTI;
		float regenProvided=parentTalent.currentLevel*REGEN_AURA_BASE+(OtherGameDataController.getCurrentHealPower()*percentageBonus);
		regenProvided*=OtherGameDataController.AllAuraEffectiveness;
		// Each character in the list gets its own aura effect, built by getRegenAuraEffect from
		// the talent alone.
		foreach(Character character in characters){
			character.AddOngoingEffect(getRegenAuraEffect(parentTalent));
		}
	}






}
