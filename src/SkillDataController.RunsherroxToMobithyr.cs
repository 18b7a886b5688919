/*
 * Builds the boss skills for several encounters. Static OnCast_ and OnChanneltick_ handlers play a
 * boss animation and sound, deal damage, summon minions or hand out effects. Instance get...Effect
 * builders turn a generic EffectData from UtilsManager.getGenericSkillEffect into a concrete
 * debuff or buff by attaching lambdas to its begin, end, tick, dispel or cast events. Static
 * handlers reach the instance builders through SDM. Each begin handler changes a stat and the
 * matching end handler reverts it by the same captured amount, so those pairs must stay symmetric.
 * Some effects change static globals on OtherGameDataController rather than a single character's
 * stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour {

    #region Runsherrox
    /// <summary>
    /// Creates a permanent, undispellable, non-stacking debuff. Each tick it deals lightning damage
    /// that grows over time. When the holder casts a single-target DISPEL during the Runsherrox
    /// curse phase, the curse moves off the holder and onto a living character.
    /// </summary>
    public EffectData getLycanCurseEffect(Character caster){

        // The skill is looked up once here and captured by the tick lambda, which reads
        // BaseEffectMulti from it.
        Skill ParentSkill = SDM.getSkillByKey("LYCAN_CURSE");

        Dictionary<string, object> LycanCurseOptions = new Dictionary<string, object>();
        LycanCurseOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        LycanCurseOptions.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        LycanCurseOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
		LycanCurseOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
		LycanCurseOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_IMPACT_NEGATIVE_SHORT");
        LycanCurseOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_CLAW_YELLOW);

        EffectData LycanCurseEffect = UtilsManager.getGenericSkillEffect(ParentSkill, EffectData.EffectType.NeutralDebuff, LycanCurseOptions);

		float duration = SDM.getSkillByKey("LYCAN_CURSE").duration;
        float durationTime = duration;
        // Shared by every tick of this one effect instance through the closure. A transferred
        // curse is built by a new call, so its ramp starts again at zero.
        float elapsedTime = 0.0f;

        LycanCurseEffect.OnTick += (Character character, EffectData effect, BattleManager battleManager) => {

			DamageData Damage = new DamageData();
            Damage.isBlockable = false;
            Damage.isDodgeable = false;
            Damage.element = DamageData.DamageElement.Lightning;
            // The multiplier grows by 1.3 per earlier tick. With spell power 100 and
            // BaseEffectMulti 0.5, tick one deals 50, tick two 100*0.5*2.3 = 115, and tick three
            // 100*0.5*3.6 = 180. The result is rounded to the nearest int.
            Damage.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * ParentSkill.BaseEffectMulti * (1 + (elapsedTime*1.3f)));
            character.damage(Damage, true); 
            // Incremented after the damage, so the first tick uses a multiplier of exactly 1.
            elapsedTime+=1;
        };

        LycanCurseEffect.OnCastEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) => {
            
            bool isInLycanPhase1 = false;

            // The phase counts as active only if a RUNSHERROX container exists and the first entry
            // of its Difficulties has LYCAN_CURSE_PHASE in its context. That entry at index 0 must
            // exist.
            if(battleManager.getEnemyContaineByBossKey("RUNSHERROX") != null && battleManager.getEnemyContaineByBossKey("RUNSHERROX").BossObj.Difficulties[0].context.Contains("LYCAN_CURSE_PHASE")){
                isInLycanPhase1 = true;
            }

            //If we're casting DISPEL, we're not the targets, and we're in phase 1 of Runsherrox
            if(skill.Key == "DISPEL" && skill.targets.Count == 1 && skill.targets[0].characterType != character.characterType && isInLycanPhase1){
                // The old instance is removed before a fresh one is built through SDM. The fresh
                // one carries its own elapsedTime closure.
                character.RemoveOngoingEffect(LycanCurseEffect, true, true);

                bool foundLiveTarget = false;
                // The condition above allows only one target, so this loop checks just that
                // target. It stops after the first living one.
                foreach(Character t in skill.targets){
                    if(!t.isDead){
                        t.AddOngoingEffect(SDM.getLycanCurseEffect(caster));
                        foundLiveTarget = true;
                        break;
                    }
                }

                // If the dispel target is dead, the curse goes to the first living entry of
                // currentCharacters. If none is alive, the curse is simply not reapplied.
                if(!foundLiveTarget){
                    foreach(Character target in battleManager.currentCharacters){
                        if(!target.isDead){
                            target.AddOngoingEffect(SDM.getLycanCurseEffect(caster));
                            break;
                        }
                    }
                }
            }
        };

		return LycanCurseEffect;

    }

    #endregion

    #region BossAugFollower

    /// <summary>
    /// Plays the summon animation and sound. If the battle still has a free space, it spawns a
    /// RUNSHERROX_FOLLOWER there and shields the casting boss with a barrier.
    /// </summary>
    public static void OnCast_CallOfTheLycan(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");

        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON", -1f, false);

        // Left is kept only if no empty container is found. The loop does not break, so the last
        // empty container in allEnemiesContainers decides the position.
        Boss.Position position = Boss.Position.Left;
        foreach(EnemyContainer tBContainer in battleManager.allEnemiesContainers){
            if(tBContainer.BossObj == null && tBContainer.BossCharacterObj == null){
                position = tBContainer.position;
            }
        }

        // When every space is populated, nothing beyond the animation and sound happens: no summon
        // and no barrier.
        if (!battleManager.allSpacePopulated())
        {
            //Spawn follower into this spot
            battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("RUNSHERROX_FOLLOWER"), position, true);

            // The barrier goes on the caster's own container character, and only in this spawn
            // branch.
            bossContainer.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SDM.getSkillByKey("BARRIER")));
        }
    }

    #endregion

    #region Ezarkus

    /// <summary>
    /// Runs the normal attack damage on the targets, then plays a green empower effect and heals
    /// the caster.
    /// </summary>
    public static void OnCast_BloodThirstyBite(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");


        //Run regular attack damage
        Dictionary<String, object> options = new Dictionary<String, object>();
        options.Add(OPT_DMG_ISNOTICIBALE, false);
        options.Add(OPT_DMG_CHARACTERSHAKE, true);
        options.Add(OPT_DMG_SCREENSHAKE, true);
        options.Add(OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL);
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, options);

        battleManager.StartCoroutine(SpriteManager.SpawnVFX(bossContainer.ModelCreated.transform, SpriteManager.SPM.VFX_COMMON_EMPOWER_GREEN_SMALL, 1, null, -999,-999, null, false,-999,-999,-999,false, null));
        AudioManager.PlayOneShotAudio("ENEMY_HEAL_SHORT", -1f, false);
        // The heal is spellPower*M*(M+20), where M is BaseEffectMulti. With spell power 100 and M
        // 0.5, that gives 100*0.5*20.5 = 1025, converted to a long.
        caster.heal(System.Convert.ToInt64(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti * (parentSkill.BaseEffectMulti + 20)), false, true, string.Empty, false);
    }

    /// <summary>
    /// Only triggers the animation and passes the targets to the shared affect behaviour. The
    /// debuff itself is built by getIntimidatingHowlEffect, which OnConsume_IntimidatingHowl adds
    /// to a consumer.
    /// </summary>
    public static void OnCast_IntimidatingHowl(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100);
    }

    public static void OnConsume_IntimidatingHowl(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
        // The implicit bool check skips a missing consumer instead of adding an effect to it.
        if(consumer){
            consumer.AddOngoingEffect(SDM.getIntimidatingHowlEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// Builds a permanent, stackable, undispellable debuff. Each applied instance lowers all five
    /// damage multipliers of its holder by 0.1 and restores them when it ends.
    /// </summary>
    public EffectData getIntimidatingHowlEffect(Skill parentSkill, Character caster){

        Dictionary<String, object> HowlOptions = new Dictionary<String, object>();
        HowlOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        HowlOptions.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        HowlOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        HowlOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        HowlOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_HOWL");
        HowlOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DOWNWARD_STAR_PURPLE);

        EffectData HowlEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.NeutralDebuff, HowlOptions);

        // Captured by both lambdas, so begin and end move the stats by the same amount. Two stacks
        // take a multiplier of, say, 1.0 down to 0.8, and it returns to 1.0 once both have ended.
        float dmgReduction = 0.1f;

        //Added Ongoing effect to lower dmg done
        HowlEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            character.PhysicalDmgMulti -= dmgReduction;
            character.FireDmgMulti -= dmgReduction;
            character.IceDmgMulti -= dmgReduction;
            character.LightningDmgMulti -= dmgReduction;
            character.NemesisDmgMulti -= dmgReduction;
        };

        //Add on-end effect to return dmg dealt back to normal
        HowlEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            character.PhysicalDmgMulti += dmgReduction;
            character.FireDmgMulti += dmgReduction;
            character.IceDmgMulti += dmgReduction;
            character.LightningDmgMulti += dmgReduction;
            character.NemesisDmgMulti += dmgReduction;
        };

        return HowlEffect;
    }


    /// <summary>
    /// Same flow as Intimidating Howl: animation, then the shared affect behaviour. The stun effect
    /// comes from getStringedPuppetEffect.
    /// </summary>
    public static void OnCast_StringedPuppet(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100);
    }

    /// <summary>
    /// Unlike the other consume handlers in this class, this one does not check consumer before
    /// adding the effect.
    /// </summary>
    public static void OnConsume_StringedPuppet(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
        consumer.AddOngoingEffect(SDM.getStringedPuppetEffect(parentSkill, caster));
    }

    /// <summary>
    /// Builds a timed, dispellable, non-stacking stun. It sets isStunned while active and clears it
    /// on end. Dispelling it deals ice damage to the holder.
    /// </summary>
    public EffectData getStringedPuppetEffect(Skill parentSkill, Character caster){

        Dictionary<String, object> PuppetOptions = new Dictionary<String, object>();
        PuppetOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        PuppetOptions.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        PuppetOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        PuppetOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
		PuppetOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_CAST_SHORT_TWO");
		PuppetOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_CHARACTER_MIST_PURPLE);
        PuppetOptions.Add(UtilsManager.OPT_EFF_SFX_DISPEL, "ENEMY_IMPACT_ICE_TWO");
        PuppetOptions.Add(UtilsManager.OPT_EFF_VFX_DISPEL, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_ICE);

		EffectData PuppetEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.NeutralDebuff, PuppetOptions);

        //Added Ongoing effect to be stunned
        PuppetEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            character.isStunned = true;
        };

        //Add on-end effect to end stun
        PuppetEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            character.isStunned = false;
        };

        // This runs only when the effect is dispelled, not when it expires. The damage cannot be
        // blocked or dodged, and it equals spellPower*BaseEffectMulti. For example, 200*0.4 rounds
        // to 80.
        PuppetEffect.OnDispelEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            
            //Deal damage
            DamageData Damage = new DamageData();
            Damage.isBlockable = false;
            Damage.isDodgeable = false;
            Damage.element = DamageData.DamageElement.Ice;
            Damage.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            character.damage(Damage, true);
        };

        return PuppetEffect;
    }

    #endregion

    #region Ogromyr
    /// <summary>
    /// Builds a one-second, non-stacking, undispellable buff that raises enemyBlockChance by
    /// EmboldenBlockChance while it lasts.
    /// </summary>
    public EffectData getEmboldenEffect(Skill parentSkill, Character caster)
    {

        Dictionary<String, object> EmboldenOptions = new Dictionary<String, object>();
        EmboldenOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        EmboldenOptions.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        EmboldenOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        EmboldenOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        // The override sets the duration to 1.0 instead of the skill's own duration, so the buff
        // only lasts between channel ticks if it is renewed.
        EmboldenOptions.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, 1.0f);
        EmboldenOptions.Add(UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_HEAL_THREE");
        EmboldenOptions.Add(UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_COMMON_ENEMY_HEAL_PURPLE_BURST);

        EffectData EmboldenEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Neutral, EmboldenOptions);

        //Added Ongoing effect to gain block chance
        EmboldenEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            character.enemyBlockChance += EmboldenBlockChance;
        };

        //Add on-end effect to remove block chance
        EmboldenEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            character.enemyBlockChance -= EmboldenBlockChance;
        };

        return EmboldenEffect;

    }

    /// <summary>
    /// On each channel tick, every other enemy container with a character is healed and given a
    /// fresh Embolden buff. The caster itself is excluded.
    /// </summary>
    public static void OnChanneltick_Embolden(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        foreach(EnemyContainer boss in battleManager.allEnemiesContainers){
            if(boss.BossCharacterObj && boss.BossCharacterObj != caster){
                
                //Add to his health
                int healAmount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                boss.BossCharacterObj.heal(healAmount, false, true, parentSkill.Key, false);

                //Add the Embolden Effect
                boss.BossCharacterObj.AddOngoingEffect(SDM.getEmboldenEffect(parentSkill, caster));
            }
        }
    }
    #endregion

    #region Varko

    /// <summary>
    /// Gives every other enemy character a Black Brew buff plus a purple empower VFX. The caster
    /// itself gets neither.
    /// </summary>
    public static void OnCast_BlackBrew(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        foreach(EnemyContainer boss in battleManager.allEnemiesContainers){
            
            if(boss.BossCharacterObj && boss.BossCharacterObj != caster){

                boss.BossCharacterObj.AddOngoingEffect(SDM.getBlackBrewEffect(parentSkill, caster));

                //Play a cool looking FX for them
                battleManager.StartCoroutine(SpriteManager.SpawnVFX(boss.ModelCreated.transform, BossDataController.BDM.GeneralEnpowerPrefab_PURPLE, 2, null, 0,0, null, false,-999,-999,-999,false, null));
            }
        }

    }

    /// <summary>
    /// Builds a timed, non-stacking, undispellable buff. It speeds up boss casting, raises attack
    /// speed and lowers cooldowns while active, and when it ends it stuns the holder.
    /// </summary>
    public EffectData getBlackBrewEffect(Skill parentSkill, Character caster)
    {

        Dictionary<String, object> EmboldenOptions = new Dictionary<String, object>();
        EmboldenOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        EmboldenOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        EmboldenOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        EmboldenOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_SEVEN");

        EffectData EmboldenEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Neutral, EmboldenOptions);

        //Added Ongoing effect to lower cast speed and gain attack speed
        EmboldenEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            // EXTRA_MOD_BOSS_CAST_TIME is a static shared by every boss. Each active brew lowers
            // it once, so two brewed allies lower it twice until both brews end.
            OtherGameDataController.EXTRA_MOD_BOSS_CAST_TIME -= BlackBrewCastSpeed;            
            character.attackSpeedMulti += BlackBrewAttkSpeed;
            character.skillCooldownMulti -= BlackBrewCooldown;
        };

        //Add on-end effect to revert the brew bonuses
        EmboldenEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            OtherGameDataController.EXTRA_MOD_BOSS_CAST_TIME += BlackBrewCastSpeed;
            character.attackSpeedMulti -= BlackBrewAttkSpeed;
            character.skillCooldownMulti += BlackBrewCooldown;
            //When it ends he stuns himself for 5 seconds
            character.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(5));
        };

        return EmboldenEffect;
    }

    #endregion

    #region Restek

    /// <summary>
    /// Summons REANIMATED_SK into the battle and records HAS_MINION in the caster's first
    /// difficulty context. The other Animate handlers differ only in the boss key, except Grunzar.
    /// </summary>
    public static void OnCast_AnimateSK(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON", -1f, false);

        battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("REANIMATED_SK"));

        // The marker goes into Difficulties[0], so the caster's boss data must have at least one
        // difficulty entry.
        bossContainer.BossObj.Difficulties[0].context.Add("HAS_MINION");
    }

    public static void OnCast_AnimateCASS(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON", -1f, false);

        battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("REANIMATED_CASS"));

        bossContainer.BossObj.Difficulties[0].context.Add("HAS_MINION");
    }

    public static void OnCast_AnimateGrunzar(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON", -1f, false);

        battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("REANIMATED_GRUNZAR"));
        
        // Only the Grunzar summon also clears every ongoing environmental effect from the battle.
        battleManager.RemoveAllOngoingEnvironmentalEffect();

        bossContainer.BossObj.Difficulties[0].context.Add("HAS_MINION");
    }

    public static void OnCast_AnimateGorl(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON", -1f, false);

        battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("REANIMATED_GORL"));

        bossContainer.BossObj.Difficulties[0].context.Add("HAS_MINION");
    }

    /// <summary>
    /// Deals slash damage. If the caster carries PUPPET_MASTER_III, it also stuns up to two
    /// characters from parentSkill.targets.
    /// </summary>
    public static void OnCast_BlackoutSlash(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        // bossContainer may be null here. In that case only the animation is skipped, and damage
        // and stuns still apply.
        if(bossContainer != null){
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");
        }

        //Run regular attack damage
        Dictionary<String, object> options = new Dictionary<String, object>();
        options.Add(OPT_DMG_ISNOTICIBALE, false);
        options.Add(OPT_DMG_CHARACTERSHAKE, true);
        options.Add(OPT_DMG_SCREENSHAKE, true);
        options.Add(OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL);
        options.Add(OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_METAL");
        options.Add(OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_NEMESIS);
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, options);

        //If caster has PUPPET_MASTER III
        if(caster.effectExist("PUPPET_MASTER_III")){
            //Shuffle Targets
            parentSkill.targets.Shuffle();

            // The counter is checked after incrementing. Entries one and two get stunned, and the
            // third iteration reaches 3 and breaks. With fewer than two targets, all of them are
            // stunned.
            int thirdOfPartyHit = 0;

            //Stun up to two targets
            foreach(Character target in parentSkill.targets){
                thirdOfPartyHit++;
                if(thirdOfPartyHit > 2){
                    break;
                }

                //Apply Stun
                target.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(parentSkill.duration));
            }
        }
    }

    /// <summary>
    /// Deals damage with default options, then gives one bleed stack to the first entry of
    /// parentSkill.targets after Shuffle.
    /// </summary>
    public static void OnCast_RESKSlam(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        if(bossContainer != null){
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        }

        //Run regular attack damage
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<String, object>());

        //Shuffle Targets
        parentSkill.targets.Shuffle();

        int threeQuartersHit = 0;

        //Apply 1 Bleed Stack to one target
        foreach(Character target in parentSkill.targets){
            // The counter becomes 2 on the second iteration and breaks before adding the effect,
            // so only the first entry bleeds.
            threeQuartersHit++;
            if(threeQuartersHit > 1){
                break;
            }
            target.AddOngoingEffect(getBleedEffect(parentSkill, 0, 0.14f, 16, caster, target, false, true));

        }
    }
    #endregion

    #region Sypha
    /// <summary>
    /// Plays the animation and passes the targets to the shared affect behaviour. The Suffering
    /// debuff is added by OnConsume_Suffering.
    /// </summary>
    public static void OnCast_Suffering(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100);
    }

    public static void OnConsume_Suffering(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){
        if(consumer){
            consumer.AddOngoingEffect(SDM.getSufferingEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// Builds a permanent, undispellable debuff. Each tick it adds one Suffering stack, and it
    /// removes itself once a non-enemy holder falls to or below SufferingHealthThreshold.
    /// </summary>
    public EffectData getSufferingEffect(Skill parentSkill, Character caster){

        Dictionary<String, object> SufferingOptions = new Dictionary<String, object>();
        SufferingOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        SufferingOptions.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        SufferingOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        SufferingOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        SufferingOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_NEGATIVE_DEBUFF_SHORT");
        SufferingOptions.Add(UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE_PURPLE);

        EffectData SufferingEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.NeutralDebuff, SufferingOptions);

        SufferingEffect.OnTick += (Character character, EffectData effect, BattleManager battleManager) => {
            
            // Each tick adds a new, separate stack effect. Removing this parent later does not
            // remove the stacks it already added.
            character.AddOngoingEffect(SDM.getSufferingStackEffect(parentSkill, caster));
        };

        SufferingEffect.OnHealthChange += (Character character, BattleManager battleManager) => {

            // Enemy holders never meet this condition, so they keep the debuff. For heroes, the
            // check runs on every health change.
            if(!character.isEnemy && character.getHPPercentage() <= SufferingHealthThreshold){
                character.RemoveOngoingEffect(SufferingEffect, true, true);
            }
        };

        return SufferingEffect;
    }

    //We have a separate status to avoid issues of when the permanent debuff is dispelled or not causing the stacks to end
    public EffectData getSufferingStackEffect(Skill parentSkill, Character caster){

        // Built directly rather than through getGenericSkillEffect. Its own SUFFERING_STACK skill
        // key keeps it apart from the parent debuff.
        EffectData SufferingStackEffect = new EffectData();

        Skill SufferingSkill = new Skill();
        SufferingSkill.SkillName = "Suffering Stack";
        SufferingSkill.Key = "SUFFERING_STACK";
        SufferingSkill.Icon = parentSkill.Icon;

        SufferingStackEffect.ParentSkill = SufferingSkill;
        SufferingStackEffect.isDispelable = false;
        SufferingStackEffect.isStackable = true;
        SufferingStackEffect.type = EffectData.EffectType.Debuff;
		SufferingStackEffect.EffectIcon = SufferingSkill.Icon;

        float duration = parentSkill.duration;
        float durationTime = duration;

        SufferingStackEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {
            return;
        };

        SufferingStackEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            // currentFlatHealPower is a static shared value, not a stat of this character. Three
            // active stacks anywhere lower it by 3*SufferingHealpower until each one ends.
            OtherGameDataController.currentFlatHealPower -= SufferingHealpower;
        };

        SufferingStackEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            OtherGameDataController.currentFlatHealPower += SufferingHealpower;
        };
            
        return SufferingStackEffect;
    }
    #endregion

    #region Orvax

    /// <summary>
    /// Deals damage with default options, then encases the first entry of parentSkill.targets,
    /// after Shuffle, with the ICY_TOMB effect.
    /// </summary>
    public static void OnCast_IcyCrush(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        
        if(bossContainer != null){
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        }
        
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<String, object>());

        //Shuffle Targets
        parentSkill.targets.Shuffle();

        int threeQuartersHit = 0;

        //Freeze one hero
        foreach(Character target in parentSkill.targets){
            // The effect is added before the check, and the counter is already 1 at that point. So
            // exactly one target is frozen when the list is not empty.
            threeQuartersHit++;
            target.AddOngoingEffect(getIcyTombEffect(SDM.getSkillByKey("ICY_TOMB"), caster, true));
            if(threeQuartersHit >= 1){
                break;
            }
        }
    }

    #endregion

    #region Amemnir

    /// <summary>
    /// Deals nemesis-impact damage, then heals every enemy container with a character, the caster
    /// included.
    /// </summary>
    public static void OnCast_UnholyNova(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");

        //Run regular attack damage
        Dictionary<String, object> options = new Dictionary<String, object>();
        options.Add(OPT_DMG_CHARACTERSHAKE, true);
        options.Add(OPT_DMG_SFX_ONHIT, "ENEMY_IMPACT_NEM_SMALL");
        options.Add(OPT_DMG_VFX_ONHIT, SpriteManager.SPM.VFX_COMMON_NEM_IMPACT);
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, options);

        //Heal EVERYONE (even himself)
        AudioManager.PlayOneShotAudio("ENEMY_HEAL_SHORT", -1f, false);

        foreach(EnemyContainer boss in battleManager.allEnemiesContainers){
            if(boss.BossCharacterObj){
                // The heal uses SecondaryEffectMulti rather than BaseEffectMulti. With spell power
                // 100 and a multiplier of 3, each enemy heals 300.
                boss.BossCharacterObj.heal(System.Convert.ToInt64(caster.getPlayerSpellPowerValue() * parentSkill.SecondaryEffectMulti), false, true, string.Empty, false);
                SpriteManager.SPM.SpawnVFXInterface(boss.BossCharacterObj, SpriteManager.SPM.VFX_COMMON_LIFE_IMPACT, 2);
            }
        }
    }
    #endregion

    #region Mobithyr

    /// <summary>
    /// Gives every enemy character, the caster included, its own Bulkwork block-chance buff.
    /// </summary>
    public static void OnCast_Bulkwork(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

        foreach(EnemyContainer boss in battleManager.allEnemiesContainers){
            
            if(boss.BossCharacterObj){
                boss.BossCharacterObj.AddOngoingEffect(SDM.getBulkworkEffect(parentSkill, caster));
            }
        }
    }

    /// <summary>
    /// Builds a timed, dispellable, non-stacking buff that raises enemyBlockChance by the skill's
    /// BaseEffectMulti while active.
    /// </summary>
    public EffectData getBulkworkEffect(Skill parentSkill, Character caster){
		
        Dictionary<String, object> BulkworkOptions = new Dictionary<String, object>();
        BulkworkOptions.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        BulkworkOptions.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        BulkworkOptions.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
		BulkworkOptions.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEFENSE_YELLOW);
		BulkworkOptions.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_DEFENSE_TWO");
		EffectData BulkworkEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Neutral, BulkworkOptions);

		float duration = parentSkill.duration;
		float durationTime = duration;
      
        BulkworkEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
           
            // End subtracts the same parentSkill.BaseEffectMulti. The pair cancels out exactly
            // only while that value stays unchanged during the effect.
            character.enemyBlockChance += parentSkill.BaseEffectMulti;
        };

        BulkworkEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
        
            character.enemyBlockChance -= parentSkill.BaseEffectMulti;
        };
        return BulkworkEffect;
    }

    /// <summary>
    /// Adds a fresh Impure Bloom effect to each target, with no null check on the entries.
    /// </summary>
    public static void OnCast_ImpureBloom(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");

        //Add impure bloom to all targets

        foreach(Character target in targets){
            target.AddOngoingEffect(getImpureBloomEffect(parentSkill, caster));
        }
    }
    #endregion
}
