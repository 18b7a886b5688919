/*
 * Serializable holder pairing a fixed set of default test stats with the Bosses array of Boss
 * entries.
 */
using UnityEngine;

[System.Serializable]
public class BossData
{
	public long BaseHealthTest = 3250000;
	public float BaseAttackSpeedTest = 1.25f;
	public int BasePhysDamageTest = 100;
	public int BaseFireDamageTest = 100;
	public int BaseIceDamageTest = 100;
	public int BaseLightningDamageTest = 100;
	public int BaseNemesisDamageTest = 100;
	public int BaseSpellPowerTest = 100;

	public Boss[] Bosses;
}
