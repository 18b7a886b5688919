/*
 * Runs the scripted first unlocks of player skills and holds the static callbacks for enemy and
 * boss skills. The OnCast handlers play the caster's animation, then do one of three things:
 * damage targets through the shared BEHAVIOUR helpers, call parentSkill.Consume on each target, or
 * add an EffectData directly. The OnConsume handlers and the get...Effect builders create an
 * EffectData whose delegates capture the skill, the caster and local state, then add it to the
 * target. Any stat change made in a begin delegate is undone in the matching end delegate, so the
 * pair must stay symmetric. OnCast_Fearful_Howl and the Ice Armor begin delegate start an unlock
 * coroutine on the BattleManager, through SDM, while the player skill is still locked.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour
{

    #region first-time sequences
    /// <summary>
    /// Waits 1.5 seconds of scaled game time, so a timeScale of 0 holds the sequence. It then
    /// unlocks RENEW in the player data, adds it to skill slot 1 of the battle's skill list, binds
    /// slot 1 to it and shows its unlock modal. The unlock comes first, so the player data already
    /// holds the skill when the UI and the key binding are updated.
    /// </summary>
    private IEnumerator unlockRenewFirstTime(BattleManager battleManager)
    {
        yield return new WaitForSeconds(1.5f);

        PlayerDataController.PDM.unlockSkill("RENEW");
        battleManager.SkillListUIManager.addSkillstoUI(SDM.getSkillByKey("RENEW"), 1, true);
        PlayerDataController.PDM.setSkillBindingKey(1, "RENEW");
        battleManager.BattleScreenUIManagerObj.showLevelRenewUnlockModal();
    }

    /// <summary>
    /// Same sequence as the RENEW unlock but for NEGATE. addSkillstoUI and setSkillBindingKey both
    /// take the slot number, and both get 3 here so the shown icon and the bound key refer to the
    /// same slot.
    /// </summary>
    private IEnumerator unlockNegateFirstTime(BattleManager battleManager)
    {
        yield return new WaitForSeconds(1.5f);

        PlayerDataController.PDM.unlockSkill("NEGATE");
        battleManager.SkillListUIManager.addSkillstoUI(SDM.getSkillByKey("NEGATE"), 3, true);
        PlayerDataController.PDM.setSkillBindingKey(3, "NEGATE");
        battleManager.BattleScreenUIManagerObj.showLevelNegateUnlockModal();
    }

    /// <summary>
    /// Public because OnCast_Fearful_Howl, which is static, starts it through SDM. It uses a
    /// shorter 0.8 second delay, puts DISPEL in slot 2 and shows the debuff tutorial modal rather
    /// than an unlock modal. The final yield return null keeps the coroutine running one more frame
    /// before it ends.
    /// </summary>
    public IEnumerator unlockDispelFirstTime(BattleManager battleManager)
    {
        yield return new WaitForSeconds(0.8f);

        PlayerDataController.PDM.unlockSkill("DISPEL");
        battleManager.SkillListUIManager.addSkillstoUI(SDM.getSkillByKey("DISPEL"), 2, true);
        PlayerDataController.PDM.setSkillBindingKey(2, "DISPEL");
        battleManager.BattleScreenUIManagerObj.showLevelTutDebuffModal();

        yield return null;
    }
    #endregion

    #region on_consume

    // ON_CONSUME
    public static void OnConsume_Bleed(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        // Builds a stackable, dispelable bleed debuff. The remaining time is kept in the captured
        // local duration rather than on the effect, so each call gets its own countdown, and the
        // update delegate deals one hit each time that countdown drops below a whole second.
        var bleedEffect = new EffectData();
        bleedEffect.ParentSkill = parentSkill;
        // Vars
        bleedEffect.isDispelable = true;
        bleedEffect.isStackable = true;
        bleedEffect.type = EffectData.EffectType.Debuff;
        bleedEffect.EffectIcon = parentSkill.Icon;

        float duration = parentSkill.duration;

        bleedEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // The floor is taken before the decrement, so comparing it with the floor afterwards
            // detects a crossing. Starting from 5.0, the first update to 4.98 drops the floor from
            // 5 to 4 and hits at once.
            int oldDuration = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            // update display
            if (statusIcon)
            {
                // update cooldown
                var RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject;
                var image = RemainingTimeOverlay.GetComponent<Image>();
                // Fills the overlay as time runs out. With a 10 second skill and 7.5 seconds left,
                // |0.75 − 1| = 0.25; at 0 left it reaches 1.
                image.fillAmount = Mathf.Abs((duration / parentSkill.duration) - 1.0f);

            }

            // in case time falls under a integer
            if (Mathf.FloorToInt(duration) < oldDuration)
            {

                // Apply damage 
                DamageData damage = new DamageData()
                {
                    isBlockable = false,
                    isDodgeable = false,
                    Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti)
                };

                // Caster spell power is read at every hit, so it can change during the bleed. With
                // BaseEffectNumber 20, spell power 40 and multi 0.5, each hit is 20 + 20 = 40
                // before the element split by damageElementCompo.
                var losHPS = OtherGameDataController.splitDamageDatabyElements(damage, parentSkill.damageElementCompo);

                OtherGameDataController.damageCharacterByListOfDamageData(character, losHPS, true);

            }

            // if done, remove
            if (duration <= 0)
            {
                // Removal comes after the damage check, so the update that takes duration below 0
                // still deals its final hit (floor −1 < 0) before the effect is removed.
                character.RemoveOngoingEffect(bleedEffect, true, true);
            }
        };

        bleedEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.playAudioClipByKey("BLEED"); // SFX
        };

        bleedEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        // Consume
        if (consumer)
        {
            // The effect is added only when consumer passes its bool test; otherwise the built
            // effect is dropped.
            consumer.AddOngoingEffect(bleedEffect);
        }
    }
    public static void OnConsume_Enrage(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){

        // Non-stackable, non-dispelable buff that raises both baseDamage and baseSpellPower by a
        // single amount.
        var enrageEffect = new EffectData();
        enrageEffect.ParentSkill = parentSkill;
        // Vars
        enrageEffect.isDispelable = false;
        enrageEffect.isStackable = false;
        enrageEffect.type = EffectData.EffectType.Buff;
        enrageEffect.EffectIcon = parentSkill.Icon;

        enrageEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };

        // Captured by both the begin and end delegates. It stays 0 until begin runs, so an end
        // without a begin subtracts nothing.
        int enrageBonus = 0;

        enrageEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The VFX runs as a 2 second coroutine hosted on the battleManager.
            battleManager.StartCoroutine(SpriteManager.SpawnVFX(character.characterModel.transform, BossDataController.BDM.GeneralEnpowerPrefab_RED, 2f)); // VFX
            // The bonus is computed once from the caster's spell power at begin and stored, so the
            // end handler removes the same amount that was added.
            enrageBonus = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            // With BaseEffectNumber 15, caster spell power 100 and multi 0.2, the bonus is 15 + 20
            // = 35, added to each of the two stats.
            character.baseDamage += enrageBonus; // Apply Damage Bonus
            character.baseSpellPower += enrageBonus; // Apply Damage Bonus

        };

        enrageEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Must subtract exactly what the begin handler added, so it uses the stored bonus.
            character.baseDamage -= enrageBonus; // remove additional Damage Bonus
            character.baseSpellPower -= enrageBonus; // remove additional 
        };

        // Consume
        if (consumer)
        {
            consumer.AddOngoingEffect(enrageEffect);
        }
    }
    #endregion

    #region on_cast
    // ON_cast
    public static void OnCast_ThrowBoulder(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Animates the caster's own model rather than bossContainer's. Hits, shakes, the impact
        // sound and the hit VFX all come from BEHAVIOUR_damageTargetBasedOnDamage, driven by the
        // option keys.
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill_3");

        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager,
               new Dictionary<string, object>(){
                    {OPT_DMG_CHARACTERSHAKE, true},
                    {OPT_DMG_SCREENSHAKE, true},
                    {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
                    {OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_STONE"},
                    {OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT}
               });
    }
    public static void OnConsume_DecayingWind(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        // Damage is dealt per tick through OnTick, not through an update countdown as in the
        // bleed.
        var Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, true, true, false, true, true, 1, -1);

        Effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            // Only the spell-power part scales with stacks. With base 10, spell power 50, multi
            // 0.2 and 3 stacks, the hit is 10 + round(30) = 40; with 1 stack it is 10 + 10 = 20.
            DamageData decayWindDamage = new DamageData()
            {
                isBlockable = false,
                isDodgeable = false,
                element = DamageData.DamageElement.Nemesis,
                Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti * effect.currentStack)
            };
            character.damage(decayWindDamage, false);
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Passes −1 and the effect itself instead of a fixed lifetime such as the 2f used for
            // one-shot VFX.
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_CHARACTER_MIST_PURPLE, -1f, Effect);
        };

        // Consume
        if (consumer)
        {
            consumer.AddOngoingEffect(Effect);
        }
    }
    public static void OnConsume_NoxiousWind(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        // Stackable, non-dispelable debuff that shifts attackSpeed by BaseEffectMulti at begin and
        // back at end. Unlike Enrage, both delegates read the value from parentSkill at the moment
        // they run rather than storing it.
        var Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = true;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.attackSpeed += parentSkill.BaseEffectMulti;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.attackSpeed -= parentSkill.BaseEffectMulti;
        };

        // Consume
        if (consumer)
        {
            consumer.AddOngoingEffect(Effect);
        }
    }
    public static void OnCast_Fearful_Howl(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Animates the boss model, then calls Consume for each entry in parentSkill.targets rather
        // than the targets argument, passing the boss character as the caster.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FEAR"); // SFX

        foreach (Character t in parentSkill.targets)
        {
            parentSkill.Consume(t, bossContainer.BossCharacterObj);
        }

        // check if it's the first time
        var firstTime = !PlayerDataController.PDM.isSkillUnlocked("DISPEL");

        // The check runs on every cast. Once DISPEL is unlocked the method returns here, so the
        // unlock coroutine is only started while DISPEL is still locked.
        if (!firstTime) { return; }

        // A static method cannot run a coroutine itself, so the battleManager hosts it and SDM
        // supplies the instance method.
        battleManager.StartCoroutine(SDM.unlockDispelFirstTime(battleManager));
    }

    public static void OnConsume_Fearful_Howl(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        // Lowers damageMulti by BaseEffectMulti for the effect's lifetime. For example, with
        // BaseEffectMulti 0.3 a damageMulti of 1.2 becomes 0.9, and the end delegate adds the 0.3
        // back.
        var Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, false, false, true, false, true, 1, -1);

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageMulti -= parentSkill.BaseEffectMulti; // Apply Damage Bonus
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_CHARACTER_SKULL_PURPLE, -1f, Effect);
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageMulti += parentSkill.BaseEffectMulti; // remove additional Damage Bonus
        };

        // Consume
        if (consumer)
        {
            consumer.AddOngoingEffect(Effect);
        }
    }
    public static void OnCast_SummonSlime(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("summon_slime");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON"); // SFX

        // The switch tutorial is shown only in the level with Id 2, only when no save info exists
        // for that level, and only once per battle.
        if (LevelDataController.LDM.CurrentLevel.Id == 2)
        {
            if (PlayerDataController.PDM.getLevelSaveInfoByid(2) == null && !battleManager.tutSwitchShown)
            {
                // The flag is set before the modal coroutine starts, so later summons in the same
                // battle skip the tutorial.
                battleManager.tutSwitchShown = true;
                battleManager.StartCoroutine(battleManager.BattleScreenUIManagerObj.showLevelTutSwitchModal());
            }
        }

        battleManager.spawnMinion();

        foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
        {
            // BossObj is checked for null before its Key is read. On every cast, each container
            // whose boss Key is LUMP gets a generic minion effect built from the caster's
            // characterName.
            if (enemyContainer.BossObj != null && enemyContainer.BossObj.Key == "LUMP")
            {
                enemyContainer.BossCharacterObj.AddOngoingEffect(UtilsManager.getGenericMinionEffect(caster.characterName));
            }
        }
    }
    public static void OnCast_CorruptingStrike(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");

        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager,
               new Dictionary<string, object>(){
                    {OPT_DMG_ISNOTICIBALE, false},
                    {OPT_DMG_CHARACTERSHAKE, true},
                    {OPT_DMG_SCREENSHAKE, true},
                    {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_MEDIUM},
                    {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_IMPACT_HIT_EXPLOSION_NEMESIS},
                    {OPT_DMG_SFX_ONHIT,"ENEMY_IMPACT_SHADOW_SHORT"}
               });
    }

    public static void OnCast_CorruptingHeal(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        AudioManager.PlayOneShotAudio("ENEMY_HEAL_SHORT"); // SFX

        // The heal goes to the enemy in the Mid boss position, not to the caster.
        EnemyContainer currentGump = battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid);

        Level.DifficultyData currentDiff = LevelDataController.LDM.getCurrentDifficulty();
        int healAmount = parentSkill.BaseEffectNumber;

        // Brutal and Insane replace BaseEffectNumber with fixed amounts of 2500 and 4500; any
        // other difficulty uses BaseEffectNumber.
        if (currentDiff == Level.DifficultyData.Brutal)
        {
            healAmount = 2500;
        }
        else if (currentDiff == Level.DifficultyData.Insane)
        {
            healAmount = 4500;
        }

        currentGump.BossCharacterObj.heal(healAmount, false, true, parentSkill.Key);
        SpriteManager.SPM.SpawnVFXInterface(currentGump.BossCharacterObj, SpriteManager.SPM.VFX_BOSS_HEAL, 2f);
        // Records the heal on the battleManager through hasGumpHealed.
        battleManager.hasGumpHealed = true;
    }

    public static EffectData getIcyTombEffect(Skill parentSkill, Character caster, bool dealsdamage = true)
    {

        // Public builder for a dispelable, non-stackable freeze, with frozen VFX and sound at
        // begin. With dealsdamage false, no tick delegate is attached, so the effect freezes
        // without damaging.
        var tombEffect = UtilsManager.getGenericSkillEffect(
            parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>(){
                {UtilsManager.OPT_EFF_ISPERMANENT, false},
                {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
                {UtilsManager.OPT_EFF_ISDISPELABLE, true},
                {UtilsManager.OPT_EFF_ISTACKABLE, false},
                {UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_FROZEN},
                {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_FROZEN"},
            }
        );

        if (dealsdamage)
        {
            tombEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
            {

                // Spell power is read per tick. With base 30, spell power 60 and multi 0.5, each
                // tick deals 30 + 30 = 60 ice damage.
                DamageData iceTombDamage = new DamageData()
                {
                    Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti),
                    element = DamageData.DamageElement.Ice,
                    isDodgeable = false,
                    isBlockable = false,
                };

                character.damage(iceTombDamage, true);

            };
        }

        tombEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Begin stuns, blocks healing and disables the Animator. End restores all three, so
            // any state added here needs a matching reset in the end delegate.
            character.isStunned = true;

            character.canBeHealed = false;
            character.characterModel.gameObject.GetComponent<Animator>().enabled = false; // freeze, Animation, model

        };

        // Effect Against Character
        tombEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.isStunned = false;

            character.canBeHealed = true;
            character.characterModel.gameObject.GetComponent<Animator>().enabled = true; // unfreeze, Animation, model
        };
        // Effect Against Character
        tombEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };


        return tombEffect;
    }

    public static void OnConsume_IcyTomb(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {

        // Consume
        if (consumer)
        {
            // Builds a fresh effect for each consumer, so each target gets its own delegates.
            consumer.AddOngoingEffect(getIcyTombEffect(parentSkill, caster));
        }
    }

    public static void OnCast_IceShard_N(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        // Damage uses the boss character's spell power, not the caster parameter. The (int) cast
        // truncates, so 50 × 0.55 = 27.5 adds 27, where RoundToInt elsewhere would give 28.
        foreach (Character t in skill.targets)
        {
            var losHPSS = OtherGameDataController.splitDamageDatabyElements(new DamageData()
            {
                causeShake = true,
                Amount = skill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * skill.BaseEffectMulti),
                DamageSource = bossContainer.BossCharacterObj
            }, skill.damageElementCompo);


            foreach (var i in losHPSS){
                // Each element part from the split is animated as 4 ticks 0.2 seconds apart, each
                // in its own coroutine on the battleManager.
                battleManager.StartCoroutine(t.animateMultiDamageTick(i, 4, 0.2f));
            }
        }
    }

    public static void OnCast_SunBurst(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");


        foreach (Character t in targets)
        {
            // Each target gets a new EffectData, so the targets' bursts do not share delegates.
            t.AddOngoingEffect(getElementalBurstEffect(caster, parentSkill, DamageData.DamageElement.Fire));
        }

    }

    public static void OnCast_FrostBurst(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        foreach (Character t in targets)
        {
            t.AddOngoingEffect(getElementalBurstEffect(caster, parentSkill, DamageData.DamageElement.Ice));
        }

    }

    public static void OnCast_ElementalBurst(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        // The element is picked once before the loop, so all targets get the same element; a
        // Random.value of 0.5 or more gives Ice.
        var element = UnityEngine.Random.value < 0.5f ? DamageData.DamageElement.Fire : DamageData.DamageElement.Ice;

        foreach (Character t in targets)
        {
            t.AddOngoingEffect(getElementalBurstEffect(caster, parentSkill, element));
        }
    }

    #region Effect Generator Helpers

    /// <summary>
    /// Builds a delayed single-hit debuff. A Fire element selects the fire sounds, VFX, icon and
    /// name; any other element selects the ice ones.
    /// </summary>
    public static EffectData getElementalBurstEffect(Character caster, Skill parentSkill, DamageData.DamageElement element)
    {

        var SFXBEGIN = element == DamageData.DamageElement.Fire ? "ENEMY_FIRE_SHORT" : "ENEMY_ICE_DOT_SHORT"; // sfx
        var SFXEND = element == DamageData.DamageElement.Fire ? "ENEMY_IMPACT_FIRE" : "ENEMY_IMPACT_ICE"; // sfx
        var VFXBegin = element == DamageData.DamageElement.Fire ? SpriteManager.SPM.VFX_CHARACTER_MIST_RED : SpriteManager.SPM.VFX_CHARACTER_MIST_BLUE; // vfx
        var VFXEnd = element == DamageData.DamageElement.Fire ? SpriteManager.SPM.VFX_COMMON_FIRE_IMPACT_SPARK: SpriteManager.SPM.VFX_COMMON_SMALL_IMPACT_ICE; // vfx
        
        var spriteLocation = element == DamageData.DamageElement.Fire ? "Image/Skills/ELEMENTAL_BURST_FIRE" : "Image/Skills/ELEMENTAL_BURST_ICE"; // Icon for sprite 

        // The builder gets a new Skill made from parentSkill with only SkillName set, while the
        // damage below still reads parentSkill's numbers.
        var newSkill = new Skill(parentSkill){
            SkillName = element == DamageData.DamageElement.Fire ? "Sun Burst" : "Frost Burst"
        };

        var burstEffect = UtilsManager.getGenericSkillEffect(
            newSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>(){
                {UtilsManager.OPT_EFF_ISPERMANENT, false},
                {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
                {UtilsManager.OPT_EFF_ISDISPELABLE, false},
                {UtilsManager.OPT_EFF_ISTACKABLE, false},
                {UtilsManager.OPT_EFF_SFX_BEGIN, SFXBEGIN},
                {UtilsManager.OPT_EFF_SFX_END, SFXEND}
            }
        );

        // Sets the icon after the builder, using the element's sprite loaded from Resources.
        burstEffect.EffectIcon = SpriteManager.loadSpriteFromResource(spriteLocation);

        burstEffect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager)
        {

            // The whole damage lands once, on expiry. With base 100, spell power 80 and multi 1.5,
            // that is 100 + 120 = 220, along with the end VFX and a camera shake.
            DamageData burstDamage = new DamageData()
            {
                isBlockable = false,
                isDodgeable = false,
                isNoticeableType = true,
                causeShake = true,
                element = element,
                Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti)
            };

            SpriteManager.SPM.SpawnVFXInterface(character, VFXEnd, 2f);
            battleManager.StartCoroutine(CameraManager.shakeCameraOnce(false));

            character.damage(burstDamage, true);
        };

        burstEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The begin mist is tied to the effect with −1, as in the other lasting VFX.
            SpriteManager.SPM.SpawnVFXInterface(character, VFXBegin, -1f, effect);
        };

        return burstEffect;
    }

    #endregion

    public static void OnCastStart_IcyTomb(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
    }

    public static void OnCast_IcyTomb(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        // As in Fearful Howl, this consumes each entry in parentSkill.targets with the boss
        // character as the caster.
        foreach (Character t in parentSkill.targets)
        {
            parentSkill.Consume(t, bossContainer.BossCharacterObj);
        }
    }

    public static void OnCast_EverLastingFlame(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        foreach (Character t in targets)
        {
            // Adds a fresh permanent, non-dispelable flame to every target.
            t.AddOngoingEffect(getEverLastingFlameEffect(caster, parentSkill));
        }
    }

    public static EffectData getEverLastingFlameEffect(Character caster, Skill parentSkill)
    {

        var flameEffect = UtilsManager.getGenericSkillEffect(
            parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>(){
                {UtilsManager.OPT_EFF_ISPERMANENT, true},
                {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
                {UtilsManager.OPT_EFF_ISDISPELABLE, false},
                {UtilsManager.OPT_EFF_ISTACKABLE, false},
            }
        );

        // Damage is recomputed every tick from the caster's current spell power, so changes to it
        // during the battle alter later ticks.
        flameEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager){
            // Apply damage per second
            var damagePerSec = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti); // Affected by Sphinx SPELLPOWER

            DamageData eLDamage = new DamageData()
            {
                Amount = Mathf.RoundToInt(damagePerSec),
                isBlockable = false, 
                isDodgeable = false, 
                element = DamageData.DamageElement.Fire
            };

            character.damage(eLDamage, true);

        };

        return flameEffect;
    }

    public static void OnConsume_IceArmor(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {

        // EFFECT
        var armorEffect = UtilsManager.getGenericSkillEffect(
            parentSkill, EffectData.EffectType.Buff, new Dictionary<string, object>(){
                {UtilsManager.OPT_EFF_ISPERMANENT, false},
                {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
                {UtilsManager.OPT_EFF_ISDISPELABLE, true},
                {UtilsManager.OPT_EFF_ISTACKABLE, false},
                {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_ICE"}
            }
        );

        // Begin spawns the blue empower VFX, starts the NEGATE unlock while NEGATE is still
        // locked, then lowers damageTakenPercent.
        armorEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            battleManager.StartCoroutine(SpriteManager.SpawnVFX(character.characterModel.transform, BossDataController.BDM.VFX_COMMON_EMPOWER_BLUE, 2f)); // VFX
            
            // first time check for Negate
            var firstTime = !PlayerDataController.PDM.isSkillUnlocked("NEGATE");

            if (firstTime)
            {
                battleManager.StartCoroutine(SDM.unlockNegateFirstTime(battleManager));
            }

            // BaseEffectNumber is read as a percentage. 30 gives 30 / 100f = 0.3; the float
            // literal matters because the integer division 30 / 100 would be 0.
            character.damageTakenPercent -= parentSkill.BaseEffectNumber / 100f;
        };

        armorEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Adds back exactly the amount removed at begin, using the same BaseEffectNumber /
            // 100f expression.
            character.damageTakenPercent += parentSkill.BaseEffectNumber / 100f;
        };

        // Consume
        if (consumer)
        {
            consumer.AddOngoingEffect(armorEffect);
        }
    }

    public static void OnCast_SunSpear(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        // The shared helper deals the damage and shakes first; the VFX, impact sound and stun then
        // go to each entry in parentSkill.targets.
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager,
               new Dictionary<string, object>(){
                    {OPT_DMG_ISNOTICIBALE, false},
                    {OPT_DMG_CHARACTERSHAKE, true},
                    {OPT_DMG_SCREENSHAKE, true},
                    {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_MEDIUM},
               });

        foreach (Character t in parentSkill.targets)
        {
            SpriteManager.SPM.SpawnVFXInterface(t, SpriteManager.SPM.VFX_COMMON_FIRE_IMPACT_SPIKE, 1f);

            t.playAudioClipByKey("ENEMY_IMPACT_FIRE");

            // stun for 6 seconds
            t.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(6f));
        }
    }

    public static void OnCast_Flare_N(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        // Plays the skill_3 animation on the boss model, then lets
        // BEHAVIOUR_affectTargetsWithEffects apply the skill's effects to the targets, passing
        // 100f.
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);
    }

    #endregion
}
