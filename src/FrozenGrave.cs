using System.Collections.Generic;

/// <summary>
/// FROZEN_GRAVE: placed at a random spot of the party's ground at cast start, it bursts when the
/// cast lands and deals the skill's damage to every character in its radius.
/// </summary>
public class FrozenGrave : OverlapExplosion
{
    public override void OnCharacterHit(Character hitCharacter)
    {
        SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character>() { hitCharacter }, this.skill, this.battleManager, new Dictionary<string, object>());
    }
}
