/*
 * An explosion that fears the healer. Awake swaps in the fear blast visual after base setup, and a
 * hit on the healer adds a Feared status that sets isFeared for as long as the status lasts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Terrify : OverlapExplosion
{
    public override void Awake()
    {
        base.Awake();
        this.onExplodeVFX = SpriteManager.SPM.VFX_FEAR_BLAST;
    }

    public override void OnCharacterHit(Character hitCharacter)
    {
        if (hitCharacter.characterType == OtherGameDataController.CharacterType.Healer)
        {
            hitCharacter.AddOngoingEffect(getFearedEffect(), false);
        }
    }

    public EffectData getFearedEffect()
    {
        // Unlike the zone effects this one is not flagged permanent, so its end, which clears
        // isFeared, comes from the effect's own lifetime rather than from a trigger exit.
        Skill skill = new Skill { SkillName = "Feared", Key = "FEARED", useImgResourcePath = true };
        EffectData result = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Status, new Dictionary<string, System.Object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {  UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_FEARED}
        });

        result.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.isFeared = true;
        };

        result.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.isFeared = false;

        };

        return result;
    }
}
