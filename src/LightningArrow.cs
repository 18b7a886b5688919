using System.Collections.Generic;

/// <summary>
/// LIGHTNING_ARROW: two land on the party's ground at cast start; each bursts when the cast lands
/// and deals the skill's damage to every character in its radius.
/// </summary>
public class LightningArrow : OverlapExplosion
{
    public override void OnCharacterHit(Character hitCharacter)
    {
        SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character>() { hitCharacter }, this.skill, this.battleManager, new Dictionary<string, object>());
    }
}
