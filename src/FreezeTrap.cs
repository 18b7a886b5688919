using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// FREEZE_TRAP: laid on the party's ground. DETONATE_TRAP's cast start shows its warning circle
/// (startDetonate); its cast sets it off (detonate): every character in the trap's radius takes
/// the detonating skill's damage and is frozen (stunned) for that skill's duration.
/// </summary>
public class FreezeTrap : OverlapExplosion
{
    public Skill detonateSkill;
    public WarningBox warningBox;

    public void startDetonate()
    {
        warningBox.radius = getRadius();
        warningBox.gameObject.SetActive(true);
    }

    public override void detonate()
    {
        warningBox.gameObject.SetActive(false);
        base.detonate();
    }

    public override void OnCharacterHit(Character hitCharacter)
    {
        Skill usedSkill = detonateSkill != null ? detonateSkill : this.skill;
        SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character>() { hitCharacter }, usedSkill, this.battleManager, new Dictionary<string, object>());
        hitCharacter.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(usedSkill.duration));
    }
}
