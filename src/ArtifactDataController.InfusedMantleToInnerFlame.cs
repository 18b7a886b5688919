/*
 * Implements artifact procs and the effects they apply. Static handlers are called with the battle
 * context on crits, elemental hits, blocks, casts, engage, mana and health changes, and bonus
 * recalculation. Most handlers build an EffectData whose begin and end delegates make matching
 * stat changes, so removing the effect undoes what applying it did. Timed effects keep their
 * remaining time in a local captured by their OnUpdate closure, fill the icon's overlay as it runs
 * down, and remove themselves at zero. Other handlers add directly to shared static fields on
 * OtherGameDataController, so the order and number of calls decide the totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

/*
Naming Notes: 
On Procs, typically need these variables:
artifact = proccing artifact,
target = Damage Dealt's Target,
attacker = Damage Dealt's Attacker

On these events, prefer to use name convention of 
OnEnemyPostTakeFireDamage_Ability(..., Character attacker, Character target, ...)
instead of 
OnDamageTaken_EnemyFireAbility(..., Character target, Character attacker, ...)
Where target/attacker refers to the target/attacker of the damage/attack
*/

public partial class ArtifactDataController : MonoBehaviour {

	/// <summary>
	/// Builds a non-dispelable, non-stackable debuff that cuts fire, ice and lightning resist. Its
	/// OnUpdate does nothing, so it has no timer of its own and lasts until RemoveOngoingEffect is
	/// called on it.
	/// </summary>
	public EffectData getInfusedMantleNegResEffect() {
		EffectData InfusedMantleNegResEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "Infused Mantle Neg Res";
		ParentSkill.Key = "INFUSED_MANTLE_NEG";
		ParentSkill.Icon = InfusedMantleIcon;
		InfusedMantleNegResEffect.ParentSkill = ParentSkill;
		InfusedMantleNegResEffect.isDispelable = false;
		InfusedMantleNegResEffect.isStackable = false;
		InfusedMantleNegResEffect.type = EffectData.EffectType.Debuff;
		InfusedMantleNegResEffect.EffectIcon = ParentSkill.Icon;

		// Stored as a fraction and scaled by 100 below, so 0.2 takes 20 points off each of the
		// three resists.
		float InfusedMantleRes = 0.2f;

		InfusedMantleNegResEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { 
			return;
		};
		InfusedMantleNegResEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			// OnEndEffect adds back exactly what is subtracted here, so resists return to their
			// old values only if begin and end each run once per application.
			character.FireResist -= InfusedMantleRes * 100;
			character.IceResist -= InfusedMantleRes * 100;
			character.LightningResist -= InfusedMantleRes * 100;
		};
		InfusedMantleNegResEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.FireResist += InfusedMantleRes * 100;
			character.IceResist += InfusedMantleRes * 100;
			character.LightningResist += InfusedMantleRes * 100;
		};
		return InfusedMantleNegResEffect;
	}

	/// <summary>
	/// Only a Ranger attacker with a non-zero TYPHOON talent level gets a result. Each qualifying
	/// crit adds a fresh Typhoon global effect built from that talent.
	/// </summary>
	public static void OnCrit_Twister(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
		if (attacker.characterType != OtherGameDataController.CharacterType.Ranger || PlayerDataController.PDM.getTalentCurrentLevel("TYPHOON") == 0) {
			return;
		}
		battleManagerInput.addOngoingGlobalEffect(TalentDataController.getTyphoonEffect(TalentDataController.TDM.FindTalentByKey("TYPHOON")));
	}

	public static void OnEnemyPostTakeIceDamage_BoneChill(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
		// Random.value lies in [0, 1], so the proc passes only when it is at most 0.1, about one
		// hit in ten.
		if (UnityEngine.Random.value > 0.1f) {
			return;
		}
		// A NUMB stack has only no-op delegates and changes no stats. It exists only to be counted
		// toward the Numbed threshold below.
		EffectData NumbedEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "Numb";
		ParentSkill.Key = "NUMB";
		ParentSkill.Icon = ADM.BoneChillIcon;
		NumbedEffect.ParentSkill = ParentSkill;
		NumbedEffect.isDispelable = false;
		NumbedEffect.isStackable = true;
		NumbedEffect.type = EffectData.EffectType.Debuff;
		NumbedEffect.EffectIcon = NumbedEffect.ParentSkill.Icon;
		NumbedEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { 
			return;
		};
		NumbedEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			return;
		};
		NumbedEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			return;
		};

		target.AddOngoingEffect(NumbedEffect);
		// At exactly seven stacks, every NUMB stack is removed and one Numbed debuff is applied in
		// its place. The next proc then starts counting from one again.
		if (target.getNumOfStacksByEffectKey("NUMB") == 7) {
			target.removeAllEffectByKey("NUMB");
			target.AddOngoingEffect(ADM.getNumbedEffect());
		}
	}

	/// <summary>
	/// Builds the 5-second debuff that sets NoIceRes on the character while it lasts and clears it
	/// on end.
	/// </summary>
	public EffectData getNumbedEffect() {
		EffectData NumbedEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "Numbed";
		ParentSkill.Key = "NUMBED";
		ParentSkill.Icon = BoneChillIcon;
		NumbedEffect.ParentSkill = ParentSkill;
		NumbedEffect.isDispelable = false;
		NumbedEffect.isStackable = false;
		NumbedEffect.type = EffectData.EffectType.Debuff;
		NumbedEffect.EffectIcon = ParentSkill.Icon;
		float maxDuration = 5.0f;
		// Each call gets its own captured counter, so two Numbed effects on different targets time
		// out on their own.
		float currentDuration = maxDuration;

		NumbedEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
			currentDuration -= deltaTime;

			if (statusIcon) {
				Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				// The fill grows as time runs out. For example, 1.25 s left of 5 gives |0.25 - 1|
				// = 0.75.
				RemainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1.0f);
			}

			if (currentDuration <= 0 ) {
				// RemoveOngoingEffect ends the effect, and its OnEndEffect resets NoIceRes.
				character.RemoveOngoingEffect(NumbedEffect, true);
			}
			
			return;
		};
		NumbedEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.NoIceRes = true;
			return;
		};
		NumbedEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.NoIceRes = false;
			return;
		};
		return NumbedEffect;
	}

	/// <summary>
	/// The bonus added on the previous call is removed before the new one is added, so the heal
	/// power multiplier holds at most one Serpant's Blood term. This relies on
	/// prevSerpantBloodHealpowerBonus always matching what was last added.
	/// </summary>
	public static void OnManaChange_SerpantBlood(int currentMana, int maxMana, Artifact artifactinput, BattleManager battleManager) {
		OtherGameDataController.currentHealPowerMulti -= OtherGameDataController.prevSerpantBloodHealpowerBonus;
		
		// Missing mana percent, divided by SerpantBloodManaLoss, times SerpantBloodHealpowerGain,
		// divided by 100. With 40 of 100 mana, 60 percent is missing; if the two constants were 10
		// and 5, the result would be 60 / 10 * 5 / 100 = 0.3.
		float healpowerMulti = (((100 - ((float)currentMana / (float)maxMana) * 100) / SerpantBloodManaLoss) * SerpantBloodHealpowerGain) / 100f;
		OtherGameDataController.prevSerpantBloodHealpowerBonus = healpowerMulti;
		OtherGameDataController.currentHealPowerMulti += OtherGameDataController.prevSerpantBloodHealpowerBonus;
	}

	/// <summary>
	/// Adds the Serpant's Blood marker as a global effect when battle is engaged.
	/// </summary>
	public static void OnEngage_SerpantBlood(List<Character> characters, Artifact artifact, BattleManager battleManager) {
		battleManager.addOngoingGlobalEffect(ADM.getSerpantsBloodEffect());
	}

	/// <summary>
	/// All three delegates are no-ops, so this buff is only a visible marker. The heal power change
	/// comes from OnManaChange_SerpantBlood.
	/// </summary>
	public EffectData getSerpantsBloodEffect() {
		EffectData SerpantsBloodEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "Serpant's Blood";
		ParentSkill.Key = "SERPANT_BLOOD";
		ParentSkill.Icon = SerpantBloodIcon;
		SerpantsBloodEffect.ParentSkill = ParentSkill;
		SerpantsBloodEffect.isDispelable = false;
		SerpantsBloodEffect.isStackable = false;
		SerpantsBloodEffect.type = EffectData.EffectType.Buff;
		SerpantsBloodEffect.EffectIcon = ParentSkill.Icon;

		SerpantsBloodEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { 
			return;
		};
		SerpantsBloodEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			return;
		};
		SerpantsBloodEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			return;
		};
		return SerpantsBloodEffect;
	}

	public static void OnEnemyPostTakeIceDamage_FrozenSpirit(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
		// FrozenSpiritPercent is a whole percent. A value of 25 makes the proc pass when
		// Random.value is at most 0.25.
		if (UnityEngine.Random.value > FrozenSpiritPercent / 100f) {
			return;
		}
		battleManagerInput.spawnArtifactVFX(artifact);
		EffectData FrozenSpiritEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "Frozen Spirit";
		ParentSkill.Key = "FROZEN_SPIRIT";
		ParentSkill.Icon = ADM.FrozenSpiritIcon;
		FrozenSpiritEffect.ParentSkill = ParentSkill;
		FrozenSpiritEffect.isDispelable = false;
		FrozenSpiritEffect.isStackable = false;
		FrozenSpiritEffect.type = EffectData.EffectType.Debuff;
		FrozenSpiritEffect.EffectIcon = FrozenSpiritEffect.ParentSkill.Icon;
		// The duration counter is captured by the OnUpdate closure below and counts down from
		// FrozenSpiritSlowDruation seconds.
		float maxDuration = FrozenSpiritSlowDruation;
		float duration = maxDuration;
		FrozenSpiritEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { 
			duration -= deltaTime;

			if (statusIcon) {
				Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				RemainingTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1.0f);
			}

			if (duration <= 0) {
				character.RemoveOngoingEffect(FrozenSpiritEffect, true);
			}
			return;
		};
		FrozenSpiritEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			// Lowers attack speed by FrozenSpiritSlowPercent percent and ice resist by 20.
			// OnEndEffect restores the same two amounts.
			character.attackSpeedMulti -= FrozenSpiritSlowPercent / 100.0f;
			character.IceResist -= 20;
		};
		FrozenSpiritEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.attackSpeedMulti += FrozenSpiritSlowPercent / 100.0f;
			character.IceResist += 20;
		};


		target.AddOngoingEffect(FrozenSpiritEffect);
	}

	/// <summary>
	/// Only a block by a non-enemy Healer counts. The divine version grants
	/// SpellSongBlockManaDivine mana, and the plain one below grants SpellSongBlockMana.
	/// </summary>
	public static void OnBlock_SpellSongDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput) {
		
		if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Healer) {
			return;
		}
		battleManager.spawnArtifactVFX(artifact);
		battleManager.ManaManager.addMana(SpellSongBlockManaDivine);
	}

	public static void OnBlock_SpellSong(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput) {
		
		if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Healer) {
			return;
		}
		battleManager.spawnArtifactVFX(artifact);
		battleManager.ManaManager.addMana(SpellSongBlockMana);
	}

	/// <summary>
	/// Fire hits give the target a hidden timed effect for EquilibriumDuration seconds: it raises
	/// fire resist and lowers ice and lightning resist, each by EquilibriumDamageMulti. The ice and
	/// lightning handlers below mirror this with their own keys, so all three can sit on one target
	/// at once. If all three are active, each resist nets +M - M - M = -M.
	/// </summary>
	public static void OnEnemyPostTakeFireDamage_Equilibrium(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
		EffectData EquilibriumFireEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "EquilibriumFire";
		ParentSkill.Key = "EQUILIBRIUM_FIRE";
		ParentSkill.Icon = ADM.EquilibriumIcon;
		EquilibriumFireEffect.ParentSkill = ParentSkill;
		EquilibriumFireEffect.isDispelable = false;
		EquilibriumFireEffect.isStackable = false;
		// shouldShowIcon is false, so statusIcon may be absent in OnUpdate. The overlay update is
		// guarded by the null check for this reason.
		EquilibriumFireEffect.shouldShowIcon = false;
		EquilibriumFireEffect.type = EffectData.EffectType.Buff;
		EquilibriumFireEffect.EffectIcon = EquilibriumFireEffect.ParentSkill.Icon;
		float maxDuration = EquilibriumDuration;
		float duration = maxDuration;
		EquilibriumFireEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { 
			duration -= deltaTime;

			if (statusIcon) {
				Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				RemainingTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1.0f);
			}

			if (duration <= 0) {
				character.RemoveOngoingEffect(EquilibriumFireEffect, true);
			}
			return;
		};
		EquilibriumFireEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.FireResist += EquilibriumDamageMulti;
			character.IceResist -= EquilibriumDamageMulti;
			character.LightningResist -= EquilibriumDamageMulti;
		};
		EquilibriumFireEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.FireResist -= EquilibriumDamageMulti;
			character.IceResist += EquilibriumDamageMulti;
			character.LightningResist += EquilibriumDamageMulti;
		};

		target.AddOngoingEffect(EquilibriumFireEffect);
	}

	/// <summary>
	/// Ice variant: raises ice resist and lowers fire and lightning resist. It uses the key
	/// EQUILIBRIUM_ICE so it stays distinct from the fire and lightning effects.
	/// </summary>
	public static void OnEnemyPostTakeIceDamage_Equilibrium(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
		EffectData EquilibriumIceEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "EquilibriumIce";
		ParentSkill.Key = "EQUILIBRIUM_ICE";
		ParentSkill.Icon = ADM.EquilibriumIcon;
		EquilibriumIceEffect.ParentSkill = ParentSkill;
		EquilibriumIceEffect.isDispelable = false;
		EquilibriumIceEffect.isStackable = false;
		EquilibriumIceEffect.shouldShowIcon = false;
		EquilibriumIceEffect.type = EffectData.EffectType.Buff;
		EquilibriumIceEffect.EffectIcon = EquilibriumIceEffect.ParentSkill.Icon;
		float maxDuration = EquilibriumDuration;
		float duration = maxDuration;
		EquilibriumIceEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { 
			duration -= deltaTime;

			if (statusIcon) {
				Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				RemainingTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1.0f);
			}

			if (duration <= 0) {
				character.RemoveOngoingEffect(EquilibriumIceEffect, true);
			}
			return;
		};
		EquilibriumIceEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.FireResist -= EquilibriumDamageMulti;
			character.IceResist += EquilibriumDamageMulti;
			character.LightningResist -= EquilibriumDamageMulti;
		};
		EquilibriumIceEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.FireResist += EquilibriumDamageMulti;
			character.IceResist -= EquilibriumDamageMulti;
			character.LightningResist += EquilibriumDamageMulti;
		};

		target.AddOngoingEffect(EquilibriumIceEffect);
	}	

	/// <summary>
	/// Lightning variant: raises lightning resist and lowers fire and ice resist. The OnEndEffect
	/// below reverses each change by the same amount.
	/// </summary>
	public static void OnEnemyPostTakeLightningDamage_Equilibrium(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData) {
		EffectData EquilibriumLightningEffect = new EffectData();
		Skill ParentSkill = new Skill();
		ParentSkill.SkillName = "EquilibriumLightning";
		ParentSkill.Key = "EQUILIBRIUM_LIGHTNING";
		ParentSkill.Icon = ADM.EquilibriumIcon;
		EquilibriumLightningEffect.ParentSkill = ParentSkill;
		EquilibriumLightningEffect.isDispelable = false;
		EquilibriumLightningEffect.isStackable = false;
		EquilibriumLightningEffect.shouldShowIcon = false;
		EquilibriumLightningEffect.type = EffectData.EffectType.Buff;
		EquilibriumLightningEffect.EffectIcon = EquilibriumLightningEffect.ParentSkill.Icon;
		float maxDuration = EquilibriumDuration;
		float duration = maxDuration;
		EquilibriumLightningEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { 
			duration -= deltaTime;

			if (statusIcon) {
				Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				RemainingTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1.0f);
			}

			if (duration <= 0) {
				character.RemoveOngoingEffect(EquilibriumLightningEffect, true);
			}
			return;
		};
		EquilibriumLightningEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.FireResist -= EquilibriumDamageMulti;
			character.IceResist -= EquilibriumDamageMulti;
			character.LightningResist += EquilibriumDamageMulti;
		};
		EquilibriumLightningEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
			character.FireResist += EquilibriumDamageMulti;
			character.IceResist += EquilibriumDamageMulti;
			character.LightningResist -= EquilibriumDamageMulti;
		};
		
		target.AddOngoingEffect(EquilibriumLightningEffect);
	}	

	/// <summary>
	/// Adds the full mana cost of every cast passed in to a shared static counter; the caster is
	/// not checked. When the counter reaches ManaEaterMana, it resets to zero and any overshoot is
	/// dropped. With a threshold of 100, a counter at 90 plus a 30-cost cast fires once and returns
	/// to 0, not 20.
	/// </summary>
	public static void OnCast_ManaEater(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
		OtherGameDataController.manaEaterManaCounter += skill.getTotalManaCost(false);
		if (OtherGameDataController.manaEaterManaCounter >= ManaEaterMana) {
			battleManager.spawnArtifactVFX(artifact);
			OtherGameDataController.manaEaterManaCounter = 0;
			// Each learned talent, SALVATION or BLOSSOM, is fired through skillCastFinished as if
			// the Healer had cast it. Both fire if both are learned.
			if (TalentDataController.TDM.FindTalentByKey("SALVATION").currentLevel > 0) {
				battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey("SALVATION"), battleManager.Healer);
			}
			if (TalentDataController.TDM.FindTalentByKey("BLOSSOM").currentLevel > 0) {
				battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey("BLOSSOM"), battleManager.Healer);
			}
		}
	}

	/// <summary>
	/// Adds 0.5 to LightningConversion on each call. Nothing here subtracts it back.
	/// </summary>
	public static void OnEquip_ThunderSoul(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		OtherGameDataController.LightningConversion += 0.50f;
	}

	/// <summary>
	/// Turns the part of the heal power multiplier above 1 into extra shield multiplier. A heal
	/// power multiplier of 1.3 adds 0.3. The result depends on currentHealPowerMulti at call time,
	/// so heal power bonuses must already be applied when this runs.
	/// </summary>
	public static void OnAddCurrentBonusLast_Intervention(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		float healpowerBonus = OtherGameDataController.currentHealPowerMulti - 1;
		OtherGameDataController.currentShieldDoneMulti += healpowerBonus;
	}

	public static void OnCast_Penance(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager) {
		// Both a LESSER_HEAL cast and a LEADERSHIP proc cooldown above zero are needed. Each such
		// cast cuts that cooldown by one, for example from 3 to 2.
		if (skill.Key == "LESSER_HEAL" && TalentDataController.TDM.FindTalentByKey("LEADERSHIP").procCooldownRemaining > 0) {
			battleManager.spawnArtifactVFX(artifact);
			TalentDataController.TDM.FindTalentByKey("LEADERSHIP").procCooldownRemaining -= 1;
		}
	}

	/// <summary>
	/// On a Ranger attack, the Healer pays SoulForgePercent percent of max health as physical
	/// damage that cannot be dodged or blocked. Each enemy container with a boss object then takes
	/// SoulForgePercentAmp percent of the Healer's max health as fire damage credited to DPS2. The
	/// proc is skipped when the Healer's HP fraction is already below SoulForgePercent / 100. With
	/// 1000 max health and a percent of 10, the Healer loses 100.
	/// </summary>
	public static void OnAttack_SoulForge(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Ranger) {
			if (battleManager.Healer.getHPPercentage() < SoulForgePercent / 100f) {
				return;
			}
			int predDamage = Mathf.RoundToInt(battleManager.Healer.maxHealth * (SoulForgePercent / 100f));
			// This DamageData has no DamageSource set, unlike the fire damage sent to each boss.
			DamageData dontNeedDamageData = new DamageData();
			dontNeedDamageData.element = DamageData.DamageElement.Physical;
			dontNeedDamageData.isDodgeable = false;
			dontNeedDamageData.isBlockable = false;
			dontNeedDamageData.Amount = predDamage;
			battleManager.Healer.damage(dontNeedDamageData);
			foreach (EnemyContainer enemiesContainers in battleManager.allEnemiesContainers) {
				if (enemiesContainers.BossCharacterObj != null) {
					DamageData predDamageData = new DamageData();
					predDamageData.element = DamageData.DamageElement.Fire;
					predDamageData.isDodgeable = false;
					predDamageData.isBlockable = false;
					predDamageData.DamageSource = battleManager.DPS2;
					int bloodDamage = Mathf.RoundToInt(battleManager.Healer.maxHealth * (SoulForgePercentAmp / 100f));
					predDamageData.Amount = bloodDamage;
					enemiesContainers.BossCharacterObj.damage(predDamageData);
				}
			}
		}
	}

	/// <summary>
	/// When a non-enemy casts SIPHON_LIFE, adds a permanent, stackable, non-dispelable global buff.
	/// Its stacks raise SiphonLifeBonusDamage by percent per stack, capped at AnarchyCap. The
	/// divine artifact uses AnarchyDivinePercent and the plain one uses AnarchyPercent.
	/// </summary>
	public static void OnCast_Anarchy(List<Character> characters, Artifact artifact, Character caster, List<Character> targets, Skill skill, BattleManager battleManager) {
		if (!caster.isEnemy) {
			if (skill.Key == "SIPHON_LIFE") {
				battleManager.spawnArtifactVFX(artifact);
				Skill ParentSkill = new Skill();
				ParentSkill.SkillName = "Anarchy";
				ParentSkill.Key = "ANARCHY";
				ParentSkill.useImgResourcePath = true;
				float percent = artifact.isDivine? AnarchyDivinePercent : AnarchyPercent;
				EffectData AnarchyEffect = UtilsManager.getGenericSkillEffect(ParentSkill, 
					EffectData.EffectType.Buff,
					options: new Dictionary < string, object > () {
						{UtilsManager.OPT_EFF_ISPERMANENT, true},
						{UtilsManager.OPT_EFF_TRACKSTACKSTGT, true},
						{UtilsManager.OPT_EFF_ISDISPELABLE, false},
						{UtilsManager.OPT_EFF_ISTACKABLE, true}}
				);
				AnarchyEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) { 
					// Uses the stack count at the moment the effect begins, clamped to AnarchyCap,
					// and converted from percent to fraction.
					float AnarchyBonus = effect.currentStack * percent;
					if (AnarchyBonus > AnarchyCap) {
						AnarchyBonus = AnarchyCap;
					}
					
					OtherGameDataController.SiphonLifeBonusDamage += AnarchyBonus / 100f;
				};
				// Takes out the bonus for the old stack count and adds the bonus for the new
				// count, so the shared total follows the current stacks. With 5 per stack and a
				// cap of 20, going from 3 to 4 stacks swaps 0.15 for 0.20. Going from 4 to 5 swaps
				// 0.20 for the capped 0.20, which changes nothing.
				AnarchyEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManagerInput, int oldNumOfStacks) { 
					float oldAnarchyBonus = oldNumOfStacks * percent;
					if (oldAnarchyBonus > AnarchyCap) {
						oldAnarchyBonus = AnarchyCap;
					}
					OtherGameDataController.SiphonLifeBonusDamage -= oldAnarchyBonus / 100f;
					float newAnarchyBonus = effect.currentStack * percent;
					
					if (newAnarchyBonus > AnarchyCap) {
						newAnarchyBonus = AnarchyCap;
					}
					OtherGameDataController.SiphonLifeBonusDamage += newAnarchyBonus / 100f;
				};
				AnarchyEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) { 
					// Subtracts the capped bonus for the stack count at the time the effect ends.
					// This matches what OnBeginEffect and OnStackChanged have added so far.
					float AnarchyBonus = effect.currentStack * percent;
					if (AnarchyBonus > AnarchyCap) {
						AnarchyBonus = AnarchyCap;
					}
					
					OtherGameDataController.SiphonLifeBonusDamage -= AnarchyBonus / 100f;
				};
				battleManager.addOngoingGlobalEffect(AnarchyEffect);
			}
		}
	}

	/// <summary>
	/// Adds RADIANT_HEAL to the skill list's disabled set at engage.
	/// </summary>
	public static void OnEngage_Meditation(List<Character> characters, Artifact artifact, BattleManager battleManager) {
		battleManager.SkillListUIManager.disabledSkills.Add("RADIANT_HEAL");
	}

	/// <summary>
	/// When an ally's HP changes, casts RADIANT_HEAL from the Healer once that ally drops below
	/// MeitationPercent. This happens only if the skill is bound and off cooldown. Setting
	/// cooldownRemaining before the cast makes further health changes return early until the
	/// cooldown ends.
	/// </summary>
	public static void OnHealthChange_Meditation(Character changedCharacter, Artifact artifact, BattleManager battleManagerInput) {
		if (changedCharacter.isEnemy) {
			return;
		}
		if (PlayerDataController.PDM.currentPlayerData.skillBindingInfo.Contains("RADIANT_HEAL") == false)
		return;
		if (SkillDataController.SDM.getSkillByKey("RADIANT_HEAL").cooldownRemaining > 0)
			return;
		if (changedCharacter.getHPPercentage() < MeitationPercent) {
			// Both the base cooldown and the remaining cooldown are set to MeitationCooldown, so
			// this cast uses the artifact's cooldown and not the skill's own.
			SkillDataController.SDM.getSkillByKey("RADIANT_HEAL").baseCooldownWhenUsed = MeitationCooldown;
			SkillDataController.SDM.getSkillByKey("RADIANT_HEAL").cooldownRemaining = MeitationCooldown;
			battleManagerInput.spawnArtifactVFX(artifact);
			battleManagerInput.skillCastFinished(SkillDataController.SDM.getSkillByKey("RADIANT_HEAL"), battleManagerInput.Healer);
		}
	}

	/// <summary>
	/// A Healer attack has a PurifierPercent percent chance to cast Smite through
	/// OnCast_SmiteOverride. The target is the boss object of the selected enemy container, not the
	/// attacked target, at PurifierPercentDivineLevel. The plain Purifier below does the same at
	/// PurifierLevel.
	/// </summary>
	public static void OnAttack_PurifierDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Healer) {
			if (UnityEngine.Random.value > PurifierPercent / 100f) {
				return;
			}
			battleManager.spawnArtifactVFX(artifact);
			List<Character> predTargetSmiteDivince = new List<Character>();
			predTargetSmiteDivince.Add(battleManager.getSelectedEnemyContainer().BossCharacterObj);
			SkillDataController.OnCast_SmiteOverride(battleManager.Healer, predTargetSmiteDivince, SkillDataController.SDM.getSkillByKey("SMITE"), battleManager, PurifierPercentDivineLevel, true);
		}
	}

	public static void OnAttack_Purifier(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
		if (attacker.characterType == OtherGameDataController.CharacterType.Healer) {
			if (UnityEngine.Random.value > PurifierPercent / 100f) {
				return;
			}
			battleManager.spawnArtifactVFX(artifact);
			List<Character> predTargetSmitePurifier = new List<Character>();
			predTargetSmitePurifier.Add(battleManager.getSelectedEnemyContainer().BossCharacterObj);
			SkillDataController.OnCast_SmiteOverride(battleManager.Healer, predTargetSmitePurifier, SkillDataController.SDM.getSkillByKey("SMITE"), battleManager, PurifierLevel, true);
		}
	}

	/// <summary>
	/// Adds ButcherPercentDivine / 100 to the crit damage multiplier of all four classes, unless a
	/// non-axe weapon is equipped. A value of 30 adds 0.3 to each.
	/// </summary>
	public static void OnAddCurrentBonus_ButcherDivine(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		bool isOnly1Berserker = true;
		foreach (Artifact equippedArt in PlayerDataController.PDM.getEquippedArtifacts()) {
			// Any weapon artifact that is not an axe cancels the bonus. With no weapon
			// equipped at all, the bonus still applies.
			if (equippedArt.SlotType == Artifact.ArtifactSlotType.WEAPON && equippedArt.Type != Artifact.ArtifactType.AXE) {
				isOnly1Berserker = false;
			}
		}
		if (isOnly1Berserker) {
			OtherGameDataController.baseCritDamangeMultiTank += ButcherPercentDivine/100f;
			OtherGameDataController.baseCritDamangeMultiBerzerker += ButcherPercentDivine/100f;
			OtherGameDataController.baseCritDamangeMultiRanger += ButcherPercentDivine/100f;
			OtherGameDataController.baseCritDamangeMultiHealer += ButcherPercentDivine/100f;
		}
	}

	/// <summary>
	/// Same check as the divine version, using ButcherPercent.
	/// </summary>
	public static void OnAddCurrentBonus_Butcher(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		bool isOnly1Berserker = true;
		foreach (Artifact equippedArt in PlayerDataController.PDM.getEquippedArtifacts()) {
			if (equippedArt.SlotType == Artifact.ArtifactSlotType.WEAPON && equippedArt.Type != Artifact.ArtifactType.AXE) {
				isOnly1Berserker = false;
			}
		}
		if (isOnly1Berserker) {
			OtherGameDataController.baseCritDamangeMultiTank += ButcherPercent/100f;
			OtherGameDataController.baseCritDamangeMultiBerzerker += ButcherPercent/100f;
			OtherGameDataController.baseCritDamangeMultiRanger += ButcherPercent/100f;
			OtherGameDataController.baseCritDamangeMultiHealer += ButcherPercent/100f;
		}
	}

	/// <summary>
	/// Turns StarsRecurvePercentDivine percent of the Ranger's base physical damage into flat ice
	/// damage for all four classes, rounded to the nearest integer. With 150 base physical damage
	/// and 20 percent, each gains 30. It reads basePhysicalDamageRanger at call time, so earlier
	/// physical bonuses change the result.
	/// </summary>
	public static void OnAddCurrentBonus_StarsRecurveDivine(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		int blockPow = Mathf.RoundToInt(OtherGameDataController.basePhysicalDamageRanger * StarsRecurvePercentDivine/100f);
		OtherGameDataController.baseIceDamageTank += blockPow;
		OtherGameDataController.baseIceDamageBerzerker += blockPow;
		OtherGameDataController.baseIceDamageRanger += blockPow;
		OtherGameDataController.baseIceDamageHealer += blockPow;
	}

	/// <summary>
	/// Same conversion as the divine version, using StarsRecurvePercent.
	/// </summary>
	public static void OnAddCurrentBonus_StarsRecurve(Artifact artifact, int quality, ArtifactSaveInfo saveInfo) {
		int blockPow = Mathf.RoundToInt(OtherGameDataController.basePhysicalDamageRanger * StarsRecurvePercent/100f);
		OtherGameDataController.baseIceDamageTank += blockPow;
		OtherGameDataController.baseIceDamageBerzerker += blockPow;
		OtherGameDataController.baseIceDamageRanger += blockPow;
		OtherGameDataController.baseIceDamageHealer += blockPow;
	}

	/// <summary>
	/// Adds the Inner Flame global effect, built from this artifact, at engage.
	/// </summary>
	public static void OnEngage_InnerFlame(List<Character> characters, Artifact artifact, BattleManager battleManager) {
		battleManager.addOngoingGlobalEffect(ADM.getInnerFlameEffect(artifact));
	}
}
