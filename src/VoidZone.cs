/*
 * A short-lived circular zone that buffs characters inside it and, with the SHADOW_ENTROPY talent,
 * turns healing taken there into damage against bosses. Awake finds the BattleManager among the
 * scene roots, scales the particle dome by the global AoE multiplier and sizes the collider from
 * the VOID_ZONE skill. Entering characters get a permanent buff that raises damageMulti and lowers
 * healReceivePercent. A character that already has a buff gets a hidden stackable VOID_ZONE_QUEUE
 * marker instead. On exit the buff is removed; if a marker remains, a buff from another touching
 * zone replaces it and one marker is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VoidZone : MonoBehaviour {

    /// <summary>
    /// Stays null if no root object matches, and then both trigger handlers do nothing.
    /// </summary>
    private BattleManager battleManager;
    public new CircleCollider2D collider;

    public ParticleSystem particalDome;

    /// <summary>
    /// Grows only through OnCharacterHeal callbacks on buffs this zone built.
    /// </summary>
    private int healingStored = 0;

    /// <summary>
    /// The zone lasts 6 seconds from creation.
    /// </summary>
    private float currentDuration = 6f;

    private void Awake()
    {
        Skill voidZoneSkill = SkillDataController.SDM.getSkillByKey("VOID_ZONE", false);

        Scene activeScene = SceneManager.GetActiveScene();
        GameObject[] rootGameObjects = activeScene.GetRootGameObjects();
        foreach (GameObject gmObj in rootGameObjects)
        {
            // If several root objects match, the last one found is kept.
            if (gmObj.name == "BattleManager" && gmObj.GetComponent<BattleManager>() != null)
            {
                this.battleManager = gmObj.GetComponent<BattleManager>();
            }
        }


        //Setup AoE
        particalDome.gameObject.transform.localScale = new Vector3(particalDome.gameObject.transform.localScale.x * InitalStatsDataController.ISM.aoeRadiusMulti,
                                                                         particalDome.gameObject.transform.localScale.y * InitalStatsDataController.ISM.aoeRadiusMulti,
                                                                         particalDome.gameObject.transform.localScale.z * InitalStatsDataController.ISM.aoeRadiusMulti);
        // The collider radius comes straight from the skill's getAoeRadius, separately from the
        // dome scaling above.
        this.collider.radius = voidZoneSkill.getAoeRadius();

    }


    private void Update()
    {
        currentDuration -= Time.deltaTime;

        if (currentDuration <= 0f)
        {
            // talents
            int shadowEntropyLv = PlayerDataController.PDM.getTalentCurrentLevel("SHADOW_ENTROPY");
            if (shadowEntropyLv > 0)
            {
                foreach (EnemyContainer container in battleManager.allEnemiesContainers)
                {
                    if (container.BossCharacterObj != null)
                    {
                        // deal damage

                        DamageData damageData = new DamageData();
                        damageData.Type = DamageData.DamageType.Skill;
                        damageData.element = DamageData.DamageElement.Fire;
                        damageData.DamageSource = battleManager.Healer;

                        damageData.isBlockable = false;
                        damageData.isDodgeable = false;

                        // The three ratios are summed and applied to healingStored. For example, a
                        // sum of 0.25 with 400 healing stored gives RoundToInt(100) = 100 damage,
                        // and mastery level 3 or higher adds 0.03 to the sum.
                        float effectMulti = shadowEntropyLv * TalentDataController.SHADOW_ENTROPY_DMG_RATIO;
                        float permEffectMulti = OtherGameDataController.getTotalSacrificedTalents() * TalentDataController.SHADOW_ENTROPY_DMG_RATIO_PER_SAC;
                        float masteryAddition = PlayerDataController.PDM.getCurrentTalentMasteryLevel("SHADOW_ENTROPY") >= 3 ? 0.03f : 0f;

                        damageData.Amount = Mathf.RoundToInt(this.healingStored * (effectMulti + permEffectMulti + masteryAddition));

                        // Every container with a boss object takes the same amount.
                        container.BossCharacterObj.damage(damageData, true);
                    }
                }
            }


            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D hitItem)
    {
        CharacterManager charManager = hitItem.GetComponent<CharacterManager>();
        if (charManager != null && this.battleManager != null)
        {
            // get boost damage effect

            Skill voidZoneSkill = SkillDataController.SDM.getSkillByKey("VOID_ZONE", false);

            // A character already under a zone's buff gets a queue marker rather than a second
            // buff. For example, entering zone A and then B gives A's buff plus one marker, and
            // leaving A swaps in B's buff and uses up the marker.
            if (charManager.attachedCharacter.effectExist("VOID_ZONE"))
            {
                charManager.attachedCharacter.AddOngoingEffect(this.getVoidZoneQueueEffect(voidZoneSkill, this.battleManager.Healer), false);
            } else {
                charManager.attachedCharacter.AddOngoingEffect(this.getVoidZoneEffect(voidZoneSkill, this.battleManager.Healer), false);
            }

        }
    }

    private void OnTriggerExit2D(Collider2D hitItem)
    {
        CharacterManager charManager = hitItem.GetComponent<CharacterManager>();
        if (charManager != null && this.battleManager != null)
        {
            // Removes the buff regardless of which zone granted it.
            charManager.attachedCharacter.removeAllEffectByKey("VOID_ZONE", true);

            // maintain effect
            if (charManager.attachedCharacter.effectExist("VOID_ZONE_QUEUE"))
            {
                Skill voidZoneSkill = SkillDataController.SDM.getSkillByKey("VOID_ZONE", false);

                // The replacement buff is built by the zone still touching the character, so later
                // healing is stored in that zone; if none touches, this zone is used.
                charManager.attachedCharacter.AddOngoingEffect(this.getRemainingZone(hitItem).getVoidZoneEffect(voidZoneSkill, this.battleManager.Healer), false);
                charManager.attachedCharacter.removeEffectByKey("VOID_ZONE_QUEUE", true, 1);
            }
        }
    }

    /// <summary>
    /// Returns the first other zone whose collider touches the given collider, in FindObjectsOfType
    /// order, or this zone when there is none.
    /// </summary>
    private VoidZone getRemainingZone(Collider2D hitItem)
    {
        foreach (VoidZone zone in FindObjectsOfType<VoidZone>())
        {
            if (zone != this && zone.collider != null && zone.collider.IsTouching(hitItem))
            {
                return zone;
            }
        }
        return this;
    }

    public EffectData getVoidZoneEffect(Skill parentSkill, Character caster)
    {

        EffectData returnEffect;

        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);

        returnEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, options);

        // Both values are scaled skill numbers divided by 100, so 20 becomes 0.2. The two calls
        // differ only in their second argument.
        float dmgBonus = OtherGameDataController.getScaledBaseNumberBySkill(parentSkill, false, -1, true, false) / 100f;
        float healingReduced = OtherGameDataController.getScaledBaseNumberBySkill(parentSkill, true, -1, true, false) / 100f;

        returnEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // Begin and end use the same captured values, so ending the buff exactly undoes its
            // changes.
            character.damageMulti += dmgBonus;
            character.healReceivePercent -= healingReduced;
        };

        returnEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.damageMulti -= dmgBonus;
            character.healReceivePercent += healingReduced;
        };

        // talent

        if (PlayerDataController.PDM.getTalentCurrentLevel("SHADOW_ENTROPY") > 0)
        {
            // The talent is checked when the buff is built, and the handler adds the healed amount
            // to the zone that built the buff.
            returnEffect.OnCharacterHeal += delegate (Character character, int amount, BattleManager battleManager)
            {
                this.healingStored += amount;
            };
        }

        return returnEffect;
    }

    /// <summary>
    /// Copies the skill under the key VOID_ZONE_QUEUE as a permanent, non-dispellable, stackable
    /// buff with no icon, one stack for each zone the character is in beyond the buffing one.
    /// </summary>
    public EffectData getVoidZoneQueueEffect(Skill parentSkill, Character caster)
    {
        Skill returnSkill = new Skill(parentSkill);
        returnSkill.Key = "VOID_ZONE_QUEUE";

        EffectData returnEffect;

        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        options.Add(UtilsManager.OPT_EFF_SHOULDSHOWICON, false);

        returnEffect = UtilsManager.getGenericSkillEffect(returnSkill, EffectData.EffectType.Buff, options);

        return returnEffect;
    }
}
