using System.Collections.Generic;

/// <summary>
/// HOLY_JUSTICE: marked at cast start on each target, it bursts when the cast lands and deals the
/// skill's damage to every character in its radius.
/// </summary>
public class HolyJustice : OverlapExplosion
{
    public override void OnCharacterHit(Character hitCharacter)
    {
        SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character>() { hitCharacter }, this.skill, this.battleManager, new Dictionary<string, object>());
    }
}
