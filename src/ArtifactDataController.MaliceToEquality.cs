/*
 * Artifact effects for battle. Static handlers run on a trigger such as an attack, crit, cast,
 * block, damage taken, heal, effect start or equip. Each checks the character's side, class or the
 * skill key, then either acts at once or attaches an EffectData built by a matching get...Effect
 * method called through ADM. Timed effects keep their countdown in locals captured by their
 * OnUpdate lambda and remove themselves when it reaches zero. OnEndEffect takes back exactly the
 * stat change OnBeginEffect made, so the two hooks must stay paired. Equip handlers change shared
 * values in OtherGameDataController or stored skill cooldowns once, and most amounts come from
 * ArtifactDataController static fields with a divine variant chosen by artifact.isDivine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ArtifactDataController : MonoBehaviour {

	#region onpost_takedamage_malice
	/// <summary>
	/// Sends part of the damage an ally just took back to the enemy that dealt it. Non-divine
	/// copies react only when the hit ally is a Berzerker; divine copies react for any ally.
	/// Example: 80 incoming damage with a block value of 25 gives RoundToInt(80 * 25 / 100) = 20,
	/// returned as Skill damage.
	/// </summary>
	public static void OnPostTakeDamage_Malice(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput) {
		if (target.isEnemy) {
			return;
		}
		if (!artifact.isDivine && target.characterType != OtherGameDataController.CharacterType.Berzerker) {
			return;
		}
		// The percentage of the incoming hit to send back; it is divided by 100 below.
		float blockdamage = artifact.isDivine ? ArtifactDataController.MaliceBlockDamageDivine : ArtifactDataController.MaliceBlockDamage;

		//if an ally took damage from an enemy
		battleManager.spawnArtifactVFX(artifact, null);
		DamageData DamageData = new DamageData();
		DamageData.DamageSource = target;
		DamageData.Amount = Mathf.RoundToInt(damageDataInput.Amount * blockdamage/100f);
		// A negative percentage or negative incoming amount is clamped to zero here.
		if (DamageData.Amount <= 0) {
			DamageData.Amount = 0;
		}
		DamageData.Type = DamageData.DamageType.Skill;
		// Only an enemy source is damaged; a null source or an allied source receives nothing. The
		// returned hit is credited to the ally who was struck.
		if (damageDataInput.DamageSource != null && damageDataInput.DamageSource.isEnemy) {
			damageDataInput.DamageSource.damage(DamageData, true);
		}
	}
	#endregion

	#region onattack_peacesong
	/// <summary>
	/// Each Ranger attack adds one Peacesong stack to the attacker; the stack cap and heal power
	/// per stack are decided in getPeacesongEffect.
	/// </summary>
	public static void OnAttack_Peacesong(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Ranger) {
			battleManager.spawnArtifactVFX(artifact, null);
			attacker.AddOngoingEffect(ADM.getPeacesongEffect(artifact));
		}
	}

	/// <summary>
	/// Same body as OnAttack_Peacesong; the divine numbers are picked inside getPeacesongEffect
	/// from artifact.isDivine, not here.
	/// </summary>
	public static void OnAttack_PeacesongDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Ranger) {
			battleManager.spawnArtifactVFX(artifact, null);
			attacker.AddOngoingEffect(ADM.getPeacesongEffect(artifact));
		}
	}
		

	//if you cast a new buff, remove all hps up buffs.

	public static void OnCast_Peacesong(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
		// Any allied cast removes Peacesong from every living character, matched by artifact.Key,
		// which getPeacesongEffect also gives the effect as its key. Enemy casts leave the stacks
		// alone.
		if (!characterInput.isEnemy) {
			foreach (Character character in battleManager.currentCharacters) {
				if (!character.isDead) {
					character.removeAllEffectByKey(artifact.Key);

				}
			}
		}
	}

	/// <summary>
	/// Builds a permanent, undispellable, stackable effect through
	/// UtilsManager.getGenericSkillEffect, capped at the Peacesong max stack. Its three hooks keep
	/// the global flat heal power raised by healpower times the current stack count, so they must
	/// change it by matching amounts.
	/// </summary>
	public EffectData getPeacesongEffect(Artifact artifact) {
		Skill Skill = new Skill {
			SkillName = "Peacesong",
			Key = artifact.Key,
			Icon = artifact.Icon,
			duration = artifact.isDivine ? ArtifactDataController.PeacesongDivineDuration : ArtifactDataController.PeacesongDuration,
		};

		int numOfEffects = 0;

		EffectData Effect;
		Dictionary<string, object> options = new Dictionary<string, object>();
		options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
		options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
		options.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
		options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, true);
		options.Add(UtilsManager.OPT_EFF_MAXSTACK, artifact.isDivine ? ArtifactDataController.PeacesongDivineMaxStack : ArtifactDataController.PeacesongMaxStack);

		Effect = UtilsManager.getGenericSkillEffect(Skill, (EffectData.EffectType)numOfEffects, options);
		float healpower = artifact.isDivine ? ArtifactDataController.PeacesongDivineHealpower : ArtifactDataController.PeacesongHealpower;
		// On begin the whole current stack count is applied, not a single stack.
		Effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			OtherGameDataController.currentFlatHealPower += effect.currentStack * healpower;
		};
		//reduce buff by old numofstacks, then add buff by new numofstacks
		Effect.OnStackChanged += (effect, character, battleManager, oldNumOfStacks) => {
			// With healpower 10 and a change from 2 to 3 stacks this subtracts 20 and adds 30, a
			// net gain of 10.
			OtherGameDataController.currentFlatHealPower -= oldNumOfStacks * healpower;
			OtherGameDataController.currentFlatHealPower += effect.currentStack * healpower;
		};
		//when ending, reduce hps up by total amount.
		Effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			// Uses currentStack at end time, so the amount taken back matches what begin and each
			// stack change added.
			OtherGameDataController.currentFlatHealPower -= effect.currentStack * healpower;
		};
		return Effect;
	}
	#endregion

	//sculpter of the sun
	public static void OnCast_SculpterOfTheSunDivine(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
		// Only a LESSER_HEAL cast triggers this; each living target of that heal gets the
		// fire-damage buff with the divine duration and amount.
		if (skill.Key == "LESSER_HEAL") {
			battleManager.spawnArtifactVFX(artifact, null);
			foreach (Character character in targets) {
				if (!character.isDead) {
					character.AddOngoingEffect(ADM.getSculpterOfTheSunEffect(artifact, ArtifactDataController.SculpterOfTheSunDivineDuration, ArtifactDataController.SculpterOfTheSunDivineDmg));
				}
			}
		}
	}

	/// <summary>
	/// Same trigger as the divine handler, but the buff uses the non-divine duration and amount.
	/// </summary>
	public static void OnCast_SculpterOfTheSun(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
		if (skill.Key == "LESSER_HEAL") {
			battleManager.spawnArtifactVFX(artifact, null);
			foreach (Character character in targets) {
				if (!character.isDead) {
					character.AddOngoingEffect(ADM.getSculpterOfTheSunEffect(artifact, ArtifactDataController.SculpterOfTheSunDuration, ArtifactDataController.SculpterOfTheSunDmg));
				}
			}
		}
	}

	/// <summary>
	/// Builds a non-stackable, undispellable buff that adds dmg to baseFireDamage while active and
	/// lasts totalDuration. duration is a local captured by the OnUpdate lambda, so each call
	/// yields its own timer.
	/// </summary>
	public EffectData getSculpterOfTheSunEffect(Artifact artifact, float totalDuration, float dmg) {
		EffectData SculpterOfTheSunhieldEffect = new EffectData();
		SculpterOfTheSunhieldEffect.ParentSkill = new Skill() {
			SkillName = "Sculpter Of the Sun",
			Key = artifact.Key
		};
		SculpterOfTheSunhieldEffect.isDispelable = false;
		SculpterOfTheSunhieldEffect.isStackable = false;
		SculpterOfTheSunhieldEffect.type = EffectData.EffectType.Buff;
		SculpterOfTheSunhieldEffect.EffectIcon = artifact.getIcon();
		float MaxDuration = totalDuration;
		float duration = MaxDuration;
		SculpterOfTheSunhieldEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
			int simplifiedTime = Mathf.FloorToInt(duration);
			// Counts down by the frame time handed in by the caller.
			duration -= deltaTime;
			// Unity's implicit bool test on the icon also treats a destroyed object as absent.
			if (statusIcon)
			{
				Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				// The fill grows from 0 to 1 as time passes: with MaxDuration 10 and 4 left, |0.4
				// - 1| = 0.6.
				remainingTimeImage.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
			}
			if (duration <= 0)
			{
				// Removes the very EffectData instance this method returned, which is what the
				// character holds.
				character.RemoveOngoingEffect(SculpterOfTheSunhieldEffect);
			}
		};
		SculpterOfTheSunhieldEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			character.baseFireDamage += dmg;
		};
		// The same dmg is subtracted on end, so the fire bonus nets to zero once the buff is gone.
		SculpterOfTheSunhieldEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			character.baseFireDamage -= dmg;
		};
		return SculpterOfTheSunhieldEffect;
	}

	#region chilledmaul
	/// <summary>
	/// A Berzerker attack rolls a chance. On success, every enemy container holding a boss takes a
	/// fixed ice hit credited to battleManager.DPS1, not to the attacker.
	/// </summary>
	public static void OnAttack_ChilledMaul(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker) {
			float chance = artifact.isDivine ? ArtifactDataController.ChilledMaulChanceDivine : ArtifactDataController.ChilledMaulChance;
			int icedmg = artifact.isDivine ? ArtifactDataController.ChilledMaulIceDmgDivine : ArtifactDataController.ChilledMaulIceDmg;
			// chance is a percentage. With 25, the code goes on when Random.value is at most 0.25,
			// about one attack in four.
			if (UnityEngine.Random.value > chance/100f) {
				return;
			}

			foreach (EnemyContainer container in battleManager.allEnemiesContainers) {
				// Containers without a boss object are skipped.
				if (container.BossCharacterObj != null) {
					DamageData data = new DamageData();
					data.element = DamageData.DamageElement.Ice;
					data.DamageSource = battleManager.DPS1;
					data.Amount = icedmg;
					container.BossCharacterObj.damage(data, true);
				}
			}
		}
	}
	#endregion

	#region soulessbeacon
	/// <summary>
	/// Pre-damage hook that scales STAR_CALL damage by the LESSER_HEAL skill's EffectNumberMulit
	/// and returns the same DamageData it was given. Example: 100 damage with a multiplier of 1.5
	/// becomes 150. Other skill keys pass through unchanged.
	/// </summary>
	public static DamageData OnPretakeDamageRef_SoulessBeacon(Character character, Artifact artifact, DamageData damageData, BattleManager battleManager) {
		if (damageData.associatedSkillKey == "STAR_CALL") {
			float mult = SkillDataController.SDM.getSkillByKey("LESSER_HEAL").EffectNumberMulit;
			damageData.Amount = Mathf.RoundToInt(damageData.Amount * mult);
		}
		return damageData;
	}
	#endregion

	#region flourish
	/// <summary>
	/// When a BLOSSOM effect starts on a living character, that character gains one Flourish stack.
	/// </summary>
	public static void OnEffectStart_Flourish(Character character, EffectData effect, Artifact artifact, BattleManager battleManager) {
		if (effect.ParentSkill.Key == "BLOSSOM" && !character.isDead) {
			character.AddOngoingEffect(ADM.getFlourishEffect(artifact));
		}
	}

	/// <summary>
	/// Stackable to 5 with empty hooks. It changes no stats itself; the stacks only matter when a
	/// heal hook reads their count.
	/// </summary>
	public EffectData getFlourishEffect(Artifact artifact) {
		EffectData FlourishEffect = new EffectData();
		FlourishEffect.ParentSkill = new Skill() {
			SkillName = "Flourish",
			Key = artifact.Key
		};
		FlourishEffect.isDispelable = false;
		FlourishEffect.isStackable = true;
		FlourishEffect.maxStackSize = 5;
		FlourishEffect.type = EffectData.EffectType.Buff;
		FlourishEffect.EffectIcon = artifact.Icon;
		FlourishEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
		};
		FlourishEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
		};
		FlourishEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
		};
		return FlourishEffect;
	}

	/// <summary>
	/// LESSER_HEAL and FLASH_HEAL heals on a character carrying FLOURISH rise 30% per stack, and
	/// then every stack is consumed. Example: a 100 heal with 3 stacks becomes RoundToInt(100 *
	/// 1.9) = 190. Other heals are returned as given.
	/// </summary>
	public static int OnPreHeal_Flourish(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager) {
		if (associatedSkillKey == "LESSER_HEAL" || associatedSkillKey == "FLASH_HEAL") {
			if (healedCharacter.effectExist ("FLOURISH")) {
				int numofstacks = healedCharacter.getNumOfStacksByEffectKey ("FLOURISH");
				healAmount = Mathf.RoundToInt (healAmount * (1 + numofstacks * 0.3f));
				// Removal comes after the multiplier is computed, so the stacks are spent on this
				// one heal.
				healedCharacter.removeAllEffectByKey ("FLOURISH");
			}
		}
		return healAmount;
	}

	#endregion

	#region reckoninglantern
	/// <summary>
	/// Equip-time change to the stored skill data: the base cooldown-when-used of ANGELIC_INFUSION
	/// and REJUVENATE each drops by 45.
	/// </summary>
	public static void OnEquip_ReckoningLantern(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		SkillDataController.SDM.getSkillByKey("ANGELIC_INFUSION").baseCooldownWhenUsed -= 45f;
		SkillDataController.SDM.getSkillByKey("REJUVENATE").baseCooldownWhenUsed -= 45f;
	}

	/// <summary>
	/// Each Healer attack takes 1 off the running cooldowns of those same two skills through the
	/// skill list UI manager.
	/// </summary>
	public static void OnAttack_ReckoningLantern(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Healer) {
			battleManager.spawnArtifactVFX(artifact, null);
			battleManager.SkillListUIManager.reduceSkillCooldown(SkillDataController.SDM.getSkillByKey("ANGELIC_INFUSION"),1f);
			battleManager.SkillListUIManager.reduceSkillCooldown(SkillDataController.SDM.getSkillByKey("REJUVENATE"),1f);
		}
	}
	#endregion


	#region kiltofspring
	/// <summary>
	/// Fires when a BLOSSOM effect starts on any character, and then buffs every living character,
	/// not only the one who received Blossom. Each Blossom start hands out another instance.
	/// </summary>
	public static void OnEffectStart_KiltOfSpring(Character character, EffectData effect, Artifact artifact, BattleManager battleManager) {
		if (effect.ParentSkill.Key == "BLOSSOM") {
			foreach (Character characterFromBM in battleManager.currentCharacters) {
				if (!characterFromBM.isDead) {
					characterFromBM.AddOngoingEffect(ADM.getKiltOfSpringEffect(artifact));
				}
			}
		}
	}

	/// <summary>
	/// Timed, non-stackable buff lasting KiltOfSpringBlossomDamageDuration. It raises the fire, ice
	/// and lightning damage multipliers by KiltOfSpringBlossomDamage percent; a value of 20 adds
	/// 0.2 to each, taken back on end.
	/// </summary>
	public EffectData getKiltOfSpringEffect(Artifact artifact) {
		EffectData Effect = new EffectData();
		Effect.ParentSkill = new Skill() {
			SkillName = "Kilt of Spring",
			Key = artifact.Key
		};
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = artifact.Icon;
		float MaxDuration = ArtifactDataController.KiltOfSpringBlossomDamageDuration;
		float duration = MaxDuration;
		Effect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
			int simplifiedTime = Mathf.FloorToInt(duration);
			duration -= deltaTime;
			if (statusIcon != null)
			{
				Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeImage.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
			}
			if (duration <= 0)
			{
				character.RemoveOngoingEffect(Effect);
			}
		};
		Effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			
			character.FireDmgMulti += (ArtifactDataController.KiltOfSpringBlossomDamage/100f);
			character.IceDmgMulti += (ArtifactDataController.KiltOfSpringBlossomDamage/100f);
			character.LightningDmgMulti += (ArtifactDataController.KiltOfSpringBlossomDamage/100f);
		};
		Effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
		
			character.FireDmgMulti -= (ArtifactDataController.KiltOfSpringBlossomDamage/100f);
			character.IceDmgMulti -= (ArtifactDataController.KiltOfSpringBlossomDamage/100f);
			character.LightningDmgMulti -= (ArtifactDataController.KiltOfSpringBlossomDamage/100f);
		};
		return Effect;
	}
	#endregion

	#region QueensTribute
	/// <summary>
	/// Any allied crit attaches the divine Queen's Tribute buff to the attacker; crits by enemies
	/// are ignored.
	/// </summary>
	public static void OnCrit_QueenTributeDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.isEnemy) {
			return;
		}
		attacker.AddOngoingEffect(ADM.getQueenTributeDivineEffect(artifact));
	}

	/// <summary>
	/// Timed buff lasting QueenTributeDivineDuration that raises baseLightningDmgMulti by
	/// QueenTributeDivineDamage percent and takes the same amount back on end.
	/// </summary>
	public EffectData getQueenTributeDivineEffect(Artifact artifact) {
		EffectData Effect = new EffectData();
		Effect.ParentSkill = new Skill() {
			SkillName = "Divine Queen's Tribute",
			Key = artifact.Key
		};
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = artifact.Icon;
		float MaxDuration = ArtifactDataController.QueenTributeDivineDuration;
		float duration = MaxDuration;
		Effect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
			int simplifiedTime = Mathf.FloorToInt(duration);
			duration -= deltaTime;
			if (statusIcon != null)
			{
				Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeImage.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
			}
			if (duration <= 0)
			{
				character.RemoveOngoingEffect(Effect);
			}
		};
		Effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {

			character.baseLightningDmgMulti += (ArtifactDataController.QueenTributeDivineDamage/100f);
		};
		Effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {

			character.baseLightningDmgMulti -= (ArtifactDataController.QueenTributeDivineDamage/100f);
		};
		return Effect;
	}
	#endregion


	#region blackice
	/// <summary>
	/// Only crits by an allied Ranger trigger this; each one adds a Black Ice effect to the
	/// attacker.
	/// </summary>
	public static void OnCrit_BlackIce(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.isEnemy) {
			return;
		}
		if (attacker.characterType == OtherGameDataController.CharacterType.Ranger) {
			attacker.AddOngoingEffect(ADM.getBlackIceEffect(artifact));
		}
	}

	/// <summary>
	/// Stackable timed buff adding flat base ice damage. The divine or normal amount is fixed when
	/// the effect is built, and each call creates a separate EffectData with its own
	/// BlackIceDuration timer.
	/// </summary>
	public EffectData getBlackIceEffect(Artifact artifact) {
		EffectData Effect = new EffectData();
		Effect.ParentSkill = new Skill() {
			SkillName = "Black Ice",
			Key = artifact.Key
		};
		Effect.isDispelable = false;
		Effect.isStackable = true;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = artifact.Icon;
		float MaxDuration = ArtifactDataController.BlackIceDuration;
		float duration = MaxDuration;
		float dmg = artifact.isDivine ? ArtifactDataController.BlackIceDivineDamage : ArtifactDataController.BlackIceDamage;
		Effect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
			int simplifiedTime = Mathf.FloorToInt(duration);
			duration -= deltaTime;
			if (statusIcon != null)
			{
				Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeImage.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
			}
			if (duration <= 0)
			{
				character.RemoveOngoingEffect(Effect);
			}
		};
		Effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {

			character.baseIceDamage += dmg;
		};
		Effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {

			character.baseIceDamage -= dmg;
		};
		return Effect;
	}
	#endregion

	#region radiantpride
	/// <summary>
	/// Turns the ranger's total dodge chance into aura effectiveness. The dodge is first rounded to
	/// a whole number and then multiplied by RadiantPrideBlockConversion percent. Example: dodge
	/// 24.6 rounds to 25, and a conversion of 40 adds 10.
	/// </summary>
	public static void OnAddCurrentBonus_RadiantPride(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		int totalDodge = Mathf.RoundToInt(OtherGameDataController.getTotalRangerDodgeChance());
		float totalblockchance = totalDodge * RadiantPrideBlockConversion/100f;
		OtherGameDataController.AllAuraEffectiveness += totalblockchance;
	}
	#endregion

	#region TheOminousOne
	/// <summary>
	/// Acts only at equip; the attack handler below casts CHAOS_STRIKE on each Berzerker attack
	/// instead.
	/// </summary>
	public static void OnEquip_TheOminousOne(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		OtherGameDataController.CanCastChaosStrike = false;
	}
	public static void OnAttack_TheOminousOne(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		
		if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker) {
			battleManager.spawnArtifactVFX(artifact, null);
			// Wraps the stored CHAOS_STRIKE entry in new Skill(...) before finishing the cast from
			// the attacker, with 0 as the last argument.
			Skill skill = new Skill(SkillDataController.SDM.getSkillByKey("CHAOS_STRIKE"));
			battleManager.skillCastFinished (skill, attacker, 0);;
		}
	}
	#endregion


	#region Lifemender
	/// <summary>
	/// Each Healer attack adds one Mend stack; the work is done in getMendEffect's begin hook once
	/// enough stacks exist.
	/// </summary>
	public static void OnAttack_Lifemender(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Healer) {
			battleManager.spawnArtifactVFX(artifact, null);
			attacker.AddOngoingEffect(ADM.getMendEffect());
		}
	}

	/// <summary>
	/// Mend changes no stats. Its begin hook counts stacks each time one starts, and at 8 or more
	/// it clears all MEND stacks and casts up to two LESSER_HEALs from the stacking character.
	/// </summary>
	public EffectData getMendEffect() {
		EffectData Effect = new EffectData();
		Effect.ParentSkill = new Skill() {
			SkillName = "Mend",
			Key = "MEND"
		};
		Effect.isDispelable = false;
		Effect.isStackable = true;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = LifemenderIcon;
		Effect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
		};
		Effect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			// Counted under "MEND", the same key this effect's ParentSkill carries, so the check
			// sees the stacks this method creates.
			if (character.getNumOfStacksByEffectKey("MEND") >= 8) {
				//transform into 2 lesser heals on random characters.
				character.removeAllEffectByKey ("MEND", true);
				// This is the battle's own list and not a copy, so the shuffle below reorders
				// battleManager.currentCharacters itself.
				List<Character> shuffledCharacters = battleManager.currentCharacters;
				// Fisher–Yates shuffle: each index i swaps with a random index from i to the end,
				// since Random.Range's int form excludes its upper bound.
				for (var i = 0; i < shuffledCharacters.Count; i++) {
					var temp = shuffledCharacters[i];
					var randomIndex = UnityEngine.Random.Range(i, shuffledCharacters.Count);
					shuffledCharacters[i] = shuffledCharacters[randomIndex];
					shuffledCharacters[randomIndex] = temp;
				}
				//number of heals cast
				int count = 0;
				//targets that are dead or at full health, used if fewer than 2 heals were cast.
				List<Character> targetsToCheck = new List<Character>();
				// The first pass heals living characters who are missing health, in shuffled
				// order. Dead or full-health characters seen before the second heal are set aside
				// for the top-up pass.
				foreach (Character temptarget in shuffledCharacters) {
					if (temptarget.isDead || temptarget.currentHealth == temptarget.maxHealth) {
						targetsToCheck.Add(temptarget);
						continue;
					}
					if (count >= 2) {
						break;
					}
					Skill skill = new Skill(SkillDataController.SDM.getSkillByKey("LESSER_HEAL"));
					skill.targets.Add(temptarget);
					battleManager.skillCastFinished (skill, character, 0);
					count++;
				}

				//if deficit, heal the dead
				if (count < 2) {
					// Example: with three characters and only one injured, the first pass casts
					// one heal, and this pass spends the second on whichever dead or full-health
					// character came first in the shuffle.
					foreach (Character temptarget in targetsToCheck) {
						if (count >= 2) {
							break;
						}
						Skill skill = new Skill(SkillDataController.SDM.getSkillByKey("LESSER_HEAL"));
						skill.targets.Add(temptarget);
						battleManager.skillCastFinished (skill, character, 0);
						count++;
					}
				}
			}
		};
		Effect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
		};
		return Effect;
	}
	#endregion

	#region StarGraspNecklace
	/// <summary>
	/// A STAR_CALL cast gives every living character one Star's Grasp stack.
	/// </summary>
	public static void OnCast_StarGrasp(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
		if (skill.Key == "STAR_CALL") {
			battleManager.spawnArtifactVFX(artifact, null);
			foreach (Character character in battleManager.currentCharacters) {
				if (!character.isDead) {
					character.AddOngoingEffect(ADM.getStarGraspEffect());
				}
			}
		}
	}

	/// <summary>
	/// Stackable to 6 under the key "StarGrasp" and lasting StarGraspsDuration. Each instance
	/// raises IceDmgMulti by StarGraspsIceDmgPercent percent while active and removes the same
	/// amount when it ends.
	/// </summary>
	public EffectData getStarGraspEffect() {
		EffectData StarGraspEffect = new EffectData();
		StarGraspEffect.ParentSkill = new Skill() {
			SkillName = "Star's Grasp",
			Key = "StarGrasp"
		};
		StarGraspEffect.isDispelable = false;
		StarGraspEffect.isStackable = true;
		StarGraspEffect.maxStackSize = 6;
		StarGraspEffect.type = EffectData.EffectType.Buff;
		StarGraspEffect.EffectIcon = StarGraspsIcon;
		float MaxDuration = StarGraspsDuration;
		float duration = MaxDuration;
		StarGraspEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
			int simplifiedTime = Mathf.FloorToInt(duration);
			duration -= deltaTime;
			if (statusIcon)
			{
				Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeImage.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
			}
			if (duration <= 0)
			{
				character.RemoveOngoingEffect(StarGraspEffect);
			}
		};
		StarGraspEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			character.IceDmgMulti += StarGraspsIceDmgPercent/100f;

		};
		StarGraspEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			
			character.IceDmgMulti -= StarGraspsIceDmgPercent/100f;

		};
		return StarGraspEffect;
	}

	#endregion

	#region Divided Justice
	/// <summary>
	/// Lowers the damage-taken percentages of all three party roles by DividedJusticePercent, once
	/// at equip.
	/// </summary>
	public static void OnEquip_DividedJustice(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		OtherGameDataController.BerzerkerDamageTakenPercent -= DividedJusticePercent;
		OtherGameDataController.RangerDamageTakenPercent -= DividedJusticePercent;
		OtherGameDataController.HealerDamageTakenPercent -= DividedJusticePercent;
	}
	#endregion

	#region scourgeborne
	/// <summary>
	/// Each Berzerker attack casts CHAOS_STRIKE from the attacker. Unlike OnAttack_TheOminousOne,
	/// this passes the object returned by getSkillByKey directly instead of a new Skill built from
	/// it.
	/// </summary>
	public static void OnAttack_ScourgeBorne(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
	
		if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker) {
			battleManager.spawnArtifactVFX(artifact, null);
			battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey ("CHAOS_STRIKE"), attacker, 0);
		}
	}
	#endregion

	#region loyalty
	/// <summary>
	/// Battle proc that restarts the artifact's proc cooldown. It then gives every character in
	/// currentCharacters a Loyalty shield cast by the battle's Healer, with no isDead check.
	/// </summary>
	public static void OnBattleProc_Loyalty(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager) {
		//to all characters in the battle
		artifact.procCooldownRemaining = artifact.procCooldown;
		battleManager.spawnArtifactVFX(artifact, null);
		foreach (Character characterToEffect in battleManager.currentCharacters) {
			// Shield size is a percentage of current heal power: heal power 200 with LoyaltyMulti
			// 50 gives 100 points. It is recomputed for each character inside the loop.
			int numofpoints = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower()*ArtifactDataController.LoyaltyMulti/100f);
			// The empty float list and false are handed to getGenericShieldEffect as they are.
			EffectData effect = UtilsManager.UTILM.getGenericShieldEffect(battleManager.Healer, characterToEffect, "Loyalty Shield", "LOYALTY_SHIELD", ADM.LoyaltyIcon, ArtifactDataController.LoyaltyShieldDuration, numofpoints, new List<float> (), false);
			characterToEffect.AddOngoingEffect(effect);
		}
	}
	#endregion

	#region solarflare
	/// <summary>
	/// Sets the global smite element to fire at equip.
	/// </summary>
	public static void OnEquip_SolarFlare(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		//smites are fire.

		OtherGameDataController.SMITE_ELEMENT = DamageData.DamageElement.Fire;
	}

	/// <summary>
	/// Coroutine that fires count Smites, one per interval, through
	/// SkillDataController.OnCast_SmiteOverride at the player's current SMITE level, passing
	/// battleManager.DPS2 last. The target comes from getSelectedEnemyContainer, not from the
	/// targets parameter. Example: count 3 with the default 0.15 casts at 0, 0.15 and 0.30, then
	/// waits once more before ending. A count of 0 or less casts nothing.
	/// </summary>
	public System.Collections.IEnumerator animateSolarFlareCO(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer, int count, float interval = 0.15f ) {
		int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel("SMITE");
		List<Character> selectedTargets = new List<Character>();
		// If the selected container has no boss, selectedTargets stays empty, and the override is
		// still called with it on each pass.
		if (battleManager.getSelectedEnemyContainer().BossCharacterObj != null)
			selectedTargets.Add(battleManager.getSelectedEnemyContainer().BossCharacterObj);
		for (int i = 1; i<=count; i++) {
			SkillDataController.OnCast_SmiteOverride(caster, selectedTargets, SkillDataController.SDM.getSkillByKey("SMITE"), battleManager, currentSkillLevel, true, battleManager.DPS2);
			yield return new WaitForSeconds(interval);
		}
	}
	#endregion

	#region equality
	/// <summary>
	/// When an allied Berzerker blocks, every character in currentCharacters gets the Equality
	/// buff; there is no isDead check here.
	/// </summary>
	public static void OnBlock_Equality(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput) {
		if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Berzerker) {
			return;
		}
		//all characters get buff
		battleManager.spawnArtifactVFX(artifact, null);
		foreach (Character character in battleManager.currentCharacters) {
			character.AddOngoingEffect(ADM.getEqualityEffect());
		}
	}

	/// <summary>
	/// Non-stackable buff lasting a fixed 5 that adds EqualityAllRes to five resistances; the end
	/// hook subtracts the same five amounts.
	/// </summary>
	public EffectData getEqualityEffect() {
		EffectData EqualityEffect = new EffectData();
		Skill skill= new Skill();
		skill.SkillName = "Equality";
		skill.Key = "EQUALITY";
		skill.Icon = EqualityIcon;
		EqualityEffect.ParentSkill = skill;
		EqualityEffect.isDispelable = false;
		EqualityEffect.isStackable = false;
		EqualityEffect.type = EffectData.EffectType.Buff;
		EqualityEffect.EffectIcon = skill.Icon;
		float MaxDuration = 5f;
		float duration = MaxDuration;
		// Same countdown as the other timed buffs: the captured duration drains by deltaTime and
		// the effect removes itself at zero.
		EqualityEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
			int simplifiedTime = Mathf.FloorToInt(duration);
			duration -= deltaTime;
			if (statusIcon)
			{
				Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				remainingTimeImage.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
			}
			if (duration <= 0)
			{
				character.RemoveOngoingEffect(EqualityEffect);
			}
		};
		EqualityEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
			character.FireResist += ArtifactDataController.EqualityAllRes;
			character.IceResist += ArtifactDataController.EqualityAllRes;
			character.LightningResist += ArtifactDataController.EqualityAllRes;
			character.PhysicalResist += ArtifactDataController.EqualityAllRes;
			character.NemesisResist += ArtifactDataController.EqualityAllRes;

		};
		EqualityEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {

			character.FireResist -= ArtifactDataController.EqualityAllRes;
			character.IceResist -= ArtifactDataController.EqualityAllRes;
			character.LightningResist -= ArtifactDataController.EqualityAllRes;
			character.PhysicalResist -= ArtifactDataController.EqualityAllRes;
			character.NemesisResist -= ArtifactDataController.EqualityAllRes;

		};
		return EqualityEffect;
	}
	#endregion
}
