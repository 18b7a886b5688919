/*
 * Holds a runeword's rune key sequence, attributes, description lines, slot type and item level,
 * and exposes events that other code subscribes to for equip, engage, timed proc, damage and
 * mana-spent hooks. Each public handler method raises its matching event only when it has
 * subscribers, so callers can invoke them without checking for listeners.
 */
using System.Collections.Generic;

public class Runeword
{
	/// <summary>
	/// Shared by both the pre- and post-damage events, so subscribers get the same arguments at
	/// each stage.
	/// </summary>
	public delegate void OnAttackEventHandler(Character attacker, Character target, DamageData damageData, BattleManager battleManager);
	public delegate void OnBattleTimeProcEventHandler(BattleManager battleManager);
	public delegate void OnEngageEventHandler(BattleManager battleManager);
	public delegate void OnEquipEventHandler();
	/// <summary>
	/// The runeword argument lets one subscriber tell which runeword raised the event.
	/// </summary>
	public delegate void OnManaSpentEventHandler(int totalManaSpent, string associatedSkillKey, Runeword runeword, BattleManager battleManager);

	//callbacks
	public event OnBattleTimeProcEventHandler OnBattleTimeProc;
	public event OnEngageEventHandler OnEngage;
	public event OnAttackEventHandler OnEnemyPreTakeDamage;
	public event OnAttackEventHandler OnEnemyPostTakeDamage;
	public event OnEquipEventHandler OnEquip;
	public event OnManaSpentEventHandler OnManaSpent;

	public float procCooldown;
	public float procCooldownRemaining;
	public string title = string.Empty;
	/// <summary>
	/// Defaults to an empty array so getRuneKeyString returns an empty string instead of throwing
	/// on null.
	/// </summary>
	public string[] runeKey = new string[0];
	public List<ArtifactAttribute> attributes = new List<ArtifactAttribute>();
	public List<string> specialDesc = new List<string>();

	public Artifact.ArtifactSlotType slotType;

	public float iLevel = 1;

	public Runeword()
	{

	}

	public Runeword( string[] _runeKeys )
	{
		// Stores the caller's array reference, so later changes to that array show up here.
		runeKey = _runeKeys;
	}

	public string getRuneKeyString()
	{
		// Joins with no separator, for example {"A","B"} gives "AB".
		return string.Join( string.Empty, runeKey );
	}

	public void Equip()
	{
		// Raising an event with no subscribers would throw a NullReferenceException, hence this
		// check in every handler.
		if ( OnEquip != null )
		{
			OnEquip();
		}
	}

	public void EngageHandler( BattleManager battlemanager )
	{
		if ( OnEngage != null )
		{
			OnEngage( battlemanager );
		}
	}

	public void BattleTimeProcHandler( BattleManager battleManager )
	{
		if ( OnBattleTimeProc != null )
		{
			OnBattleTimeProc( battleManager );
		}
	}

	public void EnemyPreTakeDamageHandler( Character attacker, Character target, DamageData damageData, BattleManager battleManager )
	{
		if ( OnEnemyPreTakeDamage != null )
		{
			OnEnemyPreTakeDamage( attacker, target, damageData, battleManager );
		}
	}

	public void EnemyPostTakeDamageHandler( Character attacker, Character target, DamageData damageData, BattleManager battleManager )
	{
		if ( OnEnemyPostTakeDamage != null )
		{
			OnEnemyPostTakeDamage( attacker, target, damageData, battleManager );
		}
	}

	public void ManaSpentHandler( int manaSpent, string associatedSkillKey, Runeword runeword, BattleManager battleManager )
	{
		if ( OnManaSpent != null )
		{
			OnManaSpent( manaSpent, associatedSkillKey, runeword, battleManager );
		}
	}

}
