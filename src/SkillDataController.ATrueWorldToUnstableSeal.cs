/*
 * Builds the battle effects and cast handlers for several boss encounters. The reality and dream
 * states form a pair of permanent effects: a single-target DISPEL cast on a holder swaps one state
 * for the other, and allEnterReality resets the whole party to reality. The two shatter skills hit
 * only party members who lack the matching state or sear effect. OnCast handlers start the boss
 * animation and then either apply damage directly or pass work to the shared BEHAVIOUR helpers.
 * The OnConsume handlers build an effect and attach it to the consumer. Several effects change the
 * static OtherGameDataController.currentHealPowerMulti on begin and undo the change on end, so
 * that value is state shared by every effect holder.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using Object = System.Object;

public partial class SkillDataController : MonoBehaviour
{

	// METHOD
		// PUBLIC über METHOD

		public void allEnterReality(BattleManager battleManager)
		{
			// Dream effects are removed before reality is added, so each party member leaves this
			// loop with a fresh reality effect and no DREAM effect.
			foreach (Character c in battleManager.currentCharacters)
			{
				// remove dream
				c.removeAllEffectByKey("DREAM");

				// add reality
				c.AddOngoingEffect(SDM.getRealityEffect());
			}
		}

		// REALITY - REALM ORRA
		public EffectData getATrueWorldEffect(Skill parentSkill)
		{
			// init
			EffectData Effect = new EffectData();
			// Built by hand rather than through UtilsManager.getGenericSkillEffect, so only the
			// fields set here are configured: not dispelable, not stackable, a debuff, and using
			// the parent skill's icon.
			Effect.ParentSkill = parentSkill;
			Effect.isDispelable = false;
			Effect.isStackable = false;
			Effect.type = EffectData.EffectType.Debuff;
			Effect.EffectIcon = parentSkill.Icon;

			Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
			{
			};
			Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
			};
			Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
			};

			return Effect;
		}

		// REALITY
		public EffectData getRealityEffect()
		{
			// init
			Skill Skill = new Skill
			{
				SkillName = "Reality", 		Key = "REALITY",
				Icon = SDM.RealityStateIcon,
				Description = "Back to the reality, can damage Sedok and is immune to Shatter Dream. Dispelling this will switch the target into dream state. Clicking on the Reality Portal will immediately switch all party members to the reality state"
			};
			// Cast to EffectData.EffectType when the generic effect is built below.
			int EFFECT_TYPE = 1;

			// These options are read by UtilsManager.getGenericSkillEffect. The effect is
			// permanent and not stackable, has a duration override of 5, and plays its begin sound
			// at 0.2 volume.
			Dictionary<String, Object> EffectOptions = new Dictionary<String, Object>();
			EffectOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
			EffectOptions.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
			// Ordinary dispelling is switched off. A DISPEL cast is handled by the OnCastEffect
			// hook below, which swaps the state instead of simply removing it.
			EffectOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, 5f);
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_CAST_SHORT_THREE");
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_VOLUME_OVERRIDE, 0.2f);
				EffectOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_OTHER_REALITY_CIRCLE_ENTER);

			EffectData Effect = UtilsManager.getGenericSkillEffect(Skill, (EffectData.EffectType) EFFECT_TYPE, EffectOptions);
			// The closure captures the local Effect, so removeEffect removes this exact instance.
			// The dream state is added before reality is removed, so the holder is never left in
			// neither state.
			Effect.OnCastEffect += delegate (Character character, Skill skill, EffectData effect, BattleManager battleManager)
			{
				// All three conditions must hold: the cast's key is DISPEL, it has exactly one
				// target, and that target's characterType equals the holder's. A DISPEL with two
				// targets leaves the state unchanged.
				if (skill.Key == "DISPEL" && skill.targets.Count == 1 && skill.targets[0].characterType == character.characterType)
				{
					character.AddOngoingEffect(SDM.getDreamEffect());
					character.removeEffect(Effect);
				}
			};

			// return
			return Effect;
		}

		// DREAM
		public EffectData getDreamEffect()
		{
			// init
			Skill Skill = new Skill
			{
				SkillName = "Dream", 		Key = "DREAM",
				Icon = SDM.DreamStateIcon,
				Description = "Inside the dream state, can damage Sedok's shadow and is immune to Shatter Reality. Dispelling this will switch the target into reality state. Clicking on the Dream Portal will immediately switch all party members to the dream state"
			};
			// Cast to EffectData.EffectType when the generic effect is built below.
			int EFFECT_TYPE = 1;

			// Uses the same option set as getRealityEffect; only the begin VFX differs.
			Dictionary<String, Object> EffectOptions = new Dictionary<String, Object>();
			EffectOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
			EffectOptions.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
			EffectOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, 5f);
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_CAST_SHORT_THREE");
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_VOLUME_OVERRIDE, 0.2f);
				EffectOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_OTHER_DREAM_CIRCLE_ENTER);

			EffectData Effect = UtilsManager.getGenericSkillEffect(Skill, (EffectData.EffectType) EFFECT_TYPE, EffectOptions);
			// Mirror of the reality hook. Each swap calls the other factory, so every toggle
			// builds a new effect instance rather than reusing one.
			Effect.OnCastEffect += delegate (Character character, Skill skill, EffectData effect, BattleManager battleManager)
			{
				if (skill.Key == "DISPEL" && skill.targets.Count == 1 && skill.targets[0].characterType == character.characterType)
				{
					character.AddOngoingEffect(SDM.getRealityEffect());
					character.removeEffect(Effect);
				}
			};

			// return Effect
			return Effect;
		}

		// DEMON SEAL BOSS
		public static void OnCast_ShatterReality(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			// Every party member gets the impact VFX and sound, but only members holding neither
			// DREAM nor MIND_SEAR take damage.
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

			foreach (Character PartyCharacter in battleManager.currentCharacters)
			{
				if (!PartyCharacter.effectExist("DREAM") && !PartyCharacter.effectExist("MIND_SEAR"))
				{
					// dmg
					DamageData DamageData = new DamageData();
						// With maxHealth 500 the hit is 5000, ten times the target's maximum
						// health. Convert.ToInt32 rounds the float and throws if the product is
						// outside int range.
						DamageData.Amount = Convert.ToInt32(PartyCharacter.maxHealth * 10f);
						DamageData.DamageSource = bossContainer.BossCharacterObj;
						DamageData.isBlockable = false;
						DamageData.isDodgeable = false;
						DamageData.isNoticeableType = true;
						DamageData.causeShake = true;
					PartyCharacter.damage(DamageData);
				}

				// followup
				SpriteManager.SPM.SpawnVFXInterface(PartyCharacter, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_RED);
				AudioManager.PlayOneShotAudio("ENEMY_SHADOW_ATTACK_TWO");
				// This check runs after the damage step. A member outside dream who holds
				// MIND_SEAR is spared this cast and then loses MIND_SEAR, so the protection lasts
				// for one shatter. A member in dream keeps MIND_SEAR.
				if (!PartyCharacter.effectExist("DREAM") && PartyCharacter.effectExist("MIND_SEAR"))
				{
					PartyCharacter.removeAllEffectByKey("MIND_SEAR");
				}
			}
		}

		// DEMON SEAL BOSS
		public static void OnCast_ShatterDream(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			// Mirror of OnCast_ShatterReality, with REALITY and BODY_SEAR as the protections and a
			// teal impact in place of a red one.
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

			foreach (Character PartyCharacter in battleManager.currentCharacters)
			{
				if (!PartyCharacter.effectExist("REALITY") && !PartyCharacter.effectExist("BODY_SEAR"))
				{
					// dmg
					DamageData DamageData = new DamageData();
						// For example, maxHealth 800 gives a hit of 8000, the same tenfold
						// multiple as the reality version.
						DamageData.Amount = Convert.ToInt32(PartyCharacter.maxHealth * 10f);
						DamageData.DamageSource = bossContainer.BossCharacterObj;
						DamageData.isBlockable = false;
						DamageData.isDodgeable = false;
						DamageData.isNoticeableType = true;
						DamageData.causeShake = true;
					PartyCharacter.damage(DamageData);
				}

				// followup
				SpriteManager.SPM.SpawnVFXInterface(PartyCharacter, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_TEAL);
				AudioManager.PlayOneShotAudio("ENEMY_SHADOW_ATTACK_TWO");
				// Runs after the damage, so BODY_SEAR absorbs exactly one shatter for a member who
				// is not in reality.
				if (!PartyCharacter.effectExist("REALITY") && PartyCharacter.effectExist("BODY_SEAR"))
				{
					PartyCharacter.removeAllEffectByKey("BODY_SEAR");
				}
			}
		}

		// DEMON SEAL BOSS
		public static void OnCast_ExterminationPunch(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			// The impact sound plays once per cast. The VFX below is spawned once per party
			// member.
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");
			AudioManager.PlayOneShotAudio("ENEMY_IMPACT_PHYSICAL_TWO");

			foreach (Character PartyCharacter in battleManager.currentCharacters)
			{
				// dmg
				DamageData DamageData = new DamageData();
					// Each member takes twice their own maximum health. For example, maxHealth 500
					// gives 1000. Unlike the shatter hits, this damage records the skill key.
					DamageData.Amount = Convert.ToInt32(PartyCharacter.maxHealth * 2f);
					DamageData.associatedSkillKey = parentSkill.Key;
					DamageData.DamageSource = bossContainer.BossCharacterObj;
					DamageData.isBlockable = false;
					DamageData.isDodgeable = false;
					DamageData.isNoticeableType = true;
					DamageData.causeShake = true;
				PartyCharacter.damage(DamageData);

				// vfx
				SpriteManager.SPM.SpawnVFXInterface(PartyCharacter, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT);
			}
		}

		// DEMON SEAL BOSS
		public static void OnCast_WeakenMuscle(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
			// The animation trigger is set first. Applying effects to targets is left to the
			// shared helper.
			BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);
		}

		/// <summary>
		/// The effect is permanent and not dispelable. Its only removal path in this handler is the
		/// full-health check in OnHealthChange.
		/// </summary>
		public static void OnConsume_WeakenMuscle(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
		{
			int EFFECT_TYPE = 1;

			Dictionary<String, Object> EffectOptions = new Dictionary<String, Object>();
			EffectOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
			EffectOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_CHARACTER_SKULLCLOUD_PURPLE);
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_SEVEN");
			EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) EFFECT_TYPE, EffectOptions);
			Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				// Health is set to 40% of maxHealth, not reduced by it. With maxHealth 1000, a
				// member at 900 drops to 400 and a member at 200 rises to 400.
				character.isStunned = true;
				character.currentHealth = Mathf.RoundToInt(character.maxHealth * 0.4f);
			};
			Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				character.isStunned = false;
			};
			Effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
			};
			// Applies only to non-enemies. Reaching full health removes the effect, and the stun
			// is then cleared by OnEndEffect.
			Effect.OnHealthChange += delegate (Character character, BattleManager battleManager)
			{
				// if a player somehow gets to a full health, remove this effect
				if (!character.isEnemy && character.currentHealth >= character.maxHealth)
				{
					character.RemoveOngoingEffect(Effect, true);
				}
			};

			// The implicit bool conversion skips attaching the effect when there is no consumer.
			if (consumer)
			{
				consumer.AddOngoingEffect(Effect);
			}
		}

		// DEMON SEAL BOSS
		public static void OnCast_WeakenSpirit(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
			// Uses the same animation and helper path as OnCast_WeakenMuscle.
			BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);
		}

		/// <summary>
		/// The effect matches WeakenMuscle's in being permanent, non-dispelable and reset by full
		/// health. Instead of stunning, it lowers the global heal multiplier.
		/// </summary>
		public static void OnConsume_WeakenSpirit(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
		{
			int EFFECT_TYPE = 1;

			Dictionary<String, Object> EffectOptions = new Dictionary<String, Object>();
			EffectOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
			EffectOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_VIRUS_GREEN);
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_EIGHT");
			EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) EFFECT_TYPE, EffectOptions);
			Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				// currentHealPowerMulti is a static value, so each holder lowers it for everyone.
				// For example, 1.0 minus a BaseEffectMulti of 0.25 gives 0.75, and two holders
				// give 0.5. The matching add in OnEndEffect restores it.
				OtherGameDataController.currentHealPowerMulti -= parentSkill.BaseEffectMulti;
				character.currentHealth = Mathf.RoundToInt(character.maxHealth * 0.4f);
			};
			Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				OtherGameDataController.currentHealPowerMulti += parentSkill.BaseEffectMulti;
			};
			Effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
			};
			// Full health on a party member removes the effect, which lets OnEndEffect return the
			// heal multiplier.
			Effect.OnHealthChange += delegate (Character character, BattleManager battleManager)
			{
				// if a player somehow gets to a full health, remove this effect
				if (!character.isEnemy && character.currentHealth >= character.maxHealth)
				{
					character.RemoveOngoingEffect(Effect, true);
				}
			};

			// Skips attaching the effect when there is no consumer.
			if (consumer)
			{
				consumer.AddOngoingEffect(Effect);
			}
		}

		// TUT
		public static void OnCast_RockSolid(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
			// The buff goes on the caster, not on the targets list.
			caster.AddOngoingEffect(SDM.getRockSolidEffect(parentSkill, caster));
		}

		/// <summary>
		/// Uses EFFECT_TYPE 0, unlike the other effects in this file. The effect is permanent but
		/// dispelable, so a dispel is the way to strip it.
		/// </summary>
		public EffectData getRockSolidEffect(Skill parentSkill, Character caster)
		{
			int EFFECT_TYPE = 0;

			Dictionary<String, Object> EffectOptions = new Dictionary<String, Object>();
			EffectOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
			EffectOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
			EffectOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
			EffectOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_EMPOWER_BROWN);
			EffectOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_EARTH_TWO");
			EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) EFFECT_TYPE, EffectOptions);
			Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				// Chances grow by the raw multiplier, while resistances grow by 100 times it. For
				// example, BaseEffectMulti 0.2 adds 0.2 to block and dodge chance and 20 to each
				// resistance.
				character.enemyBlockChance += parentSkill.BaseEffectMulti;
				character.enemyDodgeChance += parentSkill.BaseEffectMulti;

				character.PhysicalResist += parentSkill.BaseEffectMulti * 100;
				character.FireResist += parentSkill.BaseEffectMulti * 100;
				character.IceResist += parentSkill.BaseEffectMulti * 100;
				character.LightningResist += parentSkill.BaseEffectMulti * 100;
				character.NemesisResist += parentSkill.BaseEffectMulti * 100;
			};
			// Subtracts exactly what OnBeginEffect added, using parentSkill.BaseEffectMulti as
			// read at the time of the call. If that value changes between begin and end, the stats
			// will not return to their starting values.
			Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				character.enemyBlockChance -= parentSkill.BaseEffectMulti;
				character.enemyDodgeChance -= parentSkill.BaseEffectMulti;

				character.PhysicalResist -= parentSkill.BaseEffectMulti * 100;
				character.FireResist -= parentSkill.BaseEffectMulti * 100;
				character.IceResist -= parentSkill.BaseEffectMulti * 100;
				character.LightningResist -= parentSkill.BaseEffectMulti * 100;
				character.NemesisResist -= parentSkill.BaseEffectMulti * 100;
			};

			// return
			return Effect;
		}

		// SASPECTED BOSS
		public static void OnCast_Regenerate(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

			AudioManager.PlayOneShotAudio("ENEMY_HEAL_FOUR");
			SpriteManager.SPM.SpawnVFXInterface(caster, SpriteManager.SPM.VFX_COMMON_BOSS_HEAL_GREEN_STAR, 2f);

			// Heals the caster by spell power times the multiplier. For example, 300 × 1.5 heals
			// 450. Convert.ToInt64 rounds the product.
			caster.heal(Convert.ToInt64(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti));
		}

		// DUSK MOUNTAIN BOSS
		public static void OnCast_BoulderSmash(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");

			Dictionary<String, Object> DmgSkillOption = new Dictionary<string, object>()
			{
				{SkillDataController.OPT_DMG_CHARACTERSHAKE, true},
				{SkillDataController.OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_FIRE_LONG_TWO"},
				{SkillDataController.OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_FIRE},
			};
			// The helper deals the hit first. The bleed step below reads parentSkill.targets
			// rather than the targets argument.
			SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, DmgSkillOption);

			// Shuffling parentSkill.targets makes the two bleed recipients random among that list.
			IListExtensions.Shuffle(parentSkill.targets);
			int index = 0;
			foreach (Character t in parentSkill.targets)
			{
				index++;
				// index is incremented before this check, so the first and second entries get a
				// bleed and the loop stops at the third. With fewer than two targets, all of them
				// bleed.
				if (index > 2)
				{
					break;
				}
				t.AddOngoingEffect(SkillDataController.getBleedEffect(parentSkill, 0, 0.1f, 16, caster, t, false, true));
			}
		}

		// DUSK MOUNTAIN BOSS
		public static void OnCast_PenetratingPunch(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");

			Dictionary<String, Object> DmgSkillOption = new Dictionary<string, object>()
			{
				{SkillDataController.OPT_DMG_CHARACTERSHAKE, true},
				{SkillDataController.OPT_DMG_SCREENSHAKE, true},
				{SkillDataController.OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_MEDIUM},
				{SkillDataController.OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_PHYSICAL_TWO"},
				{SkillDataController.OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT},
			};
			// Pure damage through the shared helper. The options add a medium horizontal screen
			// shake on top of the character shake.
			SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, DmgSkillOption);
		}

		// FREEZE MOUNTAIN BOSS
		public static void OnCast_CrumblingEarth(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("jump");
			AudioManager.PlayOneShotAudio("ENEMY_IMPACT_EARTH");

			// Every party member is hit and stunned, whatever the targets argument holds.
			foreach (Character PartyCharacter in battleManager.currentCharacters)
			{
				// damage
				DamageData DamageData = new DamageData();
					// Spell power comes from the boss object, not from caster. The (int) cast
					// truncates. For example, BaseEffectNumber 100 plus (int)(250 × 0.5) gives
					// 225.
					DamageData.Amount = parentSkill.BaseEffectNumber + (int) (bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
					DamageData.DamageSource = bossContainer.BossCharacterObj;
					DamageData.element = DamageData.DamageElement.Physical;
					DamageData.isBlockable = false;
					DamageData.isDodgeable = false;
				PartyCharacter.damage(DamageData);

				// stun
				PartyCharacter.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(parentSkill.duration));

				// vfx
				SpriteManager.SPM.SpawnVFXInterface(PartyCharacter, SpriteManager.SPM.VFX_COMMON_CHARACTER_IMPACT_EARTH_SPIKE, 3f);
			}
		}

		// FREEZE MOUNTAIN BOSS
		public static void OnCast_FrozenPunch(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");

			// target Orra Hammerstone as well
			List<Character> hammerTargets = new List<Character>(targets);
			// The targets are copied so the caller's list is not changed. The boss lookup result
			// is dereferenced directly, so this skill expects an ORRA_HAMMERSTONE container in the
			// fight.
			hammerTargets.Add(battleManager.getEnemyContaineByBossKey("ORRA_HAMMERSTONE").BossCharacterObj);


			Dictionary<String, Object> DmgSkillOption = new Dictionary<string, object>()
			{
				{SkillDataController.OPT_DMG_CHARACTERSHAKE, true},
				{SkillDataController.OPT_DMG_SCREENSHAKE, true},
				{SkillDataController.OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
				{SkillDataController.OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_ICE_TWO"},
				{SkillDataController.OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_ICE},
			};
			// The copied list is passed, so the same hit also strikes that boss.
			SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(caster, hammerTargets, parentSkill, battleManager, DmgSkillOption);
		}

		// FREEZE MOUNTAIN BOSS
		public static void OnCast_ChillBone(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
			BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);
		}

		/// <summary>
		/// Permanent and not dispelable. Each tick damages a boss, and reaching full health ends
		/// the effect.
		/// </summary>
		public static void OnConsume_ChilltoBone(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
		{
			int EFFECT_TYPE = 1;

			Dictionary<String, Object> EffectOptions = new Dictionary<String, Object>();
			EffectOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
			EffectOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_BLUE);
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_IMPACT_ICE_THREE");
			EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) EFFECT_TYPE, EffectOptions);
			// Each tick scans all enemy containers and matches by characterName. Every boss with
			// that exact name takes ice damage credited to caster.
			Effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
			{
				// damage Orra Hammerstone
				foreach (EnemyContainer EnemyContainer in battleManager.allEnemiesContainers)
				{
					if (EnemyContainer.BossCharacterObj && EnemyContainer.BossCharacterObj.characterName == "Orra Hammerstone")
					{
						DamageData DamageData = new DamageData();
							DamageData.isBlockable = false;
							DamageData.isDodgeable = false;
							DamageData.element = DamageData.DamageElement.Ice;
							DamageData.DamageSource = caster;
							// The amount is caster spell power times BaseEffectMulti, rounded. For
							// example, 200 × 0.35 gives 70 per tick.
							DamageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
						EnemyContainer.BossCharacterObj.damage(DamageData);
					}
				}
			};
			Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				// Sets the holder's health to 40% of maximum, the same reset used by the other
				// consume effects.
				character.currentHealth = Mathf.RoundToInt(character.maxHealth * 0.4f);
			};
			Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{

			};
			Effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
			};
			// Full health on a party member removes this effect and stops the ticks.
			Effect.OnHealthChange += delegate (Character character, BattleManager battleManager)
			{
				// if a player somehow gets to a full health, remove this effect
				if (!character.isEnemy && character.currentHealth >= character.maxHealth)
				{
					character.RemoveOngoingEffect(Effect, true);
				}
			};

			if (consumer)
			{
				consumer.AddOngoingEffect(Effect);
			}
		}

		// FREEZE MOUNTAIN UNIQUE BOSS
		public static void OnCast_GazeIntoTheAbyss(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
			AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FIVE");
			BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager);
		}

		/// <summary>
		/// Unlike the other consume effects here, this one is not marked permanent and is
		/// dispelable, with its own dispel VFX and sound.
		/// </summary>
		public static void OnConsume_GazeIntoTheAbyss(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
		{
			int EFFECT_TYPE = 1;

			Dictionary<String, Object> EffectOptions = new Dictionary<String, Object>();
				EffectOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
				EffectOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
				EffectOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_SPIN_PURPLE);
				EffectOptions.Add(UtilsManager.OPT_EFF_VFX_DISPEL, SpriteManager.SPM.VFX_COMMON_NEM_IMPACT);
				EffectOptions.Add(UtilsManager.OPT_EFF_SFX_DISPEL, "ENEMY_IMPACT_NEM_MEDIUM");

			EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, (EffectData.EffectType) EFFECT_TYPE, EffectOptions);
			Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				// Lowers the shared static heal multiplier while the effect is active. OnEndEffect
				// adds the same amount back.
				OtherGameDataController.currentHealPowerMulti -= parentSkill.BaseEffectMulti;
			};
			Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				OtherGameDataController.currentHealPowerMulti += parentSkill.BaseEffectMulti;
			};
			Effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
			{
				// deal nemesis dmg based on spell power
				DamageData DamageData = new DamageData();
					DamageData.isBlockable = false;
					DamageData.isDodgeable = false;
					DamageData.element = DamageData.DamageElement.Nemesis;
					DamageData.DamageSource = caster;
					// Dispelling hits the holder with nemesis damage scaled by BaseEffectMulti
					// plus 1.2. For example, spell power 200 with a multiplier of 0.3 gives 200 ×
					// 1.5 = 300.
					DamageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * (parentSkill.BaseEffectMulti + 1.2f));
				character.damage(DamageData);
			};

			if (consumer)
			{
				consumer.AddOngoingEffect(Effect);
			}
		}

		// WINTER TUNDRA UNIQUE BOSS
		public static void OnCast_SummonSealGuardian(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			// Places the two bosses on the left and right before the effect pass below.
			battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("CLINT"), Boss.Position.Left);
			battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("GLINT"), Boss.Position.Right);
			AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON");


			// remove active effect
			caster.BossObj.Difficulties[0].context.Remove("SUMMON_SEAL_GUARDIAN");
			caster.BossObj.Difficulties[0].context.Add("SUMMONED_SEAL_GUARDIAN");

			// Runs after the placements. Every boss whose name differs from the caster's gets the
			// guardian effect.
			foreach (EnemyContainer EnemyContainers in battleManager.allEnemiesContainers)
			{
				if (EnemyContainers.BossCharacterObj && EnemyContainers.BossCharacterObj.characterName != caster.characterName)
				{
					EnemyContainers.BossCharacterObj.AddOngoingEffect(BossDataController.BDM.getSealGuardianEffect());
				}

				// The boss with this exact name also gets the focused effect, on top of the
				// guardian effect it got above.
				if (EnemyContainers.BossCharacterObj && EnemyContainers.BossCharacterObj.characterName == "Seal Demon Glint")
				{
					EnemyContainers.BossCharacterObj.AddOngoingEffect(BossDataController.BDM.getFocusedEffect());
				}
			}

			// The caster's ANCIENT_SEAL_ACTIVE effects are removed only after the guardians are
			// set up.
			caster.removeAllEffectByKey("ANCIENT_SEAL_ACTIVE");
		}

		// FINAL BOSS PHASE ONE
		public static void OnCast_UnstableSeal(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
		{
			AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_NINE");
			foreach (Character PartyMembers in battleManager.currentCharacters)
			{
				// The VFX spawns before the death check, so dead members show it too.
				SpriteManager.SPM.SpawnVFXInterface(PartyMembers, SpriteManager.SPM.VFX_COMMON_DEBUFF_SPINNING_CIRCLE_BLUE);

				if (PartyMembers.isDead)
				{
					continue;
				}

				// kill members below 40% health
				float CurrentPercent = (float)PartyMembers.currentHealth / (float)PartyMembers.maxHealth;
				// Health is set to zero before PlayerDie is called.
				if (CurrentPercent < 0.4f)
				{
					PartyMembers.currentHealth = 0;
					PartyMembers.PlayerDie();
					continue;
				}
				// else put to 40% health

				PartyMembers.currentHealth = Convert.ToInt64(PartyMembers.maxHealth * 0.4f);
			}
		}

}
