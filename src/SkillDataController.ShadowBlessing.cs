/*
 * Static battle handlers for the shared SkillDataController class, plus option-key strings and
 * talent tuning values. Shadow Blessing builds a timed effect on the caster whose begin handler
 * cleanses negative effects and raises four resistances, and whose end handler takes the same
 * amount back off. Lesser Heal heals injured bosses. Shield Bash deals damage and then stuns.
 * Lightning Arrow works in two calls: the cast-start handler spawns two arrow objects into
 * battleManager.AllCurrentSkillPrefabs, and the cast handler later detonates those same objects
 * and removes them, so the start handler must run first.
 */
using System.Collections.Generic;
using System.Security.Policy;

using UnityEngine;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour
{
    public static void OnCast_ShadowBlessing(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Needs a non-null bossContainer whose ModelCreated carries an Animator.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");
        // Temporary, dispelable and non-stacking, so a repeat cast does not add a second copy of
        // the bonus.
        EffectData ED = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.ELEMENTALMASTERYBUFF, new Dictionary<string, object>
                {
                    { UtilsManager.OPT_EFF_ISPERMANENT, false },
                    { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                    { UtilsManager.OPT_EFF_ISDISPELABLE, true },
                    { UtilsManager.OPT_EFF_ISTACKABLE, false }
                });
        // Negative effects are removed before the resistances rise, so the cleanse happens once,
        // when the effect begins.
        ED.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.RemoveAllNegativeEffect();
            character.FireResist += skill.BaseEffectNumber;
            character.IceResist += skill.BaseEffectNumber;
            character.LightningResist += skill.BaseEffectNumber;
            character.NemesisResist += skill.BaseEffectNumber;
        };
        // Subtracts the same captured BaseEffectNumber; for example, with 10, FireResist goes 5 to
        // 15 and back to 5, provided the number does not change while the effect runs.
        ED.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.FireResist -= skill.BaseEffectNumber;
            character.IceResist -= skill.BaseEffectNumber;
            character.LightningResist -= skill.BaseEffectNumber;
            character.NemesisResist -= skill.BaseEffectNumber;
        };
        caster.AddOngoingEffect(ED, false);
    }


    /// <summary>
    /// Each enemy container is checked separately: a boss with a non-null BossCharacterObj below
    /// max health is healed by the caster's spell power, and full-health bosses are skipped.
    /// </summary>
    public static void OnCast_LesserHeal_HolyEchanted(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        foreach (EnemyContainer boss in battleManager.allEnemiesContainers)
        {
            if(boss.BossCharacterObj != null && boss.BossCharacterObj.currentHealth < boss.BossCharacterObj.maxHealth)
            {
                int healValue = caster.getPlayerSpellPowerValue();
                boss.BossCharacterObj.heal(healValue, false, true, skill.Key, false, null);
            }
        }
    }

    /// <summary>
    /// String keys for damage option dictionaries.
    /// </summary>
    public static string OPT_DMG_ISNOTICIBALE = "isNoticeableType";
    public static string OPT_DMG_CHARACTERSHAKE = "causeCharacterShake";
    public static string OPT_DMG_SCREENSHAKE = "causeScreenShake";
    public static string OPT_DMG_SHAKETYPE = "shakeType";
    public static string OPT_DMG_ISBLOCKABLE = "isBlockable";
    public static string OPT_DMG_ISDOGEABLE = "isDodgeable";
    public static string OPT_DMG_SFX_ONHIT = "sfxOnHit";
    public static string OPT_DMG_SFX_VOLUME_OVERRIDE = "sfxVolumnOverride";
    public static string OPT_DMG_VFX_ONHIT = "vfxOnHit";
    public static string OPT_DMG_BONUS_MULTI = "bonusMulti";
    public static void OnCast_ShieldBash(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Passes an empty options dictionary, and damage is applied before any stun.
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>());
        foreach (Character target in targets)
        {
            // Each target gets its own stun lasting parentSkill.duration.
            target.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(parentSkill.duration), false);
        }
    }

    public static void OnCastStart_LightningArrow(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        for(int k = 0; k < 2; k++)
        {
            GameObject obj = Instantiate(SDM.LightningArrowPrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
            obj.transform.localPosition = new Vector3(battleManager.BattlePartyPositionManager.getRandomLocalXfromArea(battleManager.BattlePartyPositionManager.PartyGroundSpawnArea, false), obj.transform.localPosition.y, obj.transform.localPosition.z);
            // Toggling the object inactive and then active again reruns any enable-time logic
            // after caster and skill have been assigned.
            obj.SetActive(false);
            obj.GetComponent<LightningArrow>().caster = caster;
            obj.GetComponent<LightningArrow>().skill = parentSkill;

            obj.SetActive(true);
            // Registering the arrow here is what lets OnCast_LightningArrow find it later.
            battleManager.AllCurrentSkillPrefabs.Add(obj);
        }
        
    }

    public static void OnCast_LightningArrow(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        // Iterates backwards because items are removed during the loop; objects without a
        // LightningArrow stay in the list.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            GameObject obj = battleManager.AllCurrentSkillPrefabs[i];
            if (obj.GetComponent<LightningArrow>() != null)
            {
                obj.GetComponent<LightningArrow>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(obj);
            }
        }

    }
    // TALENTS ==============


    public static float cleansingRayEffectIncrease = 0;
    /// <summary>
    /// If the effect grows at 0.1 per second, it reaches the 0.8 cap after 8 seconds.
    /// </summary>
    public static float CLEANSING_RAY_EFF_PER_SEC=0.1f;
    public static float CLEANSING_RAY_EFF_MAX = 0.8f;

    public static float NORMAL_ERUPT_CYCLE = 5f;
    /// <summary>
    /// Static initializers run in the order they appear in the file, so NORMAL_ERUPT_CYCLE is
    /// already 5 when eruptTime copies it.
    /// </summary>
    public static float eruptTime = NORMAL_ERUPT_CYCLE;

    public static float SEDOK_SEAR_DMG_TAKEN_PERCENT = 0.3f;
    public static float EmboldenBlockChance = 0.2f;

    public static float BlackBrewCastSpeed = 0.6f;
    public static float BlackBrewAttkSpeed = 1.1f;
    public static float BlackBrewCooldown = 0.6f;

    public static int SufferingHealpower = 20;
    public static float SufferingHealthThreshold = 30f;

    public static float InvigorateCDPercent = 0.2f;
}
