/*
 * Holds the data for one skill-tree talent and acts as the event hub through which battle and
 * learning code notifies whatever is subscribed to that talent. Each event except OnMasteryLearn
 * has a matching method that invokes it only when at least one handler is attached, so callers can
 * raise it without checking and a talent with no subscribers does nothing. OnMasteryLearn is
 * raised inside Learn. Learn reads the saved level and mastery level from
 * PlayerDataController.PDM, raises OnLearn, applies unlocked mastery attributes through
 * AttributesManager.ATRM, then raises OnMasteryLearn. The currentBaseLevel and currentLevel
 * properties are recomputed from the player's skill-tree save data on every read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Lets Unity's serializer store the public fields, such as Key, tier, the mastery array and the
/// proc cooldown bounds.
/// </summary>
[System.Serializable]
public class Talent {
	/// <summary>
	/// Column of the node in the talent tree; this class only stores it in Position and never reads
	/// it.
	/// </summary>
	public enum TreePosition
	{
		Left,
		Mid,
		Right
	};
	//interactions etc.
	public delegate void OnEffectEventHandler(Character character, EffectData effect, Talent parentTalent, BattleManager battleManager);
	/// <summary>
	/// Health-change and effect add/remove handlers get only the affected character, the talent and
	/// the battle manager, with no amounts.
	/// </summary>
	public delegate void OnHealthChangeEventHandler(Character character, Talent parentTalent, BattleManager battleManager);
	/// <summary>
	/// Shared signature for attack, block, dodge, crit, non-crit and every player and enemy
	/// pre/post take-damage event; the damage int travels alongside the DamageData, so handlers
	/// receive both.
	/// </summary>
	public delegate void OnAttackEventHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData);
	public delegate void OnEffectAddRemoveEventHandler(Character character, Talent parentTalent, BattleManager battleManager);
	public delegate void CharacterPreTakeDamageRefHandler(Character character, Talent parentTalent, DamageData damageData, BattleManager battleManager);
	/// <summary>
	/// Shared by cast, enemy cast and the three channel events, which all carry the skill involved
	/// and a list of targets.
	/// </summary>
	public delegate void OnCastEventHandler (List<Character> characters, Talent parentTalent, Character character, List<Character> targets, Skill skill, BattleManager battleManager);
	public delegate void OnEngageEventHandler(List<Character> characters, Talent parentTalent, Character character, List<Character> targets, BattleManager battleManager);
	/// <summary>
	/// Unlike the other combat delegates, death handlers receive no BattleManager.
	/// </summary>
	public delegate void OnDeathEventHandler(List<Character> characters, Talent parentTalent, Character character, Character target);
	/// <summary>
	/// Heal, shield, unshield and full-absorb signatures share one shape: acting character, target
	/// and an int amount.
	/// </summary>
	public delegate void OnHealEventHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int healAmount, BattleManager battleManager);
	public delegate void OnShieldEventHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager);
	public delegate void OnUnShieldEventHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager);
	public delegate void OnFullShieldAbsorbEventHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager);
	/// <summary>
	/// Carries both originalAmount and overHealedAmount; bossContainer is optional and is null when
	/// callers omit it.
	/// </summary>
	public delegate void OnOverHealedHandler(Character caster, Character target, Skill skill, Talent parentTalent, BattleManager battleManager, int originalAmount, int overHealedAmount, EnemyContainer bossContainer=null);
	/// <summary>
	/// Has no acting character, only the character list and the targets.
	/// </summary>
	public delegate void OnBattleTimeProcEventHandler(List<Character> characters, Talent parentTalent, List<Character> targets, BattleManager battleManager);

	/// <summary>    
	/// Over heal has taken place
	/// </summary>    
	public event OnOverHealedHandler OnOverHealed;
	/// <summary>
	/// Invokes OnOverHealed only when a handler is attached; the talent argument becomes the
	/// event's parentTalent, and bossContainer is forwarded even when it is null.
	/// </summary>
	public void OverHealedHandler(Character caster, Character target, Skill skill, Talent talent, BattleManager battleManager, int originalAmount, int overHealedAmount, EnemyContainer bossContainer = null)
	{
		if (OnOverHealed != null)
		{
			OnOverHealed(caster, target, skill, talent, battleManager, originalAmount, overHealedAmount, bossContainer);
		}
	}

	// delegates declarattions preLearn-Learn
	public delegate void OnLearnEventHandler(List<Character> characters, Talent parentTalent, int totalLevel, int totalMasteryLevel);
	/// <summary>
	/// When Learn raises this event, the totalLevel parameter receives the mastery level, not the
	/// talent level.
	/// </summary>
	public delegate void OnMasteryLearnEventHandler(List<Character> characters, Talent parentTalent, int totalLevel);
	public delegate void OnPreLearnEventHandler(List<Character> characters, Talent parentTalent);
	/// <summary>
	/// Uses the learn signature rather than the pre-learn one, so pre-learn handlers also receive
	/// the current level and mastery level.
	/// </summary>
	public event OnLearnEventHandler OnPreLearn;

	/// <summary>    
	/// Learn has taken place
	/// </summary>    
	public event OnLearnEventHandler OnLearn;
	public event OnMasteryLearnEventHandler OnMasteryLearn;

	/// <summary>
	/// Looks both levels up by parentTalent.Key, not by this instance's Key, then raises
	/// OnPreLearn; unlike Learn it applies no mastery attributes. The lookups run even when nobody
	/// is subscribed.
	/// </summary>
	public void PreLearn(List<Character> characters, Talent parentTalent)
	{
		int masteryLevel = PlayerDataController.PDM.getCurrentTalentMasteryLevel(parentTalent.Key);
		int currentLevel = PlayerDataController.PDM.getTalentCurrentLevel(parentTalent.Key);
		if (OnPreLearn != null)
		{
			OnPreLearn(characters, parentTalent, currentLevel, masteryLevel);
		}
	}
	/// <summary>
	/// Levels are read once at the start, so OnLearn handlers that change saved levels do not
	/// change which mastery attributes this call applies. Attributes are taken from parentTalent,
	/// matching the Key used for the lookups.
	/// </summary>
	public void Learn(List<Character> characters, Talent parentTalent)
	{
		int masteryLevel=PlayerDataController.PDM.getCurrentTalentMasteryLevel(parentTalent.Key);
		int currentLevel= PlayerDataController.PDM.getTalentCurrentLevel (parentTalent.Key);
		if (OnLearn != null)
		{
			OnLearn(characters,parentTalent, currentLevel,masteryLevel);
		}

		//mastery
		List<TalentMasteryAttribute> mAttList=parentTalent.masteryAttributes.ToList();
		// Slot counter: the first entry needs level 1, the second level 2, and so on.
		int nextLevelToMaster=1;
		if (mAttList.Count>0) {
			foreach (TalentMasteryAttribute item in mAttList) {
				// An entry applies only when both the mastery level and the talent level reach its
				// slot. Example: masteryLevel 2, currentLevel 3 and three entries; slots 1 and 2
				// pass, slot 3 fails because mastery is only 2, so two bonuses are applied.
				if (masteryLevel>=nextLevelToMaster && currentLevel>=nextLevelToMaster)
				{
					// Fetches the base attribute for the entry's type and sets the entry's refId
					// on it before it is handed to applyAttributBonustoChar as a STAND_ALONE
					// bonus, with the entry's number as the last argument.
					ArtifactAttribute tmpAffix = AttributesManager.ATRM.getBaseAttributByType(item.attriubteType);
					tmpAffix.refId = item.refId;
					AttributesManager.ATRM.applyAttributBonustoChar (tmpAffix, 10, 1, true, false, null, null, null, ArtifactAttribute.AddedType.STAND_ALONE, item.number);
				}
				// Advances for every entry, including skipped ones, so an entry's slot is always
				// its 1-based position in masteryAttributes.
				nextLevelToMaster++;
			}
		}

		// Raised after the mastery loop, whether or not any bonus was applied.
		if (OnMasteryLearn != null)
		{
			OnMasteryLearn(characters,parentTalent, masteryLevel);
		}

	}


	/// <summary>    
	/// Post Quality has taken place
	/// </summary>    
	public event OnLearnEventHandler OnQualityLearn;
	/// <summary>
	/// Same level lookup as PreLearn, by parentTalent.Key, but raises OnQualityLearn; no attributes
	/// are applied.
	/// </summary>
	public void QualityLearn(List<Character> characters, Talent parentTalent)
	{
		int masteryLevel=PlayerDataController.PDM.getCurrentTalentMasteryLevel(parentTalent.Key);
		int currentLevel= PlayerDataController.PDM.getTalentCurrentLevel (parentTalent.Key);
		if (OnQualityLearn != null)
		{
			OnQualityLearn(characters,parentTalent, currentLevel,masteryLevel);
		}
	}

	/// <summary>    
	///Engage Has Taken Place
	/// </summary>    
	public event OnEngageEventHandler OnEngage;
	/// <summary>
	/// Like every battle raise method below, this forwards its arguments unchanged and does nothing
	/// when no handler is attached.
	/// </summary>
	public void EngageHandler(List<Character> characters,Talent parentTalent,Character character,List<Character> targets,BattleManager battlemanager)
	{
		if (OnEngage != null)
		{
			OnEngage(characters,parentTalent,character,targets, battlemanager);
		}
	}

	/// <summary>    
	/// Attack has taken place
	/// </summary>    
	public event OnAttackEventHandler OnAttack;
	/// <summary>
	/// OnAttack, OnCrit and OnNonCrit are independent events; raising one never raises another, so
	/// the caller picks which ones fire.
	/// </summary>
	public void AttackHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnAttack != null)
		{
			OnAttack(characters, parentTalent, character, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Block has taken place
	/// </summary>    
	public event OnAttackEventHandler OnBlock;
	public void BlockHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnBlock != null)
		{
			OnBlock(characters, parentTalent, character, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Dodge has taken place
	/// </summary>    
	public event OnAttackEventHandler OnDodge;
	public void DodgeHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnDodge != null)
		{
			OnDodge(characters, parentTalent, character, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// a sec has passed
	/// </summary>    
	public event OnBattleTimeProcEventHandler OnBattleTimeProc;
	/// <summary>
	/// Raised with the talent's character list and targets but no acting character.
	/// </summary>
	public void BattleTimeProcHandler(List<Character> characters,Talent parentTalent, List<Character> targets, BattleManager battleManager)
	{
		if (OnBattleTimeProc != null)
		{
			OnBattleTimeProc(characters, parentTalent, targets, battleManager);
		}
	}
	/// <summary>    
	/// Cast has taken place
	/// </summary>    
	public event OnCastEventHandler OnCast;
	public void CastHandler(List<Character> characters, Talent parentTalent, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
	{
		if (OnCast != null)
		{
			OnCast(characters,parentTalent, character, targets, skill, battleManager);
		}
	}

	/// <summary>
	/// Channel start, tick and end reuse the cast signature; each is raised only through its own
	/// method, so a channel needs one call per phase.
	/// </summary>
	public event OnCastEventHandler OnChannelStart;
	public void ChannelStartHandler(List<Character> characters, Talent parentTalent, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
	{
		if (OnChannelStart != null)
		{
			OnChannelStart(characters,parentTalent, character, targets, skill, battleManager);
		}
	}

	public event OnCastEventHandler OnChannelTick;
	public void ChannelTickHandler(List<Character> characters, Talent parentTalent, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
	{
		if (OnChannelTick != null)
		{
			OnChannelTick(characters,parentTalent, character, targets, skill, battleManager);
		}
	}

	public event OnCastEventHandler OnChannelEnd;
	public void ChannelEndHandler(List<Character> characters, Talent parentTalent, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
	{
		if (OnChannelEnd != null)
		{
			OnChannelEnd(characters,parentTalent, character, targets, skill, battleManager);
		}
	}


	/// <summary>    
	/// Heal has taken place
	/// </summary>    
	public event OnHealEventHandler OnHeal;
	public void HealHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int healAmount, BattleManager battleManager)
	{
		if (OnHeal != null)
		{
			OnHeal(characters, parentTalent, character, target, healAmount, battleManager);
		}
	}

	public event CharacterPreTakeDamageRefHandler OnPreTakeDamageRef;
	/// <summary>
	/// Handlers get damageData as an ordinary parameter, and this method never reassigns the ref
	/// argument, so the caller's variable keeps holding what it passed in.
	/// </summary>
	public void PreTakeDamageRefHandler(Character character, Talent parentTalent, ref DamageData damageData, BattleManager battleManager)
	{
		if (OnPreTakeDamageRef != null)
		{
			OnPreTakeDamageRef(character, parentTalent, damageData, battleManager);
		}
	}

	/// <summary>    
	/// Heal crit has taken place
	/// </summary>    
	public event OnHealEventHandler OnHealCrit;
	/// <summary>
	/// Heal crit and heal non-crit are kept apart from OnHeal; raising one of these does not raise
	/// OnHeal.
	/// </summary>
	public void HealCritHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int healAmount, BattleManager battleManager)
	{
		if (OnHealCrit != null)
		{
			OnHealCrit(characters, parentTalent, character, target, healAmount, battleManager );
		}
	}

	/// <summary>    
	/// Heal none crit has taken place
	/// </summary>    
	public event OnHealEventHandler OnHealNoneCrit;
	public void HealNoneCritHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int healAmount, BattleManager battleManager)
	{
		if (OnHealNoneCrit != null)
		{
			OnHealNoneCrit(characters, parentTalent, character, target, healAmount, battleManager);
		}
	}

	/// <summary>    
	/// Shield has taken place
	/// </summary>    
	public event OnShieldEventHandler OnShield;
	/// <summary>
	/// Shield, unshield and full-absorb each carry the shield amount given by the caller.
	/// </summary>
	public void ShieldHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager)
	{
		if (OnShield != null)
		{
			OnShield(characters, parentTalent, character, target, shieldAmount, battleManager);
		}
	}

	/// <summary>    
	/// Unshield has taken place
	/// </summary>    
	public event OnUnShieldEventHandler OnUnShield;
	public void UnShieldHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager)
	{
		if (OnUnShield != null)
		{
			OnUnShield(characters, parentTalent, character, target, shieldAmount, battleManager);
		}
	}


	public event OnFullShieldAbsorbEventHandler OnFullShieldAbsorb;
	/// <summary>
	/// Separate from OnUnShield, so subscribers of one do not hear the other.
	/// </summary>
	public void FullShieldAbsorbHandler(List<Character> characters, Talent parentTalent, Character character, Character target, int shieldAmount, BattleManager battleManager)
	{
		if (OnFullShieldAbsorb != null)
		{
			OnFullShieldAbsorb(characters, parentTalent, character, target, shieldAmount, battleManager);
		}
	}

	/// <summary>    
	/// Death has taken place
	/// </summary>    
	public event OnDeathEventHandler OnDeath;
	/// <summary>
	/// Forwards the acting character and the target; no battle manager is available to these
	/// handlers.
	/// </summary>
	public void DeathHandler(List<Character> characters, Talent parentTalent, Character character, Character target)
	{
		if (OnDeath != null)
		{
			OnDeath(characters, parentTalent, character, target);
		}
	}

	/// <summary>    
	/// Health has changed
	/// </summary>    
	public event OnHealthChangeEventHandler OnHealthChange;
	/// <summary>
	/// Only the character, talent and battle manager are passed, so handlers must read the new
	/// health themselves.
	/// </summary>
	public void HealthChangeHandler( Character character, Talent parentTalent, BattleManager battleManager)
	{
		if (OnHealthChange != null)
		{
			OnHealthChange(character, parentTalent, battleManager);
		}
	}


	/// <summary>    
	/// Effect added or removed
	/// </summary>    
	public event OnEffectAddRemoveEventHandler OnEffectAddRemove;
	/// <summary>
	/// Fires for both addition and removal, and nothing tells handlers which one happened.
	/// </summary>
	public void EffectAddRemoveHandler(Character character, Talent parentTalent, BattleManager battleManager)
	{
		if (OnEffectAddRemove != null)
		{
			OnEffectAddRemove(character, parentTalent, battleManager);
		}
	}

	/// <summary>    
	/// did a regular crit
	/// </summary>
	public event OnAttackEventHandler OnCrit;
	/// <summary>
	/// Takes the same arguments as AttackHandler, so crit handlers see the same damage and
	/// DamageData the caller passes.
	/// </summary>
	public void CritHandler(List<Character> characters,Talent parentTalent, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnCrit != null)
		{
			OnCrit(characters,parentTalent,character,target,damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// did not regular crit
	/// </summary>
	public event OnAttackEventHandler OnNonCrit;
	public void NonCritHandler(List<Character> characters,Talent parentTalent, Character character, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnNonCrit != null)
		{
			OnNonCrit(characters,parentTalent,character,target,damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Cast aspects onto enemies bound by hero affected AOE  has taken place on enemy
	/// </summary>    
	public event OnCastEventHandler OnEnemyCast;
	/// <summary>
	/// Mirrors CastHandler for enemy casts; OnCast subscribers do not receive these calls.
	/// </summary>
	public void EnemyCastHandler(List<Character> characters, Talent parentTalent, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
	{
		if (OnEnemyCast != null)
		{
			OnEnemyCast(characters,parentTalent, character, targets, skill, battleManager);
		}
	}

	/// <summary>    
	/// Cast effect have started
	/// </summary>    
	public event OnEffectEventHandler OnEffectStart;
	/// <summary>
	/// Passes the EffectData concerned, so handlers can tell which effect started.
	/// </summary>
	public void OnEffectStartHandler(Character character, EffectData effect, Talent parentTalent, BattleManager battleManager)
	{
		if (OnEffectStart != null)
		{
			OnEffectStart(character, effect, parentTalent, battleManager);
		}
	}

	/// <summary>    
	/// Cast effect have ended
	/// </summary>    
	public event OnEffectEventHandler OnEffectEnd;
	/// <summary>
	/// Counterpart of OnEffectStartHandler with the same arguments.
	/// </summary>
	public void OnEffectEndHandler(Character character, EffectData effect, Talent parentTalent, BattleManager battleManager)
	{
		if (OnEffectEnd != null)
		{
			OnEffectEnd(character, effect, parentTalent, battleManager);
		}
	}



	/// <summary>    
	/// Pre take damage 
	/// </summary>    
	public event OnAttackEventHandler OnPreTakeDamage;
	/// <summary>
	/// Generic pre-take-damage event; the element-specific Phys, Fire, Ice, Lightning and Nemesis
	/// events below are separate, and this class never raises one from another, so callers decide
	/// which ones to fire for a hit.
	/// </summary>
	public void PreTakeDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPreTakeDamage != null)
		{
			OnPreTakeDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Post take damage 
	/// </summary>    
	public event OnAttackEventHandler OnPostTakeDamage;
	/// <summary>
	/// Post-damage counterpart of the generic event, again independent of the element-specific post
	/// events.
	/// </summary>
	public void PostTakeDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPostTakeDamage != null)
		{
			OnPostTakeDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take mhysical damage 
	/// </summary>    
	public event OnAttackEventHandler OnPreTakePhysDamage;
	public void PreTakePhysDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPreTakePhysDamage != null)
		{
			OnPreTakePhysDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take fire damage 
	/// </summary>    
	public event OnAttackEventHandler OnPreTakeFireDamage;
	public void PreTakeFireDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPreTakeFireDamage != null)
		{
			OnPreTakeFireDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take ice damage 
	/// </summary>    
	public event OnAttackEventHandler OnPreTakeIceDamage;
	public void PreTakeIceDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPreTakeIceDamage != null)
		{
			OnPreTakeIceDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take lightning damage 
	/// </summary>    
	public event OnAttackEventHandler OnPreTakeLightningDamage;
	public void PreTakeLightningDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPreTakeLightningDamage != null)
		{
			OnPreTakeLightningDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}


	/// <summary>
	/// Nemesis element pre-damage event, shaped like the other element hooks.
	/// </summary>
	public event OnAttackEventHandler OnPreTakeNemesisDamage;
	public void PreTakeNemesisDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPreTakeNemesisDamage != null)
		{
			OnPreTakeNemesisDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Post take phys damage 
	/// </summary>    
	public event OnAttackEventHandler OnPostTakePhysDamage;
	public void PostTakePhysDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPostTakePhysDamage != null)
		{
			OnPostTakePhysDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Post take fire damage 
	/// </summary>    
	public event OnAttackEventHandler OnPostTakeFireDamage;
	public void PostTakeFireDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPostTakeFireDamage != null)
		{
			OnPostTakeFireDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>
	/// Ice, lightning and nemesis post-damage events follow the same null-checked forward as fire
	/// and phys.
	/// </summary>
	public event OnAttackEventHandler OnPostTakeIceDamage;
	public void PostTakeIceDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPostTakeIceDamage != null)
		{
			OnPostTakeIceDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}
	public event OnAttackEventHandler OnPostTakeLightningDamage;
	public void PostTakeLightningDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPostTakeLightningDamage != null)
		{
			OnPostTakeLightningDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}
	public event OnAttackEventHandler OnPostTakeNemesisDamage;
	public void PostTakeNemesisDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnPostTakeNemesisDamage != null)
		{
			OnPostTakeNemesisDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}


	/// <summary>    
	/// Pre take damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPreTakeDamage;
	/// <summary>
	/// The Enemy-prefixed events mirror the player-side damage set one for one; they are distinct
	/// events, so a handler on OnPreTakeDamage does not receive these calls.
	/// </summary>
	public void EnemyPreTakeDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPreTakeDamage != null)
		{
			OnEnemyPreTakeDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Post take damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPostTakeDamage;
	public void EnemyPostTakeDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPostTakeDamage != null)
		{
			OnEnemyPostTakeDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take mhysical damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPreTakePhysDamage;
	public void EnemyPreTakePhysDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPreTakePhysDamage != null)
		{
			OnEnemyPreTakePhysDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take fire damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPreTakeFireDamage;
	public void EnemyPreTakeFireDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPreTakeFireDamage != null)
		{
			OnEnemyPreTakeFireDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take ice damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPreTakeIceDamage;
	public void EnemyPreTakeIceDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPreTakeIceDamage != null)
		{
			OnEnemyPreTakeIceDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Pre take lightning damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPreTakeLightningDamage;
	public void EnemyPreTakeLightningDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPreTakeLightningDamage != null)
		{
			OnEnemyPreTakeLightningDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>
	/// Enemy-side nemesis pre-damage hook, matching the player-side one.
	/// </summary>
	public event OnAttackEventHandler OnEnemyPreTakeNemesisDamage;
	public void EnemyPreTakeNemesisDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPreTakeNemesisDamage != null)
		{
			OnEnemyPreTakeNemesisDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Post take phys damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPostTakePhysDamage;
	public void EnemyPostTakePhysDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPostTakePhysDamage != null)
		{
			OnEnemyPostTakePhysDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>    
	/// Post take fire damage 
	/// </summary>    
	public event OnAttackEventHandler OnEnemyPostTakeFireDamage;
	public void EnemyPostTakeFireDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPostTakeFireDamage != null)
		{
			OnEnemyPostTakeFireDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	/// <summary>
	/// Enemy-side ice, lightning and nemesis post-damage hooks complete the mirrored set.
	/// </summary>
	public event OnAttackEventHandler OnEnemyPostTakeIceDamage;
	public void EnemyPostTakeIceDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPostTakeIceDamage != null)
		{
			OnEnemyPostTakeIceDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	public event OnAttackEventHandler OnEnemyPostTakeLightningDamage;
	public void EnemyPostTakeLightningDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPostTakeLightningDamage != null)
		{
			OnEnemyPostTakeLightningDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}

	public event OnAttackEventHandler OnEnemyPostTakeNemesisDamage;
	public void EnemyPostTakeNemesisDamageHandler(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
	{
		if (OnEnemyPostTakeNemesisDamage != null)
		{
			OnEnemyPostTakeNemesisDamage(characters, parentTalent, attacker, target, damage, battleManager, damageData);
		}
	}






	public enum Characteristic { Normal, Aura }
	/// <summary>
	/// Key is the lookup id: currentBaseLevel matches it against skill-tree save entries and Icon
	/// appends it to ImgResourcePath, while the learn methods use the Key of the talent passed to
	/// them.
	/// </summary>
	public string TalentName;
    public string Key;

	public enum ClassType {
		Druid,
		Priest,
		Occultist,
		Ascension,
		None
	}

	public ClassType Type;
    public ClassType EssenceEhanceType=ClassType.Ascension;
    public DamageData.DamageElement[] relatedElements = new DamageData.DamageElement[] { };
    /// <summary>
    /// Nothing in this class clamps currentBaseLevel or currentLevel to this cap; base 3 with
    /// bonusLevel 1 reads as 4.
    /// </summary>
    public int maxLevel = 3;
    /// <summary>
    /// Order matters: Learn unlocks the entry at position n once both the talent level and the
    /// mastery level reach n.
    /// </summary>
    public TalentMasteryAttribute[] masteryAttributes = new TalentMasteryAttribute[] { };
    public Characteristic characteristic = Characteristic.Normal;
	//the points required to learn the combat talent
    public int EssenceEhanceRequiredNumInvested;
	public TreePosition Position;
	public int tier;
	/// <summary>
	/// Four levels per tier from tier 4 on, floored at 1: tier 1 gives 4*(-2)+1 = -7, raised to 1;
	/// tier 3 gives 1; tier 4 gives 5; tier 5 gives 9.
	/// </summary>
	public int unLockLevel
	{
		get{ return (4*(tier-3))+1 > 1 ? (4*(tier-3))+1 : 1; }
	}

	/// <summary>
	/// Four points per tier above the first: tier 1 needs 0, tier 2 needs 4, tier 4 needs 12. There
	/// is no floor, so tier 0 would give -4.
	/// </summary>
	public int getRequiredPoints(){
		
		return (tier-1)*4;
	}

	int m_currentLevel;

    /// <summary>
    /// bonusLevel counts only once the talent is learned: base 2 with bonus 1 reads 3, but base 0
    /// with bonus 1 reads 0. currentBaseLevel is read twice, so the save-data scan runs twice per
    /// read.
    /// </summary>
    public int currentLevel
    {
        get {
            if (currentBaseLevel > 0) {
                return currentBaseLevel + bonusLevel;
            } else {
                return currentBaseLevel;
            }
        }
        set { m_currentLevel = value;}
    }
	int m_currentBaseLevel;
	/// <summary>
	/// Starts from the stored value and replaces it with the level of any save entry whose
	/// skillTreeNodekey equals Key. The loop does not stop at a match, so when several entries
	/// share the key the last one wins. With no match the stored value comes back, so the setter
	/// only shows through for talents absent from the save data.
	/// </summary>
	public int currentBaseLevel
	{
		get {
			int v = m_currentBaseLevel;

			foreach (SkillTreeSaveInfo n in PlayerDataController.PDM.currentPlayerData.SkillTreeSaveData) {
				if (n.skillTreeNodekey == Key) {
					v = n.currentLevel;
				}
			}

			return v;
		}
		set { m_currentBaseLevel = value;}
	}

    /// <summary>
    /// Added to the base level by currentLevel, and only while the base level is above zero.
    /// </summary>
    public int bonusLevel = 0;


    public string requiredTalentKey;
	/// <summary>
	/// Unlike relatedElements and masteryAttributes, this list has no initializer, so it is null
	/// until assigned or filled by serialization.
	/// </summary>
	public List<string> excludedTalentKeys;
	public bool isBattleProc;
	public bool isSelfCast;
    public bool costsWillGrow = false;
    public int costsGrowthLevel = 3;
	/// <summary>
	/// procCooldownMin and procCooldownMax bound the random value from getProcCooldown;
	/// procCooldownRemaining is only stored in this class.
	/// </summary>
	public float procCooldownMin;
	public float procCooldownMax;
	public float procCooldownRemaining;
	public int baseCost=1;
    public GameObject TalentObject;
    public string ImgResourcePath = "Image/Talents/";
	public bool useImgResourcePath;
	Sprite m_Icon;

	/// <summary>
	/// With useImgResourcePath set, every read loads a sprite from ImgResourcePath followed by Key,
	/// for example "Image/Talents/" plus a key "Fireball" gives "Image/Talents/Fireball", and
	/// ignores the assigned sprite. Otherwise the assigned sprite is returned. An assignment made
	/// while the flag is set is kept and shows once the flag is cleared.
	/// </summary>
	public Sprite Icon {
		get { 
			if (useImgResourcePath) {
				return SpriteManager.loadSpriteFromResource(string.Format("{0}{1}",ImgResourcePath,Key));
			}
			return m_Icon;
		}
		set { if(m_Icon==value){return;}
			m_Icon=value;
		}
	}

	public GameObject VFXPrefab;
	public float VFXTime;
	public int quality;

	/// <summary>
	/// Draws a fresh float on every call with Unity's Random.Range, both ends inclusive for floats:
	/// with min 2 and max 5 any value from 2 to 5 can come back, and equal bounds return that
	/// bound.
	/// </summary>
	public float getProcCooldown(){
		return UnityEngine.Random.Range (procCooldownMin, procCooldownMax);
	}





}
