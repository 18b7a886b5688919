/*
 * Builds the EffectData objects for tank, stun, a day/night environment cycle with its per-boss
 * modifiers, mana void, the haunt family and null magic. Some factories fill a new EffectData by
 * hand, while the haunt family gets a base effect from UtilsManager.getGenericSkillEffect with an
 * options dictionary. Each then attaches anonymous delegates to hooks such as OnBeginEffect,
 * OnEndEffect, OnUpdate, OnTick, OnExpire and OnDispelEffect, which the battle code calls. Most
 * begin hooks add to character stats and the matching end hook subtracts the same amount, so stats
 * only return to their old values when each begin is paired with its end. Timers and chosen
 * multipliers live in local variables captured by the closures, so that state belongs to the
 * instance built by that call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class OtherGameDataController : MonoBehaviour
{

    /// <summary>
    /// Returns a dispelable, non-stacking buff keyed TANK that adds 20 physical resist on begin and
    /// removes the same 20 on end.
    /// </summary>
    public EffectData getTankEffect()
    {
        var new_effect = new EffectData();
        new_effect.ParentSkill = new Skill();
        new_effect.ParentSkill.SkillName = "Tank";
        new_effect.ParentSkill.Key = "TANK";
        new_effect.ParentSkill.Icon = TankIcon;
        new_effect.isDispelable = true;
        new_effect.isStackable = false;
        new_effect.type = EffectData.EffectType.Buff;
        // EffectIcon is copied from the parent skill, so both point at TankIcon.
        new_effect.EffectIcon = new_effect.ParentSkill.Icon;

        // The update, dispel and pre-death hooks get empty delegates, so begin and end do all of
        // this effect's work.
        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Gaining Tank turns party swapping on only when an effect keyed SWAP already exists
            // in the battle. The end hook leaves swappingEnabled as it is.
            if (battleManager.effectExist("SWAP"))
            {
                battleManager.BattlePartyPositionManager.swappingEnabled = true;
            }
            // The +20 here and the -20 in the end hook must stay equal. Otherwise resist drifts a
            // little each time the buff is applied and removed.
            character.PhysicalResist += 20;
        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.PhysicalResist -= 20;
        };

        new_effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        new_effect.OnCharacterPreDeath += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
        };

        return new_effect;
    }

    /// <summary>
    /// Builds a non-dispelable debuff that sets isStunned and removes itself once duration seconds
    /// of update time have passed. If the Endurance rune word is equipped when the effect is
    /// created, the character also gains 30 to each of five resists while stunned.
    /// </summary>
    public EffectData getStunnedEffect(float duration)
    {
        EffectData stunnedEffect = new EffectData();
        stunnedEffect.ParentSkill = new Skill();
        stunnedEffect.ParentSkill.SkillName = "Stunned";
        stunnedEffect.ParentSkill.Key = "STUNNED";
        stunnedEffect.ParentSkill.Icon = StunnedIcon;
        stunnedEffect.isDispelable = false;
        stunnedEffect.isStackable = false;
        stunnedEffect.type = EffectData.EffectType.Debuff;
        stunnedEffect.EffectIcon = stunnedEffect.ParentSkill.Icon;
        // maxDuration keeps the starting length as the denominator of the fill ratio, while the
        // update hook counts down the captured duration parameter itself.
        float maxDuration = duration;
        float currentDuration = duration;
        // The rune check runs once, at creation. That fixes the bonus for this instance, so begin
        // adds and end subtracts the same value even if equipment changes during the stun.
        float resBonus = SocketDataController.isRuneWordEquipped(SocketDataController.Endurance) ? 30 : 0;

        stunnedEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            int oldDurationRounded = Mathf.FloorToInt(duration);
            // duration is a captured parameter, so each decrement carries over to the next update
            // of this same instance.
            duration -= deltaTime;

            // Update remaining time
            if (statusIcon)
            {
                // This runs only when statusIcon is non-null and not destroyed, since Unity object
                // truthiness covers both cases. The icon needs a child named RemainingTimeOverlay
                // that holds an Image.
                Image circularTimeBar = (statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>());
                // The fill grows from 0 toward 1 as time runs out. For example, with maxDuration 4
                // and 1 second left, the value is |1/4 - 1| = 0.75.
                circularTimeBar.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
            }

            // The effect removes itself on the first update in which the remaining time reaches
            // zero or drops below it. Without this call, the countdown alone would never end the
            // stun.
            if (duration <= 0)
            {
                character.RemoveOngoingEffect(stunnedEffect, true, true);
            }
        };

        stunnedEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.isStunned = true;
            // resBonus is 0 without the rune word, so the five resist lines then change nothing.
            character.PhysicalResist += resBonus;
            character.FireResist += resBonus;
            character.IceResist += resBonus;
            character.LightningResist += resBonus;
            character.NemesisResist += resBonus;
        };

        stunnedEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.isStunned = false;
            // Subtracts exactly what begin added, using the same captured resBonus.
            character.PhysicalResist -= resBonus;
            character.FireResist -= resBonus;
            character.IceResist -= resBonus;
            character.LightningResist -= resBonus;
            character.NemesisResist -= resBonus;
        };

        stunnedEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        return stunnedEffect;
    }

    /// <summary>
    /// Builds the day environment effect. After duration seconds it removes itself and installs a
    /// night effect of the same length, so day and night keep alternating. On begin it gives
    /// Solaria and Lunaria bosses their day effects, fades the main light, turns night lights off
    /// and sets the battle's day flags. On end it strips the day boss effects and turns night
    /// lights back on.
    /// </summary>
    public EffectData getDayEnvironmentEffect(int duration)
    {
        
        EffectData dayEffect = new EffectData();
        dayEffect.ParentSkill = new Skill();
        dayEffect.ParentSkill.SkillName = "Day";
        dayEffect.ParentSkill.Key = "DAY";
        dayEffect.ParentSkill.Description = "It is day time, Solaria is stronger and Lunaria is weaker. \n\nKilling Lunaria will cause day time to stay forever.";
        dayEffect.ParentSkill.Icon = DayEnvironmentIcon;
        dayEffect.isDispelable = true;
        dayEffect.isStackable = false;
        dayEffect.characterisic = EffectData.EffectCharacterisic.Environment;
        dayEffect.type = EffectData.EffectType.Buff;
        dayEffect.EffectIcon = dayEffect.ParentSkill.Icon;
        // The update hook captures both values. currentDuration counts down, and maxDuration stays
        // fixed as the denominator of the fill ratio.
        float maxDuration = duration;
        float currentDuration = maxDuration;

        dayEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // currentDuration, not the duration parameter, is the value that counts down here.
            int oldDurationRounded = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;

            // The guard tests the int duration parameter, which never changes inside this effect.
            // A duration of zero or less therefore skips both the timer display and the switch to
            // night, and day stays in place.
            if (duration > 0)
            {
                // Update remaining time
                Image circularTimeBar = (statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>());
                // For example, with duration 30 and 12 seconds left, the fill is |12/30 - 1| =
                // 0.6.
                circularTimeBar.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);

                // If expire, become night
                if (currentDuration <= 0)
                {
                    // Day is removed before night is added, so the two environments are not active
                    // together. The new night gets the same duration from GDM's factory.
                    battleManager.RemoveGlobalOngoingEffect(dayEffect);
                    battleManager.addOngoingGlobalEffect(GDM.getNightEnvironmentEffect(duration));
                }
            }
        };

        dayEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Only containers whose boss Key is SOLARIA or LUNARIA are changed; other enemies get
            // nothing.
            foreach (EnemyContainer container in currentEnemies)
            {
                if (container.BossObj != null)
                {
                    if (container.BossObj.Key == "SOLARIA")
                    {
                        // Solaria receives the DAY_SOLARIA buff, and Lunaria below receives the
                        // DAY_LUNARIA debuff. The end hook removes both by those keys.
                        container.BossCharacterObj.AddOngoingEffect(getDaySolariaEffect());

                    }
                    if (container.BossObj.Key == "LUNARIA")
                    {
                        container.BossCharacterObj.AddOngoingEffect(getDayLunariaEffect());
                    }
                }
            }

            // The light fade runs as a coroutine on this MonoBehaviour, so this component's
            // GameObject must be active. The end hook calls the same helper with 0.1f in place of
            // 0.2f.
            StartCoroutine(LightManager.ChangeLightTo(battleManager.mainLight, .2f, 1f));
            foreach (var nightLight in battleManager.nightLights) nightLight.SetActive(false);

            // Both flags are set together, so code reading either one sees that it is day.
            battleManager.isDay = true;
            battleManager.isNight = false;

        };

        // Removes the day boss effects by key and turns night lights back on. isDay and isNight
        // are left for the next environment's begin hook to set.
        dayEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            foreach (EnemyContainer container in currentEnemies)
            {
                if (container.BossObj != null)
                {
                    if (container.BossObj.Key == "SOLARIA")
                    {
                        container.BossCharacterObj.removeEffectByKey("DAY_SOLARIA", true, -1);

                    }
                    if (container.BossObj.Key == "LUNARIA")
                    {
                        container.BossCharacterObj.removeEffectByKey("DAY_LUNARIA", true, -1);
                    }
                }
            }

            StartCoroutine(LightManager.ChangeLightTo(battleManager.mainLight, .1f, 1f));
            foreach (var nightLight in battleManager.nightLights) nightLight.SetActive(true);
        };

        return dayEffect;
    }

    /// <summary>
    /// Builds the non-dispelable buff that Solaria holds during the day. The spell power bonus is
    /// picked by difficulty when the effect is created. At begin, whether Lunaria still exists
    /// decides between invulnerability and a damage and defence buff.
    /// </summary>
    public EffectData getDaySolariaEffect()
    {
        var new_effect = new EffectData();
        new_effect.ParentSkill = new Skill();
        new_effect.ParentSkill.SkillName = "Day Solaria";
        new_effect.ParentSkill.Key = "DAY_SOLARIA";
        new_effect.ParentSkill.Icon = DayEnvironmentIcon;
        new_effect.isDispelable = false;
        new_effect.isStackable = false;
        new_effect.type = EffectData.EffectType.Buff;
        new_effect.EffectIcon = new_effect.ParentSkill.Icon;

        // Normal is the fallback: any difficulty other than Brutal or Insane keeps S_SP_Mulit_N.
        float spMulti = S_SP_Mulit_N; // Normal

        if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Brutal) // Brutal
        {
            spMulti = S_SP_Mulit_B;
        }

        else if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Insane) // Insane
        {
            spMulti = S_SP_Mulit_I;
        }

        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            
        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            // spMulti was fixed at creation, so end subtracts the same amount even if the
            // difficulty setting changes in between.
            character.baseSpellPowerMulti += spMulti;

            // While Lunaria exists, Solaria is invulnerable during the day. Otherwise it gains 0.2
            // damageMulti and loses 0.5 damageTakenPercent.
            if (battleManager.bossExists("LUNARIA"))
            {
                character.setInVulnerable(true);
            }
            else
            {
                character.damageMulti += 0.2f;
                character.setInVulnerable(false);
                character.damageTakenPercent -= 0.5f;

            }


        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.baseSpellPowerMulti -= spMulti;

            // The branch is chosen again from bossExists at end time and is not remembered from
            // begin. Begin and end therefore only mirror each other when Lunaria's presence is the
            // same at both moments.
            if (battleManager.bossExists("LUNARIA"))
            {
                // Both end branches set invulnerability back to false.
                character.setInVulnerable(false);
            }
            else
            {
                character.damageMulti -= 0.2f;
                character.setInVulnerable(false);
                character.damageTakenPercent += 0.5f;

            }

        };

        return new_effect;
    }

    /// <summary>
    /// Builds Lunaria's day debuff, which takes 0.2 from damageMulti on begin and gives it back on
    /// end.
    /// </summary>
    public EffectData getDayLunariaEffect()
    {
        var new_effect = new EffectData();
        new_effect.ParentSkill = new Skill();
        new_effect.ParentSkill.SkillName = "Day Lunaria";
        new_effect.ParentSkill.Key = "DAY_LUNARIA";
        new_effect.ParentSkill.Icon = DayEnvironmentIcon;
        new_effect.isDispelable = false;
        new_effect.isStackable = false;
        new_effect.type = EffectData.EffectType.Debuff;
        new_effect.EffectIcon = new_effect.ParentSkill.Icon;

        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            character.damageMulti -= 0.2f;
        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageMulti += 0.2f;
        };

        return new_effect;
    }

    /// <summary>
    /// Builds the night environment, the counterpart of the day effect. It counts down the same way
    /// and, on expiry, installs a day effect of the same duration. Its begin and end hooks add and
    /// remove the NIGHT_ boss effects only on living bosses, and begin sets the night flags.
    /// Neither hook changes any lights.
    /// </summary>
    public EffectData getNightEnvironmentEffect(int duration)
    {
        EffectData NightEffect = new EffectData();
        NightEffect.ParentSkill = new Skill();
        NightEffect.ParentSkill.SkillName = "Night";
        NightEffect.ParentSkill.Key = "NIGHT";
        NightEffect.ParentSkill.Description = "It is night time, Lunaria is stronger and Solaria is weaker. \n\nKilling Solaria will cause night time to stay forever.";
        NightEffect.ParentSkill.Icon = NightEnvironmentIcon;
        NightEffect.isDispelable = true;
        NightEffect.isStackable = false;
        NightEffect.characterisic = EffectData.EffectCharacterisic.Environment;
        NightEffect.type = EffectData.EffectType.Buff;
        NightEffect.EffectIcon = NightEffect.ParentSkill.Icon;
        float maxDuration = duration;
        float currentDuration = maxDuration;

        NightEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            int oldDurationRounded = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;

            // As with day, this tests the unchanging int duration, so zero or less leaves night
            // active with no timer display.
            if (duration > 0)
            {
                // Update remaining time
                Image circularTimeBar = (statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>());
                // For example, with duration 20 and 5 seconds left, the fill is |5/20 - 1| = 0.75.
                circularTimeBar.fillAmount = Mathf.Abs((currentDuration / maxDuration) - 1);

                // If expire, become day
                if (currentDuration <= 0)
                {
                    battleManager.RemoveGlobalOngoingEffect(NightEffect);
                    // Removing night before adding day keeps only one environment active. Day's
                    // own begin hook brightens the light and sets isDay.
                    battleManager.addOngoingGlobalEffect(GDM.getDayEnvironmentEffect(duration));
                }
            }
        };

        NightEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            foreach (EnemyContainer container in currentEnemies)
            {
                if (container.BossObj != null)
                {
                    if (container.BossObj.Key == "SOLARIA")
                    {
                        // Missing or dead boss characters are skipped, so a Solaria that has been
                        // killed gets no NIGHT_SOLARIA.
                        if (container.BossCharacterObj != null && !container.BossCharacterObj.isDead)
                            container.BossCharacterObj.AddOngoingEffect(getNightSolariaEffect());

                    }
                    if (container.BossObj.Key == "LUNARIA")
                    {
                        if (container.BossCharacterObj != null && !container.BossCharacterObj.isDead)
                            container.BossCharacterObj.AddOngoingEffect(getNightLunariaEffect());
                    }
                }
            }
            // Night's begin changes only the flags and boss effects. Lighting changes happen only
            // in the day effect's hooks.
            battleManager.isDay = false;
            battleManager.isNight = true;
        };

        // Removes the NIGHT_ effects only from bosses that are still present and alive, and leaves
        // isDay and isNight unchanged.
        NightEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            foreach (EnemyContainer container in currentEnemies)
            {
                if (container.BossObj != null)
                {
                    if (container.BossObj.Key == "SOLARIA")
                    {
                        if (container.BossCharacterObj != null && !container.BossCharacterObj.isDead)
                            container.BossCharacterObj.removeEffectByKey("NIGHT_SOLARIA", true, -1);
                    }
                    if (container.BossObj.Key == "LUNARIA")
                    {
                        if (container.BossCharacterObj != null && !container.BossCharacterObj.isDead)
                            container.BossCharacterObj.removeEffectByKey("NIGHT_LUNARIA", true, -1);
                    }
                }
            }
        };

        return NightEffect;
    }

    /// <summary>
    /// Builds Solaria's night debuff, which takes 0.2 from damageMulti on begin and restores it on
    /// end.
    /// </summary>
    public EffectData getNightSolariaEffect()
    {
        var new_effect = new EffectData();
        new_effect.ParentSkill = new Skill();
        new_effect.ParentSkill.SkillName = "Night Solaria";
        new_effect.ParentSkill.Key = "NIGHT_SOLARIA";
        new_effect.ParentSkill.Icon = NightEnvironmentIcon;
        new_effect.isDispelable = false;
        new_effect.isStackable = false;
        new_effect.type = EffectData.EffectType.Debuff;
        new_effect.EffectIcon = new_effect.ParentSkill.Icon;

        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            character.damageMulti -= 0.2f;
        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageMulti += 0.2f;
        };

        return new_effect;
    }

    /// <summary>
    /// Builds Lunaria's night buff. It adds spell power by difficulty and retimes Lunaria's
    /// crescent sweep skill. It also makes Lunaria invulnerable while Solaria exists, or otherwise
    /// gives a damage and defence buff.
    /// </summary>
    public EffectData getNightLunariaEffect()
    {
        var new_effect = new EffectData();
        new_effect.ParentSkill = new Skill();
        new_effect.ParentSkill.SkillName = "Night Lunaria";
        new_effect.ParentSkill.Key = "NIGHT_LUNARIA";
        new_effect.ParentSkill.Icon = NightEnvironmentIcon;
        new_effect.isDispelable = false;
        new_effect.isStackable = false;
        new_effect.type = EffectData.EffectType.Buff;
        new_effect.EffectIcon = new_effect.ParentSkill.Icon;

        // Normal is the fallback: any difficulty other than Brutal or Insane keeps L_SP_Mulit_N.
        float spMulti = L_SP_Mulit_N; // Normal

        if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Brutal) // Brutal
        {
            spMulti = L_SP_Mulit_B;
        }

        else if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Insane) // Insane
        {
            spMulti = L_SP_Mulit_I;
        }

        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            character.baseSpellPowerMulti += spMulti;

            // Brutal uses the CRESENT_SWEEP_B skill key, while Normal and Insane both look up
            // CRESENT_SWEEP. The end hook repeats this choice so it adjusts the same skill.
            var cresentSweep = "CRESENT_SWEEP";
            if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Brutal) // Brutal 
            {
                cresentSweep = "CRESENT_SWEEP_B";

            }
            // The skill is found through the difficulty data of the boss keyed LUNARIA, not
            // through the character passed to this hook.
            var cresentSweepSkill = battleManager.getBossSkillByDifficultyData(battleManager.getBossDifficultyByBossKey("LUNARIA"), cresentSweep);
            // At night the next sweep comes in 2 seconds, its after-use cooldown is 5, and its
            // cast time is 0.5 shorter.
            cresentSweepSkill.cooldownRemaining = 2f;
            cresentSweepSkill.baseCooldownWhenUsed = 5f;
            cresentSweepSkill.castTime -= 0.5f;

            // While Solaria exists, Lunaria is invulnerable at night. Otherwise it gains 0.2
            // damageMulti and loses 0.5 damageTakenPercent.
            if (battleManager.bossExists("SOLARIA"))
            {
                character.setInVulnerable(true);
            }
            else
            {
                character.damageMulti += 0.2f;
                character.setInVulnerable(false);
                character.damageTakenPercent -= 0.5f;

            }
        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.baseSpellPowerMulti -= spMulti;

            var cresentSweep = "CRESENT_SWEEP";
            if (LevelDataController.LDM.currentSelectedDifficulty == Level.DifficultyData.Brutal) // Brutal 
            {
                cresentSweep = "CRESENT_SWEEP_B";

            }
            var cresentSweepSkill = battleManager.getBossSkillByDifficultyData(battleManager.getBossDifficultyByBossKey("LUNARIA"), cresentSweep);
            // The after-use cooldown is set to a fixed 22, not to a saved earlier value. castTime
            // gets back the 0.5 that begin took off, and cooldownRemaining is left alone.
            cresentSweepSkill.baseCooldownWhenUsed = 22f;
            cresentSweepSkill.castTime += 0.5f;

            // As with Solaria's day buff, the branch is decided again at end time from bossExists,
            // so begin and end only mirror each other if Solaria's presence is the same at both
            // moments.
            if (battleManager.bossExists("SOLARIA"))
            {
                character.setInVulnerable(false);
            }
            else
            {
                character.damageMulti -= 0.2f;
                character.setInVulnerable(false);
                character.damageTakenPercent += 0.5f;

            }
        };

        return new_effect;
    }

    /// <summary>
    /// Builds a non-dispelable environment debuff that turns off mana regeneration in the battle's
    /// ManaManager while active and turns it back on at end.
    /// </summary>
    public EffectData getManaVoidEffect()
    {
        var new_effect = new EffectData();
        new_effect.ParentSkill = new Skill();
        new_effect.ParentSkill.SkillName = "Mana Void";
        new_effect.ParentSkill.Key = "MANAVOID";
        new_effect.ParentSkill.Icon = ManaVoidIcon;
        new_effect.ParentSkill.Description = "You have no mana regeneration. \n\nHitting the crystal will regain a small bit of mana back but healing all other enemies by a small amount.";
        new_effect.isDispelable = false;
        new_effect.isStackable = false;
        new_effect.characterisic = EffectData.EffectCharacterisic.Environment;
        new_effect.type = EffectData.EffectType.Debuff;
        new_effect.EffectIcon = new_effect.ParentSkill.Icon;

        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // On every update, the icon's Border child gets the skillBorder sprite. statusIcon
            // must be present and have a child named Border that holds an Image.
            Image border = (statusIcon.transform.Find("Border").gameObject.GetComponent<Image>());
            border.sprite = skillBorder;
        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            battleManager.ManaManager.disabledManaRegen = true;
            // Refresh runs right after the flag is set, so it already sees regeneration disabled.
            // The end hook clears the flag without calling Refresh.
            battleManager.ManaManager.Refresh();
        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            battleManager.ManaManager.disabledManaRegen = false;
        };

        new_effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };

        return new_effect;
    }






    /// <summary>
    /// Builds a stackable, dispelable ice damage-over-time debuff. On expiry during an engaged
    /// battle, it jumps to a random living character of a different characterType. If dispelled,
    /// its caster gains Returned Soul, whose own dispel hands a new Haunt back to a character.
    /// playAudio only chooses the begin sound, and jumps pass false.
    /// </summary>
    public EffectData getHauntEffect(Skill parentSkill, Character caster, bool playAudio = true)
    {
        var type = EffectData.EffectType.Debuff;
        var dict = new Dictionary<string, object>
        {
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_ISTACKABLE, true},
            {UtilsManager.OPT_EFF_ONDISPEL_TRIGGER_ONEND, false},
            {UtilsManager.OPT_EFF_SFX_BEGIN, playAudio ? "ENEMY_DEBUFF_QUICK_SMALL" : string.Empty},
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_SOUL_BLUE }
        };
        var effect = UtilsManager.getGenericSkillEffect(parentSkill, type, dict);

        effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            var dmg = new DamageData();
            dmg.isBlockable = false;
            dmg.isDodgeable = false;
            dmg.element = DamageData.DamageElement.Ice;
            // Spell power is read at each tick, so later changes to the caster show up in later
            // ticks. For example, with 10 + (int)(50 * 0.35), the cast truncates 17.5 to 17, for
            // 27 damage.
            dmg.Amount = parentSkill.BaseEffectNumber + (int)(caster.getPlayerSpellPowerValue()  * parentSkill.BaseEffectMulti);
            dmg.DamageSource = caster;
            character.damage(dmg, true);
        };

        effect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            // The haunt is passed on only while the battle is engaged. Once that is false, expiry
            // simply ends it.
            if (battleManager.engaged)
            {
                // The jump builds a new silent instance with the same parent skill and caster, so
                // damage is worked out the same way on the new target.
                var hauntEffect = getHauntEffect(parentSkill, caster, false);
                // Shuffling before the scan makes the pick random. The first living character
                // whose characterType differs from the expired target gets the haunt, and if none
                // qualifies the haunt is not passed on.
                battleManager.currentCharacters.Shuffle();
                foreach (var c in battleManager.currentCharacters)
                {
                    if (c.characterType != character.characterType && !c.isDead)
                    {
                        c.AddOngoingEffect(hauntEffect, false);
                        break;
                    }
                }
            }
        };

        effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
                // Dispelling the haunt buffs the caster rather than the character who was haunted.
                caster.AddOngoingEffect(getReturnedSoulEffect(parentSkill, caster));
        };

        return effect;
    }

    /// <summary>
    /// Builds a permanent, non-dispelable, stackable ice debuff named Haunted. It deals the same
    /// per-tick damage as the haunt skill and shows the blue soul VFX on begin.
    /// </summary>
    public EffectData getHauntedEffect(Skill parentSkill, Character caster)
    {
        var skill = new Skill()      
                    { SkillName = "Haunted", Key = "HAUNTED", duration = 5.0f, Icon = parentSkill.Icon };
        var type = EffectData.EffectType.Debuff;
        var dict = new Dictionary<string, object>
        {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, true}
        };
        var effect = UtilsManager.getGenericSkillEffect(skill, type, dict);

        effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            var dmg = new DamageData();
            dmg.isBlockable = false;
            dmg.isDodgeable = false;
            dmg.element = DamageData.DamageElement.Ice;
            // Uses the same formula as getHauntEffect: the parent skill's flat number plus the
            // caster's current spell power times its multiplier, truncated to an int.
            dmg.Amount = parentSkill.BaseEffectNumber + (int)(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            dmg.DamageSource = caster;
            character.damage(dmg, true);
        };

        effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The VFX is spawned in the begin hook, and the end hook does no work of its own.
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_COMMON_SOUL_BLUE, -1f, effect);
        };

        effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };

        return effect;
    }

    /// <summary>
    /// Builds a permanent, dispelable, stackable buff that adds 10 percent damage dealt and 5
    /// percent damage taken. When dispelled, it places a new Haunt on a random living character,
    /// which continues the cycle with getHauntEffect.
    /// </summary>
    public EffectData getReturnedSoulEffect(Skill parentSkill, Character caster)
    {
        var skill = new Skill() { SkillName = "Returned Soul", Key = "RETURNED_SOUL",  Icon = parentSkill.Icon};
        var type = EffectData.EffectType.Buff;
        var dict = new Dictionary<string, object>
        {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_ISDISPELABLE, true},
            {UtilsManager.OPT_EFF_ISTACKABLE, true},
            {UtilsManager.OPT_EFF_ONDISPEL_TRIGGER_ONEND, false}
        };

        // These percentages feed both the description text and the stat changes, divided by 100.
        // So 10 becomes +0.1 damageMulti and 5 becomes +0.05 damageTakenPercent.
        const float DAMAGE_INCREASE = 10.0f;
        const float DAMAGE_TAKEN_INCREASE = 5.0f;

        var effect = UtilsManager.getGenericSkillEffect(skill, type, dict);
        effect.descriptionOverride = new List<string>() {
                $"[s]Dealing {DAMAGE_INCREASE}% more damage",
                $"[s]Taking {DAMAGE_TAKEN_INCREASE}% more damage",
                $"[s]Negating this will haunt a random party member"
        };

            effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                // Any living character qualifies here, with no characterType filter. The new haunt
                // uses the HAUNT skill and takes this buff's holder as its caster, so its ticks
                // scale with the holder's spell power.
                battleManager.currentCharacters.Shuffle();
                foreach (var c in battleManager.currentCharacters)
                {
                    if (!c.isDead)
                    {
                        c.AddOngoingEffect(GDM.getHauntEffect(SkillDataController.SDM.getSkillByKey("HAUNT"), character));
                        break;
                    }
                }
            };

            effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                // Each stack adds the amounts once on begin and takes them off once on end. For
                // example, two stacks give +0.2 damageMulti.
                character.damageMulti += DAMAGE_INCREASE / 100;
                character.damageTakenPercent += DAMAGE_TAKEN_INCREASE / 100;
            };

            effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                character.damageMulti -= DAMAGE_INCREASE / 100;
                character.damageTakenPercent -= DAMAGE_TAKEN_INCREASE / 100;
            };

        return effect;
    }

    /// <summary>
    /// Builds a non-dispelable, stackable variant keyed RETURNED_SOUL, the same key as
    /// getReturnedSoulEffect. Each application adds one difficulty-based amount to damage dealt,
    /// spell power and damage taken, and clears battleManager.norrixNoSoul.
    /// </summary>
    public EffectData getScalingReturnedSoulEffect(Skill parentSkill, Character caster)
    {
        EffectData new_effect = new EffectData();
        new_effect.ParentSkill = new Skill(); new_effect.ParentSkill.SkillName = "Returned Soul"; new_effect.ParentSkill.Key = "RETURNED_SOUL";
        new_effect.isDispelable = false;
        new_effect.isStackable = true;
        new_effect.type = EffectData.EffectType.Buff;
        new_effect.EffectIcon = parentSkill.Icon;

        // multi starts at 0.05 for Normal. Each hook overwrites it from the current difficulty,
        // giving 0.08 for Brutal and 0.15 for Insane, so begin and end match as long as the
        // difficulty is the same at both moments.
        float multi = 0.05f;

        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            if (LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Brutal)
            {
                multi = 0.08f;
            }
            if (LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Insane)
            {
                multi = 0.15f;
            }

            // For example, on Insane each stack adds 0.15 to all three stats, so three stacks give
            // +0.45 to each.
            character.damageMulti += multi;
            character.baseSpellPowerMulti += multi;
            character.damageTakenPercent += multi;
            // Only begin sets norrixNoSoul, and the end hook leaves it false.
            battleManager.norrixNoSoul = false;
        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            if (LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Brutal)
            {
                multi = 0.08f;
            }
            if (LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Insane)
            {
                multi = 0.15f;
            }
            character.damageMulti -= multi;
            character.baseSpellPowerMulti -= multi;
            character.damageTakenPercent -= multi;
        };

        return new_effect;
    }

    /// <summary>
    /// Builds a non-dispelable, non-stacking environment buff keyed NULL_MAGIC. All of its hooks
    /// are empty, so applying or removing it changes no stats by itself.
    /// </summary>
    public EffectData getNullMagicEffect()
    {
        var new_effect = new EffectData();
        new_effect.ParentSkill = new Skill();
        new_effect.ParentSkill.SkillName = "Null Magic";
        new_effect.ParentSkill.Key = "NULL_MAGIC";
        new_effect.ParentSkill.Icon = NullMagicIcon;
        new_effect.isDispelable = false;
        new_effect.isStackable = false;
        new_effect.characterisic = EffectData.EffectCharacterisic.Environment;
        new_effect.type = EffectData.EffectType.Buff;
        new_effect.EffectIcon = new_effect.ParentSkill.Icon;

        new_effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        new_effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        new_effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        new_effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };

        return new_effect;
    }


}
