/*
 * Static handlers for boss and enemy skills, in two kinds: OnCast_ methods run the visible part of
 * a cast (animator trigger, sound, VFX) and then deal damage directly, go through the shared
 * BEHAVIOUR_ helpers, or pass each target to parentSkill.Consume with the boss as caster.
 * OnConsume_ methods build an EffectData, mostly through UtilsManager.getGenericSkillEffect,
 * attach lambdas to its lifecycle events and add it to the consumer. The lambdas capture
 * parentSkill and caster, so damage and heal amounts are worked out when the event fires, using
 * the caster's spell power at that moment. Two kinds of state outlive a single call:
 * battleManager.AllCurrentSkillPrefabs links the Poison Cloud start and cast, and the static
 * OtherGameDataController.currentHealingDoneMulti is changed by Infection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour {

	#pragma warning disable CS1591

	/*CULL THE WEAK SKILLS*/
	public static void OnConsume_CULL_THE_WEAK(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
		// The integer is cast to EffectData.EffectType below; the existing tag marks this value as
		// the debuff kind, matching the explicit Debuff used for Poison Arrow.
		int effectTypeInt = 1; /*DEBUFF*/
		Dictionary<string, object> effectOpts = new Dictionary<string, object>{
			{ UtilsManager.OPT_EFF_ISPERMANENT, false }, /*Permanent*/
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE, false },
			{ UtilsManager.OPT_EFF_ISTACKABLE, false },
			{ UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_FEAR_TWO" },
			{ UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DANGER },
			{ UtilsManager.OPT_EFF_VFX_EXPIRE, SpriteManager.SPM.VFX_BLACK_SPHERE_EXPLOSION },
			{ UtilsManager.OPT_EFF_SFX_EXPIRE, "ENEMY_IMPACT_SHADOW_SHORT_TWO" }
		};
		// Not dispelable and not stackable, so in the code shown the effect ends by expiring, by
		// healing to full, or by removing itself when the bearer is already dead.
		EffectData CulltheWeakEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)effectTypeInt, effectOpts);
		// On expiry the bearer takes Nemesis damage that cannot be blocked or dodged, so neither
		// defensive roll can reduce it.
		CulltheWeakEffect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager) {
            DamageData damageData = new DamageData();
			damageData.element = DamageData.DamageElement.Nemesis;
			damageData.isBlockable = false;
			damageData.isDodgeable = false;
			// The amount is the skill's flat base plus the caster's spell power scaled by a fixed
			// factor and rounded to an int; the flat base is added after rounding.
			damageData.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt((caster.getPlayerSpellPowerValue() * 99999f));
			character.damage(damageData);
		};
		// A consumer that is already dead drops the effect at once. Removing it then runs the end
		// handler, which clears a stun that was never set.
		CulltheWeakEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			if(character.isDead){
				character.RemoveOngoingEffect(CulltheWeakEffect, true, true);
			}else{
				character.isStunned = true;
				// Health is set, not reduced: with maxHealth 500 it becomes 300 whatever it was
				// before, so a target that was below 60% is raised to 60%.
				character.currentHealth = Mathf.RoundToInt(character.maxHealth * 0.6f);
			}
		};
		// Only the stun is undone here; the health that was set at the start stays as it is.
		CulltheWeakEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			character.isStunned = false;
		};
		CulltheWeakEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

		};
		// Players escape by being healed back to full; enemies never meet this check, so on them
		// the effect lasts until it expires.
		CulltheWeakEffect.OnHealthChange += delegate (Character character, BattleManager battleManager) {
			if(!character.isEnemy && character.currentHealth >= character.maxHealth){
				character.RemoveOngoingEffect(CulltheWeakEffect, true, true);
			}
		};
		if(consumer){
			consumer.AddOngoingEffect(CulltheWeakEffect);
		}
	}

	/*ELEMENTAL SHOT SKILLS*/
	public static void OnCast_ELEMENTAL_SHOT(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManagerInput, EnemyContainer bossContainer){
		// The sound plays once per cast, not once for each target.
		AudioManager.PlayOneShotAudio("ENEMY_IMPACT_ARROW_BIG");

		// The loop goes over parentSkill.targets and not over the targets parameter.
		foreach(Character target in parentSkill.targets){
			DamageData damageData = new DamageData();
			// A random element is rolled for each target, so targets hit by one cast can take
			// different elements.
			damageData.element = DamageData.getRandomElement();
			damageData.isBlockable = false;
			damageData.isDodgeable = false;
			damageData.causeShake = true;
			damageData.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
			target.damage(damageData);

			// Fire is the default impact VFX, so any element other than Ice or Lightning also
			// shows the fire explosion.
			GameObject vfxPrefab = SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_FIRE;

			if(damageData.element == DamageData.DamageElement.Ice){
				vfxPrefab = SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_ICE;
			}else if(damageData.element == DamageData.DamageElement.Lightning){
				vfxPrefab = SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_LIGHTNING;
			}

			SpriteManager.SPM.SpawnVFXInterface(target, vfxPrefab, 0.8f);
		}
	}

	/*SUFFOCATION ARROW SKILLS*/
	public static void OnCast_SUFFOCATION_ARROW(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManagerInput, EnemyContainer bossContainer){
		// Each target gets its own EffectData from the factory below, so adding, ending or
		// dispelling it on one target does not touch the others.
		foreach(Character target in targets){
			target.AddOngoingEffect(getSuffocationArrowEffect(parentSkill));
		}
	}

	/// <summary>
	/// Builds a dispelable, non-stackable debuff whose begin and end handlers are a matched pair
	/// that set and clear the stun and healing flags.
	/// </summary>
	public static EffectData getSuffocationArrowEffect(Skill parentSkill){
		int effectTypeInt = 1; /*DEBUFF*/
		Dictionary<string, object> effectOpts = new Dictionary<string, object>{
			{ UtilsManager.OPT_EFF_ISPERMANENT, false }, /*Permanent*/
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE, true },
			{ UtilsManager.OPT_EFF_ISTACKABLE, false },
		};
		EffectData SuffocationArrowEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)effectTypeInt, effectOpts);
		SuffocationArrowEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			// This stun also blocks healing, and OnEndEffect (which a dispel runs too) allows it
			// again.
			character.isStunned = true;
			character.canBeHealed = false;
		};
		// End is the only place here where healing is allowed again, so a path that removes the
		// effect without running this handler leaves canBeHealed false.
		SuffocationArrowEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.isStunned = false;
			character.canBeHealed = true;
		};
		return SuffocationArrowEffect;
	}

	/*POISON ARROW SKILLS*/
	public static void OnCast_POISON_ARROW(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManagerInput, EnemyContainer bossContainer){
		// Damage is applied first and effects second, both to the same targets list; the empty
		// dictionary means no extra damage options are passed.
		BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManagerInput, new Dictionary<string, object>());
		BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManagerInput, 100.0f);
	}

	/*POISON ARROW SKILLS*/
	public static void OnConsume_POISON_ARROW(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
		// Built by hand rather than through getGenericSkillEffect, so only the fields set here are
		// configured. It is stackable and dispelable.
		EffectData PoisonArrowEffect = new EffectData();
		PoisonArrowEffect.ParentSkill = parentSkill;
		PoisonArrowEffect.isDispelable = true;
		PoisonArrowEffect.isStackable = true;
		PoisonArrowEffect.type = EffectData.EffectType.Debuff;
		PoisonArrowEffect.EffectIcon = parentSkill.Icon;

		// This copy of the skill's duration is captured by the OnUpdate lambda and counts down for
		// this effect instance alone, so each stack has its own timer.
		float duration = parentSkill.duration;
		PoisonArrowEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
			// The timer is the whole-second value before this frame's deltaTime is taken away;
			// damage fires whenever the countdown crosses a whole-second boundary.
			int timer = Mathf.FloorToInt(duration);
            duration -= deltaTime;
			// Example with duration 2.5 and small frames: it crosses 2.0, 1.0 and 0.0, giving
			// three hits. Starting at exactly 3.0, the first frame already drops the floor from 3
			// to 2, so four hits happen.
			if(Mathf.FloorToInt(duration) < timer) {
				DamageData damageData = new DamageData();
				damageData.element = DamageData.DamageElement.Nemesis;
				damageData.isBlockable = false;
				damageData.isDodgeable = false;
				// Unlike most skills here, no flat BaseEffectNumber is added: each hit is only
				// spell power times BaseEffectMulti, rounded.
				damageData.Amount = Mathf.RoundToInt(parentSkill.BaseEffectMulti * caster.getPlayerSpellPowerValue());
				character.damage(damageData);
			}

			// Checked after the damage step, so the hit that crosses zero still lands on the frame
			// the effect removes itself.
			if(duration <= 0){
				character.RemoveOngoingEffect(PoisonArrowEffect, true, true);
			}
		};
		// The begin, end, dispel and health-change handlers are attached but empty; any behaviour
		// beyond the periodic damage in OnUpdate must be added inside them.
		PoisonArrowEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

		};
		PoisonArrowEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

		};
		PoisonArrowEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

		};
		PoisonArrowEffect.OnHealthChange += delegate (Character character, BattleManager battleManager) {

		};
		if(consumer){
			consumer.AddOngoingEffect(PoisonArrowEffect);
		}
	}

	/*POISON CLOUD SKILLS*/
	public static void OnCastStart_PoisonCloud(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		// Runs at cast start: one cloud per target, parented under that target's ParticleContainer
		// so it follows the character model.
		foreach(Character target in targets){
			GameObject PoisonCloudPrefabObj = Instantiate(SDM.PoisonCloudPrefab, target.characterModel.GetComponent<CharacterManager>().ParticleContainer.transform);
			PoisonCloudPrefabObj.transform.localPosition = new Vector3(PoisonCloudPrefabObj.transform.localPosition.x, PoisonCloudPrefabObj.transform.localPosition.y, PoisonCloudPrefabObj.transform.localPosition.z);
			// The cloud component is given its caster, target and skill before SetActive, so they
			// are already set when the object becomes active.
			PoisonCloudPrefabObj.GetComponent<PoisonCloud>().caster = caster;
			PoisonCloudPrefabObj.GetComponent<PoisonCloud>().target = target;
			PoisonCloudPrefabObj.GetComponent<PoisonCloud>().skill = parentSkill;
			PoisonCloudPrefabObj.SetActive(true);
			// Registering the cloud here is what lets OnCast_PoisonCloud find and detonate it
			// later.
			battleManager.AllCurrentSkillPrefabs.Add(PoisonCloudPrefabObj);
		}
	}

	/// <summary>
	/// Detonates every PoisonCloud in AllCurrentSkillPrefabs, including clouds not tied to this
	/// cast's targets list.
	/// </summary>
	public static void OnCast_PoisonCloud(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
		AudioManager.PlayOneShotAudio("ENEMY_VENOM_MEDIUM");

		// The loop runs backwards because entries are removed during it; going forwards would skip
		// the element after each removal.
		for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0 ; i--){
			GameObject skillPrefab = battleManager.AllCurrentSkillPrefabs[i];

			// Prefabs without a PoisonCloud component are left in the list for whatever registered
			// them.
			if(skillPrefab.GetComponent<PoisonCloud>() != null){
				skillPrefab.GetComponent<PoisonCloud>().detonate();
				battleManager.AllCurrentSkillPrefabs.Remove(skillPrefab);
			}
		}
	}

	/*CRUSH SKILLS*/
	public static void OnCast_Crush(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManagerInput, EnemyContainer bossContainer){
		// Effects go on before the animation and the damage, so they are already present when the
		// hit lands.
		BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManagerInput, 100.0f);
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

		BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManagerInput, new Dictionary<string, object>{
			{ OPT_DMG_ISNOTICIBALE, true },
			{ OPT_DMG_CHARACTERSHAKE, true },
			{ OPT_DMG_SCREENSHAKE, true},
			{ OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL },
			{ OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_PUNCH"},
			{ OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT }
		});
	}

	/*IMPAIR SKILLS*/
	public static void OnCast_Impair(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		// All of Impair's gameplay comes from the effect added through
		// BEHAVIOUR_affectTargetsWithEffects; this method itself only adds the animation.
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
		BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100.0f);
	}

	/*IMPAIR SKILLS*/
	public static void OnConsume_Impair(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
		int effectTypeInt = 1; /*DEBUFF*/
		Dictionary<string, object> effectOpts = new Dictionary<string, object>{
			{ UtilsManager.OPT_EFF_ISPERMANENT, true }, /*Permanent*/
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE, false },
			{ UtilsManager.OPT_EFF_ISTACKABLE, false },
			{ UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_HEAL_BOSS" },
			{ UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_HEAL_THREE" },
			{ UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DANGER_GREEN }
		};
		// Permanent and not dispelable, so within the code shown the player's way out is the
		// full-health check in OnHealthChange.
		EffectData ImpairEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)effectTypeInt, effectOpts);
		// Each tick heals only the boss whose character is this effect's caster. Example:
		// maxHealth 20000 with BaseEffectMulti 0.02 heals 400 per tick.
		ImpairEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager) {
			foreach(EnemyContainer enemyContainer in battleManager.allEnemiesContainers){
				if(enemyContainer.BossCharacterObj && enemyContainer.BossCharacterObj == caster){
					enemyContainer.BossCharacterObj.heal(Mathf.RoundToInt(enemyContainer.BossCharacterObj.maxHealth * parentSkill.BaseEffectMulti));
					SpriteManager.SPM.SpawnVFXInterface(enemyContainer.BossCharacterObj, SpriteManager.SPM.VFX_COMMON_BOSS_HEAL_GREEN_SMALL, 0.8f, null);
				}
			}
		};
		// As with Cull the Weak, health is set and not reduced: with maxHealth 250 the bearer is
		// put at 100 and stunned.
		ImpairEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			character.isStunned = true;
			character.currentHealth = Mathf.RoundToInt(character.maxHealth * 0.4f);
		};
		ImpairEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			character.isStunned = false;
		};
		// Enemies are excluded, so an enemy with this effect keeps it even at full health.
		ImpairEffect.OnHealthChange += delegate (Character character, BattleManager battleManager) {
			if(!character.isEnemy && character.currentHealth >= character.maxHealth){
				character.RemoveOngoingEffect(ImpairEffect, true, true);
			}
		};
		if(consumer){
			consumer.AddOngoingEffect(ImpairEffect);
		}
	}

	/*HEMORRHAGE SKILLS*/
	public static void OnCast_Hemorrhage(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
		AudioManager.PlayOneShotAudio("ENEMY_SWORD_SHARPEN");

		// The slash VFX plays on every target, dead or alive, but only living targets are
		// consumed, with the boss as caster.
		foreach(Character target in parentSkill.targets){
			SpriteManager.SPM.SpawnVFXInterface(target, SpriteManager.SPM.VFX_COMMON_SLASH_YELLOW_TWO, 1.2f);

			if(!target.isDead){
				parentSkill.Consume(target, bossContainer.BossCharacterObj);
			}
		}
	}

	/*HEMORRHAGE SKILLS*/
	public static void OnConsume_Hemorrhage(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
		int effectTypeInt = 1; /*DEBUFF*/
		Dictionary<string, object> effectOpts = new Dictionary<string, object>{
			{ UtilsManager.OPT_EFF_ISPERMANENT, false }, /*Permanent*/
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE, true },
			{ UtilsManager.OPT_EFF_ISTACKABLE, true },
			{ UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_BLOOD_SPLAT" },
			{ UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_COMMON_BLEED_TICK }
		};
		// Dispelable and stackable; each application adds its own tick handler, which is built
		// from the same captured skill and caster.
		EffectData HemorrhageEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)effectTypeInt, effectOpts);
		HemorrhageEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager) {
            DamageData damageData = new DamageData();
			damageData.element = DamageData.DamageElement.Nemesis;
			// Example: base 10, spell power 50 and multi 0.4 give 10 + 20 = 30 per tick. Block and
			// dodge flags are left at their DamageData defaults.
			damageData.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
			character.damage(damageData);
		};
		if(consumer){
			consumer.AddOngoingEffect(HemorrhageEffect);
		}
	}

	/*INFECTION SKILLS*/
	public static void OnCast_Infection(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

		// Dead targets are skipped, so they get no Infection effect.
		foreach(Character target in parentSkill.targets){
			if(!target.isDead){
				parentSkill.Consume(target, bossContainer.BossCharacterObj);
			}
		}
	}

	/*INFECTION SKILLS*/
	public static void OnConsume_Infection(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
		int effectTypeInt = 1; /*DEBUFF*/
		Dictionary<string, object> effectOpts = new Dictionary<string, object>{
			{ UtilsManager.OPT_EFF_ISPERMANENT, false }, /*Permanent*/
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE, true },
			{ UtilsManager.OPT_EFF_ISTACKABLE, true },
			{ UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_POISON_TWO" },
			{ UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_POISON_GREEN },
		};
		EffectData InfectionEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)effectTypeInt, effectOpts);
		InfectionEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			// This changes a static value shared by the whole game, not a field of the bearer, so
			// every active Infection lowers healing for everyone.
			OtherGameDataController.currentHealingDoneMulti -= parentSkill.BaseEffectMulti;
		};
		InfectionEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			// The end handler adds back exactly what begin took away, so the shared multiplier
			// only returns to its starting value if begin and end both run for the same effect.
			OtherGameDataController.currentHealingDoneMulti += parentSkill.BaseEffectMulti;
		};
		if(consumer){
			consumer.AddOngoingEffect(InfectionEffect);
		}
	}

	/*TOXIC SWEEP*/
	public static void OnCast_ToxicSweep(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

		BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>{
			{ OPT_DMG_CHARACTERSHAKE, true },
			{ OPT_DMG_SCREENSHAKE, true},
			{ OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL },
			{ OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_NEMESIS },
			{ OPT_DMG_SFX_ONHIT, "ENEMY_ICE_SLASH"}
		});
	}

	/*FIERY BITE*/
	public static void OnCast_FieryBite(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

		BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>{
			{ OPT_DMG_CHARACTERSHAKE, true },
			{ OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_FIRE },
			{ OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_FLESH"}
		});
	}

	/*LEECH SKILLS*/
	public static void OnCast_Leech(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
		AudioManager.PlayOneShotAudio("ENEMY_IMPACT_FLESH");
		AudioManager.PlayOneShotAudio("ENEMY_HEAL_THREE");

		// Petrified targets are skipped entirely: they take no damage and give no heal to the
		// middle boss.
		foreach(Character target in parentSkill.targets){
			if(!target.effectExist("PETRIFY")){
				DamageData damageData = new DamageData();
				damageData.Type = DamageData.DamageType.Skill;
				// The cast to int truncates instead of rounding: spell power 33 with multi 0.5
				// adds 16, not 17.
				damageData.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
				damageData.DamageSource = bossContainer.BossCharacterObj;
				target.damage(damageData);
				SpriteManager.SPM.SpawnVFXInterface(target, SpriteManager.SPM.VFX_COMMON_LEECH_IMPACT, 0.7f);

				// The heal goes to the boss in the Mid position, whichever boss cast the skill.
				EnemyContainer midEnemyContainer = battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid);
				if(midEnemyContainer.BossCharacterObj != null){
					// The heal reads damageData.Amount after damage() has run. With an Amount of
					// 15 the middle boss is healed 300.
					midEnemyContainer.BossCharacterObj.heal(Mathf.RoundToInt(damageData.Amount * 20f));
					SpriteManager.SPM.SpawnVFXInterface(midEnemyContainer.BossCharacterObj, SpriteManager.SPM.VFX_COMMON_BOSS_HEAL_PURPLE_STAR, 1.5f);
				}
			}
		}
	}

	/*FROZEN SLAM SKILLS*/
	public static void OnCast_FrozenSlam(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		// Unlike the other casts, this one allows a missing bossContainer: the animation is
		// skipped and the damage is still dealt.
		if(bossContainer != null){
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
		}

		BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>{
			{ OPT_DMG_CHARACTERSHAKE, true },
			{ OPT_DMG_SCREENSHAKE, true},
			{ OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL },
			{ OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_ICE },
			{ OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_ICE_TWO"}
		});
	}

	/*CHANNEL HEAL SKILLS*/
	public static void OnCast_ChannelHeal(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

		// Targets are consumed before the context key is cleared, so the effects are already
		// applied when the difficulty data changes.
		foreach(Character target in parentSkill.targets){
			parentSkill.Consume(target, bossContainer.BossCharacterObj);
		}

		// Removes the CHANNEL_HEAL entry from every difficulty's context, not only the one now in
		// play.
		foreach(BossDifficultyData bossDifficultyData in bossContainer.BossObj.Difficulties){
			bossDifficultyData.context.Remove("CHANNEL_HEAL");
		}
	}

	/*CHANNEL HEAL SKILLS*/
	public static void OnConsume_ChannelHeal(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
		int effectTypeInt = 1; /*DEBUFF*/
		Dictionary<string, object> effectOpts = new Dictionary<string, object>{
			{ UtilsManager.OPT_EFF_ISPERMANENT, true }, /*Permanent*/
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE, false },
			{ UtilsManager.OPT_EFF_ISTACKABLE, false },
			{ UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_IMPACT_LIGHTNING" },
			{ UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DISRUPTIVE_FORCE }
		};
		// Permanent and not dispelable; it acts only when its bearer is healed.
		EffectData ChannelHealEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)effectTypeInt, effectOpts);
		// Example: a 300 heal on the bearer with BaseEffectMulti 2 heals the caster 600, and every
		// current character without a CHANNEL_HEAL effect loses 150 HP.
		ChannelHealEffect.OnCharacterHeal += delegate (Character character, int amount, BattleManager battleManager) {
			// The caster is checked because it can be missing by the time a heal happens; the HP
			// drain below still runs when it is.
			if(caster){
				caster.heal(Mathf.RoundToInt(amount * parentSkill.BaseEffectMulti));
			}

			// Characters carrying the effect, the healed bearer among them, are spared the drain
			// because of the effectExist check.
			foreach(Character characterObj in battleManager.currentCharacters){
				if(!characterObj.effectExist("CHANNEL_HEAL")){
					characterObj.removeHP(Mathf.RoundToInt(amount * 0.5f));
				}
			}
		};
		if(consumer){
			consumer.AddOngoingEffect(ChannelHealEffect);
		}
	}

	/*DECAY SKILLS*/
	public static void OnCast_Decay(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		// The boss is both consumer and caster, so Decay goes on the boss itself.
		bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
		parentSkill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
	}

	/*DECAY SKILLS*/
	public static void OnConsume_Decay(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
		int effectTypeInt = 0; /*BUFF*/
		Dictionary<string, object> effectOpts = new Dictionary<string, object>{
			{ UtilsManager.OPT_EFF_ISPERMANENT, true }, /*Permanent*/
			{ UtilsManager.OPT_EFF_ISDISPELABLE, true },
			{ UtilsManager.OPT_EFF_ISTACKABLE, true },
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
			{ UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_CAST" },
			{ UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DARK_MIST }
		};
		// Permanent, stackable and tracking stacks, so repeated casts raise effect.currentStack,
		// and the tick damage grows with it.
		EffectData DecayEffect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType)effectTypeInt, effectOpts);
		DecayEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager) {
			// Example: base 5, spell power 20 and multi 0.5 give 5 + 10 = 15, so with 3 stacks
			// each tick deals round(15 × 3) = 45.
			float currentMulti = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

			DamageData damageData = new DamageData();
			damageData.isBlockable = false;
			damageData.isDodgeable = false;
			damageData.element = DamageData.DamageElement.Nemesis;
			damageData.Amount = Mathf.RoundToInt(currentMulti * effect.currentStack);
			// Damage goes to the character carrying the effect, which for Decay cast through
			// OnCast_Decay is the boss itself.
			character.damage(damageData, false);
		};
		if(consumer){
			consumer.AddOngoingEffect(DecayEffect);
		}
	}
}
