using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MANA_BURN: set on each target at cast start, it bursts when the cast lands: every character in
/// its radius takes the skill's damage, and if any was caught the party's mana pool loses the
/// skill's share of the healer's maximum mana, the way the other mana drains take it.
/// </summary>
public class ManaBurn : OverlapExplosion
{
    public override void OnCharactersHit(List<Character> hitCharacters)
    {
        base.OnCharactersHit(hitCharacters);

        if (hitCharacters.Count > 0)
        {
            this.battleManager.ManaManager.removeMana(Mathf.RoundToInt(this.battleManager.ManaManager.healerMaxMana * this.skill.BaseEffectMulti), true, true, this.skill.Key);
        }
    }

    public override void OnCharacterHit(Character hitCharacter)
    {
        SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character>() { hitCharacter }, this.skill, this.battleManager, new Dictionary<string, object>());
    }
}
