/*
 * Builds the timed buffs and debuffs behind a set of battle skills and attaches them to
 * characters. Cast handlers pick their targets, play the caster's "skill" animation and either
 * consume the skill on each target or add effects directly. Consume handlers and the get…Effect
 * factories create an EffectData whose OnBeginEffect and OnEndEffect delegates apply and then
 * reverse stat changes, so every stat pushed in begin is pulled back by the same amount in end.
 * Timed effects keep their remaining time in a captured local that OnUpdate counts down by
 * deltaTime until it removes the effect. ArmorUp and Berzerk re-add each other when they end,
 * forming a cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public partial class SkillDataController : MonoBehaviour
{
    // Consumable Skills
    #region Consumable Skills

    public static void OnConsume_Garrote(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        // Each consume builds a fresh EffectData, so each stack owns its own closures and its own
        // countdown.
        EffectData GarroteEffect = new EffectData();
        GarroteEffect.ParentSkill = parentSkill;
        GarroteEffect.isDispelable = true;
        // Stackable, so repeated consumes put several independent Garrote instances on one target,
        // each dealing its own damage.
        GarroteEffect.isStackable = true;
        GarroteEffect.type = EffectData.EffectType.Debuff;
        GarroteEffect.EffectIcon = parentSkill.Icon;
        // Local copy of the skill's duration; the closure below decrements it, while
        // parentSkill.duration stays as the full length for the overlay ratio.
        float duration = parentSkill.duration;
        GarroteEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // Whole seconds left before this frame, compared after the decrement to see whether a
            // second boundary was crossed.
            int oldTime = Mathf.FloorToInt(duration);
            duration -= deltaTime;
            if (statusIcon)
            {
                // The overlay fill is |remaining/full - 1|, which grows from 0 to 1 as time runs
                // out; with 10 s full and 7.5 s left it is |0.75 - 1| = 0.25.
                Image healthBar = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                healthBar.fillAmount = Mathf.Abs((duration / parentSkill.duration) - 1);
            }
            // Fires once per frame in which the floor drops. Starting at exactly 5.0, the first
            // frame (say 4.98) already drops it to 4, and the last step from 0.x to below zero
            // drops it from 0 to -1, so both count as ticks. A frame that skips two boundaries
            // still fires only once.
            if (Mathf.FloorToInt(duration) < oldTime)
            {
                DamageData dmgData = new DamageData();
                // Damage is the flat base plus the caster's current spell power times the
                // multiplier, rounded. It is read at every tick, so spell power changes while the
                // effect runs change later ticks: base 10, spell power 40, multiplier 0.5 gives 10
                // + 20 = 30.
                dmgData.Amount = (parentSkill.BaseEffectNumber + (Mathf.RoundToInt((caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti))));
                character.damage(dmgData, true);
            }
            // Removal goes through the character with the captured instance, so only this stack is
            // removed.
            if (duration <= 0)
            {
                character.RemoveOngoingEffect(GarroteEffect, true, true);
            }
        };

        GarroteEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
          
        };

        GarroteEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
          
        };
        // Consume can be reached with no consumer; then the effect is built but attached to
        // nobody.
        if (consumer)
        {
            consumer.AddOngoingEffect(GarroteEffect, false);
        }
    }
    #endregion

    #region Healing Skills
    /// <summary>
    /// Targets the four party slots no matter what is passed in targets, consuming Blossom on each
    /// and then either granting Spirit Ritual or healing directly.
    /// </summary>
    public static void OnCast_Blossom(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");

        // targets lives on the shared Skill object, so it is cleared before the four slots are
        // added, so members from an earlier cast don't stay in the list.
        parentSkill.targets.Clear();
        parentSkill.targets.Add(battleManager.Tank);
        parentSkill.targets.Add(battleManager.DPS1);
        parentSkill.targets.Add(battleManager.DPS2);
        parentSkill.targets.Add(battleManager.Healer);

        foreach (Character target in parentSkill.targets)
        {
            parentSkill.Consume(target, caster);
            // With the LATE_SPRING artifact each target gets a Spirit Ritual effect in place of
            // the direct heal; the two branches are exclusive.
            if (PlayerDataController.PDM.isArtifactEquipped("LATE_SPRING"))
            {
                target.AddOngoingEffect(getSpiritRitualEffect(SDM.getSkillByKey("SPIRIT_RITUAL", false), target), false);
            } else
            {
                // The heal power times the Blossom ratio is passed through the skill's scaling and
                // rounded, then multiplied by the global Blossom multiplier and rounded again; if
                // scaling returned 120 and the multiplier were 1.25, the heal would be 150.
                int healAmt = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill, true,
                    (OtherGameDataController.getCurrentHealPower()) * InitalStatsDataController.ISM.BLOSSOM_HEALPOWER_RATIO));
                healAmt = Mathf.RoundToInt(healAmt * OtherGameDataController.BLOSSOM_HEALMULTI);
                target.heal(healAmt, false, true);
            }
        }
    }

    public static void OnConsume_Blossom(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        EffectData healOverTimeEffect = new EffectData();
        healOverTimeEffect.ParentSkill = parentSkill;
        healOverTimeEffect.isDispelable = true;
        // Not stackable, unlike Garrote.
        healOverTimeEffect.isStackable = false;
        healOverTimeEffect.type = EffectData.EffectType.Buff;
        healOverTimeEffect.EffectIcon = parentSkill.Icon;
        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;
        float healAmt = OtherGameDataController.getCurrentHealPower() * PlayerDataController.PDM.getTalentCurrentLevel("BLOSSOM") * TalentDataController.BlossomRatio;
        // Resistance bonus in resist points: talent level 3 with a per-level value of 0.05 gives 3
        // × 0.05 × 100 = 15 points on each of the five resist types. It is fixed at consume time,
        // so end removes exactly what begin added.
        float resistance = PlayerDataController.PDM.getTalentCurrentLevel("BLOSSOM") * TalentDataController.BlossomResist * 100;
        healOverTimeEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            int oldTime = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;
            // Publishes the remaining time on the effect object each frame, next to the private
            // countdown.
            healOverTimeEffect.leftOverDuration = currentDuration;
            if (statusIcon)
            {
                Image healthBar = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                healthBar.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
            }
            // VFX Stuff
            if (Mathf.FloorToInt(currentDuration) < oldTime)
            {
                SpriteManager.SPM.SpawnVFXInterface(character, parentSkill.VFXPrefab, parentSkill.VFXTime);
            }

            if (currentDuration <= 0)
            {
                character.RemoveOngoingEffect(healOverTimeEffect, true, true);
            }
        };
        healOverTimeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The same amount goes onto all five resist types; the end handler subtracts each one,
            // and both lists must stay in step.
            character.FireResist += resistance;
            character.IceResist += resistance;
            character.LightningResist += resistance;
            character.PhysicalResist += resistance;
            character.NemesisResist += resistance;
        };

        healOverTimeEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.FireResist -= resistance;
            character.IceResist -= resistance;
            character.LightningResist -= resistance;
            character.PhysicalResist -= resistance;
            character.NemesisResist -= resistance;
        };
        if (consumer)
        {
            consumer.AddOngoingEffect(healOverTimeEffect, false);
        }
    }

    /// <summary>
    /// Same fixed four-slot targeting as Blossom. Everything Salvation does on a target comes from
    /// consuming the skill there.
    /// </summary>
    public static void OnCast_Salvation(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");

        parentSkill.targets.Clear();
        parentSkill.targets.Add(battleManager.Tank);
        parentSkill.targets.Add(battleManager.DPS1);
        parentSkill.targets.Add(battleManager.DPS2);
        parentSkill.targets.Add(battleManager.Healer);

        foreach (Character target in parentSkill.targets)
        {
            parentSkill.Consume(target, caster);
        }
    }

    public static void OnConsume_Salvation(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        EffectData SalvationEffect = new EffectData();
        SalvationEffect.ParentSkill = parentSkill;
        SalvationEffect.isDispelable = true;
        SalvationEffect.isStackable = false;
        SalvationEffect.type = EffectData.EffectType.Buff;
        SalvationEffect.EffectIcon = parentSkill.Icon;
        // Full length includes a global bonus; both the countdown and the overlay ratio use this
        // extended value.
        float maxDuration = parentSkill.duration + InitalStatsDataController.ISM.SALVATION_BONUS_DURATION;
        float currentDuration = maxDuration;
        // With PURIST_HEART the reduction doubles, e.g. 0.2 becomes 0.4, and that value is
        // captured for both begin and end.
        float dmgTakenMulti = InitalStatsDataController.ISM.SALVATION_DMG_REDUCTION;
        if (PlayerDataController.PDM.isArtifactEquipped("PURIST_HEART"))
        {
            dmgTakenMulti *= 2;
        }
        // Fire and lightning damage bonus scales linearly with the SALVATION talent level.
        float dmgMulti = PlayerDataController.PDM.getTalentCurrentLevel("SALVATION") * TalentDataController.SalvationFireLightningMulti;

        SalvationEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            int oldTime = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;
            SalvationEffect.leftOverDuration = currentDuration;

            if (statusIcon)
            {
                Image healthBar = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                healthBar.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
            }
            if (currentDuration <= 0)
            {
                character.RemoveOngoingEffect(SalvationEffect, true, true);
            }

        };

        SalvationEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Lowers damageTakenPercent by the captured amount; end adds back the same captured
            // value.
            character.damageTakenPercent -= dmgTakenMulti;
            character.FireDmgMulti += dmgMulti;
            character.LightningDmgMulti += dmgMulti;
            // Unlike the damage reduction, the heal-received bonus checks the artifact again
            // inside begin and again inside end rather than using a captured value.
            if (PlayerDataController.PDM.isArtifactEquipped("PURIST_HEART"))
            {
                character.healReceivePercent += 0.2f;
            }
        };

        SalvationEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageTakenPercent += dmgTakenMulti;
            character.FireDmgMulti -= dmgMulti;
            character.LightningDmgMulti -= dmgMulti;
            if (PlayerDataController.PDM.isArtifactEquipped("PURIST_HEART"))
            {
                character.healReceivePercent -= 0.2f;
            }

        };
        if (consumer)
        {
            consumer.AddOngoingEffect(SalvationEffect, false);
        }
    }


    /// <summary>
    /// Gives Inspire to every current party character and to every friendly boss character. Each
    /// target gets its own effect built by getInpireEffect, plus an Immolate effect when
    /// THE_SUNWALKER is equipped.
    /// </summary>
    public static void OnCast_Inspire(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Either MOTIVATION artifact triggers the VFX, and both use the MOTIVATION_I artifact's
        // definition for it.
        if (PlayerDataController.PDM.isArtifactEquipped("MOTIVATION_I")
            || PlayerDataController.PDM.isArtifactEquipped("MOTIVATION_DIVINE"))
        {
            battleManager.spawnArtifactVFX(ArtifactDataController.ADM.getArtifactByKey("MOTIVATION_I"), null);
        }

        // Copied into a new list so the friendly bosses can be added without touching
        // battleManager.currentCharacters.
        List<Character> allTargets = new List<Character>();
        foreach (Character character in battleManager.currentCharacters)
        {
            allTargets.Add(character);
        }

        foreach (EnemyContainer container in battleManager.allEnemiesContainers)
        {
            // Only containers whose boss is friendly and that have a boss character contribute a
            // target; hostile or empty containers are skipped.
            if (container.BossObj != null && container.BossObj.isFriendly)
            {
                if (container.BossCharacterObj != null)
                {
                    allTargets.Add(container.BossCharacterObj);
                }
            }
        }

        foreach (Character character in allTargets)
        {
            // -1 means "no override"; DELEGATION replaces the player's LEADERSHIP level with a
            // fixed level for every target.
            int artifactMOTIVATIONOverride = -1;
            if (PlayerDataController.PDM.isArtifactEquipped("DELEGATION"))
            {
                artifactMOTIVATIONOverride = ArtifactDataController.DelegationInspireLevel;
            }
            // A new effect per target is required, because each instance counts down its own
            // captured duration.
            EffectData effect = SDM.getInpireEffect(skill, artifactMOTIVATIONOverride);
            character.AddOngoingEffect(effect, false);

            if (PlayerDataController.PDM.isArtifactEquipped("THE_SUNWALKER"))
            {
                character.AddOngoingEffect(TalentDataController.TDM.getImmolateEffect(character, ArtifactDataController.SunwalkerImmolateLevel, ArtifactDataController.SunwalkerImmolateDuration), false);
            }
        }

    }
    /// <summary>
    /// Instance factory for the Inspire buff, reached through SDM. It works out regen and damage
    /// bonus once from the leadership level (or levelOverride when it is not -1) and captures them
    /// for begin and end.
    /// </summary>
    public EffectData getInpireEffect(Skill skill, int levelOverride = -1)
    {
        EffectData inspireEffect = new EffectData();
        inspireEffect.ParentSkill = skill;
        // Not dispelable; it ends only when its own countdown removes it.
        inspireEffect.isDispelable = false;
        inspireEffect.isStackable = false;
        inspireEffect.type = EffectData.EffectType.Buff;
        inspireEffect.EffectIcon = skill.Icon;
        float maxDuration = skill.duration;
        float currentDuration = maxDuration;
        float healPower = skill.BaseEffectNumber;
        int leadershipLevel = levelOverride != -1 ? levelOverride : PlayerDataController.PDM.getTalentCurrentLevel("LEADERSHIP");
        float baseMulti = (leadershipLevel * TalentDataController.BASE_MULTI_INSPIRE);
        // Regen adds a flat part and a heal-power part, then scales by LeadershipEffect with
        // rounding at each step: level 2, base regen 5, base multi 0.1 and heal power 100 give 10
        // + 20 = 30, and 1.5 for LeadershipEffect makes 45.
        int regen = Mathf.RoundToInt(leadershipLevel * TalentDataController.BASE_REGEN_INSPIRE + (baseMulti * OtherGameDataController.getCurrentHealPower()));
        regen = Mathf.RoundToInt(regen * OtherGameDataController.LeadershipEffect);
        // Damage bonus is level × per-level bonus plus a global Inspire bonus, all times
        // LeadershipEffect; an override of 0 leaves only the global part.
        float damageMulti = leadershipLevel * TalentDataController.BASE_DMG_MULTI_INSPIRE;
        damageMulti += OtherGameDataController.InspireDamageBuffBonus;
        damageMulti *= OtherGameDataController.LeadershipEffect;
        inspireEffect.OnUpdate += delegate (Character target, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect)
        {

            int oldTime = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                Image healthBar = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                healthBar.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);
            }
            if (currentDuration <= 0)
            {
                // Removes the effect passed to the callback, not a captured reference as Garrote
                // and Blossom do.
                target.RemoveOngoingEffect(effect, true, true);
            }

        };
        inspireEffect.OnBeginEffect += delegate (Character target, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // HPregenPerSecond is changed first and setRegenHP is called last, so the regen is
            // rebuilt from the new rate; end keeps the same order.
            target.HPregenPerSecond += regen;
            target.damageMulti += (damageMulti);
            // Begin and end make the same setTotalCritChance call with MotivationCritChance.
            target.setTotalCritChance(OtherGameDataController.MotivationCritChance);

            //VFX
            battleManagerInput.StartCoroutine(SpriteManager.SpawnVFX(target.characterModel.transform, skill.VFXPrefab, skill.VFXTime, null, skill.VFX_X_OFFSET, skill.VFX_Y_OFFSET));
            target.setRegenHP();

        };

        inspireEffect.OnEndEffect += delegate (Character target, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            target.HPregenPerSecond -= regen;
            target.damageMulti -= (damageMulti);
            target.setTotalCritChance(OtherGameDataController.MotivationCritChance);
            target.setRegenHP();

        };
        return inspireEffect;
    }

    #endregion

    #region Debuff Skill
    /// <summary>
    /// Builds the Haunt debuff through GDM and attaches it when a consumer is present.
    /// </summary>
    public static void OnConsume_Haunt(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(OtherGameDataController.GDM.getHauntEffect(parentSkill, caster, true), false);
        }
    }

    /// <summary>
    /// Builds a dispelable, non-stacking, non-permanent Nightmare debuff from the generic effect
    /// builder, with fear sound and sleep VFX on begin.
    /// </summary>
    public static void OnConsume_NightMare(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        Dictionary<string, System.Object> options = new Dictionary<string, System.Object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_FEAR");
        options.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_SLEEP);
        EffectData NightMareEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, options);
        NightMareEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The stun lasts from begin to end; end clears the flag whether or not another effect
            // also set it.
            character.isStunned = true;
        };

        NightMareEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.isStunned = false;
        };

        // Dispelling Nightmare does not simply clear it: it puts Haunt on the same character,
        // credited to the caster captured at consume time.
        NightMareEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.AddOngoingEffect(OtherGameDataController.GDM.getHauntEffect(SDM.getSkillByKey("HAUNT", false), caster, true), false);
        };


        if (consumer)
        {
            consumer.AddOngoingEffect(NightMareEffect, false);
        }
    }

    /// <summary>
    /// Unlike the other consumes, this one has no consumer check before adding the effect.
    /// </summary>
    public static void OnConsume_ArmorUp(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        consumer.AddOngoingEffect(SDM.getArmorUpEffect(parentSkill, caster), false);
    }
    #endregion

    #region Buff
    /// <summary>
    /// ArmorUp is a permanent, dispelable buff that cuts damageTakenPercent by 0.8. When it ends it
    /// starts Berzerk, and Berzerk's end starts ArmorUp again, so each OnEndEffect that fires moves
    /// the character to the other phase.
    /// </summary>
    public EffectData getArmorUpEffect(Skill parentSkill, Character caster)
    {
        Dictionary<string, System.Object> options = new Dictionary<string, System.Object>();
        // Permanent per the generic-effect options, so nothing in this file's code counts it down.
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, true);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_SHIELD");
        options.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_SHIELD);
        EffectData ArmorUpEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, options);
        ArmorUpEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {


        };

        ArmorUpEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageTakenPercent -= 0.8f;
        };

        ArmorUpEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageTakenPercent += 0.8f;
            // The next phase is created with a Skill fetched by key and the caster captured when
            // this effect was built.
            character.AddOngoingEffect(getBerzerkEffect(SDM.getSkillByKey("BERZERK", false), caster), false);
        };
        return ArmorUpEffect;
    }

    /// <summary>
    /// Berzerk trades defence for offence: more damage and base spell power, less resistance. Its
    /// end handler restores everything and re-adds ArmorUp.
    /// </summary>
    public EffectData getBerzerkEffect(Skill parentSkill, Character caster)
    {
        Dictionary<string, System.Object> options = new Dictionary<string, System.Object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, true);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF");
        options.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_SWORD_PURPLE);
        EffectData BerzerkEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, options);
        // Fixed values: +0.45 damage multiplier, +0.25 base spell power multiplier, -60 physical,
        // -100 on each of fire, ice and lightning, and -80 nemesis. Begin and end use these same
        // captured locals, so the reversal is exact.
        float damageIncrease = 0.45f;
        float baseSpellPowerIncrease = 0.25f;
        float phyResReduction = 60f;
        float eleResReduction = 100f;
        float nemResReduction = 80f;
        BerzerkEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Extra red buff VFX lasting 2 seconds, apart from the begin VFX given in the options.
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_COMMON_BUFF_RED, 2f);
            character.damageMulti += (damageIncrease);
            character.baseSpellPowerMulti += baseSpellPowerIncrease;
            character.PhysicalResist -= phyResReduction;
            character.FireResist -= eleResReduction;
            character.IceResist -= eleResReduction;
            character.LightningResist -= eleResReduction;
            character.NemesisResist -= nemResReduction;
        };

        BerzerkEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageMulti -= (damageIncrease);
            character.baseSpellPowerMulti -= baseSpellPowerIncrease;
            character.PhysicalResist += phyResReduction;
            character.FireResist += eleResReduction;
            character.IceResist += eleResReduction;
            character.LightningResist += eleResReduction;
            character.NemesisResist += nemResReduction;
            // Closes the cycle by putting ArmorUp back on; this runs on every end of Berzerk, not
            // only on a natural expiry.
            character.AddOngoingEffect(getArmorUpEffect(SDM.getSkillByKey("ARMOR_UP", false), caster), false);
        };

        BerzerkEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };
        return BerzerkEffect;
    }


    /// <summary>
    /// Dispelable, non-stacking debuff that halves heal received for the skill's duration, counted
    /// down per frame like Garrote.
    /// </summary>
    public static void OnConsume_HeavyStrike(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        EffectData HeavyStrikeEffect = new EffectData();
        HeavyStrikeEffect.ParentSkill = parentSkill;
        HeavyStrikeEffect.isDispelable = true;
        HeavyStrikeEffect.isStackable = false;
        HeavyStrikeEffect.type = EffectData.EffectType.Debuff;
        HeavyStrikeEffect.EffectIcon = parentSkill.Icon;
        float duration = parentSkill.duration;
        HeavyStrikeEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            int oldTime = Mathf.FloorToInt(duration);
            duration -= deltaTime;
            // The overlay is updated on every frame here, with no check that statusIcon is set.
            Image healthBar = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
            healthBar.fillAmount = Mathf.Abs((duration / parentSkill.duration) - 1);

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(HeavyStrikeEffect, true, true);
            }
        };

        HeavyStrikeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Takes 0.5 off healReceivePercent; end adds the same 0.5 back.
            character.healReceivePercent -= 0.5f;
        };

        HeavyStrikeEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.healReceivePercent += 0.5f;
        };

        HeavyStrikeEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };
        if (consumer)
        {
            consumer.AddOngoingEffect(HeavyStrikeEffect, false);
        }
    }

    /// <summary>
    /// Dispelable Shackle debuff that changes attack speed through a shared per-character-type
    /// setting, not a field on the character.
    /// </summary>
    public static void OnConsume_Shackle(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        Dictionary<string, System.Object> options = new Dictionary<string, System.Object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_FEAR_TWO");
        options.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_SOUL_FLOATY);
        EffectData ShackleEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, options);
        ShackleEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Keyed by characterType, with the negated multiplier; end passes the positive
            // multiplier for the same type to undo it.
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -parentSkill.BaseEffectMulti);
        };

        ShackleEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, parentSkill.BaseEffectMulti);
        };

        ShackleEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Dispelling Shackle also adds a soul to the battlefield item manager, on top of
            // whatever the dispel itself does.
            battleManager.BattleFieldItemManager.addSoul();

        };
        if (consumer)
        {
            consumer.AddOngoingEffect(ShackleEffect, false);
        }
    }

    /// <summary>
    /// Permanent, stackable buff; each stack changes attackSpeed by the skill's multiplier on its
    /// own.
    /// </summary>
    public static void OnConsume_Empower(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        Dictionary<string, System.Object> options = new Dictionary<string, System.Object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_DAMAGE");
        options.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_SWORD_RED);
        EffectData EmpowerEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff, options);
        EmpowerEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Begin subtracts the multiplier and end adds it back, so three stacks move
            // attackSpeed by three times the value until each one ends.
            character.attackSpeed -= parentSkill.BaseEffectMulti;
        };

        EmpowerEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.attackSpeed += parentSkill.BaseEffectMulti;
        };
        if (consumer)
        {
            consumer.AddOngoingEffect(EmpowerEffect, false);
        }
    }
    /// <summary>
    /// Builds the Petrify effect through GDM and attaches it when a consumer is present.
    /// </summary>
    public static void OnConsume_Petrify(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(OtherGameDataController.GDM.getPetrifyEffect(parentSkill, caster), false);
        }
    }
    /// <summary>
    /// Stackable, non-dispelable debuff that raises damage taken by 0.10 per stack while it lasts.
    /// It has no overlay update.
    /// </summary>
    public static void OnConsume_Corrode(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        EffectData CorrodeEffect = new EffectData();
        CorrodeEffect.ParentSkill = parentSkill;
        CorrodeEffect.isDispelable = false;
        CorrodeEffect.isStackable = true;
        CorrodeEffect.type = EffectData.EffectType.Debuff;
        CorrodeEffect.EffectIcon = parentSkill.Icon;
        float duration = parentSkill.duration;
        CorrodeEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            int oldTime = Mathf.FloorToInt(duration);
            duration -= deltaTime;
            // Each stack expires on its own countdown and removes only its own instance.
            if (duration <= 0)
            {
                character.RemoveOngoingEffect(CorrodeEffect, true, true);
            }
        };

        CorrodeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // A fixed 0.10 per stack, e.g. three active stacks add 0.30 to damageTakenPercent.
            character.damageTakenPercent += 0.10f;
        };

        CorrodeEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageTakenPercent -= 0.1f;
        };
        if (consumer)
        {
            consumer.AddOngoingEffect(CorrodeEffect, false);
        }
    }
    /// <summary>
    /// Plays the cast animation and spawns the Cataclysm VFX over the area where boss artifact VFX
    /// spawn. It consumes no skill and adds no effect here.
    /// </summary>
    public static void OnCast_Cataclysm(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");

        // Appends the healer to the skill's target list without clearing it first, unlike Blossom
        // and Salvation.
        skill.targets.Add(battleManager.Healer);
        GameObject cataEffectToUse = SDM.CataEffectPrefab;
        float expiryTime = 5f;
        // SUPERNOVA swaps in the permanent prefab and passes -1 in place of the 5-second expiry.
        if (PlayerDataController.PDM.isArtifactEquipped("SUPERNOVA"))
        {
            cataEffectToUse = SDM.CataEffectPermPrefab;
            expiryTime = -1f;
        }
        // Runs as a coroutine on the battle manager, placed at ArtifactVFXAllBossSpawnArea with
        // both offsets given as -999.
        battleManager.StartCoroutine(SpriteManager.SpawnVFX(battleManager.ArtifactVFXAllBossSpawnArea.transform,
        cataEffectToUse, expiryTime, null, -999f,
        -999f, null, true));
    }
    #endregion

}
