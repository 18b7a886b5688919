/*
 * Fire variant of OverlapExplosion: Awake sets its own explosion VFX, and each hit shakes the
 * camera and divides one damage pool among the characters caught.
 */
using System.Collections.Generic;
using UnityEngine;

public class PyroHammer : OverlapExplosion
{
	public GameObject VFX_PYRO_HAMMER;

    public override void Awake()
    {
        base.Awake();
		onExplodeVFX = VFX_PYRO_HAMMER;
    }

    public override void OnCharactersHit(List<Character> hitCharacters)
    {
		CameraManager.CamM.screenShakeVertiSmall(0.3f);
        int totalDamage = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
		foreach (Character hitCharacter in hitCharacters)
		{
			// The total is split evenly and rounded, e.g. 100 over 3 characters gives 33 each.
			int splitDamage = Mathf.RoundToInt((float)totalDamage / hitCharacters.Count);
			
			DamageData damageData = new DamageData(){
				element = DamageData.DamageElement.Fire,
				associatedSkillKey = skill.Key,
				isBlockable = false,
				isDodgeable = false,
				Amount = splitDamage
			};

			hitCharacter.damage(damageData, true);
			// If the caster has this effect, every character hit is also stunned for 2 seconds.
			if(caster.effectExist("BLESSING_OF_THE_FLAME_GOD")){
				hitCharacter.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(2f));
			}
		}
    }   
}
