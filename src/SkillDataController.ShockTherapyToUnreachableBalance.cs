/*
 * Boss and enemy skill handlers for a battle system. Most OnCast_ methods fire a trigger on the
 * boss model's Animator, then damage targets, start animated damage ticks, or attach effects.
 * OnConsume_ methods add a built effect to a non-null consumer. Each get...Effect method asks
 * UtilsManager.getGenericSkillEffect for an EffectData using an option dictionary, then hooks
 * delegates onto OnTick, OnBeginEffect/OnEndEffect, OnExpire, OnCastEffect or
 * OnCharacterPostTakeDamage. The OnCastStart_ methods register prefabs in
 * battleManager.AllCurrentSkillPrefabs, and the matching OnCast_ methods later detonate and remove
 * them. Two handlers also edit the context strings on the boss's difficulties.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Get shocktherapy bossEffect 
    /// </summary>
    /// <returns>
    /// EffectData bossEffect
    /// </returns>
    public EffectData getShockTherapyEffect(Skill parentSkill, Character caster)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, true},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},

            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_IMPACT_LIGHTNING_FOUR"},

            { UtilsManager.OPT_EFF_SFX_END, "ENEMY_LIGHTNING_FOUR"},

        };
        // The options make the effect non-permanent, dispellable and non-stacking. Because it is
        // not permanent it can run out, and running out is what fires the OnExpire handler below.
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Negative, opts);

        // Damage is recalculated on every tick from the caster's current spell power, so changes
        // to the caster mid-effect change later ticks. Example: BaseEffectNumber 10, spell power
        // 50, BaseEffectMulti 0.4 gives 10 + RoundToInt(20) = 30 per tick.
        Effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            // The full amount is first tagged Lightning, then split across the skill's
            // damageElementCompo. The resulting list is applied to the ticking character as a
            // batch.
            List<DamageData> splitDamages = OtherGameDataController.splitDamageDatabyElements(new DamageData { element = DamageData.DamageElement.Lightning, Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti) }, parentSkill.damageElementCompo);
            OtherGameDataController.damageCharacterByListOfDamageData(character,splitDamages, true);
        };
        // On expiry the damage-over-time is followed by a separate positive movement speed effect
        // on the same character.
        Effect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            // getShockTherpyMovementSpdEffect is an instance method, so this anonymous method
            // reaches it through SDM.
            character.AddOngoingEffect(SDM.getShockTherpyMovementSpdEffect(parentSkill), false);
        };
        return Effect;
    }
    /// <summary>
    /// Get shocktherapy bossEffect 
    /// </summary>
    /// <returns>
    /// EffectData bossEffect
    /// </returns>
    public EffectData getShockTherpyMovementSpdEffect(Skill parentSkill)
    {
        // A separate Skill gives the bonus its own name and key, so it is keyed apart from the
        // parent effect. It reuses the parent's icon and takes its duration from
        // SecondaryEffectNumber.
        Skill skillData = new Skill
        {
            SkillName = "Shock Therapy Bonus",
            Key = "SHOCK_THERAPY_BONUS",
            Icon = parentSkill.Icon,
            duration = parentSkill.SecondaryEffectNumber
        };

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, true},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
        };
        // The effect is Positive and not permanent, so its length comes from the duration set on
        // skillData.
        EffectData Effect = UtilsManager.getGenericSkillEffect(skillData, EffectData.EffectType.Positive, opts);
        // Begin adds SecondaryEffectMulti to movementSpdMulti and end subtracts the same value.
        // Example: 1.0 becomes 1.25 with a multi of 0.25 and returns to 1.0. Both handlers must
        // use the same amount or the multiplier drifts.
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            character.movementSpdMulti += parentSkill.SecondaryEffectMulti;
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            character.movementSpdMulti -= parentSkill.SecondaryEffectMulti;
        };
        return Effect;
    }
    public static void OnCast_WardingPotion(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Needs bossContainer and its ModelCreated to be non-null, and ModelCreated must have an
        // Animator.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // The barrier comes from the skill looked up by the key "BARRIER", with null passed as the
        // second argument.
        caster.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SDM.getSkillByKey("BARRIER"), null), false);

    }
    public static void OnCast_BerzerkPotion(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // Every effect keyed BARRIER is stripped from the caster before the berserk effect is
        // added.
        caster.removeAllEffectByKey("BARRIER", true);
        caster.AddOngoingEffect(getBerzerkPotionEffect(parentSkill), false);

        // Each difficulty on the boss gets BERZERKING_POTION_DONE added and BERZERKING_POTION
        // removed from its context.
        foreach (var difficultyData in bossContainer.BossObj.Difficulties)
        {
            difficultyData.context.Add("BERZERKING_POTION_DONE");
            difficultyData.context.Remove("BERZERKING_POTION");
        }

    } 
    /// <summary>
    /// Permanent and not dispellable, so these modifiers stay until other code removes the effect.
    /// Begin blocks spellcasting, raises damageMulti by BaseEffectMulti and lowers attackSpeedMulti
    /// by SecondaryEffectMulti; end reverses all three. Example: damageMulti 1.0 with
    /// BaseEffectMulti 0.5 is 1.5 while the effect is active.
    /// </summary>
    public static EffectData getBerzerkPotionEffect(Skill parentSkill)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
        };
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Positive, opts);

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            character.canCastSpells = false;
            character.damageMulti += parentSkill.BaseEffectMulti;
            character.attackSpeedMulti -= parentSkill.SecondaryEffectMulti;

        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            // End sets canCastSpells to true, not to a value saved at begin.
            character.canCastSpells = true;
            character.damageMulti -= parentSkill.BaseEffectMulti;
            character.attackSpeedMulti += parentSkill.SecondaryEffectMulti;
        };
        return Effect;
    }  
    public static void OnCast_UnholyChant(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // These OPT_DMG keys are used without a class prefix, so they belong to this class. They
        // set shake, sound and impact visuals for the shared damage behaviour.
        Dictionary<string, object> options = new Dictionary<string, object>
        {
            { OPT_DMG_ISNOTICIBALE, false },
            { OPT_DMG_CHARACTERSHAKE, true },
            { OPT_DMG_SCREENSHAKE, true },
            { OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_PUNCH_FOUR"},
            { OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_NEMESIS},
        };
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, options);
    }
    public static void OnCast_StealEssence(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        // Loops over parentSkill.targets, not the targets parameter, like several other handlers
        // here.
        foreach (var target in parentSkill.targets)
        {
            // removeEffectByKey is called with 5, and the int it returns sets how many age boss
            // effects the caster then gains, one per loop pass. A return of 0 gives the caster
            // nothing from this target.
            int aura = target.removeEffectByKey("AGE", true, 5);
            SpriteManager.SPM.SpawnVFXInterface(target, SpriteManager.SPM.VFX_COMMON_DEBUFF_DOWNWARD_STAR_PURPLE, 2f);
            AudioManager.PlayOneShotAudio("ENEMY_NEGATIVE_DEBUFF_CAST_SHORT_TWO", -1);
            for (int i = 0; i < aura; i++)
            {
                caster.AddOngoingEffect(BossDataController.BDM.getAgeBossEffect(), false);
            }
        }
    }
    public static void OnCast_GiveEssence(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        foreach (var target in parentSkill.targets)
        {
            SpriteManager.SPM.SpawnVFXInterface(target, SpriteManager.SPM.VFX_COMMON_DEBUFF_UPWARD_STAR_GREEN, 2f);
            AudioManager.PlayOneShotAudio("ENEMY_NEGATIVE_DEBUFF_CAST_SHORT", -1);
            // Every target in parentSkill.targets gets an age character effect built with 5.
            // Unlike StealEssence, nothing is taken from anyone.
            target.AddOngoingEffect(BossDataController.BDM.getAgeCharacterEffect(5), false);
        }
    }  
    /// <summary>
    ///     Affects the targets with an effect that deals ice damage on every tick.
    /// </summary>
    /// <param name="caster"></param>
    /// <param name="targets"></param>
    /// <param name="parentSkill"></param>
    /// <param name="battleManager"></param>
    /// <param name="bossContainer"></param>
    public static void OnCast_TimeLock(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        // Passes 100f as the last argument to the shared affect behaviour; LightningNova passes
        // 60f.
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }
    public static void OnConsume_TimeLock(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        // The implicit bool check skips a null consumer, so no effect is built for it.
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getTimeLockEffect(caster, parentSkill), false);
        }
    }
    /// <summary>
    /// Permanent but dispellable, so the ice ticks keep going until the effect is dispelled or
    /// removed.
    /// </summary>
    public EffectData getTimeLockEffect(Character caster, Skill parentSkill)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, true},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},

            { UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_ICE_DOT_SHORT"},
            { UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_COMMON_ICE_IMPACT},
        };
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Negative, opts);

        Effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            var damageData1 = new DamageData();
            damageData1.isBlockable = false;
            damageData1.isDodgeable = false;
            damageData1.element = DamageData.DamageElement.Ice;
            // Unlike ShockTherapy there is no flat part; the amount is spell power times
            // BaseEffectMulti, rounded. Example: 80 × 0.25 = 20 per tick, which cannot be blocked
            // or dodged.
            damageData1.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            character.damage(damageData1, true);
        };
        return Effect;
    }
    public static void OnCast_LightningNova(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        foreach (var target in parentSkill.targets)
        {
            var damageData1 = new DamageData();
            // The (int) cast truncates where other handlers here use RoundToInt. Example: 30 +
            // (int)(99 × 0.5) = 30 + 49 = 79.
            damageData1.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            damageData1.DamageSource = bossContainer.BossCharacterObj;
            damageData1.element = DamageData.DamageElement.Lightning;
            // The total is split into four equal integer ticks, and the remainder of the division
            // is dropped. Example: 80 gives 20 × 4 = 80, but 79 gives 19 × 4 = 76.
            damageData1.Amount /= 4;
            // Runs as a coroutine on battleManager, so the four ticks 0.09 seconds apart land
            // after this method has returned.
            battleManager.StartCoroutine(target.animateMultiDamageTick(damageData1, 4, 0.09f, "ENEMY_IMPACT_LIGHTNING_TWO", SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_LIGHTNING));
        }
        // The affect behaviour runs right after the ticks start, not after they finish.
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 60f);
    }
    public static void OnConsume_LightningNova(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getLightningNovaEffect(parentSkill), false);
        }
    }
    /// <summary>
    /// Not permanent and dispellable. Begin lowers critChance by BaseEffectMulti and end adds it
    /// back, so the value is restored only if both handlers run.
    /// </summary>
    public EffectData getLightningNovaEffect(Skill parentSkill)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, true},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
        };
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Negative, opts);
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            character.critChance -= parentSkill.BaseEffectMulti;
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            character.critChance += parentSkill.BaseEffectMulti;
        };
        return Effect;
    }  
    public static void OnCastStart_IceBlast(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        //Instansiate prefab;
        foreach (var target in targets)
        {
            var modelPos = target.characterModel.transform.localPosition;
            //Instansiate prefab;
            GameObject spVFX = Instantiate(SDM.IceBlastPrefab, target.characterModel.GetComponent<CharacterManager>().ParticleContainer.transform);
            spVFX.transform.localPosition = new Vector3(spVFX.transform.localPosition.x, spVFX.transform.localPosition.y, spVFX.transform.localPosition.z);
            // The object is turned off while caster and skill are set, then turned on again. Unity
            // runs OnEnable again on reactivation, so the components see the assigned fields.
            spVFX.SetActive(false);
            spVFX.GetComponent<IceBlast>().caster = caster;
            spVFX.GetComponent<IceBlast>().skill = parentSkill;
            spVFX.SetActive(true);
            // Registering the prefab lets OnCast_IceBlast find it later, so OnCastStart_IceBlast
            // has to run first for there to be anything to detonate.
            battleManager.AllCurrentSkillPrefabs.Add(spVFX);
        }
    }
    public static void OnCast_IceBlast(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // The loop runs backwards because matching entries are removed during it; going forwards
        // would skip the entry after each removal. Entries without an IceBlast component stay in
        // the list.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            var wrm = battleManager.AllCurrentSkillPrefabs[i];
            if (wrm.GetComponent<IceBlast>() != null)
            {
                wrm.GetComponent<IceBlast>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(wrm);
            }
        }
    } 
    /// <summary>
    ///     Affect all non-healer characters with a charge that deals lightning damage and bursts on ice damage.
    /// </summary>
    /// <param name="caster"></param>
    /// <param name="targets"></param>
    /// <param name="parentSkill"></param>
    /// <param name="battleManager"></param>
    /// <param name="bossContainer"></param>
    public static void OnCast_FreezingCharge(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        // Loops over battleManager.currentCharacters, not the given targets, and every character
        // that is not a Healer gets its own charge.
        foreach (var target in battleManager.currentCharacters)
        {
            if (target.characterType != OtherGameDataController.CharacterType.Healer)
            {
                target.AddOngoingEffect(SDM.getFreezingChargeEffect(parentSkill, caster), false);
            }
        }
    }
    public EffectData getFreezingChargeEffect(Skill parentSkill, Character caster)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
            
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_LIGHTNING_CHARGE_ICE},
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_ICE_TWO"},
        };
        // Not dispellable, so the charge ends by expiring or by the ice burst below.
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Negative, opts);
        Effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            // Each tick deals Lightning equal to spell power times BaseEffectMulti, rounded. The
            // damage cannot be dodged or blocked and carries the caster as source and the skill
            // key.
            int LightningDamage = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            var damageData1 = new DamageData();
            damageData1.element = DamageData.DamageElement.Lightning;
            damageData1.Amount = LightningDamage;
            damageData1.isDodgeable = false;
            damageData1.isBlockable = false;
            damageData1.DamageSource = caster;
            damageData1.associatedSkillKey = parentSkill.Key;
            character.damage(damageData1, true);
        };
        Effect.OnCharacterPostTakeDamage += delegate (Character character, DamageData damageData, BattleManager battleManager)
        {
            // Only Ice damage triggers the burst; damage of any other element passes through
            // untouched.
            if (damageData.element == DamageData.DamageElement.Ice)
            {
                // Example: spell power 100 with SecondaryEffectMulti 1.5 gives a 150 Ice burst.
                int IceDamage = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.SecondaryEffectMulti);
                // The effect is removed before the burst, and the burst is itself Ice damage. This
                // order matters if the handler is still attached when that hit lands. The
                // anonymous method refers to the local Effect variable, which is assigned by the
                // time the handler runs.
                character.RemoveOngoingEffect(Effect, true, true);
                DamageData secondhit = new DamageData();
                secondhit.element = DamageData.DamageElement.Ice;
                secondhit.Amount = IceDamage;
                secondhit.isDodgeable = false;
                secondhit.isBlockable = false;
                secondhit.DamageSource = caster;
                secondhit.associatedSkillKey = parentSkill.Key;
                character.damage(secondhit, true);
                CameraManager.CamM.screenShakeVertiSmall(0.2f);
                AudioManager.PlayOneShotAudio("ENEMY_IMPACT_ICE_TWO");
            }
            // Returns the incoming damage unchanged, so the charge never changes the hit that set
            // it off.
            return damageData;
        };
        return Effect;
    }  
    public static void OnCastStart_Terrify(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        //Instansiate prefab;
        foreach (var target in targets)
        {
            var modelPos = target.characterModel.transform.localPosition;
            GameObject spVFX = Instantiate(SDM.TerrifyPrefab, target.characterModel.transform.parent.transform);
            // The prefab goes under the model's parent at the model's local x and y, keeping the
            // prefab's own z.
            spVFX.transform.localPosition = new Vector3(modelPos.x, modelPos.y, spVFX.transform.localPosition.z);
            spVFX.SetActive(false);
            spVFX.GetComponent<Terrify>().caster = caster;
            spVFX.GetComponent<Terrify>().skill = parentSkill;
            spVFX.SetActive(true);
            battleManager.AllCurrentSkillPrefabs.Add(spVFX);
        }
    }
    public static void OnCast_Terrify(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        AudioManager.PlayOneShotAudio("ENEMY_FEAR_FOUR");

        // Same backwards loop as IceBlast, but it matches Terrify components, so each handler
        // detonates only its own prefabs.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            var wrm = battleManager.AllCurrentSkillPrefabs[i];
            if (wrm.GetComponent<Terrify>() != null)
            {
                wrm.GetComponent<Terrify>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(wrm);
            }
        }
    }
    /// <summary>
    ///     Adds the disruption effect to the battle and removes the boss's barrier.
    /// </summary>
    /// <param name="caster"></param>
    /// <param name="targets"></param>
    /// <param name="parentSkill"></param>
    /// <param name="battleManager"></param>
    /// <param name="bossContainer"></param>
    public static void OnCast_Disruption(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_LONG");

        // Every difficulty on the boss gets DISRUPTION_DONE added and DISRUPTION removed from its
        // context.
        foreach (var difficultyData in bossContainer.BossObj.Difficulties)
        {
            difficultyData.context.Add("DISRUPTION_DONE");
            difficultyData.context.Remove("DISRUPTION");
        }

        // The disruption effect is added to the battle as a global effect, not to one character.
        battleManager.addOngoingGlobalEffect(BossDataController.getDiscruptionEffect());
        caster.removeAllEffectByKey("BARRIER", true);
    }
    public static void OnCast_BrutalSlam(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        //Animation
        if (bossContainer != null)
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        }

        Character slamSource = bossContainer != null ? bossContainer.BossCharacterObj : caster;
        foreach (var target in parentSkill.targets)
        {
            var damageData1 = new DamageData();
            // No element is set on this damage. The amount truncates the same way as LightningNova
            // and is then spread over four ticks; a 100 total becomes 25 per tick.
            damageData1.Amount = parentSkill.BaseEffectNumber + (int)(slamSource.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            damageData1.DamageSource = slamSource;
            damageData1.Amount /= 4;
            battleManager.StartCoroutine(target.animateMultiDamageTick(damageData1, 4, 0.09f, "ENEMY_SWORD_SHORT_TWO", SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT_SLASH));
        }

        //Apply a bleed effect to every target
        parentSkill.targets.Shuffle();
        foreach (var target in parentSkill.targets)
        {
            // Each target gets its own bleed. getBleedEffect is called without SDM, so it is
            // static.
            target.AddOngoingEffect(getBleedEffect(parentSkill, 0, 0.05f, 16f, caster, target, true, true), false);
        }
    }
    public static void OnCast_NoMagic(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        // Same animation-then-affect pattern as TimeLock, but using the "skill_3" trigger.
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    public static void OnConsume_NoMagic(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getNoMagicEffect(parentSkill), false);
        }
    }  
    public EffectData getNoMagicEffect(Skill parentSkill)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_SILENCE_TWO"},
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DANGER_BROWN},
        };
        // Not dispellable and not permanent. The begin and end handlers have empty bodies, so the
        // effect changes no stats.
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Negative, opts);
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
        };
        // Whenever the affected character casts, 50 is taken from the shared ManaManager on
        // battleManager rather than from the character.
        Effect.OnCastEffect += delegate (Character character, Skill skill, EffectData effect, BattleManager battleManager)
        {
            battleManager.ManaManager.removeMana(50);
        };
        return Effect;
    }
    public static void OnCast_HyperDrive(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        caster.AddOngoingEffect(SDM.getHyperDriveEffect(parentSkill), false);

    }
    public EffectData getHyperDriveEffect(Skill parentSkill)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_DAMAGE_TWO"},
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_SWORD_PURPLE},
        };
        // Permanent and not dispellable, so the attack speed and physical damage changes last
        // until other code removes the effect.
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Negative, opts);
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            // Changes the base attackSpeed field, not the attackSpeedMulti used by the berserk
            // potion. Example: 1.2 becomes 0.8 and is restored to 1.2 at end.
            character.attackSpeed -= 0.4f;
            character.PhysicalDmgMulti += 0.3f;
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> enemies, List<Character> characters, BattleManager battleManager, EffectData effect)
        {
            character.attackSpeed += 0.4f;
            character.PhysicalDmgMulti -= 0.3f;
        };
        return Effect;
    }   
    public static void OnCast_SoulHeal(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        // Reuses the damage behaviour with heal sound and visuals, a horizontal small shake, and
        // no OPT_DMG_ISNOTICIBALE entry.
        Dictionary<string, object> options = new Dictionary<string, object>
        {
            { OPT_DMG_CHARACTERSHAKE, true },
            { OPT_DMG_SCREENSHAKE, true },
            { OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL },
            { OPT_DMG_SFX_ONHIT, "ENEMY_HEAL_FIVE"},
            { OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_CHARACTER_HEAL_PURPLE_BURST},
        };
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, options);
    }    
    /// <summary>
    ///     Each target randomly gets damage or healing over time; at most two targets get the damage.
    /// </summary>
    /// <param name="caster"></param>
    /// <param name="targets"></param>
    /// <param name="parentSkill"></param>
    /// <param name="battleManager"></param>
    /// <param name="bossContainer"></param>
    public static void OnCast_UnholyMagic(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        int countDamage = 0;
        foreach (var target in parentSkill.targets)
        {
            // Each target has an independent 50% roll. Example with four targets rolling yes, yes,
            // yes, no: the first two take damage and the last two heal.
            bool isDebuff = Random.value < 0.5f;
            // Once two targets have rolled damage, every later target is forced to heal, so at
            // most two are damaged however many targets there are.
            if (isDebuff && countDamage == 2)
            {
                isDebuff = false;
            }
            if (isDebuff)
            {
                countDamage++;
            }
            // Effects are added straight to each target here, before the shared affect behaviour
            // runs.
            target.AddOngoingEffect(SDM.getUnholyMagicEffect(parentSkill, caster,isDebuff), false);

        }
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }
    /// <summary>
    /// The body is empty, so consuming this skill adds nothing; the effects come from the loop in
    /// OnCast_UnholyMagic.
    /// </summary>
    public static void OnConsume_UnholyMagic(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
    }
    public EffectData getUnholyMagicEffect(Skill parentSkill, Character caster,bool isDebuff)
    {

        //COnstruct effect dictionary
        Dictionary<string, object> opts = new Dictionary<string, object>
        {
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},

            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_SIX"},
            { UtilsManager.OPT_EFF_SFX_TICK, isDebuff ? "ENEMY_IMPACT_NEM_SMALL" : "ENEMY_HEAL_SHORT"},
            { UtilsManager.OPT_EFF_VFX_TICK, isDebuff? SpriteManager.SPM.VFX_COMMON_NEM_IMPACT : SpriteManager.SPM.VFX_COMMON_LIFE_IMPACT},
        };
        // Both the damage and the heal variants are built as Negative. The permanent and
        // stack-tracking options are left out, so getGenericSkillEffect decides those.
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Negative, opts);

        Effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            // One amount serves both branches. Example: BaseEffectNumber 20 plus RoundToInt(60 ×
            // 0.5) gives 50 damage or 50 healing per tick.
            int theHealingPower = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

            if (isDebuff)
            {
                // No element is set before splitting, and this damage can be blocked and dodged,
                // unlike the ice and lightning ticks above.
                List<DamageData> splitDamages = OtherGameDataController.splitDamageDatabyElements(new DamageData { isBlockable = true, isDodgeable = true, Amount = theHealingPower }, parentSkill.damageElementCompo);
                OtherGameDataController.damageCharacterByListOfDamageData(character,splitDamages, true);
            }
            else
            {
                // isDebuff is captured when the effect is built, so a target keeps the branch it
                // rolled for every tick.
                character.heal(theHealingPower, false, true);
            }
        };
        return Effect;
    }
    /// <summary>
    ///     Affects the targets with the unreachable balance effect.
    /// </summary>
    /// <param name="caster"></param>
    /// <param name="targets"></param>
    /// <param name="parentSkill"></param>
    /// <param name="battleManager"></param>
    /// <param name="bossContainer"></param>
    public static void OnCast_UnreachableBalance(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        // Same animation-then-affect pattern, using the "skill_1" trigger.
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }
    public static void OnConsume_UnreachableBalance(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            // The effect is built through SDM for each consumer that passes the bool check.
            consumer.AddOngoingEffect(SDM.getUnreachableBalanceEffect(parentSkill), false);
        }
    }
}
