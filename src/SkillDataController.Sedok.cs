/*
 * Defines the casting behaviours and status effects for one boss's skill set as part of
 * SkillDataController. Each static OnCast_ method fires an Animator trigger on the boss model. It
 * then deals damage through BEHAVIOUR_damageTargetBasedOnDamage, passes targets to
 * BEHAVIOUR_affectTargetsWithEffects, or attaches effects directly. The get...Effect factories
 * build EffectData objects whose delegates capture local variables, so each returned effect keeps
 * its own timer and constants and undoes its stat change in OnEndEffect. Living Bomb and the
 * portal phase also read and write string markers in the boss difficulty context lists, which tie
 * later behaviour to what has already happened in the fight.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Skill data controller for Sedok
/// </summary>
public partial class SkillDataController : MonoBehaviour {

    #region Sedok Skill Behaviours

    // ============================================================
    // SEDOK SKILL BEHAVIOURS
    // ============================================================

    public static void OnCast_MoltenSurge(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        // Trigger names must match parameters in the boss model's Animator controller; this cast
        // plays skill_3 before any damage is applied.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        // Damage from this hit can be neither blocked nor dodged, and it requests both character
        // shake and a small horizontal screen shake.
        BEHAVIOUR_damageTargetBasedOnDamage(
            caster,
            targets,
            parentSkill,
            battleManager,
            new Dictionary<string, object> {
                {OPT_DMG_ISNOTICIBALE, true},
                {OPT_DMG_CHARACTERSHAKE, true},
                {OPT_DMG_SCREENSHAKE, true},
                {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
                {OPT_DMG_ISBLOCKABLE, false},
                {OPT_DMG_ISDOGEABLE, false},
                {OPT_DMG_SFX_ONHIT, "ENEMY_FIRE_FOUR"},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_CHARACTER_FIRE_MAGMA_IMPACT},
            }
        );

        // Each character in parentSkill.targets gets its own fresh effect from the factory, so
        // their countdowns and resist changes run separately.
        foreach (Character t in parentSkill.targets) {
            t.AddOngoingEffect(SDM.getMoltenSurgeEffect(parentSkill, caster), false);
        }
    }

    /// <summary>
    /// Builds a non-dispelable, non-stackable debuff that lowers FireResist by the skill's
    /// BaseEffectNumber for parentSkill.duration seconds. For example, with duration 6 and
    /// BaseEffectNumber 20, a character at FireResist 50 drops to 30 until the countdown reaches
    /// zero and OnEndEffect adds the 20 back.
    /// </summary>
    public EffectData getMoltenSurgeEffect(Skill parentSkill, Character caster) {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;

        // maxDuration and currentDuration are captured by the OnUpdate closure, so every effect
        // object returned by one call of this method owns its own timer.
        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int currentDurationInt = Mathf.FloorToInt(currentDuration);
            // Time is subtracted before the overlay is drawn and expiry is checked, so the frame
            // that crosses zero both fills the overlay and removes the effect.
            currentDuration -= deltaTime;

            if (statusIcon) {
                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The overlay shows the elapsed fraction as |current/max - 1|. With max 10 and 7.5
                // seconds left, |0.75 - 1| = 0.25, a quarter filled. It reaches 1 at zero.
                remainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
            }

            // The <= test also catches an overshoot below zero from a large deltaTime. Removal
            // uses the captured Effect reference rather than the effect parameter.
            if (currentDuration <= 0f) {
                character.RemoveOngoingEffect(Effect);
            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // The reduction and the restoration in OnEndEffect both read
            // parentSkill.BaseEffectNumber at call time, so they cancel out only while that value
            // is unchanged between begin and end.
            character.FireResist -= parentSkill.BaseEffectNumber;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.FireResist += parentSkill.BaseEffectNumber;
        };

        Effect.OnCastEffect += delegate (Character character, Skill skill, EffectData effect, BattleManager battleManager) {
        };

        return Effect;
    }

    /// <summary>
    /// Plays the plain attack animation and deals a hit marked as not noticeable. Block and dodge
    /// options are not set here, so the damage helper's own handling of them applies. The on-hit
    /// sound uses the volume override of 0.4.
    /// </summary>
    public static void OnCast_FieryWrath(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");

        BEHAVIOUR_damageTargetBasedOnDamage(
            caster,
            targets,
            parentSkill,
            battleManager,
            new Dictionary<string, object> {
                {OPT_DMG_ISNOTICIBALE, false},
                {OPT_DMG_CHARACTERSHAKE, true},
                {OPT_DMG_SCREENSHAKE, true},
                {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
                {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_FIRE"},
                {OPT_DMG_SFX_VOLUME_OVERRIDE, 0.4f},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_FIRE},
            }
        );
    }

    public static void OnCast_LivingBomb(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        // skill_3 is shared with Molten Surge and Shadow Slash, so the three casts look the same
        // on the model.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        // Only the first difficulty's context loses the LIVING_BOMB marker here. OnExpire later
        // adds it back to every difficulty that lacks it.
        bossContainer.BossObj.Difficulties[0].context.Remove("LIVING_BOMB");

        // Clearing LIVING_BOMB_RECENT from everyone resets the pass-on history, so any living
        // character is eligible again when the new bomb is dispelled.
        foreach (Character ch in battleManager.currentCharacters) {
            ch.removeAllEffectByKey("LIVING_BOMB_RECENT", true);
        }

        foreach (Character t in targets) {
            // Each target receives a separate bomb built with the full skill duration as its
            // initialDuration.
            t.AddOngoingEffect(SDM.getLivingBombEffect(parentSkill, caster, parentSkill.duration), false);
        }
    }

    /// <summary>
    /// Returns a dispelable debuff that explodes on expiry and moves to another character when
    /// dispelled. initialDuration is stored in currentDuration, which the dispel handler reads when
    /// the bomb has to return to its own bearer.
    /// </summary>
    public EffectData getLivingBombEffect(Skill parentSkill, Character caster, float initialDuration) {
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_FIRE_TWO"},
            {UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_CHARACTER_TORCHFIRE_RED},
            {UtilsManager.OPT_EFF_SFX_EXPIRE, "ENEMY_DEBUFF_FIRE_EXPLODE_LONG"},
        });

        float maxDuration = parentSkill.duration;
        float currentDuration = initialDuration;

        // On expiry, every character in currentCharacters takes unblockable, undodgeable fire
        // damage, not only the bearer. The bomb then removes itself and restores the LIVING_BOMB
        // marker.
        Effect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager) {
            foreach (Character t in battleManager.currentCharacters) {
                DamageData damageData = new DamageData();
                // Convert.ToInt32 rounds a fractional product to the nearest whole number, with
                // exact halves going to the even neighbour. Spell power 250 and multiplier 1.5
                // give 375, while 25 and 0.5 give 12.5, which becomes 12.
                damageData.Amount = System.Convert.ToInt32(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                damageData.element = DamageData.DamageElement.Fire;
                damageData.associatedSkillKey = parentSkill.Key;
                damageData.isBlockable = false;
                damageData.isDodgeable = false;
                damageData.isNoticeableType = true;
                damageData.causeShake = true;
                t.damage(damageData);

                SpriteManager.SPM.SpawnVFXInterface(t, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_FIRE, 1f);
            }

            // The bomb removes itself from the bearer only after the damage loop has hit every
            // character.
            character.RemoveOngoingEffect(Effect);

            // The delegate only receives battleManager, so the boss container is looked up by the
            // key IGNATIUS rather than taken from the original cast.
            EnemyContainer bossContainer = battleManager.getEnemyContaineByBossKey("IGNATIUS");
            foreach (BossDifficultyData diffData in bossContainer.BossObj.Difficulties) {
                // The Contains check keeps a difficulty's context from holding the marker twice
                // when several bombs expire.
                if (!diffData.context.Contains("LIVING_BOMB")) {
                    diffData.context.Add("LIVING_BOMB");
                }
            }
        };

        Effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // The bearer is marked as a recent carrier before the search, so the effectExist check
            // in the loop below already sees that marker on it.
            character.AddOngoingEffect(SDM.getLivingBombRecentEffect(parentSkill, caster), false);

            bool newCharFound = false;
            // Shuffle is called on the shared battle list itself and its result is not assigned,
            // so the first eligible character in the list's new order becomes the random pick.
            battleManager.currentCharacters.Shuffle();
            foreach (Character ch in battleManager.currentCharacters) {
                // Eligible means alive and not carrying LIVING_BOMB_RECENT. The break stops at the
                // first match, so one dispel passes on exactly one bomb.
                if (!ch.isDead && !ch.effectExist("LIVING_BOMB_RECENT")) {
                    ch.AddOngoingEffect(SDM.getLivingBombEffect(parentSkill, caster, parentSkill.duration), false);
                    newCharFound = true;
                    break;
                }
            }

            // When nobody qualifies, the bearer loses its recent marker and gets the bomb back.
            // The new bomb is built with the currentDuration that this factory call captured.
            if (!newCharFound) {
                character.removeAllEffectByKey("LIVING_BOMB_RECENT", true);
                character.AddOngoingEffect(SDM.getLivingBombEffect(parentSkill, caster, currentDuration), false);
            }
        };

        return Effect;
    }

    /// <summary>
    /// Builds the LIVING_BOMB_RECENT marker on its own Skill object, whose Key matches the string
    /// the bomb code searches for. It changes no stats and its begin, end and cast handlers are
    /// empty.
    /// </summary>
    public EffectData getLivingBombRecentEffect(Skill parentSkill, Character caster) {
        EffectData Effect = new EffectData();

        Skill FakeParentSkill = new Skill();
        FakeParentSkill.SkillName = "Living Bomb Recent";
        FakeParentSkill.Key = "LIVING_BOMB_RECENT";
        FakeParentSkill.Icon = LivingBombIcon;
        Effect.ParentSkill = FakeParentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = FakeParentSkill.Icon;

        // The marker lasts 1.5 times the bomb's duration; a bomb duration of 8 seconds gives 12
        // seconds of protection from being picked again.
        float maxDuration = parentSkill.duration * 1.5f;
        float currentDuration = maxDuration;

        // Uses the same countdown and overlay formula as the Molten Surge debuff, driven by this
        // marker's own captured timer.
        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            int currentDurationInt = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;

            if (statusIcon) {
                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                remainingTimeOverlay.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
            }

            if (currentDuration <= 0f) {
                character.RemoveOngoingEffect(Effect);
            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        Effect.OnCastEffect += delegate (Character character, Skill skill, EffectData effect, BattleManager battleManager) {
        };

        return Effect;
    }

    /// <summary>
    /// Plays skill_2 and passes the targets to BEHAVIOUR_affectTargetsWithEffects with the value
    /// 100. This cast deals no damage of its own.
    /// </summary>
    public static void OnCast_MindSear(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        BEHAVIOUR_affectTargetsWithEffects(
            caster,
            targets,
            parentSkill,
            battleManager,
            100
        );
    }

    /// <summary>
    /// The truth test on consumer makes this a no-op when no consumer is given. Otherwise it
    /// attaches a freshly built sear debuff.
    /// </summary>
    public static void OnConsume_MindSear(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        if (consumer) {
            consumer.AddOngoingEffect(SDM.getMindSearEffect(parentSkill), false);
        }
    }

    /// <summary>
    /// A permanent, stackable, non-dispelable debuff that raises damageTakenPercent by
    /// SEDOK_SEAR_DMG_TAKEN_PERCENT for as long as it stays. OnEndEffect subtracts the same
    /// constant.
    /// </summary>
    public EffectData getMindSearEffect(Skill parentSkill) {
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, true},
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_SHORT"},
            {UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_PURPLE},
        });

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // Adding and later subtracting the same constant keeps damageTakenPercent balanced
            // with other modifiers, provided each begin is matched by one end.
            character.damageTakenPercent += SEDOK_SEAR_DMG_TAKEN_PERCENT;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.damageTakenPercent -= SEDOK_SEAR_DMG_TAKEN_PERCENT;
        };

        return Effect;
    }

    public static void OnCast_BodySear(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        BEHAVIOUR_affectTargetsWithEffects(
            caster,
            targets,
            parentSkill,
            battleManager,
            100
        );
    }

    public static void OnConsume_BodySear(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        if (consumer) {
            consumer.AddOngoingEffect(SDM.getBodySearEffect(parentSkill), false);
        }
    }

    /// <summary>
    /// Uses the same modifier and constant as the mind variant and differs only in the red mist
    /// visual. If both effects begin on one character, each one adds the constant.
    /// </summary>
    public EffectData getBodySearEffect(Skill parentSkill) {
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, true},
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_SHORT"},
            {UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_RED},
        });

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.damageTakenPercent += SEDOK_SEAR_DMG_TAKEN_PERCENT;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.damageTakenPercent -= SEDOK_SEAR_DMG_TAKEN_PERCENT;
        };

        return Effect;
    }

    /// <summary>
    /// Deals an unblockable, undodgeable physical hit first, then passes the same targets on to
    /// BEHAVIOUR_affectTargetsWithEffects.
    /// </summary>
    public static void OnCast_HeartPiercingBlow(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        BEHAVIOUR_damageTargetBasedOnDamage(
            caster,
            targets,
            parentSkill,
            battleManager,
            new Dictionary<string, object> {
                {OPT_DMG_ISNOTICIBALE, true},
                {OPT_DMG_CHARACTERSHAKE, true},
                {OPT_DMG_SCREENSHAKE, true},
                {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
                {OPT_DMG_ISBLOCKABLE, false},
                {OPT_DMG_ISDOGEABLE, false},
                {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_METAL"},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT_SLASH},
            }
        );

        BEHAVIOUR_affectTargetsWithEffects(
            caster,
            targets,
            parentSkill,
            battleManager,
            100
        );
    }

    public static void OnConsume_HeartPiercingBlow(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        if (consumer) {
            consumer.AddOngoingEffect(SDM.getHeartPiercingBlowEffect(parentSkill), false);
        }
    }

    /// <summary>
    /// Builds a dispelable, non-stackable debuff that stops healing on its bearer for
    /// parentSkill.duration seconds, counted down by its own OnUpdate timer.
    /// </summary>
    public EffectData getHeartPiercingBlowEffect(Skill parentSkill) {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = true;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;

        float maxDuration = parentSkill.duration;
        float duration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            duration -= deltaTime;

            if (statusIcon) {
                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                remainingTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
            }

            if (duration <= 0f) {
                character.RemoveOngoingEffect(Effect);
            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.canBeHealed = false;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // The end handler sets canBeHealed to true outright instead of restoring a saved
            // earlier value.
            character.canBeHealed = true;
        };

        return Effect;
    }

    /// <summary>
    /// Unlike Heart Piercing Blow, this hit leaves blocking and dodging to the damage helper's
    /// handling, while using the same sound and slash visual.
    /// </summary>
    public static void OnCast_SilencingStrike(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        BEHAVIOUR_damageTargetBasedOnDamage(
            caster,
            targets,
            parentSkill,
            battleManager,
            new Dictionary<string, object> {
                {OPT_DMG_ISNOTICIBALE, true},
                {OPT_DMG_CHARACTERSHAKE, true},
                {OPT_DMG_SCREENSHAKE, true},
                {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
                {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_METAL"},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT_SLASH},
            }
        );

        BEHAVIOUR_affectTargetsWithEffects(
            caster,
            targets,
            parentSkill,
            battleManager,
            100
        );
    }

    public static void OnConsume_SilencingStrike(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        if (consumer) {
            consumer.AddOngoingEffect(SDM.getSilencingStrikeEffect(parentSkill), false);
        }
    }

    /// <summary>
    /// This debuff acts on the whole battle rather than on its bearer. Beginning it disables every
    /// healing skill through battleManager, and ending it enables them again, whichever character
    /// carries it.
    /// </summary>
    public EffectData getSilencingStrikeEffect(Skill parentSkill) {
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
        });

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            battleManager.disableAllHealingSkills();
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            battleManager.enableAllHealingSkills();
        };

        return Effect;
    }

    /// <summary>
    /// Plays skill_3 and deals a hit with the nemesis slash visual and the ice slash sound, then
    /// passes the targets on to BEHAVIOUR_affectTargetsWithEffects.
    /// </summary>
    public static void OnCast_ShadowSlash(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        BEHAVIOUR_damageTargetBasedOnDamage(
            caster,
            targets,
            parentSkill,
            battleManager,
            new Dictionary<string, object> {
                {OPT_DMG_ISNOTICIBALE, true},
                {OPT_DMG_CHARACTERSHAKE, true},
                {OPT_DMG_SCREENSHAKE, true},
                {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
                {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_NEMESIS},
                {OPT_DMG_SFX_ONHIT, "ENEMY_ICE_SLASH"},
            }
        );

        BEHAVIOUR_affectTargetsWithEffects(
            caster,
            targets,
            parentSkill,
            battleManager,
            100
        );
    }

    public static void OnConsume_ShadowSlash(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0) {
        if (consumer) {
            consumer.AddOngoingEffect(SDM.getShadowSlashEffect(parentSkill), false);
        }
    }

    /// <summary>
    /// Lowers five resistances by 10 each and block chance by 0.1 for parentSkill.duration seconds.
    /// For example, a character at IceResist 25 sits at 15 until the timer ends and OnEndEffect
    /// adds the 10 back.
    /// </summary>
    public EffectData getShadowSlashEffect(Skill parentSkill) {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;

        // Both amounts are locals captured by the begin and end delegates and are never
        // reassigned, so the amounts removed and restored always match.
        float ALL_RES_DECREASE = 10f;
        float ALL_BLOCK_DECREASE = 0.1f;

        float maxDuration = parentSkill.duration;
        float duration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            duration -= deltaTime;

            if (statusIcon) {
                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                remainingTimeOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
            }

            if (duration <= 0f) {
                character.RemoveOngoingEffect(Effect);
            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.PhysicalResist -= ALL_RES_DECREASE;
            character.FireResist -= ALL_RES_DECREASE;
            character.IceResist -= ALL_RES_DECREASE;
            character.LightningResist -= ALL_RES_DECREASE;
            character.NemesisResist -= ALL_RES_DECREASE;
            // Block chance is changed through OtherGameDataController by character type, not on
            // the Character object. The end handler passes the same 0.1 with the opposite sign.
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, -ALL_BLOCK_DECREASE);
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.PhysicalResist += ALL_RES_DECREASE;
            character.FireResist += ALL_RES_DECREASE;
            character.IceResist += ALL_RES_DECREASE;
            character.LightningResist += ALL_RES_DECREASE;
            character.NemesisResist += ALL_RES_DECREASE;
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, ALL_BLOCK_DECREASE);
        };

        return Effect;
    }

    // ============================================================
    // SKILL 8: A True World
    // ============================================================

    public static void OnCast_ATrueWorld(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer
    ) {
        // Animation
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        // Global effect
        battleManager.addOngoingGlobalEffect(SDM.getATrueWorldEffect(parentSkill));

        // Spawn two portal objects next to Sedok
        Vector3 sedokSpot = battleManager.getEnemyContainerByBossPosition(Boss.Position.Right).UI.transform.position;
        // Both portals are parented to the UI of the boss in the Right position with
        // worldPositionStays false. They therefore keep the prefab's local position, rotation and
        // scale relative to that UI.
        GameObject dreamPortal = Instantiate(SDM.DreamPortalPrefab);
        dreamPortal.transform.SetParent(battleManager.getEnemyContainerByBossPosition(Boss.Position.Right).UI.transform, false);
        GameObject realityPortal = Instantiate(SDM.RealityPortalPrefab);
        realityPortal.transform.SetParent(battleManager.getEnemyContainerByBossPosition(Boss.Position.Right).UI.transform, false);

        // Runtime listeners are cleared before one is added, so each click runs a single handler
        // added in this method.
        dreamPortal.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        realityPortal.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();

        // The dream portal moves every current character into the Dream state, and the reality
        // portal calls allEnterReality instead.
        dreamPortal.transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate () {
            SDM.allEnterDream(battleManager);
        });
        realityPortal.transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate () {
            SDM.allEnterReality(battleManager);
        });

        // Start active visual layer: Reality by default
        SDM.allEnterReality(battleManager);

        // Give the boss the dream protection effect
        bossContainer.BossCharacterObj.AddOngoingEffect(getDreamProtectionEffect(), false);

        // Remove caster barrier if present
        caster.removeAllEffectByKey("BARRIER", true);

        AudioManager.PlayOneShotAudio("ENEMY_SHADOW_SPELL_LONG");

        // Remove the phase marker so we don't trigger repeatedly
        bossContainer.BossObj.Difficulties[0].context.Remove("SEDOK_PORTAL_PHASE");
        // DONE_SEDOK_PORTAL_PHASE replaces SEDOK_PORTAL_PHASE in the first difficulty's context,
        // recording that this phase has run.
        bossContainer.BossObj.Difficulties[0].context.Add("DONE_SEDOK_PORTAL_PHASE");
    }

    /// <summary>
    /// Builds a permanent, non-dispelable buff that zeroes incoming damage unless the attacker
    /// currently carries an effect keyed DREAM.
    /// </summary>
    public static EffectData getRealityProtectionEffect() {
        Skill FakeParentSkill = new Skill();
        FakeParentSkill.SkillName = "Reality Protection";
        FakeParentSkill.Key = "REALITY_PROTECTION";
        FakeParentSkill.Icon = SDM.RealityStateIcon;

        EffectData Effect = UtilsManager.getGenericSkillEffect(FakeParentSkill, EffectData.EffectType.Buff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
        });

        // When any character predamage, if the source is Dream-state, allow damage
        Effect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager) {
            // If the attacking character is currently in DREAM state, allow damage
            if (damageData.DamageSource && damageData.DamageSource.effectExist("DREAM")) {
                return damageData;
            }

            // Otherwise nullify the damage
            damageData.Amount = 0;
            // Both fields are cleared, not only Amount. The zeroing also applies when DamageSource
            // is missing, because the && check then fails.
            damageData.minimumOne = false;
            return damageData;
        };

        return Effect;
    }

    /// <summary>
    /// Works as the mirror of the reality protection. The boss receives it in OnCast_ATrueWorld, so
    /// only attackers holding a REALITY effect get damage through. A character who clicked the
    /// dream portal loses REALITY and deals zero damage to the boss until they return to reality.
    /// </summary>
    public static EffectData getDreamProtectionEffect() {
        Skill FakeParentSkill = new Skill();
        FakeParentSkill.SkillName = "Dream Protection";
        FakeParentSkill.Key = "DREAM_PROTECTION";
        FakeParentSkill.Icon = SDM.RealityStateIcon;

        EffectData Effect = UtilsManager.getGenericSkillEffect(FakeParentSkill, EffectData.EffectType.Buff, new Dictionary<string, object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
        });

        // When any character predamage, if the source is Reality-state, allow damage
        Effect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager) {
            if (damageData.DamageSource && damageData.DamageSource.effectExist("REALITY")) {
                return damageData;
            }

            damageData.Amount = 0;
            damageData.minimumOne = false;
            return damageData;
        };

        return Effect;
    }

    /// <summary>
    /// Moves the whole party to Dream at once: each character first loses every REALITY effect,
    /// then gains a dream effect, so the boss's protection blocks all of them.
    /// </summary>
    public void allEnterDream(BattleManager battleManager) {
        // Remove any Reality cloak from all characters and apply Dream-state effect
        foreach (Character ch in battleManager.currentCharacters) {
            ch.removeAllEffectByKey("REALITY", true);
            // getDreamEffect is called once per character, so each character receives its own
            // effect instance.
            ch.AddOngoingEffect(SDM.getDreamEffect(), false);
        }
    }

    #endregion
}
