/*
 * Defines the boss-fight skills and debuffs for one group of encounters, as static cast and
 * consume handlers plus factories that build EffectData objects. A cast handler first fires a
 * trigger on the boss model's Animator, then either deals damage directly or calls
 * BEHAVIOUR_affectTargetsWithEffects, which leads to the matching OnConsume handler adding an
 * effect built through SDM. Each effect holds its behaviour in lambdas attached to EffectData
 * events (tick, update, begin/end, dispel, pre-damage, health change), and those lambdas capture
 * the caster, the skill and any local timer. Some handlers also change shared battle state: boss
 * difficulty context flags, the skill-prefab list, battlefield totems and the static
 * OtherGameDataController.currentFlatHealPower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Builds a timed Nemesis debuff that cannot be dispelled or stacked. Each tick deals damage
    /// equal to the caster's spell power times BaseEffectMulti, rounded. When it expires, it
    /// spreads a secondary debuff to every character in battleManager.currentCharacters. Spell
    /// power is read at each tick, so a change to the caster's power during the debuff changes
    /// later ticks.
    /// </summary>
    public static EffectData getImpureBloomEffect(Skill parentSkill, Character caster)
    {

        EffectData effectData = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false },
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_TWO"}
        });

        // Example: spell power 80 and BaseEffectMulti 0.25 give RoundToInt(20.0) = 20 damage per
        // tick. The damage can be neither blocked nor dodged.
        effectData.OnTick += (character, effect, battleManager) => {

            DamageData effectDamageData = new DamageData();

            effectDamageData.isBlockable = false;
            effectDamageData.isDodgeable = false;
            effectDamageData.element = DamageData.DamageElement.Nemesis;
            effectDamageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

            character.damage(effectDamageData, true);
        };
        // The spread runs only when the effect expires, through OnExpire. It covers the whole of
        // currentCharacters, and the list is not filtered by the dead flag or by who carried the
        // original debuff.
        effectData.OnExpire += (character, effect, battleManager) => {

            AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_TWO", 0.5f);

            foreach (Character currCharacter in battleManager.currentCharacters)
            {
                // A new secondary EffectData is built for each character, so each one gets its own
                // closures and its own effect instance.
                currCharacter.AddOngoingEffect(getImpureBloomSecondaryEffect(parentSkill, caster));
            }
        };
        return effectData;
    }

    /// <summary>
    /// Builds the spread debuff from a new Skill object rather than parentSkill, so it carries its
    /// own name and key, IMPURE_BLOOM_SECONDARY, and uses an image resource path. Only
    /// SecondaryEffectMulti is copied over from the parent skill.
    /// </summary>
    public static EffectData getImpureBloomSecondaryEffect(Skill parentSkill, Character caster)
    {

        var dummySkill = new Skill();

        dummySkill.SkillName = "Impure Bloom Secondary";
        dummySkill.Key = "IMPURE_BLOOM_SECONDARY";
        dummySkill.useImgResourcePath = true;
        // The tick below reads this copied multiplier, so later edits to
        // parentSkill.SecondaryEffectMulti do not reach effects already built.
        dummySkill.SecondaryEffectMulti = parentSkill.SecondaryEffectMulti;

        EffectData effectData = UtilsManager.getGenericSkillEffect(dummySkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }
        });

        effectData.OnTick += (character, effect, battleManager) => {

            DamageData effectDamageData = new DamageData();

            effectDamageData.isBlockable = false;
            effectDamageData.isDodgeable = false;
            effectDamageData.element = DamageData.DamageElement.Nemesis;
            // Example: spell power 80 and SecondaryEffectMulti 0.1 give 8 Nemesis damage per tick,
            // unblockable and undodgeable.
            effectDamageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * dummySkill.SecondaryEffectMulti);

            character.damage(effectDamageData, true);
        };

        return effectData;
    }

    //BOSS SKILLS Related stuff. Not too proud of this. It all works but it can be more modularized I think.
    //This is also why this class is not a child of GameDataManager. Though it really should.
    public static void OnCast_PinStrike(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Plays the boss's third skill animation, then deals hits with horizontal-medium camera
        // and character shake, and finally hands the targets to the effect behaviour, which leads
        // to OnConsume_PinStrike.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object> {

            { OPT_DMG_CHARACTERSHAKE, true },
            { OPT_DMG_SCREENSHAKE, true },
            { OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_MEDIUM },
            { OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_PHYSICAL_TWO" },
            { OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT }

        });

        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    /// <summary>
    /// Unity's implicit bool check on consumer is false for both null and destroyed objects, so no
    /// effect is added to a character that is missing.
    /// </summary>
    public static void OnConsume_PinStrike(Character consumer,
                                        Character caster,
                                        Skill parentSkill,
                                        int currentHealPower = 0)
    {

        if (consumer)
        {

            // getPinStrikeEffect is an instance method, so this static handler reaches it through
            // SDM.
            consumer.AddOngoingEffect(SDM.getPinStrikeEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// Builds a stun debuff that has its own countdown instead of using the generic effect builder.
    /// The stun ends when the time runs out, or earlier once a non-enemy bearer is at full health.
    /// It is set up as not dispellable and not stackable.
    /// </summary>
    public EffectData getPinStrikeEffect(Skill parentSkill,
                                    Character caster)
    {
        EffectData PinStrikeEffect = new EffectData();
        PinStrikeEffect.ParentSkill = parentSkill;
        PinStrikeEffect.isDispelable = false;
        PinStrikeEffect.isStackable = false;
        PinStrikeEffect.type = EffectData.EffectType.Debuff;
        PinStrikeEffect.EffectIcon = parentSkill.Icon;

        // These locals are captured by the OnUpdate lambda, so each EffectData built here keeps
        // its own private timer.
        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;

        PinStrikeEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) =>
        {

            currentDuration -= deltaTime;

            if (statusIcon)
            {

                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The overlay fills as time passes. Example: with duration 10 and 2.5 seconds
                // left, |0.25 − 1| = 0.75. With 7.5 seconds left, |0.75 − 1| = 0.25.
                remainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1f);
            }

            // Removing the effect from the character fires OnEndEffect, which clears the stun.
            if (currentDuration <= 0f)
            {

                character.RemoveOngoingEffect(PinStrikeEffect);
            }
        };
        PinStrikeEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            // The stun is a plain boolean set on begin and cleared on end, so it relies on begin
            // and end being paired.
            character.isStunned = true;
        };
        PinStrikeEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            character.isStunned = false;
        };
        PinStrikeEffect.OnHealthChange += (character, battleManager) =>
        {
            // Healing a party member to full health breaks the stun early. Enemies are excluded,
            // so only the countdown frees them.
            if ((!character.isEnemy) && character.currentHealth >= character.maxHealth)
            {

                character.RemoveOngoingEffect(PinStrikeEffect);
            }
        };

        return PinStrikeEffect;
    }

    public static void OnCast_Swipe(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Swipe deals its total damage in four equal claw hits. The damage is taken from the boss
        // character's stats, not from the caster parameter, and the targets come from
        // parentSkill.targets.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        DamageData damage = new DamageData();
        damage.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
        damage.DamageSource = bossContainer.BossCharacterObj;
        // Example: BaseEffectNumber 20, spell power 50 and BaseEffectMulti 1.2 give 20 + 60 = 80,
        // which is 20 per hit. A total of 81 gives (int)20.25 = 20, so the remainder is dropped.
        damage.Amount = (int)(damage.Amount / 4f);
        damage.element = DamageData.DamageElement.Nemesis;
        damage.causeShake = true;

        // The coroutine runs on the BattleManager, so the hits continue across frames after this
        // method returns.
        battleManager.StartCoroutine(animateSwipe(parentSkill.targets, damage, 4, 0.2f));
    }

    /// <summary>
    /// Applies the same damage template to every target, count times, waiting interval seconds
    /// after each round. With count 4 and interval 0.2, rounds land at 0, 0.2, 0.4 and 0.6 seconds,
    /// and the coroutine ends after 0.8 seconds.
    /// </summary>
    public static IEnumerator animateSwipe(List<Character> targets, DamageData damage, int count, float interval = 0.2f)
    {

        // The targets are copied into a local list first, so changes to the caller's list during
        // the waits do not affect the loop.
        List<Character> allTargets = new List<Character>();

        foreach (Character target in targets)
        {

            allTargets.Add(target);
        }

        for (int i = 1; i <= count; i++)
        {

            foreach (Character currentTarget in allTargets)
            {
                // A new DamageData is built from the template for each hit, so the damage call
                // gets its own object rather than the shared template.
                DamageData currentDamage = new DamageData(damage);

                currentTarget.playAudioClipByKey("ENEMY_IMPACT_CLAW");
                currentTarget.damage(currentDamage, true);
                SpriteManager.SPM.SpawnVFXInterface(currentTarget, SpriteManager.SPM.VFX_COMMON_SCRATCH, 0.7f);
            }
            yield return new WaitForSeconds(interval);
        }
    }

    public static void OnCast_Howl(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Plays the boss's second skill animation and deals hits with small horizontal shake and
        // the howl sound and effect. It then applies the Howl debuff through the effect behaviour
        // and OnConsume_Howl.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object> {

            { OPT_DMG_CHARACTERSHAKE, true },
            { OPT_DMG_SCREENSHAKE, true },
            { OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL },
            { OPT_DMG_SFX_ONHIT, "ENEMY_DEBUFF_HOWL" },
            { OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_DEBUFF_DISRUPTIVE_FORCE_BURST_RED }

        });

        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    public static void OnConsume_Howl(Character consumer,
                                        Character caster,
                                        Skill parentSkill,
                                        int currentHealPower = 0)
    {

        if (consumer)
        {

            consumer.AddOngoingEffect(SDM.getHowlEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// Builds a stackable debuff that lowers the bearer's PhysicalDmgMulti by SecondaryEffectMulti
    /// for the skill's duration. Each stack is a separate EffectData with its own timer. Example:
    /// two stacks with SecondaryEffectMulti 0.2 lower the multiplier by 0.4 in total, and each
    /// stack gives back 0.2 when it ends.
    /// </summary>
    public EffectData getHowlEffect(Skill parentSkill,
                                    Character caster)
    {
        EffectData HowlEffect = new EffectData();
        HowlEffect.ParentSkill = parentSkill;
        HowlEffect.isDispelable = false;
        HowlEffect.isStackable = true;
        HowlEffect.type = EffectData.EffectType.Debuff;
        HowlEffect.EffectIcon = parentSkill.Icon;

        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;

        HowlEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) =>
        {

            currentDuration -= deltaTime;

            if (statusIcon)
            {

                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // This is the same fill rule as Pin Strike, but the divisor is read from
                // parentSkill.duration on each update, not from the captured maxDuration.
                remainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / parentSkill.duration) - 1f);
            }

            if (currentDuration <= 0f)
            {
                character.RemoveOngoingEffect(HowlEffect);
            }
        };
        HowlEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            // The subtraction here and the addition on end must stay exactly paired. If a stack
            // ended without OnEndEffect, the multiplier would stay lowered.
            character.PhysicalDmgMulti -= parentSkill.SecondaryEffectMulti;
        };
        HowlEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            character.PhysicalDmgMulti += parentSkill.SecondaryEffectMulti;
        };

        return HowlEffect;
    }

    /// <summary>
    /// Desecrate first removes the DESECRATE flag from every difficulty's context. It then spawns a
    /// permanent moving hush zone on a random side of the party area and detonates it at once.
    /// </summary>
    public static void OnCast_Desecrate(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        foreach (BossDifficultyData bossDifficultyData in bossContainer.BossObj.Difficulties)
        {
            bossDifficultyData.context.Remove("DESECRATE");
        }

        // The spawn point is a quarter of the area's width from its centre. The coin flip below
        // picks the side, so a 400-wide area spawns at x = 100 or x = −100.
        float xPos = (battleManager.BattlePartyPositionManager.PartyGroundSpawnArea.rect.width / 4);
        if (Random.value < 0.5)
        {
            xPos = -xPos;
        }

        GameObject el;
        el = Instantiate(SDM.HushZonePrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea.transform);
        el.transform.localPosition = new Vector3(xPos, el.transform.localPosition.y, el.transform.localPosition.z);
        // The zone is registered in AllCurrentSkillPrefabs, so the battle manager keeps hold of it
        // with the other skill objects.
        battleManager.AllCurrentSkillPrefabs.Add(el);
        el.GetComponent<HushZone>().isPernament = true;
        el.GetComponent<HushZone>().movingLeftRight = true;
        // The destination x is half the area's width, the right-hand edge relative to the centre,
        // and the y and z of the spawn point are kept.
        el.GetComponent<HushZone>().destination = new Vector3((battleManager.BattlePartyPositionManager.PartyGroundSpawnArea.rect.width / 2), el.transform.localPosition.y, el.transform.localPosition.z);
        el.GetComponent<HushZone>().detonate();
    }

    public static void OnCast_Agony(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Agony gives each target its own dispellable, stackable Fire debuff. Dispelling it swaps
        // the damage for a seven-second stun.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        foreach (Character target in targets)
        {
            EffectData effectData = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
                { UtilsManager.OPT_EFF_ISDISPELABLE, true },
                { UtilsManager.OPT_EFF_ISTACKABLE, true },
                { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_ONE" }
            });
            // Each tick deals the caster's spell power times BaseEffectMulti, rounded, as
            // unblockable and undodgeable Fire damage tagged with the skill's key.
            effectData.OnTick += (character, effect, battleManagerInput) =>
            {
                DamageData effectDamageData = new DamageData();

                effectDamageData.element = DamageData.DamageElement.Fire;
                effectDamageData.isDodgeable = false;
                effectDamageData.isBlockable = false;
                effectDamageData.associatedSkillKey = parentSkill.Key;
                effectDamageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

                character.damage(effectDamageData);
            };
            effectData.OnDispelEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) =>
            {
                // The lambda captures this iteration's target. C# foreach gives each iteration its
                // own variable, so each debuff stuns the character it was put on.
                target.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(7.0f));
            };
            effectData.descriptionOverride = new List<string>() { "[s]Taking Fire damage every second", "[s]Dispeling this will stun the affected target for 7 seconds" };
            target.AddOngoingEffect(effectData);
        }
    }

    public static void OnCast_Harvest(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Harvest picks exactly one victim. It chooses the first character in currentCharacters
        // that has a TANK effect, or if there is none, the first character that is not dead. If
        // there is no tank and everyone is dead, nothing is applied.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        bool hasTankInTheBattle = false;

        foreach (Character targetCharacter in battleManager.currentCharacters)
        {
            // The tank search does not check isDead, so a tank is chosen as long as it still
            // carries the TANK effect.
            if (targetCharacter.effectExist("TANK"))
            {
                hasTankInTheBattle = true;
                targetCharacter.AddOngoingEffect(SDM.getHarvestEffect(parentSkill, caster));
                break;
            }
        }
        if (!hasTankInTheBattle)
        {
            foreach (Character targetCharacter in battleManager.currentCharacters)
            {
                if (!targetCharacter.isDead)
                {
                    targetCharacter.AddOngoingEffect(SDM.getHarvestEffect(parentSkill, caster));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the stackable Harvest damage-over-time debuff. Its ticks carry parentSkill.Key as
    /// associatedSkillKey, which is the field Dissolve Essence checks to scale Harvest damage.
    /// </summary>
    public EffectData getHarvestEffect(Skill parentSkill, Character caster)
    {
        EffectData effectData = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
                { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                { UtilsManager.OPT_EFF_ISTACKABLE, true },
                { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_ONE" },
                { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_CHARACTER_POISON_PURPLE_CIRCLE }
        });
        effectData.OnTick += (character, effect, battleManager) =>
        {
            DamageData effectDamageData = new DamageData();

            effectDamageData.element = DamageData.DamageElement.Nemesis;
            effectDamageData.isDodgeable = false;
            effectDamageData.isBlockable = false;
            effectDamageData.associatedSkillKey = parentSkill.Key;
            // Example: spell power 60 and BaseEffectMulti 0.5 give 30 Nemesis damage per tick,
            // before any Dissolve Essence increase.
            effectDamageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

            character.damage(effectDamageData);
        };
        effectData.descriptionOverride = new List<string>() { "[s]Soul is being harvested", "[s]Taking Nemesis damage every second" };
        return effectData;
    }

    public static void OnCast_DissolveEssence(Character caster, List<Character> targets, Skill skill,
                                                BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Uses the same victim rule as Harvest, first a TANK and otherwise the first living
        // character, so both debuffs usually land on the same character.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        AudioManager.PlayOneShotAudio("ENEMY_VENOM_LONG");

        //We need to do damange here because, how the effect works is that the effect for this skill makes affected member have
        //  higher Harvest damage, So this skill also has to supply damage initially so that the skill is not useless.
        bool hasTankInTheBattle = false;

        foreach (Character targetCharacter in battleManager.currentCharacters)
        {
            if (targetCharacter.effectExist("TANK"))
            {
                hasTankInTheBattle = true;
                // The first hit is dealt only on the tank path. When no tank is found, the
                // fallback branch below applies the effect without dealing damage.
                BEHAVIOUR_damageTargetBasedOnDamage(caster, new List<Character>() { targetCharacter }, skill, battleManager, new Dictionary<string, object>());
                targetCharacter.AddOngoingEffect(SDM.getDissolveEssenceEffect(caster, skill));
                break;
            }
        }
        if (!hasTankInTheBattle)
        {
            foreach (Character targetCharacter in battleManager.currentCharacters)
            {
                if (!targetCharacter.isDead)
                {
                    targetCharacter.AddOngoingEffect(SDM.getDissolveEssenceEffect(caster, skill));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds a permanent, stackable debuff that starts at one stack and increases incoming damage
    /// tagged HARVEST by a set amount for each stack.
    /// </summary>
    public EffectData getDissolveEssenceEffect(Character caster, Skill parentSkill)
    {
        EffectData effectData = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
            { UtilsManager.OPT_EFF_INITSTACK, 1 },
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_PURPLE}
        });
        // Runs before damage is applied and returns the DamageData that was passed in, changed or
        // not. Damage with any other associatedSkillKey goes through untouched.
        effectData.OnCharacterPreDamage += (character, effect, damageData, battleManager) =>
        {
            if (damageData.associatedSkillKey == "HARVEST")
            {
                // Example: 100 Harvest damage, 3 stacks and SecondaryEffectMulti 0.5 give
                // RoundToInt(100 × (1 + 1.5)) = 250.
                damageData.Amount = Mathf.RoundToInt(damageData.Amount * (1 + (effect.currentStack * parentSkill.SecondaryEffectMulti)));
            }
            return damageData;
        };
        effectData.descriptionOverride = new List<string>() { "[s]This party member will take massively", "[s]increased damage from Harvest" };
        return effectData;
    }

    /// <summary>
    /// The first totem phase swaps ACTIVATE_TOTEM_I for ACTIVATE_TOTEM_I_DONE in the context of the
    /// first difficulty only, and adds the global totem effect. It then makes every totem that is
    /// not yet activated clickable.
    /// </summary>
    public static void OnCast_ActivateTotemI(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        AudioManager.PlayOneShotAudio("ENEMY_CAST_SHORT_ONE");

        bossContainer.BossObj.Difficulties[0].context.Remove("ACTIVATE_TOTEM_I");
        bossContainer.BossObj.Difficulties[0].context.Add("ACTIVATE_TOTEM_I_DONE");
        battleManager.addOngoingGlobalEffect(BossDataController.getActivateTotemEffect());

        foreach (GameObject sceneItem in battleManager.BattleFieldItemManager.CurrentEnvItems)
        {
            // Totems already activated are skipped, so the players are offered only the remaining
            // ones.
            if (sceneItem.GetComponent<ElementalTotem>() != null && !sceneItem.GetComponent<ElementalTotem>().isActivated)
            {
                sceneItem.GetComponent<ElementalTotem>().button.interactable = true;
                sceneItem.GetComponent<ElementalTotem>().animator.SetBool("canActive", true);
            }
        }
    }

    /// <summary>
    /// Same as phase I, with the TOTEM_II flags.
    /// </summary>
    public static void OnCast_ActivateTotemII(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        AudioManager.PlayOneShotAudio("ENEMY_CAST_SHORT_ONE");

        bossContainer.BossObj.Difficulties[0].context.Remove("ACTIVATE_TOTEM_II");
        bossContainer.BossObj.Difficulties[0].context.Add("ACTIVATE_TOTEM_II_DONE");
        battleManager.addOngoingGlobalEffect(BossDataController.getActivateTotemEffect());

        foreach (GameObject sceneItem in battleManager.BattleFieldItemManager.CurrentEnvItems)
        {
            if (sceneItem.GetComponent<ElementalTotem>() != null && !sceneItem.GetComponent<ElementalTotem>().isActivated)
            {
                sceneItem.GetComponent<ElementalTotem>().button.interactable = true;
                sceneItem.GetComponent<ElementalTotem>().animator.SetBool("canActive", true);
            }
        }
    }

    /// <summary>
    /// The third phase does not wait for the players. After swapping the TOTEM_III flags, it
    /// activates one remaining totem itself and adds no global effect.
    /// </summary>
    public static void OnCast_ActivateTotemIII(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        AudioManager.PlayOneShotAudio("ENEMY_CAST_SHORT_ONE");

        bossContainer.BossObj.Difficulties[0].context.Remove("ACTIVATE_TOTEM_III");
        bossContainer.BossObj.Difficulties[0].context.Add("ACTIVATE_TOTEM_III_DONE");

        // The list is shuffled first, so the totem picked is not fixed by list order. The loop
        // then breaks after the first totem that is not yet activated.
        battleManager.BattleFieldItemManager.CurrentEnvItems.Shuffle();
        foreach (GameObject sceneItem in battleManager.BattleFieldItemManager.CurrentEnvItems)
        {
            if (sceneItem.GetComponent<ElementalTotem>() != null && !sceneItem.GetComponent<ElementalTotem>().isActivated)
            {
                sceneItem.GetComponent<ElementalTotem>().activateTotem();
                break;
            }
        }
    }

    public static void OnCast_FieryDeath(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Fiery Death only applies its debuff, through the effect behaviour and
        // OnConsume_FieryDeath. There is no direct hit.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    public static void OnConsume_FieryDeath(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {

        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getFieryDeathEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// Builds a dispellable, non-stackable damage-over-time debuff. Its damage each tick is split
    /// among elements following the skill's damageElementCompo.
    /// </summary>
    public EffectData getFieryDeathEffect(Skill parentSkill, Character caster)
    {
        EffectData effectData = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, true },
            { UtilsManager.OPT_EFF_ISTACKABLE, false },
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_RED},
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_FIRE_FOUR" }
        });
        effectData.OnTick += (character, effect, battleManager) =>
        {
            DamageData damageData = new DamageData();

            damageData.isBlockable = false;
            damageData.isDodgeable = false;

            // Example: BaseEffectNumber 10, spell power 40 and BaseEffectMulti 0.5 give 10 + 20 =
            // 30 damage before the split. The damage can be neither blocked nor dodged.
            damageData.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

            List<DamageData> multiDamageData = OtherGameDataController.splitDamageDatabyElements(damageData, parentSkill.damageElementCompo);

            OtherGameDataController.damageCharacterByListOfDamageData(character, multiDamageData);
        };

        return effectData;
    }

    /// <summary>
    /// Runs at cast start. It places a FrozenGrave at a random x inside the party ground area, and
    /// the grave stays there until OnCast_FrozenGrave detonates it.
    /// </summary>
    public static void OnCastStart_FrozenGrave(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        var newFrozenGrave = Instantiate(SDM.FrozenGravePrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);

        newFrozenGrave.transform.localPosition = new Vector3(
                                                            battleManager.BattlePartyPositionManager.getRandomLocalXfromArea(battleManager.BattlePartyPositionManager.PartyGroundSpawnArea),
                                                            newFrozenGrave.transform.localPosition.y,
                                                            newFrozenGrave.transform.localPosition.z);
        // The object is deactivated while caster and skill are assigned and then reactivated, so
        // the component's OnEnable runs again with both fields set.
        newFrozenGrave.SetActive(false);
        newFrozenGrave.GetComponent<FrozenGrave>().caster = caster;
        newFrozenGrave.GetComponent<FrozenGrave>().skill = parentSkill;
        newFrozenGrave.SetActive(true);

        // Registering the grave here is what lets OnCast_FrozenGrave find and detonate it when the
        // cast finishes.
        battleManager.AllCurrentSkillPrefabs.Add(newFrozenGrave);
    }

    /// <summary>
    /// When the cast finishes, every FrozenGrave in AllCurrentSkillPrefabs is detonated and removed
    /// from the list.
    /// </summary>
    public static void OnCast_FrozenGrave(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        // The loop runs backwards, so removing the current element does not shift the elements
        // still to be visited.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; --i)
        {

            GameObject gObj = battleManager.AllCurrentSkillPrefabs[i];

            if (gObj.GetComponent<FrozenGrave>() != null)
            {

                gObj.GetComponent<FrozenGrave>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(gObj);
            }
        }
    }

    public static void OnCast_SparkBlast(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // Each target in parentSkill.targets takes three Lightning ticks 0.09 seconds apart, plus
        // a 45% chance to receive the Spark Blast debuff. The targets parameter is not used here.
        foreach (Character target in parentSkill.targets)
        {
            DamageData damage = new DamageData();
            damage.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            damage.DamageSource = bossContainer.BossCharacterObj;
            damage.element = DamageData.DamageElement.Lightning;
            // Example: 30 + (int)(40 × 1.5) = 90, which is 30 per tick. A total of 91 gives
            // (int)30.33 = 30, so the remainder is dropped.
            damage.Amount = (int)(damage.Amount / 3f);

            battleManager.StartCoroutine(target.animateMultiDamageTick(damage, 3, 0.09f, "ENEMY_IMPACT_LIGHTNING_TWO", SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_LIGHTNING));

            if (Random.value < 0.45f)
            {
                target.AddOngoingEffect(getSparkBlastEffect(parentSkill));
            }
        }
    }

    /// <summary>
    /// Builds a debuff that lowers the static OtherGameDataController.currentFlatHealPower by
    /// SecondaryEffectNumber while it lasts. The value is shared, so two affected targets lower it
    /// twice.
    /// </summary>
    public static EffectData getSparkBlastEffect(Skill parentSkill)
    {

        EffectData effectData = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }
        });

        effectData.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            // The lowering here and the raising on end must stay paired, or the shared heal power
            // drifts for the rest of the battle.
            OtherGameDataController.currentFlatHealPower -= parentSkill.SecondaryEffectNumber;
        };
        effectData.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) =>
        {
            OtherGameDataController.currentFlatHealPower += parentSkill.SecondaryEffectNumber;
        };

        return effectData;
    }

    public static void OnCast_ShockTherapy(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Plays the boss's first skill animation, then applies the Shock Therapy debuff through
        // the effect behaviour and OnConsume_ShockTherapy.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    public static void OnConsume_ShockTherapy(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {

        // As in the other consume handlers, nothing is added when consumer is null or destroyed.
        if (consumer)
        {

            consumer.AddOngoingEffect(SDM.getShockTherapyEffect(parentSkill, caster));
        }
    }
}
