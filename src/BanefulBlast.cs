/*
 * Explosion variant built on OverlapExplosion that sets a shadow-style impact effect and sound. It
 * deals the skill's damage to each character the base class reports as hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class BanefulBlast : OverlapExplosion
{
    public override void Awake()
    {
        // The base setup runs first; the VFX and SFX for this variant are assigned afterwards.
        base.Awake();

        onExplodeVFX = SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_NEMESIS;
        onExplodeSFX = "ENEMY_IMPACT_SHADOW_SHORT_THREE";
    }

    public override void OnCharacterHit(Character hitCharacter)
    {
        // Unlike BallLightning, no options are passed here, so the unblockable and undodgeable
        // flags are not set.
        SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character>() { hitCharacter }, this.skill, this.battleManager, new Dictionary<string, object>()
        {
         
        });
    }
}
