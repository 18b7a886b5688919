/*
 * Holds the cast handlers for enemy boss skills and the effect factories they call. Each static
 * OnCast_ method fires an animator trigger on the boss model, then deals damage directly or builds
 * EffectData through the shared SDM instance and attaches it with AddOngoingEffect. Most effects
 * change stats in OnBeginEffect and undo them by the same amount in OnEndEffect, so the two must
 * stay in step. Several handlers drive boss phases by removing one string flag from
 * caster.BossObj.Difficulties[0].context and adding the next. The OnConsume_ methods attach an
 * effect to the consumer only when it is non-null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// This class contains all the data for Abilities - Used by Enemies Only
/// </summary>

public partial class SkillDataController : MonoBehaviour {

    /// <summary>
    /// Hits every character in targets through the shared damage behaviour, then bleeds at most one
    /// character from parentSkill.targets. The bleed target is taken from parentSkill.targets, not
    /// from the targets parameter.
    /// </summary>
    public static void OnCast_UnholyThrust(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        // The model must carry an Animator component, because GetComponent's result is used
        // directly.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>() {
            { SkillDataController.OPT_DMG_ISNOTICIBALE, true },
            { SkillDataController.OPT_DMG_CHARACTERSHAKE, true },
            { SkillDataController.OPT_DMG_SCREENSHAKE, true },
            { SkillDataController.OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL },
            { SkillDataController.OPT_DMG_SFX_ONHIT, "ENEMY_LIGHTNING_SLASH" },
            { SkillDataController.OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_LIGHTNING }
        });

        // The list is reordered in place before the loop, so the first entry after Shuffle
        // receives the bleed.
        parentSkill.targets.Shuffle();

        // The count is 1 on the first pass and 2 on the second pass, which breaks out. So only one
        // target is bled, and an empty list bleeds no one.
        int count = 0;
        foreach (Character target in parentSkill.targets) {

            count++;
            if (count > 1) {
                break;
            }


            target.AddOngoingEffect(getBleedEffect(parentSkill, 0, 0.14f, 16f, caster: caster, target: target), false);
        }
    }

    /// <summary>
    /// The targets are ignored. The effect goes onto the boss whose key is AURDON, and the lookup
    /// result is used without a null check, so that boss must be in the fight.
    /// </summary>
    public static void OnCast_DecayingStrike(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        battleManager.getEnemyContaineByBossKey ("AURDON").BossCharacterObj.AddOngoingEffect(SDM.getDecyaingStikeEffect(parentSkill, caster), false);

    }

    /// <summary>
    /// Builds a dispelable, stackable, non-permanent Buff whose tick hurts the character that
    /// carries it. For example, a caster spell power of 1000 and a BaseEffectMulti of 0.3 give
    /// RoundToInt(300) = 300 physical damage per tick.
    /// </summary>
    public EffectData getDecyaingStikeEffect(Skill parentSkill, Character caster) {

        EffectData effect = UtilsManager.getGenericSkillEffect(
            
            parentSkill, EffectData.EffectType.Buff,

            new Dictionary<string, object>() {
                { UtilsManager.OPT_EFF_ISPERMANENT, false },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE, true },
                { UtilsManager.OPT_EFF_ISTACKABLE, true },

                { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_CAST_MEDIUM_TWO" },
                { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_PURPLE }
            }

        );

        // The amount is worked out again on every tick from the captured caster, so changes to the
        // caster's spell power after the cast alter later ticks.
        effect.OnTick += (Character character, EffectData buffEffect, BattleManager battleManager) => {
            DamageData damageData = new DamageData();
            damageData.isBlockable = false;
            damageData.isDodgeable = false;
            damageData.element = DamageData.DamageElement.Physical;
            damageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            
            character.damage(damageData);
        };

        return effect;
    }

    public static void OnCast_RaiseTheAlarmFourty (Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        // Only the first difficulty entry's context is touched. The pending flag is removed and
        // the done flag is added, so the pending flag is no longer present afterwards.
        caster.BossObj.Difficulties[0].context.Remove("FOURTY_PERCENT_PHASE");
        caster.BossObj.Difficulties[0].context.Add("DONE_FOURTY_PERCENT_PHASE");

        caster.removeAllEffectByKey("ANCIENT_SEAL_ACTIVE");

        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_TEN");

        foreach (EnemyContainer containerObj in battleManager.allEnemiesContainers) {

            // Unity's implicit bool skips containers with no boss character or a destroyed one.
            // The name check is an exact string match, so the boss with that name is left out.
            if (containerObj.BossCharacterObj && containerObj.BossCharacterObj.characterName != "Aurdon the Sealed Spirit") {
                // Stuns are cleared before the buff is added, so an empowered boss is not left
                // stunned.
                containerObj.BossCharacterObj.removeAllEffectByKey("STUNNED");
                containerObj.BossCharacterObj.AddOngoingEffect(SDM.getRaiseTheAlarmI (parentSkill, caster));
                containerObj.BossObj.Difficulties[0].context.Add("DONE_FOURTY_PERCENT_PHASE");
            }
        }
    }
    /// <summary>
    /// Works like the forty percent handler but with the eighty percent flags and the stronger
    /// Raise the Alarm II buff.
    /// </summary>
    public static void OnCast_RaiseTheAlarmEight (Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        caster.BossObj.Difficulties[0].context.Remove("EIGHTY_PERCENT_PHASE");
        caster.BossObj.Difficulties[0].context.Add("DONE_EIGHTY_PERCENT_PHASE");

        caster.removeAllEffectByKey("ANCIENT_SEAL_ACTIVE");

        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_TEN");

        foreach (EnemyContainer containerObj in battleManager.allEnemiesContainers) {

            if (containerObj.BossCharacterObj && containerObj.BossCharacterObj.characterName != "Aurdon the Sealed Spirit") {
                containerObj.BossCharacterObj.removeAllEffectByKey("STUNNED");
                containerObj.BossCharacterObj.AddOngoingEffect(SDM.getRaiseTheAlarmII(parentSkill, caster));
                containerObj.BossObj.Difficulties[0].context.Add("DONE_EIGHTY_PERCENT_PHASE");
            }
        }
    }

    /// <summary>
    /// Plays the shield animation, empties parentSkill.targets and puts the preparing effect on
    /// CLINT or GLINT.
    /// </summary>
    public static void OnCast_ReflectiveShield (Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        EnemyContainer clint = battleManager.getEnemyContaineByBossKey("CLINT"), glint = battleManager.getEnemyContaineByBossKey("GLINT");
        parentSkill.targets.Clear();

        // CLINT is eligible only when its container, character and boss object all exist.
        // Otherwise GLINT is used, so GLINT must be present whenever CLINT is missing or loses the
        // roll.
        if (clint != null && clint.BossCharacterObj != null && clint.BossObj != null) {
            // Random.value lies in [0, 1], so a value above 0.5 picks CLINT and anything else, 0.5
            // included, picks GLINT. That is roughly an even split.
            if (UnityEngine.Random.value > 0.5) {
                clint.BossCharacterObj.AddOngoingEffect(SDM.getReflectiveShieldPreparingEffect(parentSkill, caster));
            } else {
                glint.BossCharacterObj.AddOngoingEffect(SDM.getReflectiveShieldPreparingEffect(parentSkill, caster));
            }
        } else {
            glint.BossCharacterObj.AddOngoingEffect(SDM.getReflectiveShieldPreparingEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// The warning phase uses its own Skill with the key REFLECTIVE_SHIELD_PREP and the real icon,
    /// so it can be told apart from the shield itself. It is dispelable and lasts 5, the duration
    /// override.
    /// </summary>
    EffectData getReflectiveShieldPreparingEffect(Skill skill, Character caster) {

        Skill fakeSkill = new Skill() { SkillName = "Reflective Shield Preparing", Key = "REFLECTIVE_SHIELD_PREP", Icon = skill.Icon };

        EffectData Effect = UtilsManager.getGenericSkillEffect(

                fakeSkill, EffectData.EffectType.Buff,

            new Dictionary<string, object>() {
                    { UtilsManager.OPT_EFF_ISPERMANENT, false },
                    { UtilsManager.OPT_EFF_ISDISPELABLE, true },
                    { UtilsManager.OPT_EFF_DURATIONOVERRIDE, 5f },

                    { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_ENEMY_MIST_RED },
                    { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_EIGHT" }

            });

        // On expiry the real shield is added to the same character. The closure passes the
        // original skill, not fakeSkill, so the shield carries the parent skill's identity.
        Effect.OnExpire += (Character character, EffectData effect, BattleManager battleManager) => {

                    character.AddOngoingEffect(getReflectiveShieldEffect(skill, caster));

                };
 
        return Effect;
    }

    /// <summary>
    /// Builds a non-dispelable, non-stackable Buff that returns auto-attack damage to the attacker.
    /// The holder still takes the hit, because damageData is passed on unchanged.
    /// </summary>
    public EffectData getReflectiveShieldEffect(Skill parentSkill, Character caster) {

        EffectData Effect = UtilsManager.getGenericSkillEffect(
            parentSkill, EffectData.EffectType.Buff,

        new Dictionary<string, object>() {
                    { UtilsManager.OPT_EFF_ISPERMANENT, false },
                    { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                    { UtilsManager.OPT_EFF_ISTACKABLE, false },
                    { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_ENEMY_SHIELD_RED },
                    { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_SHIELD" }
        });

        Effect.OnCharacterPreDamage += (Character character, EffectData effect, DamageData damageData, BattleManager battleManager) => {

                // Only AutoPhysical hits with a live DamageSource are reflected, so sourceless
                // hits and other damage types pass straight through.
                if (damageData.DamageSource && damageData.Type == DamageData.DamageType.AutoPhysical) {
                    // The reflected copy keeps the element and the full amount but cannot be
                    // blocked or dodged. For example, a 250 auto attack costs the attacker 250
                    // while the holder still receives the original 250.
                    DamageData reflectDamage = new DamageData();
                    reflectDamage.isBlockable = false;
                    reflectDamage.isDodgeable = false;
                    reflectDamage.element = damageData.element;
                    reflectDamage.Amount = damageData.Amount;
                    damageData.DamageSource.damage(reflectDamage);
                    return damageData;
                }

                return damageData;
            };

        return Effect;
    }

    /// <summary>
    /// Hand-builds a non-dispelable, non-stackable Buff with the key RAISE_THE_ALARM_I and the
    /// shared RaiseTheAlarmIcon.
    /// </summary>
    public EffectData getRaiseTheAlarmI(Skill parentSkill, Character caster) {

        Skill stat = new Skill();
        stat.SkillName = "Raise the Alarm I";
        stat.Key = "RAISE_THE_ALARM_I";

        EffectData Effect = new EffectData();
        Effect.ParentSkill = stat;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = RaiseTheAlarmIcon;

        float lifeTime = parentSkill.duration;
        float currentDuration = lifeTime;

        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            battleManager.StartCoroutine(SpriteManager.SpawnVFX(character.characterModel.transform, BossDataController.BDM.GeneralEnpowerPrefab_PURPLE, duration: 2f));

            // Adds 350 base damage and 1500 base spell power. OnEndEffect subtracts the same
            // numbers, so a boss at 1000/2000 goes to 1350/3500 and returns to 1000/2000 when the
            // buff ends. Any change here must be mirrored below.
            character.baseDamage += 350f;
            character.baseSpellPower += 1500;
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            character.baseDamage -= 350f;
            character.baseSpellPower -= 1500;
        };
        return Effect;
    }

    /// <summary>
    /// Same structure as Raise the Alarm I, with the key RAISE_THE_ALARM_II.
    /// </summary>
    public EffectData getRaiseTheAlarmII(Skill parentSkill, Character caster) {

        Skill stat = new Skill();
        stat.SkillName = "Raise the Alarm II";
        stat.Key = "RAISE_THE_ALARM_II";

        EffectData Effect = new EffectData();
        Effect.ParentSkill = stat;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = RaiseTheAlarmIcon;

        float lifeTime = parentSkill.duration;
        float currentDuration = lifeTime;

        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {

        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            battleManager.StartCoroutine(SpriteManager.SpawnVFX(character.characterModel.transform, BossDataController.BDM.GeneralEnpowerPrefab_PURPLE, duration: 2f));

            // The stronger tier adds 400 damage and 3500 spell power, and OnEndEffect removes
            // exactly the same amounts.
            character.baseDamage += 400f;
            character.baseSpellPower += 3500;
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            character.baseDamage -= 400f;
            character.baseSpellPower -= 3500;
        };
        return Effect;
    }

    /// <summary>
    /// Every character in the targets parameter gets its own Final Seal instance.
    /// </summary>
    public static void OnCast_TheFinalSeal(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");


        foreach (Character target in targets) {
            target.AddOngoingEffect(SDM.getTheFinalSealEffect(parentSkill: parentSkill, caster: caster));
        }
    }

    /// <summary>
    /// Damages targets with an empty option dictionary, so the damage behaviour runs with no sound,
    /// visual or shake options. Each target then gets a Blight stack.
    /// </summary>
    public static void OnCast_Blight(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>() );

        foreach (Character target in targets) {
            target.AddOngoingEffect(SDM.getBlightEffect(parentSkill: parentSkill, caster: caster));
        }

    }

    /// <summary>
    /// Builds a permanent, stackable, non-dispelable Debuff. It ends only when it is removed,
    /// either by its own health check or by other code.
    /// </summary>
    public EffectData getBlightEffect(Skill parentSkill, Character caster) {

            EffectData Effect = UtilsManager.getGenericSkillEffect(

                parentSkill, EffectData.EffectType.Debuff,

                new Dictionary<string, object>() {
                { UtilsManager.OPT_EFF_ISPERMANENT, true },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                { UtilsManager.OPT_EFF_ISTACKABLE, true },

                { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_POISON_TWO" },
                { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_GREEN }

            }

            );

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            // Changes the static OtherGameDataController.currentFlatHealPower, a single shared
            // value rather than a per-character stat. Every Blight begin lowers it by 100 and
            // every end raises it by 100, so two active stacks mean -200 until both end.
            OtherGameDataController.currentFlatHealPower -= 100f;
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            OtherGameDataController.currentFlatHealPower += 100f;
        };

        // Fires on health changes. Once a non-enemy holder reaches or passes max health, this
        // instance removes itself, so healing a player to full clears that Blight stack. Enemies
        // keep it.
        Effect.OnHealthChange += (Character character, BattleManager battleManager) => {

            if (!character.isEnemy && character.currentHealth >= character.maxHealth) {

                // Removes the captured Effect object, not every effect with this key. Each stack
                // has its own handler and is removed separately.
                character.RemoveOngoingEffect(Effect);
            }

        };

            return Effect;
    }

    /// <summary>
    /// Builds a permanent, non-stackable, non-dispelable Debuff that blocks healing on its holder.
    /// </summary>
    public EffectData getTheFinalSealEffect(Skill parentSkill, Character caster) {

        EffectData Effect = UtilsManager.getGenericSkillEffect(

                parentSkill, EffectData.EffectType.Debuff,

            new Dictionary<string, object>() {
                { UtilsManager.OPT_EFF_ISPERMANENT, true },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                { UtilsManager.OPT_EFF_ISTACKABLE, false },

                { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_SIX" },
                { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DANGER_HEAL_RED }

            }

            );

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

                    character.canBeHealed = false;
                };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

                    // Sets canBeHealed back to true outright, not to the value it had before the
                    // effect began.
                    character.canBeHealed = true;

                };

        return Effect;
    }

    /// <summary>
    /// Ignores targets and buffs the RUNSHERROX boss. Its container is used without a null check,
    /// so that boss must be present.
    /// </summary>
    public static void OnCast_GiftOfTheElder (Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        EnemyContainer runsher = battleManager.getEnemyContaineByBossKey("RUNSHERROX");

        runsher.BossCharacterObj.AddOngoingEffect(SDM.getGiftOfTheElderEffect(parentSkill, caster));
    }

    /// <summary>
    /// Builds a non-dispelable, stackable Buff.
    /// </summary>
    public EffectData getGiftOfTheElderEffect(Skill parentSkill, Character caster) {

        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = true;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = parentSkill.Icon;

        float lifeTime = parentSkill.duration;
        float currentDuration = lifeTime;

        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            // Each stack adds 200 base damage and 400 lightning damage. OnEndEffect subtracts the
            // same amounts, so the values must stay matched.
            character.baseDamage += 200f;
            character.baseLightningDamage += 400f;

            AudioManager.PlayOneShotAudio("ENEMY_BUFF_DAMAGE");

            battleManager.StartCoroutine(SpriteManager.SpawnVFX(character.transform, BossDataController.BDM.GeneralEnpowerPrefab_RED, duration: 2f));
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            character.baseDamage -= 200f;
            character.baseLightningDamage -= 400f;
        };
        return Effect;
    }

    /// <summary>
    /// Starts the enrage phase. It swaps the phase flag, refills the caster's health by assigning
    /// maxHealth, strips curse and fate effects from the party and blessings from all bosses, then
    /// curses and empowers the caster.
    /// </summary>
    public static void OnCast_EnoughIsEnough (Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        caster.BossObj.Difficulties[0].context.Remove("ENTER_ENRAGE_PHASE");
        caster.BossObj.Difficulties[0].context.Add("ENRAGE_PHASE");

        caster.currentHealth = caster.maxHealth;

        // These removals run before the caster receives its own Lycan Curse below, so they cannot
        // strip the new curse.
        foreach (Character playerCharacter in battleManager.currentCharacters) {
            playerCharacter.removeAllEffectByKey("LYCAN_CURSE");
            playerCharacter.removeAllEffectByKey("SEALED_FATE");
        }

        foreach (EnemyContainer containerObj in battleManager.allEnemiesContainers) {

            // Unity's implicit bool skips containers without a live boss character.
            if (containerObj.BossCharacterObj)
                containerObj.BossCharacterObj.removeAllEffectByKey("LYCAN_BLESSING");
        }

        battleManager.StartCoroutine(SpriteManager.SpawnVFX(parent: bossContainer.ModelCreated.transform, VFXPrefab: BossDataController.BDM.GeneralEnpowerPrefab_PURPLE, duration: 2f));

        AudioManager.PlayOneShotAudio("ENEMY_BUFF_FIVE");

        caster.AddOngoingEffect(SDM.getLycanCurseEffect(caster));
        caster.removeAllEffectByKey("BARRIER");

        caster.AddOngoingEffect(SDM.getFullMoonEffect(parentSkill, caster));
    }

    /// <summary>
    /// Builds a non-dispelable, non-stackable Buff with the key FULL_MOON. It trades elemental
    /// resistance for spell power and speeds up MADNESS_SWIPE.
    /// </summary>
    public EffectData getFullMoonEffect(Skill parentSkill, Character caster) {

        Skill fullMoon = new Skill();
        fullMoon.SkillName = "Full Moon";
        fullMoon.Key = "FULL_MOON";

        EffectData Effect = new EffectData();
        Effect.ParentSkill = fullMoon;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = parentSkill.Icon;

        // Although the name says increase, this amount is subtracted from each resistance on begin
        // and added back on end. For example, a fire resist of 40 becomes 25 and then returns to
        // 40.
        float resistIncrease = 15f;

        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            character.FireResist -= resistIncrease;
            character.IceResist -= resistIncrease;
            character.LightningResist -= resistIncrease;
            character.baseSpellPowerMulti += 0.25f;

            // The cooldown and cast time are changed on the Skill that getSkillByKey returns, not
            // on this character. With a cast time of 3, it becomes 1.8 while Full Moon lasts, and
            // OnEndEffect must add back exactly 3 and 1.2.
            SDM.getSkillByKey ("MADNESS_SWIPE").baseCooldownWhenUsed -= 3f;
            SDM.getSkillByKey ("MADNESS_SWIPE").castTime -= 1.2f;
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

            character.FireResist += resistIncrease;
            character.IceResist += resistIncrease;
            character.LightningResist += resistIncrease;
            character.baseSpellPowerMulti -= 0.25f;

            SDM.getSkillByKey("MADNESS_SWIPE").baseCooldownWhenUsed += 3f;
            SDM.getSkillByKey("MADNESS_SWIPE").castTime += 1.2f;
        };
        return Effect;
    }

    /// <summary>
    /// Fires the idle_2 trigger and passes the targets to the shared behaviour, which is given
    /// 100f.
    /// </summary>
    public static void OnCast_SealedFate(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");

        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    /// <summary>
    /// Unity's implicit bool skips a null or destroyed consumer, so no effect is created for it.
    /// </summary>
    public static void OnConsume_SealedFate(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {

        if (consumer) {
            consumer.AddOngoingEffect(SDM.getSealedFateEffect (parentSkill, caster));
        }
    }

    /// <summary>
    /// Builds a non-permanent, stackable, non-dispelable Debuff that stuns its holder and deals
    /// lightning damage on each tick.
    /// </summary>
    public EffectData getSealedFateEffect(Skill parentSkill, Character caster) {

        EffectData SealedFateEffect = UtilsManager.getGenericSkillEffect(

            parentSkill, EffectData.EffectType.Debuff,

            new Dictionary<string, object>() { 
                { UtilsManager.OPT_EFF_ISPERMANENT, false },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                { UtilsManager.OPT_EFF_ISTACKABLE, true },

                { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_LIGHTNING_THREE" },
                { UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_COMMON_CHARACTER_IMPACT_LIGHTNING },
            }
        );

        SealedFateEffect.OnTick += (Character character, EffectData effect, BattleManager battleManager) => {
                DamageData damageData = new DamageData();
                damageData.isBlockable = false;
                damageData.isDodgeable = false;
                damageData.element = DamageData.DamageElement.Lightning;
                // For example, a caster spell power of 1200 and a BaseEffectMulti of 0.25 give
                // RoundToInt(300) = 300 lightning damage per tick.
                damageData.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

                character.damage(damageData);
            };

        SealedFateEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

                character.isStunned = true;

            };

        SealedFateEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

                // Sets isStunned to false outright when the effect ends, whatever other stun
                // source may still apply.
                character.isStunned = false;
            };

        // Runs when a cast finishes with this effect attached. While the Healer carries
        // LYCAN_CURSE, a skill with the key DISPEL removes this Sealed Fate instance from each of
        // that skill's targets. Without the curse, the skill is returned unchanged.
        SealedFateEffect.OnPreCastFinishedEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) => {

            if (battleManager.Healer.effectExist("LYCAN_CURSE") == false)
                return skill;

            if (skill.Key == "DISPEL") {

                foreach (Character target in skill.targets) {
                    target.RemoveOngoingEffect(SealedFateEffect);
                }
            }
            return skill;
        };
        return SealedFateEffect;
    }

    /// <summary>
    /// For each entry in parentSkill.targets, deals unblockable, undodgeable Nemesis damage scaled
    /// by the boss character's spell power. Cursed targets take a third of the scaled part.
    /// </summary>
    public static void OnCast_CurseTorment(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        for (int i = 0; i < parentSkill.targets.Count; i++) {
            Character target = parentSkill.targets[i];

            DamageData damageData = new DamageData();

            // The divisor is applied before truncation. For example, BaseEffectNumber 100, spell
            // power 2000 and multi 0.6 give 100 + 1200 = 1300, or 100 + 400 = 500 against a target
            // with LYCAN_CURSE.
            damageData.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti / (target.effectExist("LYCAN_CURSE") ? 3f : 1f));
            damageData.DamageSource = bossContainer.BossCharacterObj;
            damageData.element = DamageData.DamageElement.Nemesis;
            damageData.isBlockable = false;
            damageData.isDodgeable = false;
            damageData.causeShake = true;
            // The hit is flagged as noticeable only when the target lacks LYCAN_CURSE.
            damageData.isNoticeableType = !target.effectExist("LYCAN_CURSE");

            target.damage (damageData);


            SpriteManager.SPM.SpawnVFXInterface(target, SpriteManager.SPM.VFX_COMMON_NEM_IMPACT, duration: 0.7f);

            AudioManager.PlayOneShotAudio("ENEMY_NEGATIVE_DEBUFF_ONE");
        }
    }

    /// <summary>
    /// Damages every entry in parentSkill.targets in four animated ticks, then applies the skill's
    /// effects to the targets parameter.
    /// </summary>
    public static void OnCast_MadnessSwipe(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        foreach (Character target in parentSkill.targets) {

            DamageData damageData = new DamageData();

            damageData.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            damageData.DamageSource = bossContainer.BossCharacterObj;
            damageData.element = DamageData.DamageElement.Lightning;
            // The total is split into four ticks with truncation, so a remainder can be lost. For
            // example, 1101 becomes 275 per tick, and four ticks deal 1100.
            damageData.Amount = (int)(damageData.Amount / 4f);

            battleManager.StartCoroutine(target.animateMultiDamageTick (damageData, 4, 0.09f, "ENEMY_IMPACT_LIGHTNING_TWO", SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_LIGHTNING, true));
        }

        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    public static void OnConsume_MadnessSwipe(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {

        if (consumer) {
            consumer.AddOngoingEffect(SDM.getMadnessSwipeEffect(parentSkill));
        }
    }

    /// <summary>
    /// Builds a stackable, non-dispelable Debuff that lowers lightning resistance and times itself
    /// out in OnUpdate.
    /// </summary>
    public EffectData getMadnessSwipeEffect(Skill parentSkill) {

        EffectData MadnessSwipeEffect = new EffectData();
        MadnessSwipeEffect.ParentSkill = parentSkill;
        MadnessSwipeEffect.isDispelable = false;
        MadnessSwipeEffect.isStackable = true;
        MadnessSwipeEffect.type = EffectData.EffectType.Debuff;
        MadnessSwipeEffect.EffectIcon = parentSkill.Icon;

        // These locals are captured by the closures and are new on every call, so each stack
        // counts down its own duration.
        float lifeTime = parentSkill.duration;
        float currentDuration = lifeTime;

        MadnessSwipeEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {
                int timer = Mathf.FloorToInt(currentDuration);
                // currentDuration shrinks by each frame's deltaTime, and the effect removes itself
                // once it reaches zero or below.
                currentDuration -= deltaTime;

                if (statusIcon) {
                    // The status icon must have a child named RemainingTimeOverlay with an Image
                    // component, because Find's result is used directly.
                    Image remainingTimeImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                    // The fill shows the elapsed fraction. With a duration of 10 and 2.5
                    // remaining, |0.25 - 1| = 0.75.
                    remainingTimeImage.fillAmount = Mathf.Abs(currentDuration / parentSkill.duration - 1f);
                }

                if (currentDuration <= 0f) {
                    character.RemoveOngoingEffect(MadnessSwipeEffect);
                }
            };

            MadnessSwipeEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

                // Each stack lowers lightning resistance by 3, and OnEndEffect restores the same
                // 3.
                character.LightningResist -= 3f;

            };

            MadnessSwipeEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {

                character.LightningResist += 3f;
            };


        return MadnessSwipeEffect;
    }

    /// <summary>
    /// Drops the caster's BARRIER, moves the phase flag from CAST_LYCAN_CURSE to LYCAN_CURSE_PHASE,
    /// and curses every character in parentSkill.targets.
    /// </summary>
    public static void OnCast_LycanCurse (Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer) {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        caster.removeAllEffectByKey("BARRIER");

        caster.BossObj.Difficulties[0].context.Remove("CAST_LYCAN_CURSE");
        caster.BossObj.Difficulties[0].context.Add("LYCAN_CURSE_PHASE");

        foreach (Character target in parentSkill.targets) {
            target.AddOngoingEffect(SDM.getLycanCurseEffect(caster));
        }
    }
}
