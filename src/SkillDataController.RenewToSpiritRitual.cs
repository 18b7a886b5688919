/*
 * Implements a group of healer skill handlers for SkillDataController: heal-over-time buffs,
 * instant and party heals, debuff and buff removal, stacking orbs that heal when they burst, and
 * two channelled skills. Each static handler either acts at once or builds an EffectData and
 * attaches delegates (OnUpdate, OnTick, OnBeginEffect, OnEndEffect, OnExpire,
 * OnCharacterPostTakeDamage) that apply a stat change on begin and undo it on end. Artifact and
 * talent checks through PlayerDataController.PDM switch modifiers on or off when a handler or
 * delegate runs. Channelled skills follow the order channel start, then casts, then channel end.
 * Shared state is kept in skill.targets, in skill.spawnedVFX (VFX destroyed at channel end) and in
 * cleansingRayEffectIncrease, which tracks Cleansing Ray's growing multiplier.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using TMPro;

public partial class SkillDataController : MonoBehaviour 
{
	/* SPECIAL SKILLS */
	public static void OnConsume_Renew(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) // PASSTHROUGH EVENT!!
	{
		// Renew builds its EffectData by hand instead of through
		// UtilsManager.getGenericSkillEffect. Its OnUpdate counts the duration down itself and
		// heals once per whole second crossed. The effect cannot be dispelled or stacked, and its
		// duration starts at the skill's full duration.
		EffectData healOverTimeEffect = new EffectData();
		healOverTimeEffect.ParentSkill = parentSkill;
		healOverTimeEffect.isDispelable = false;
		healOverTimeEffect.isStackable = false;
		healOverTimeEffect.type = EffectData.EffectType.Buff;
		healOverTimeEffect.EffectIcon = parentSkill.Icon;
		healOverTimeEffect.maxDuration = parentSkill.duration;
		healOverTimeEffect.currentDuration = healOverTimeEffect.maxDuration;
		float increasePerTick = parentSkill.BaseEffectNumber;
		// Running total of this effect's heals, held by the OnUpdate closure and added to on each
		// tick.
		int totalAmountHealed = 0;
		healOverTimeEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
		{
			// Takes the whole seconds left before this frame's time is subtracted, so a tick fires
			// whenever the floor drops. For example, 3.02 minus 0.05 leaves 2.97, the floor falls
			// from 3 to 2, and one heal fires.
			int oldTime = Mathf.FloorToInt(healOverTimeEffect.currentDuration);
			healOverTimeEffect.currentDuration -= deltaTime;
			healOverTimeEffect.leftOverDuration = healOverTimeEffect.currentDuration;
			if (statusIcon)
			{
				Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
				// The overlay fills from 0 to 1 as time runs out. With max 10 and current 7.5 the
				// fill is |0.75 - 1| = 0.25.
				RemainingTimeOverlay.fillAmount = Mathf.Abs((healOverTimeEffect.currentDuration / healOverTimeEffect.maxDuration) - 1);
			}

			if (Mathf.FloorToInt(healOverTimeEffect.currentDuration) < oldTime)
			{
				if (PlayerDataController.PDM.getTalentCurrentLevel("ABUNDANT_GROWTH") > 0)
				{
					float chance = InitalStatsDataController.ISM.ABUNDANT_GROWTH_MANA_RESTORE_CHANCE;
					float rando = UnityEngine.Random.value;
					// The roll passes when Random.value is above 1 - chance. With a chance of 0.2
					// it passes above 0.8, about one tick in five.
					if (rando > 1.0f - chance)
					{
						character.restoreMana(TalentDataController.AbundantGrowthManaRestore);
					}
				}

				// The heal is scaled again on every tick, so scaling changes made mid-effect apply
				// to later ticks.
				int addedHealAmt = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill));
				// getHPPercentage is compared after dividing by 100. A value of 30 becomes 0.3 and
				// is checked against the RECREATION threshold, which uses the consumer's HP.
				if (consumer.getHPPercentage() / 100.0f < ArtifactDataController.RecreationBonusThreshhold && PlayerDataController.PDM.isArtifactEquipped("RECREATION"))
				{
					// if healtarget is below ArtifactDataController.RecreationBonusThreshhold
					addedHealAmt = Mathf.RoundToInt(addedHealAmt * ArtifactDataController.RecreationBonusMulti);
				}
				totalAmountHealed += addedHealAmt;
				character.heal(addedHealAmt, false, true, parentSkill.Key);
				// Clears AGE with 2 as the third argument, where Spirit Ritual's tick passes 1 and
				// the other heals pass nothing.
				character.removeEffectByKey("AGE", true, 2);
				SpriteManager.SPM.SpawnVFXInterface(character, parentSkill.VFXPrefab, parentSkill.VFXTime);
			}
				
			// The tick check runs before this removal check, so the last tick still heals. Going
			// from 0.02 to -0.03 drops the floor from 0 to -1, heals, and then removes the effect
			// in the same frame.
			if (healOverTimeEffect.currentDuration <= 0)
			{
				character.RemoveOngoingEffect(healOverTimeEffect, true, true);
			}
		};
		// The Serenity variants are checked in the order N, B, I, so only the first one equipped
		// applies. The artifact value is a percent: 15 lowers damageTakenPercent by 0.15.
		// SERENITY_I also raises damageMulti by the same fraction.
		healOverTimeEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			if (PlayerDataController.PDM.isArtifactEquipped("SERENITY_N"))
			{
				
				character.damageTakenPercent -= AttributesManager.SerenityRenewDmgReduction_N / 100f;
				
			}
			else if (PlayerDataController.PDM.isArtifactEquipped("SERENITY_B"))
			{
				character.damageTakenPercent -= AttributesManager.SerenityRenewDmgReduction_B / 100f;
			}
			else if (PlayerDataController.PDM.isArtifactEquipped("SERENITY_I"))
			{
				character.damageTakenPercent -= AttributesManager.SerenityRenewDmgReduction_I / 100f;
				character.damageMulti += AttributesManager.SerenityRenewDmgReduction_I / 100f;
			}
		};
		// Undoes the begin changes by checking the artifacts again in the same order at end time.
		// The amounts match the begin change only while the same Serenity artifact is equipped.
		healOverTimeEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			if (PlayerDataController.PDM.isArtifactEquipped("SERENITY_N"))
			{

				character.damageTakenPercent += AttributesManager.SerenityRenewDmgReduction_N / 100f;

			}
			else if (PlayerDataController.PDM.isArtifactEquipped("SERENITY_B"))
			{
				character.damageTakenPercent += AttributesManager.SerenityRenewDmgReduction_B / 100f;
			}
			else if (PlayerDataController.PDM.isArtifactEquipped("SERENITY_I"))
			{
				character.damageTakenPercent += AttributesManager.SerenityRenewDmgReduction_I / 100f;
				character.damageMulti -= AttributesManager.SerenityRenewDmgReduction_I / 100f;
				
			}
		};
		// With no consumer the effect is built but never attached.
		if (consumer)
		{
			consumer.AddOngoingEffect(healOverTimeEffect);
		}
	}
	public static void OnCast_Dispel(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
		// Walks skill.targets, skips null or dead characters, and removes one debuff from each
		// remaining target.
		foreach (Character target in skill.targets)
		{
			if (target != null && target.isDead == false)
			{
				target.RemoveOneEffectByType(EffectData.EffectType.Debuff);
			}
		}
	}
	public static void OnCast_Negate(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
		// Acts only on the boss of the selected enemy container. Buff removal is skipped when that
		// boss is null.
		if (battleManager.getSelectedEnemyContainer().BossCharacterObj != null)
		{
			battleManager.getSelectedEnemyContainer().BossCharacterObj.RemoveOneEffectByType(EffectData.EffectType.Buff);
		}
		SpriteManager.SPM.SpawnVFXInterface(battleManager.getSelectedEnemyContainer().BossCharacterObj, SDM.NegateEffectPrefab, skill.VFXTime);
	}
	public static void OnCast_RadiantHeal(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
		// An enemy caster heals every enemy boss present by BaseEffectMulti times spell power,
		// rounded once. For example, 1.5 × 200 gives 300 for each boss.
		if (caster.isEnemy)
		{
			int healAmount = Mathf.RoundToInt(skill.BaseEffectMulti * caster.getPlayerSpellPowerValue());
			foreach (EnemyContainer enemy in battleManager.allEnemiesContainers)
			{
				if (enemy.BossCharacterObj != null)
				{
					enemy.BossCharacterObj.heal(healAmount);
					SpriteManager.SPM.SpawnVFXInterface(enemy.BossCharacterObj, SDM.RadiantHealEffectPrefab, 1);
				}
			}
			//Play SFX
			AudioManager.PlayOneShotAudio("CHARACTER_RADIANT_HEAL");
		}
		else
		{

			bool serpantHungerBuff = PlayerDataController.PDM.isArtifactEquipped("SERPANT_HUNGER");
			// A player caster gets one heal amount for all targets. The SERPANT_HUNGER flag is
			// passed into the scaling call.
			float totalHealAmount = OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1, serpantHungerBuff);

			// The four party slots are appended to skill.targets, which then serves as the heal
			// list.
			skill.targets.Add(battleManager.Tank);
			skill.targets.Add(battleManager.DPS1);
			skill.targets.Add(battleManager.DPS2);
			skill.targets.Add(battleManager.Healer);
			// With the ENIGMA global effect, the list is shuffled and its first two entries get
			// AMPLE_HEAL instead. They are removed from the Radiant Heal list, and ENIGMA is used
			// up afterwards.
			if (battleManager.effectExist("ENIGMA"))
			{
				Skill AMPLE_HEAL = SDM.getSkillByKey("AMPLE_HEAL");

				skill.targets.Shuffle();
				AMPLE_HEAL.targets.Add(skill.targets[0]);
				AMPLE_HEAL.targets.Add(skill.targets[1]);

				skill.targets.RemoveRange(0, 2);

				// Finishes the AMPLE_HEAL cast twice with the same two targets.
				for(int i = 0; i < 2; i++)
				{
					battleManager.skillCastFinished(AMPLE_HEAL, caster);
				}

				battleManager.removeAllGlobalEffectByKey("ENIGMA");
			}
			foreach (Character target in skill.targets)
			{
				SpriteManager.SPM.SpawnVFXInterface(target, SDM.RadiantHealEffectPrefab, 1);
				// The int cast truncates rather than rounds, so 412.9 heals for 412.
				target.heal((int)totalHealAmount, false, true, skill.Key);
				target.removeEffectByKey("AGE");

			}
			
		}

	}
	public static void OnCast_FlashHeal(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		// With no targets nothing runs, not even the cast animation.
		if (skill.targets.Count > 0)
		{
			caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
			bool serpantHungerBuff = PlayerDataController.PDM.isArtifactEquipped("SERPANT_HUNGER");
			foreach(Character target in skill.targets)
			{
				// The scaled heal is recomputed for each target rather than computed once.
				target.heal(Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1, serpantHungerBuff)), false, true, skill.Key);
				target.removeEffectByKey("AGE");
			}
		}
	}
	public static void OnCast_SpiritOrb(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
		foreach (Character target in skill.targets)
		{
			// gainSpiritOrb is an instance method, so it is reached through SDM.
			SDM.gainSpiritOrb(skill, caster, target);
		}
	}
	public void gainSpiritOrb(Skill skill, Character caster, Character target)
	{
		bool isReplicaEquipped = SocketDataController.isRuneWordEquipped(SocketDataController.Replica);
		// When the Replica rune word is equipped and the roll passes, an extra orb effect is added
		// before the normal one. The target can then gain two stacks from one cast, within the
		// stack limit set in getSpiritOrbEffect.
		if (isReplicaEquipped && UnityEngine.Random.value <= ArtifactDataController.REPLICA_SPIRIT_ORB_CHANCE)
		{
			target.AddOngoingEffect(SDM.getSpiritOrbEffect(skill, caster));
		}
		target.AddOngoingEffect(SDM.getSpiritOrbEffect(skill, caster));
	}

	/// <summary>
	/// Builds a fresh orb effect on each call, so each stack's delegates hold their own bonus
	/// values.
	/// </summary>
	private EffectData getSpiritOrbEffect(Skill skill, Character caster)
	{
		// Spirit Orb Proc
		Dictionary<string, object> optKeys = new Dictionary<string, object>();
		optKeys.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
		optKeys.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
		optKeys.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
		optKeys.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
		optKeys.Add(UtilsManager.OPT_EFF_MAXSTACK, OtherGameDataController.MAX_SPIRIT_ORB_STACK);
		optKeys.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, OtherGameDataController.SPIRIT_ORB_DURATION);
		// Create Effect
		EffectData SpiritOrbEffect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Buff, optKeys);


		// The bonuses are computed once here and held by the closures, so OnEndEffect subtracts
		// exactly what OnBeginEffect added. An EnchantedFlameStoneFireDmg of 20 adds 0.2 to
		// FireDmgMulti.
		float fireDmgBonus = (PlayerDataController.PDM.isArtifactEquipped("ENCHANTED_FLAMESTONE") ? ArtifactDataController.EnchantedFlameStoneFireDmg / 100.0f : 0.0f);
		float physNemResBonus = (PlayerDataController.PDM.isArtifactEquipped("THE_SENTRY") ? ArtifactDataController.SETNRY_PHY_NEM_RES : 0);
		
		SpiritOrbEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			character.FireDmgMulti += fireDmgBonus;
			// The single THE_SENTRY value raises both PhysicalResist and NemesisResist.
			character.PhysicalResist += physNemResBonus;
			character.NemesisResist += physNemResBonus;
		};
		SpiritOrbEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			character.FireDmgMulti -= fireDmgBonus;
			character.PhysicalResist -= physNemResBonus;
			character.NemesisResist -= physNemResBonus;
			
			// The orb state is refreshed after the stat bonuses are removed.
			character.updateSpiritOrb();
		};
		// Skill Custom Effect
		if (PlayerDataController.PDM.isArtifactEquipped("DELAYED_REDEMPTION"))
		{
			// With DELAYED_REDEMPTION the orb ignores damage and bursts only when it expires.
			SpiritOrbEffect.OnExpire += (Character character, EffectData effect, BattleManager battleManager) =>
			{
				spiritOrbExplode(skill, character, battleManager);
			};
		}
		else
		{
			// Without that artifact, the first damage taken after the orb is applied removes the
			// orb and then makes it burst. damageData is returned unchanged, so the hit itself is
			// not altered.
			SpiritOrbEffect.OnCharacterPostTakeDamage += (Character character, DamageData damageData, BattleManager battleManager) =>
			{
				character.RemoveOngoingEffect(SpiritOrbEffect, true, true);

				spiritOrbExplode(skill, character, battleManager);

				return damageData;
			};
		}

		return SpiritOrbEffect;
	}

	private void spiritOrbExplode(Skill skill, Character character, BattleManager battleManager)
	{
		float healAmount = OtherGameDataController.getScaledSkillNumber(skill);
		character.removeEffectByKey("AGE");
		// Convert.ToInt64 rounds half to even: 100.5 heals for 100 and 101.5 heals for 102.
		character.heal(Convert.ToInt64(healAmount), false, true, skill.Key);

		if (PlayerDataController.PDM.isArtifactEquipped("BURNING_SOUL") || PlayerDataController.PDM.isArtifactEquipped("BURNING_SOUL_DIVINE"))
		{
			// loop through all player characters
			foreach (Character character2 in battleManager.currentCharacters)
			{
				// When both Burning Soul artifacts are equipped, the divine one's data is used.
				// Each current party character gets its own effect.
				character2.AddOngoingEffect(ArtifactDataController.getBurningSoulEffect(PlayerDataController.PDM.isArtifactEquipped("BURNING_SOUL_DIVINE") ? ArtifactDataController.ADM.getArtifactByKey("BURNING_SOUL_DIVINE") : ArtifactDataController.ADM.getArtifactByKey("BURNING_SOUL")));
			}// end of foreach
		}
		int frozenTouchTalentUnlocked = PlayerDataController.PDM.getTalentCurrentLevel("FROZEN_TOUCH");
		if (frozenTouchTalentUnlocked > 0)
		{
			// With FROZEN_TOUCH at level 1 or higher, every enemy container with a boss gets the
			// frozen sphere effect.
			foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
			{
				if (enemyContainer.BossCharacterObj != null)
				{
					// FROZEN_TOUCH. Your Spirit Orb's heal will additionally produce x ICE damage on all enemies when exploding
					enemyContainer.BossCharacterObj.AddOngoingEffect(TalentDataController.getFrozneSphereEffect());
				}
			}
		}
	}
	public static void OnCast_Rejuvenate(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		// An infinite-channel cast applies one tick of mana and NEW_SPRING healing directly. Any
		// other cast installs a timed global effect that ticks through OnTick.
		if (skill.isInfintieChannel == true)
		{
			onTickRejuvenate(skill, battleManager);
		}
		else
		{
			caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
			battleManager.addOngoingGlobalEffect(SDM.getRejuvenateEffect(skill));
		}
	}


	public static void OnChannelStart_Rejuvenate(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetBool("isChanneling", true);

		// The channel VFX is created under the healer model's parent, then moved onto the staff
		// tip at depth 100.
		GameObject skillVFXInstance = Instantiate(SDM.CleasningRayPrefabStart, battleManager.Healer.characterModel.transform.parent.transform);

		Transform rayTip = battleManager.Healer.characterModel.transform.Find("SpriteContainer").Find("TipOfStaff");
		skillVFXInstance.transform.SetParent(rayTip);

		Vector3 startRayPos = new Vector3(rayTip.position.x, rayTip.position.y, 100);
		skillVFXInstance.transform.position = startRayPos;

		// The channel version is permanent and has no OnTick. Mana comes from OnCast_Rejuvenate
		// calls, and the effect stays until OnChannelEnd_Rejuvenate removes it by key.
		battleManager.addOngoingGlobalEffect(SDM.getRejuvenateEffect(skill, true, false));

		skill.spawnedVFX.Add(skillVFXInstance);
	}
	public static void OnChannelEnd_Rejuvenate(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetBool("isChanneling", false);

		// Removes every global effect keyed REJUVENATE, which is how the permanent channel effect
		// is cleared.
		battleManager.removeAllGlobalEffectByKey("REJUVENATE");

		foreach (GameObject ray in skill.spawnedVFX)
		{
			Destroy(ray);
		}
	}
	/// <summary>
	/// Rounds the scaled base number, then adds the NEW_SPRING level times NEW_SPRING_MANA_GAIN. A
	/// base of 10.4 rounds to 10; with level 2 and a gain of 3 the result is 16. skillLevelOverride
	/// defaults to -1 and is passed on to the scaling call.
	/// </summary>
	public static int getRejuvenateManaGain(Skill parentSkill, int skillLevelOverride = -1)
	{
		// calculate after skill level
		return Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(parentSkill, false, skillLevelOverride)) + PlayerDataController.PDM.getTalentCurrentLevel("NEW_SPRING") * TalentDataController.NEW_SPRING_MANA_GAIN;
	}
	public static void onTickRejuvenate(Skill skill, BattleManager battleManager)
	{
		int manaGainPerSec = getRejuvenateManaGain(skill);
		// calculate NEW_SPRING
		if (PlayerDataController.PDM.getTalentCurrentLevel("NEW_SPRING") > 0)
		{
			// Each of the four party slots is healed by current heal power times level times
			// NEW_SPRING_HEAL_TICK, rounded separately. For example, 500 × (2 × 0.05) = 50.
			float HealMultiPerSecOnTick = PlayerDataController.PDM.getTalentCurrentLevel("NEW_SPRING") * TalentDataController.NEW_SPRING_HEAL_TICK;
			int healPower = OtherGameDataController.getCurrentHealPower();
			battleManager.Tank.heal(Mathf.RoundToInt(healPower * HealMultiPerSecOnTick));
			battleManager.DPS1.heal(Mathf.RoundToInt(healPower * HealMultiPerSecOnTick));
			battleManager.DPS2.heal(Mathf.RoundToInt(healPower * HealMultiPerSecOnTick));
			battleManager.Healer.heal(Mathf.RoundToInt(healPower * HealMultiPerSecOnTick));
			// NEW_SPRING heals every party member based on the current heal power on every tick
		}

		battleManager.ManaManager.addMana(manaGainPerSec, true);
	}
	/// <summary>
	/// Returns a dispelable, non-stackable global buff. isPermanent and onTick choose between the
	/// timed cast form and the channel form.
	/// </summary>
	public EffectData getRejuvenateEffect(Skill parentSkill, bool isPermanent = false, bool onTick = true)
	{
		// REJUVENATE is permanent so that the effect doesnt get cleared after duration ends, but before the channel ends.
		
		Dictionary<string, object> optKeys = new Dictionary<string, object>();
		optKeys.Add(UtilsManager.OPT_EFF_ISPERMANENT, isPermanent);
		optKeys.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
		optKeys.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
		optKeys.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
		EffectData effRejuvenate = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, optKeys);
		if (onTick == true)
		{
			effRejuvenate.OnTick += (Character character, EffectData effect, BattleManager battleManager) =>
			{
				onTickRejuvenate(parentSkill, battleManager);
			};
		}
		
		effRejuvenate.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			// SPRINTER_OF_THE_FOREST
			if (PlayerDataController.PDM.isArtifactEquipped("SPRINTER_OF_THE_FOREST"))
			{
				foreach (Character character2 in battleManager.currentCharacters)
				{
					// OnEndEffect passes the negated dodge value that OnBeginEffect passes here,
					// for each current character.
					OtherGameDataController.setCurrentDodgeChanceByChar(character2.characterType, ArtifactDataController.SPRINTER_OF_THE_FOREST_DODGE);
				}
			}
			// Add FROST_BITE DA;MAGE
			if (PlayerDataController.PDM.getTalentCurrentLevel("FROST_BITE") > 0)
			{
				foreach (Character character2 in battleManager.currentCharacters)
				{
					// FROST_BITE adds flat ice damage and base ice multiplier to every current
					// character. OnEndEffect subtracts the same amounts from whoever is in
					// currentCharacters at that time.
					character2.baseIceDamage += InitalStatsDataController.ISM.FROST_BITE_REJUVENATE_DMG;
					character2.baseIceDmgMulti += TalentDataController.FrostBitePercentageBaseDmg;
				}
			}
			GameObject skillVFXInstance = Instantiate(SDM.RejuvenateEffectPrefab, battleManager.Healer.characterModel.transform);
			// The VFX instance is tracked in the effect's VFXs list.
			effect.VFXs.Add(skillVFXInstance);
		};
		effRejuvenate.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			// SPRINTER_OF_THE_FOREST
			if (PlayerDataController.PDM.isArtifactEquipped("SPRINTER_OF_THE_FOREST"))
			{
				foreach (Character character2 in battleManager.currentCharacters)
				{
					OtherGameDataController.setCurrentDodgeChanceByChar(character2.characterType, -ArtifactDataController.SPRINTER_OF_THE_FOREST_DODGE);
				}
			}
			// Remove FROST_BITE DA;MAGE
			if (PlayerDataController.PDM.getTalentCurrentLevel("FROST_BITE") > 0)
			{
				foreach (Character character2 in battleManager.currentCharacters)
				{
					character2.baseIceDamage -= InitalStatsDataController.ISM.FROST_BITE_REJUVENATE_DMG;
					character2.baseIceDmgMulti -= TalentDataController.FrostBitePercentageBaseDmg;
				}
			}
		};
		return effRejuvenate;
	}


	public static void OnCast_CleasningRay(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!
	{
		// Heal targets are the selected party character, plus the selected enemy container's boss
		// when that boss is friendly.
		List<Character> healTargets = new List<Character> { battleManager.currentSelectedCharacter };
		EnemyContainer currentBossEnemy = battleManager.getSelectedEnemyContainer();
		// focus on alliances
		if (currentBossEnemy != null &&
			currentBossEnemy.BossObj != null &&
			currentBossEnemy.BossObj.isFriendly == true)
		{
			healTargets.Add(currentBossEnemy.BossCharacterObj);
		}

		// begin cleansing ray logic
		foreach (Character target in healTargets)
		{
			// The amount is scaled before the null check, so it includes the current
			// EffectNumberMulit growth from earlier calls.
			int totalHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill));
			if (target == null || target.characterModel == null)
				continue;
			// SELFLESSNESS
			if (PlayerDataController.PDM.isArtifactEquipped("SELFLESSNESS") && target.characterType == OtherGameDataController.CharacterType.Healer)
			{
				// SELFLESSNESS changes the heal only for a target whose character type is Healer.
				totalHealAmount = Mathf.RoundToInt(totalHealAmount * ArtifactDataController.SELFLESSNESS_CLEANSING_RAY_RATIO);
			}

			// Calculate SOUL_CONDUIT
			int soulConduitLevel = PlayerDataController.PDM.getTalentCurrentLevel("SOUL_CONDUIT");
			if (soulConduitLevel > 0)
			{
				// With SOUL_CONDUIT the target takes ice damage instead of a heal, equal to
				// maxHealth times SOUL_CONDUIT_HP_DMG. For example, 2000 × 0.05 = 100. The damage
				// cannot be blocked or dodged, and AGE is not removed.
				int dmg = Mathf.RoundToInt(target.maxHealth * TalentDataController.SOUL_CONDUIT_HP_DMG);
				DamageData damage = new DamageData
					{
						element = DamageData.DamageElement.Ice,
						isBlockable = false,
						isDodgeable = false,
						Amount = dmg
					};
				target.damage(damage, true);
			}
			else
			{
				target.heal(totalHealAmount, false, true, skill.Key);
				target.removeEffectByKey("AGE");
			}
		}
		// Each call adds one step to both the tracker and the skill's multiplier while the tracker
		// is below the max. With max 1.0 and step 0.3 the tracker goes 0.3, 0.6, 0.9, 1.2 and then
		// stops, so it can end up to one step above the max.
		if (cleansingRayEffectIncrease < CLEANSING_RAY_EFF_MAX)
		{
			// Cleansing Ray progression
			cleansingRayEffectIncrease += CLEANSING_RAY_EFF_PER_SEC;
			skill.EffectNumberMulit += CLEANSING_RAY_EFF_PER_SEC;
		}
		// SELFLESSNESS dmg back
		if (PlayerDataController.PDM.isArtifactEquipped("SELFLESSNESS"))
		{
			// SELFLESSNESS costs the caster maxHealth times the ratio in HP on every call,
			// whatever the targets.
			caster.removeHP(Convert.ToInt64(caster.maxHealth * ArtifactDataController.SELFLESSNESS_HEALTH_RATIO));
		}
	}
	public static void OnChannelStart_CleasningRay(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetBool("isChanneling", true);
		
		// Builds the same target list as OnCast_CleasningRay.
		List<Character> healTargets = new List<Character> { battleManager.currentSelectedCharacter };
		EnemyContainer currentBossEnemy = battleManager.getSelectedEnemyContainer();
		// focus on alliances
		if (currentBossEnemy != null &&
			currentBossEnemy.BossObj != null &&
			currentBossEnemy.BossObj.isFriendly == true)
		{
			healTargets.Add(currentBossEnemy.BossCharacterObj);
		}

		// A single start VFX is created and moved onto the staff tip. Each target then gets its
		// own beam and end VFX.
		GameObject rayStart = Instantiate(SDM.CleasningRayPrefabStart, battleManager.Healer.characterModel.transform.parent.transform);
		
		Transform rayTip = battleManager.Healer.characterModel.transform.Find("SpriteContainer").Find("TipOfStaff");
		rayStart.transform.SetParent(rayTip);
		foreach (Character target in healTargets)
		{
			if (target == null || target.characterModel == null)
				continue;
			GameObject rayBeam = Instantiate(SDM.CleasningRayPrefabBeam, battleManager.Healer.characterModel.transform.parent.transform);
			GameObject rayEnd = Instantiate(SDM.CleasningRayPrefabEnd, battleManager.Healer.characterModel.transform.parent.transform);
			Vector3 startRayPos = new Vector3(rayTip.position.x, rayTip.position.y, 100);

			float rayTargetY = target.characterModel.transform.position.y;
			// For a friendly boss target, the end point is raised by one unit.
			if (target.BossObj != null && target.BossObj.isFriendly == true)
			{
				// physically wrong but who cares
				rayTargetY = rayTargetY + 1;
			}
			Vector3 endRayPos = new Vector3(target.characterModel.transform.position.x, rayTargetY, target.characterModel.transform.position.z);

			Vector3[] registreePosition = {
					new Vector3(startRayPos.x, startRayPos.y, 100),
					new Vector3(endRayPos.x, endRayPos.y, 100)
				};

			rayStart.transform.position = startRayPos;
			rayEnd.transform.position = endRayPos;
			// LaserLine is given transforms rather than fixed points, so the beam follows the
			// staff tip and the target.
			rayBeam.GetComponent<LaserLine>().rayStart = rayTip.transform;
			rayBeam.GetComponent<LaserLine>().rayEnd = target.characterModel.transform.transform;

			// Store Reference of an active skill for GC
			skill.spawnedVFX.Add(rayStart);
			skill.spawnedVFX.Add(rayBeam);
			skill.spawnedVFX.Add(rayEnd);
		}
		// A new channel subtracts the growth built up by earlier casts and resets the tracker, so
		// the multiplier starts each channel from its base value.
		if (cleansingRayEffectIncrease != 0)
		{
			skill.EffectNumberMulit -= cleansingRayEffectIncrease;
			cleansingRayEffectIncrease = 0;
		}
	}
	public static void OnChannelEnd_CleasningRay(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!!
	{
		caster.characterModel.GetComponent<Animator>().SetBool("isChanneling", false);

		// Destroys every VFX object recorded in skill.spawnedVFX during channel start.
		foreach (GameObject ray in skill.spawnedVFX)
		{
			Destroy(ray);
		}
	}


	public static void OnCast_SpiritRitual(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer) // PASSTHROUGH EVENT!
	{
		caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
		// Uses the targets argument and creates a separate effect for each target.
		foreach (Character target in targets)
		{
			target.AddOngoingEffect(getSpiritRitualEffect(skill, target));
		}
	}

	public static float getSpiritRitualDuration()
	{
		// The duration comes from a talent constant and does not scale with the skill.
		return TalentDataController.SpiritRitualDuration;
	}

	public static EffectData getSpiritRitualEffect(Skill parentSkill, Character target)
	{
		// Both heal amounts are scaled once, when the effect is built. The end heal passes true as
		// the fourth scaling argument.
		float defaultOverTimeAmount = OtherGameDataController.getScaledSkillNumber(parentSkill);
		float defaultEndAmount = OtherGameDataController.getScaledSkillNumber(parentSkill, false, 0, true);
		// The percent value becomes a fraction: level 3 with an increase of 5 gives 0.15 extra
		// healing received.
		float healingReceiveIncrease = PlayerDataController.PDM.getTalentCurrentLevel("SPIRIT_RITUAL") * TalentDataController.SpiritConnectionSpiritRitualHealingTakenIncrease / 100.0f;
		float spiritRitualDuration = getSpiritRitualDuration();
		// Create Generic Data
		Dictionary<string, object> optKeys = new Dictionary<string, object>();
		optKeys.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
		optKeys.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
		optKeys.Add(UtilsManager.OPT_EFF_MAXSTACK, OtherGameDataController.SPIRIT_RITUAL_MAX_STACK);
		optKeys.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, spiritRitualDuration);
		optKeys.Add(UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_SPIRIT_RITUAL_ONGOING);
		optKeys.Add(UtilsManager.OPT_EFF_VFX_END, SpriteManager.SPM.VFX_SPIRIT_RITUAL_END);
		optKeys.Add(UtilsManager.OPT_EFF_SFX_END, "CHARACTER_SPIRIT_RITUAL_END");
		// Create Effect
		EffectData spiritRitualEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, optKeys);
		// Skill Custom Effect
		spiritRitualEffect.OnTick += (Character character, EffectData effect, BattleManager battleManager) =>
		{
			// On each tick the RECREATION bonus depends on the HP of the character holding the
			// effect.
			float current_amount = defaultOverTimeAmount;
			// check HP
			if (character.getHPPercentage() / 100.0f < ArtifactDataController.RecreationBonusThreshhold && PlayerDataController.PDM.isArtifactEquipped("RECREATION"))
			{
				// if healtarget is below ArtifactDataController.RecreationBonusThreshhold
				current_amount = current_amount * ArtifactDataController.RecreationBonusMulti;
			}
			character.heal(Mathf.RoundToInt(current_amount), false, true, parentSkill.Key);
			// When NEW_SPRING_REJUVENATE_CD_REDUCTION is positive, every tick of every stack
			// lowers REJUVENATE's cooldown by that amount.
			if (InitalStatsDataController.ISM.NEW_SPRING_REJUVENATE_CD_REDUCTION > 0)
			{
				battleManager.SkillListUIManager.reduceSkillCooldown(SDM.getSkillByKey("REJUVENATE"), InitalStatsDataController.ISM.NEW_SPRING_REJUVENATE_CD_REDUCTION);
			}

			character.removeEffectByKey("AGE", true, 1);
		};
		spiritRitualEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			character.healReceivePercent += healingReceiveIncrease;
		};
		spiritRitualEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
		{
			// Clean end
			character.healReceivePercent -= healingReceiveIncrease;
			// The end heal uses the stored end amount, with the same RECREATION check as the tick.
			float current_amount = defaultEndAmount;
			// check HP
			if (character.getHPPercentage() / 100.0f < ArtifactDataController.RecreationBonusThreshhold && PlayerDataController.PDM.isArtifactEquipped("RECREATION"))
			{
				// if healtarget is below ArtifactDataController.RecreationBonusThreshhold
				current_amount = current_amount * ArtifactDataController.RecreationBonusMulti;
			}
			character.heal(Mathf.RoundToInt(current_amount), false, true, parentSkill.Key);
			character.removeEffectByKey("AGE", true, 2);

			if (PlayerDataController.PDM.getTalentCurrentLevel("RENEWING_MIST") > 0)
			{
				// Renewing MIST check
				if (UnityEngine.Random.value <= InitalStatsDataController.ISM.RENEWING_MIST_CHANCE)
				{
					// With RENEWING_MIST, a passing roll adds a fresh effect built by a recursive
					// call. The new effect recomputes its amounts and can chain again when it
					// ends.
					character.AddOngoingEffect(getSpiritRitualEffect(parentSkill, character));
				}
			}
		};
		return spiritRitualEffect;
	}
	public static float getNatureGiftDruation(Skill skill)
	{
		// INNER_PEACE doubles the duration, so 6 becomes 12.
		if (PlayerDataController.PDM.isArtifactEquipped("INNER_PEACE"))
		{
			return skill.duration * 2;
		}
		else
		{
			return skill.duration;
		}
	}
}
