/*
 * A laser that drifts toward the healer and hurts anyone standing in its beam. Update lets the
 * base Laser run first, then slides the ray sideways toward the healer's x position. The enter and
 * exit hooks add and remove a permanent status whose ticks deal skill damage from the caster and
 * apply a burn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SunRay : Laser
{
    public override void Update()
    {
        base.Update();
        // At 0.5 units per second only x changes, so the ray never moves vertically and closes in
        // at most that fast.
        float step = 0.5f * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(this.battleManager.Healer.characterModel.transform.position.x, transform.position.y, transform.position.z), step);
    }

    public override void OnCharacterEnter(Character enteredCharacter)
    {
       enteredCharacter.AddOngoingEffect(getSunRayEffect(), false);
    }

    public override void OnCharacterExit(Character exitedCharacter)
    { 
       // Removal by the skill's key matches the effect that getSunRayEffect builds from
       // this.skill.
       exitedCharacter.removeAllEffectByKey(this.skill.Key, true);
    }

    public EffectData getSunRayEffect()
    {
        EffectData result = UtilsManager.getGenericSkillEffect(this.skill, EffectData.EffectType.Status, new Dictionary<string, System.Object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false },
        });

        result.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character> { character }, this.skill, battleManager,
                new Dictionary<string, System.Object> {
                    { SkillDataController.OPT_DMG_ISBLOCKABLE, false },
                    { SkillDataController.OPT_DMG_ISDOGEABLE, false }
                }
            );

            character.AddOngoingEffect(BossDataController.getBurnEffect(), false);
        };

        return result;
    }
}
