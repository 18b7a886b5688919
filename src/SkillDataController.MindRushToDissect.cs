/*
 * Builds the effects and cast handlers for a set of player and boss skills in a partial
 * SkillDataController. Instance methods return EffectData objects whose OnBeginEffect delegate
 * applies a stat change and whose OnEndEffect delegate subtracts the same captured amount, while
 * OnUpdate counts a per-effect local duration down and removes the effect at zero. Static OnCast,
 * OnChannelStart, OnChannelEnd and OnConsume handlers receive the caster, targets, skill and
 * BattleManager, then trigger animations, deal damage and attach effects. The poison geyser
 * handlers share the static eruptTime countdown and pass geyser control back and forth through the
 * OnUpdate delegate of the global effect keyed POISON_GEYSER. Boss phase progress is tracked by
 * adding and removing string keys in the first difficulty's context.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static BattleManager;
using static UtilsManager;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Enemy-side variant: dispelable, raises baseSpellPowerMulti by a flat 0.1 and grants
    /// interrupt immunity for parentSkill.duration seconds.
    /// </summary>
    public EffectData getEnemyMindRushEffect(Skill parentSkill)
    {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = true;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = parentSkill.Icon;

        // The duration state lives in these locals, which the closures below capture, so every
        // call creates an independent countdown and the effect object itself holds no remaining
        // time.
        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect)
        {
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                Image timeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

                // The fill grows from 0 toward 1 as time runs out: with maxDuration 10 and
                // currentDuration 7.5, |0.75 - 1| gives 0.25.
                timeOverlay.fillAmount = Mathf.Abs(currentDuration / maxDuration - 1);
            }
            if (currentDuration <= 0)
            {
                // Runs once the countdown reaches zero or below; the closure removes the captured
                // Effect rather than the effect parameter.
                character.removeEffect(Effect);
            }
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // The -0.1 in OnEndEffect mirrors this addition, so the multiplier returns to its
            // prior value only when both delegates run once each.
            character.baseSpellPowerMulti = character.baseSpellPowerMulti + 0.1f;
            // immuneToInterrupt is a plain bool, and OnEndEffect sets it to false outright rather
            // than restoring an earlier value.
            character.immuneToInterrupt = true;

            // The VFX lifetime uses parentSkill.duration and is tied to Effect; the coroutine runs
            // on the BattleManager, not on this controller.
            battleManagerInput.StartCoroutine(SpriteManager.SpawnVFX(character.characterModel.transform, MindRushEffectPrefab, parentSkill.duration, Effect, parentSkill.VFX_X_OFFSET, parentSkill.VFX_Y_OFFSET));

        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.baseSpellPowerMulti = character.baseSpellPowerMulti - 0.1f;
            character.immuneToInterrupt = false;
        };
        return Effect;
    }

    /// <summary>
    /// Player-side variant: not dispelable. It boosts the global heal power multiplier and,
    /// depending on talent level and an equipped artifact, attack speed, Nemesis resist and an
    /// end-of-effect stun.
    /// </summary>
    public EffectData getMindRushEffect(Skill parentSkill)
    {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = parentSkill.Icon;

        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;
        // The scaled skill number is treated as a percent, so a value of 25 adds 0.25 to
        // currentHealPowerMulti. This value, the talent bonuses and the artifact flag are read
        // once here, so changes made while the effect runs do not alter the amounts added or later
        // removed.
        float healpowerIncrease = OtherGameDataController.getScaledSkillNumber(parentSkill, false, 0, false, false, 0, -1, false)/100;

        // Talent checks
        float attackSpdIncrease = PlayerDataController.PDM.getTalentCurrentLevel("DEMONIFY") * TalentDataController.VORTEX_ATTACK_SPEED / 100f;
        // Talent level multiplies both constants, so at level 0 both increases are 0 and the
        // matching stat lines change nothing. Attack speed is divided by 100 as a percentage,
        // while the Nemesis resist value is used as is.
        float nemResIncrease = PlayerDataController.PDM.getTalentCurrentLevel("DEMONIFY") * TalentDataController.VORTEX_NEM_RES;

        // Artifact checks
        bool stunWhenEnds = PlayerDataController.PDM.isArtifactEquipped("DISPERSION");


        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect)
        {
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                Image timeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

                timeOverlay.fillAmount = Mathf.Abs(currentDuration / maxDuration - 1);
            }
            if (currentDuration <= 0)
            {
                character.removeEffect(Effect);
            }
        };
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // currentHealPowerMulti is a static field on OtherGameDataController rather than a
            // per-character stat, so this change applies globally while the effect lasts.
            OtherGameDataController.currentHealPowerMulti = OtherGameDataController.currentHealPowerMulti + healpowerIncrease;
            character.attackSpeed += attackSpdIncrease;
            character.NemesisResist += nemResIncrease;
            character.immuneToInterrupt = true;

            battleManagerInput.StartCoroutine(SpriteManager.SpawnVFX(character.characterModel.transform, MindRushEffectPrefab, parentSkill.duration, Effect, parentSkill.VFX_X_OFFSET, parentSkill.VFX_Y_OFFSET));

        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // Subtracts the same captured values that OnBeginEffect added, restoring each stat by
            // difference.
            OtherGameDataController.currentHealPowerMulti = OtherGameDataController.currentHealPowerMulti - healpowerIncrease;
            character.attackSpeed -= attackSpdIncrease;
            character.NemesisResist -= nemResIncrease;
            character.immuneToInterrupt = false;

            if (stunWhenEnds)
            {
                // With the artifact equipped, the character receives a stun effect whose length
                // comes from ArtifactDataController.MindRushStunPenalty, applied after the bonuses
                // are removed.
                character.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(ArtifactDataController.MindRushStunPenalty));
            }


        };
        return Effect;
    }

    /// <summary>
    /// Plays the caster's "skill" trigger and spawns the void zone VFX under the parent of the
    /// Healer's model, then moves it to the Healer's world position.
    /// </summary>
    public static void OnCast_VoidZone(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
        GameObject vfxTemp = Instantiate(SDM.VoidZoneEffectPrefab, battleManager.Healer.characterModel.transform.parent.transform);
        vfxTemp.transform.position = battleManager.Healer.characterModel.transform.position;
    }

    /// <summary>
    /// Starts the geyser phase: removes the caster's barrier, drops the POISON_GEYSER_SPAWN_PHASE
    /// key from the first difficulty's context, adds the global POISON_GEYSER effect and removes
    /// every global STONE_FEET effect.
    /// </summary>
    public static void OnCast_PoisonGeyser(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        caster.removeAllEffectByKey("BARRIER");

        bossContainer.BossObj.Difficulties[0].context.Remove("POISON_GEYSER_SPAWN_PHASE");

        battleManager.addOngoingGlobalEffect(BossDataController.BDM.getPoisonGeyserEffect());
        battleManager.removeAllGlobalEffectByKey("STONE_FEET");


        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON");
    }

    /// <summary>
    /// OnChannelEnd_Eruption subscribes this to the POISON_GEYSER global effect. Each update counts
    /// the static eruptTime down and, at zero or below, erupts one random spawned geyser and
    /// restarts the countdown at NORMAL_ERUPT_CYCLE.
    /// </summary>
    public static void OnUpdate_PoisonGeyserEffect(Character caster, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
    {
        eruptTime -= deltaTime;
        if (eruptTime <= 0)
        {
            //Select one to erupt
            int randomIndex = UnityEngine.Random.Range(0, battleManager.BattleFieldItemManager.GeyserSpawned.Count);
            Geyser counterTemp = battleManager.BattleFieldItemManager.GeyserSpawned[randomIndex].GetComponent<Geyser>();
            counterTemp.startErupt(true);

            eruptTime = NORMAL_ERUPT_CYCLE;
        }
    }

    public static void OnCast_Eruption(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        
    }

    /// <summary>
    /// Runs after the eruption channel: removes the barrier, resets the shared countdown so the
    /// first random eruption waits one full cycle, and subscribes the random eruption handler.
    /// </summary>
    public static void OnChannelEnd_Eruption(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        caster.removeAllEffectByKey("BARRIER");
        eruptTime = NORMAL_ERUPT_CYCLE;

        // Subscribes with += to a delegate that the scripted-eruption handlers set to null, so
        // random eruptions resume from a cleared subscriber list after each scripted sequence.
        battleManager.getOngoingGlobalEffectByKey("POISON_GEYSER").OnUpdate += OnUpdate_PoisonGeyserEffect;
    }

    /// <summary>
    /// First scripted eruption: swaps ERUPTION_P1 for ERUPTION_P1_DONE in the context, then stops
    /// random eruptions before starting a fixed pattern.
    /// </summary>
    public static void OnChannelStart_EruptionP1(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.BossObj.Difficulties[0].context.Remove("ERUPTION_P1");
        bossContainer.BossObj.Difficulties[0].context.Add("ERUPTION_P1_DONE");

        // Assigning null drops every OnUpdate subscriber of the global effect, including
        // OnUpdate_PoisonGeyserEffect, so no random eruption can overlap the scripted sequence.
        battleManager.getOngoingGlobalEffectByKey("POISON_GEYSER").OnUpdate = null;

        foreach (Geyser geyser in battleManager.BattleFieldItemManager.GeyserSpawned)
        {
            Geyser geyserScript = geyser.GetComponent<Geyser>();
            // Only geysers with a running erupt coroutine are stopped, and clearing eruptCO
            // afterwards keeps this null check accurate on the next pass.
            if(geyserScript.eruptCO != null)
            {
                geyserScript.StopCoroutine(geyserScript.eruptCO);
                geyserScript.eruptCO = null;
            }
        }

        // Each inner list holds four of the indices 0 to 4, and row k leaves out index k, so
        // across the five rows each index is left out exactly once.
        battleManager.StartCoroutine(battleManager.BattleFieldItemManager.startEruption(
        new List<List<int>>
        {
            new List<int> { 1,2,3,4 },
            new List<int> { 0,2,3,4 },
            new List<int> { 0,1,3,4 },
            new List<int> { 0,1,2,4 },
            new List<int> { 0,1,2,3 }
        }));
    }

    /// <summary>
    /// Second scripted eruption: the same steps as phase one, using the ERUPTION_P2 keys and a
    /// six-row sequence.
    /// </summary>
    public static void OnChannelStart_EruptionP2(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.BossObj.Difficulties[0].context.Remove("ERUPTION_P2");
        bossContainer.BossObj.Difficulties[0].context.Add("ERUPTION_P2_DONE");

        battleManager.getOngoingGlobalEffectByKey("POISON_GEYSER").OnUpdate = null;

        battleManager.getOngoingGlobalEffectByKey("POISON_GEYSER").OnUpdate = null;

        foreach (Geyser geyser in battleManager.BattleFieldItemManager.GeyserSpawned)
        {
            Geyser geyserScript = geyser.GetComponent<Geyser>();
            if (geyserScript.eruptCO != null)
            {
                geyserScript.StopCoroutine(geyserScript.eruptCO);
                geyserScript.eruptCO = null;
            }
        }

        // The rows leave out indices 0, 2, 1, 4, 4 and 2 in turn, so index 3 appears in every row
        // and the fourth and fifth rows are identical.
        battleManager.StartCoroutine(battleManager.BattleFieldItemManager.startEruption(
        new List<List<int>>
        {
            new List<int> { 1,2,3,4 },
            new List<int> { 0,1,3,4 },
            new List<int> { 0,2,3,4 },
            new List<int> { 0,1,2,3 },
            new List<int> { 0,1,2,3 },
            new List<int> { 0,1,3,4 }
        }));
    }
    /// <summary>
    /// Makes a single damage pass through the shared damage behaviour, with character shake, small
    /// horizontal screen shake and acid impact effects, and applies no debuff.
    /// </summary>
    public static void OnCast_BlightBurst(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>
        {
            {OPT_DMG_CHARACTERSHAKE,true},
            {OPT_DMG_SCREENSHAKE,true},
            {OPT_DMG_SHAKETYPE,CameraManager.CameraShakeType.HORIZONTAL_SMALL},
            {OPT_DMG_SFX_ONHIT,"ENEMY_IMPACT_FIRE"},
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_CHARACTER_ACID_IMPACT}

        });
    }

   /// <summary>
   /// Deals the initial hit to targets, then gives each of parentSkill.targets a non-dispelable
   /// debuff whose expiry deals fire damage scaled by that character's missing health.
   /// </summary>
   public static void OnCast_CausticStrike(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
{
    bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
    BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, parentSkill, battleManager, new Dictionary<string, object>
    {
            {OPT_DMG_ISNOTICIBALE,true},
            {OPT_DMG_CHARACTERSHAKE,true},
            {OPT_DMG_SCREENSHAKE,true},
            {OPT_DMG_SHAKETYPE,CameraManager.CameraShakeType.HORIZONTAL_SMALL},
            {OPT_DMG_SFX_ONHIT,"ENEMY_DEBUFF_VENOM"},
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_POISON}

        });
    // Iterates parentSkill.targets, not the targets parameter used for the initial hit.
    foreach (Character target in parentSkill.targets)
    {
        EffectData stackPenaltyTemp = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>
            {
                {OPT_EFF_ISPERMANENT,false},
                {OPT_EFF_TRACKSTACKSTGT,false},
                {OPT_EFF_ISDISPELABLE,false},
                {OPT_EFF_ISTACKABLE,false},
                {OPT_EFF_SFX_EXPIRE,"ENEMY_IMPACT_FIRE"},
                {OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_CHARACTER_MIST_GREEN},
                {OPT_EFF_VFX_EXPIRE,SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_POISON}
            });
        stackPenaltyTemp.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManagerInput)
        {
            // Evaluated when the debuff expires, so HP percentage is read at that moment, not at
            // cast time. Each missing percent adds 5 percent: at 40 percent HP, 60 is missing and
            // the multiplier is 1 + 60 * 0.05 = 4.
            float missingHealthPercentageCurrent = 100 - character.getHPPercentage();
            float damageMultiCurrent = 1 + (missingHealthPercentageCurrent * (5f / 100));
            DamageData damageTemp = new DamageData();
            damageTemp.isBlockable = false;
            damageTemp.isDodgeable = false;
            damageTemp.element = DamageData.DamageElement.Fire;
            // The caster's spell power is also read at expiry. With spell power 50,
            // BaseEffectMulti 2 and multiplier 4, the hit is RoundToInt(400) = 400, unblockable
            // and undodgeable.
            damageTemp.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti * damageMultiCurrent);
            damageTemp.DamageSource = caster;

            character.damage(damageTemp);
        };
        target.AddOngoingEffect(stackPenaltyTemp);

    }
}           

    /// <summary>
    /// Marks each of parentSkill.targets with a dispelable spore debuff whose OnExpire damages the
    /// whole party.
    /// </summary>
    public static void OnCast_DelayedDischarge(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");


        foreach (Character target in parentSkill.targets)
        {
            EffectData poisonTemp = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>
            {
                {OPT_EFF_ISPERMANENT,false},
                {
                    OPT_EFF_TRACKSTACKSTGT,false
                },
                {
                    OPT_EFF_ISDISPELABLE,true
                },
                {OPT_EFF_ISTACKABLE,false},
                {OPT_EFF_SFX_BEGIN,"ENEMY_VENOM_MEDIUM"},
                {OPT_EFF_SFX_EXPIRE,"ENEMY_IMPACT_FIRE"},
                {OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_COMMON_CHARACTER_SPORE_GREEN}
            });
            poisonTemp.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManagerInput)
            {
                // Damage goes to every character in currentCharacters at expiry, not just the
                // marked one, so with three marked targets the party is hit three times. Each hit
                // is RoundToInt(spell power × BaseEffectMulti) and keeps DamageData's default
                // block and dodge settings.
                foreach (Character characterTemp in battleManagerInput.currentCharacters)
                {
                    DamageData damageTemp = new DamageData();
                    damageTemp.element = DamageData.DamageElement.Fire;
                    damageTemp.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                    damageTemp.DamageSource = caster;
                    characterTemp.damage(damageTemp);
                    SpriteManager.SPM.SpawnVFXInterface(characterTemp, SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_POISON);


                }
            };
            target.AddOngoingEffect(poisonTemp);

        }
    }

    /// <summary>
    /// Applies a dispelable debuff to each of parentSkill.targets that stuns the character and adds
    /// 500 to its Rigidbody2D mass for the debuff's duration.
    /// </summary>
    public static void OnCast_Paralyze(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");


        foreach (Character target in parentSkill.targets)
        {
            EffectData paralyzeTemp = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>
            {
                {OPT_EFF_ISPERMANENT,false},
                {
                    OPT_EFF_TRACKSTACKSTGT,false
                },
                {
                    OPT_EFF_ISDISPELABLE,true
                },
                {OPT_EFF_ISTACKABLE,false},
                {OPT_EFF_SFX_BEGIN,"ENEMY_ELECTRIC_ONE"},
                {OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_CHARACTER_MIST_YELLOW}
            });
            paralyzeTemp.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
            {
                character.isStunned = true;
                if (character.characterModel != null && character.characterModel.GetComponent<Rigidbody2D>() != null)
                {
                    // The begin delegate adds 500 mass and the end delegate subtracts the same
                    // amount; both check that the model and its Rigidbody2D exist.
                    character.characterModel.GetComponent<Rigidbody2D>().mass = character.characterModel.GetComponent<Rigidbody2D>().mass + 500;
                }
            };
            paralyzeTemp.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) { 
                character.isStunned = false; 
                if (character.characterModel != null && character.characterModel.GetComponent<Rigidbody2D>() != null)
                {
                    character.characterModel.GetComponent<Rigidbody2D>().mass = character.characterModel.GetComponent<Rigidbody2D>().mass - 500;
                }
            };
            target.AddOngoingEffect(paralyzeTemp);

        }
    }

        /// <summary>
        /// Phase transition for the boss: removes its barrier, clears the welcome phase key, adds a
        /// permanent global resist debuff, summons KETO_CRYSTAL on the left with a barrier, and
        /// gives the caster a damage buff.
        /// </summary>
        public static void OnCast_WelcomeToTheDepth(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        caster.removeAllEffectByKey("BARRIER");

        bossContainer.BossObj.Difficulties[0].context.Remove("KETO_WELCOME_PHASE");

        EffectData welcomeTemp = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>
            {
                {OPT_EFF_ISPERMANENT,true},
                {OPT_EFF_ISDISPELABLE,false},
                {OPT_EFF_ISTACKABLE,false}
            });
        // This one value is subtracted from all five resistances at begin and added back at end,
        // so both sides stay balanced while it is unchanged.
        float WelcomeToTheDepthRes = 20;

        welcomeTemp.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_EIGHT");
            // Iterates battleManagerInput.currentCharacters as it stands at begin time, and
            // OnEndEffect reads the list again at end time, so the restore reaches whoever is
            // present then.
            foreach (Character characterTemp in battleManagerInput.currentCharacters)
            {
                SpriteManager.SPM.SpawnVFXInterface(characterTemp, SpriteManager.SPM.VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE_BLUE, 2);

                    characterTemp.PhysicalResist -= WelcomeToTheDepthRes;
                    characterTemp.FireResist -= WelcomeToTheDepthRes;
                    characterTemp.IceResist -= WelcomeToTheDepthRes;
                    characterTemp.LightningResist -= WelcomeToTheDepthRes;
                    characterTemp.NemesisResist -= WelcomeToTheDepthRes;
            }
        };
        welcomeTemp.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            foreach (Character characterTemp in battleManagerInput.currentCharacters)
            {
                characterTemp.PhysicalResist += WelcomeToTheDepthRes;
                characterTemp.FireResist += WelcomeToTheDepthRes;
                characterTemp.IceResist += WelcomeToTheDepthRes;
                characterTemp.LightningResist += WelcomeToTheDepthRes;
                characterTemp.NemesisResist += WelcomeToTheDepthRes;
            }

        };
        // Added as a global effect on the BattleManager rather than to a character.
        battleManager.addOngoingGlobalEffect(welcomeTemp);

        // Places the crystal in the left slot, then looks its container up by key twice to attach
        // a barrier and the effect from getAbsorbDreadDisabledEffect.
        battleManager.putBossInContainer(BossDataController.BDM.getBossByKey("KETO_CRYSTAL"), Boss.Position.Left, true);

        battleManager.getEnemyContaineByBossKey("KETO_CRYSTAL").BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER")));
        battleManager.getEnemyContaineByBossKey("KETO_CRYSTAL").BossCharacterObj.AddOngoingEffect(BossDataController.getAbsorbDreadDisabledEffect());

        battleManager.StartCoroutine(SpriteManager.SpawnVFX(bossContainer.ModelCreated.transform, BossDataController.BDM.GeneralEnpowerPrefab_PURPLE, 2, null, 0, 0));


        // An inline Skill carries the name, key, icon and duration 99 for getGenericSkillEffect;
        // the five trailing booleans are positional options of that overload.
        EffectData bonusEffect = UtilsManager.getGenericSkillEffect(new Skill() { SkillName = "Sharpened Blade", Key = "SHARPENED_BLADE", Icon = SDM.SharpenedBladeIcon, duration = 99 }, EffectData.EffectType.Buff, true, false, false, false, true);
        bonusEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // damageMulti rises by 1 here and falls by 1 in OnEndEffect, taking a value of 1 to 2
            // and back.
            character.damageMulti++;
        };
        bonusEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.damageMulti--;
        };
        caster.AddOngoingEffect(bonusEffect);
    }

    /// <summary>
    /// For each party character, removes its DREAD stacks and adds them to the caster one stack at
    /// a time.
    /// </summary>
    public static void OnCast_AbsorbFear(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        AudioManager.PlayOneShotAudio("ENEMY_CAST_SHORT_TWO");

        foreach (Character characterTemp in battleManager.currentCharacters)
        {
            SpriteManager.SPM.SpawnVFXInterface(characterTemp, SpriteManager.SPM.VFX_COMMON_DEBUFF_SPINNING_CIRCLE_YELLOW, 1);
            // The count returned by removeEffectByKey sets how many single-stack DREAD effects the
            // caster gains: a return of 3 adds getDreadEffect(1) three times.
            int totalStacks = characterTemp.removeEffectByKey("DREAD", true, 5);
            for (int i = 0; i < totalStacks; i++)
            {
                caster.AddOngoingEffect(BossDataController.BDM.getDreadEffect(1));
            }
        }

    }

    /// <summary>
    /// For each of parentSkill.targets, splits one hit into four quarter-damage ticks 0.09 seconds
    /// apart, then applies the skill's effects to targets with the value 100.
    /// </summary>
    public static void OnCast_AnnihilationStab(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_4");

        foreach (Character target in parentSkill.targets)
        {
            DamageData damageTemp = new DamageData();
            // Flat BaseEffectNumber plus spell power × BaseEffectMulti, truncated to int.
            damageTemp.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            damageTemp.DamageSource = bossContainer.BossCharacterObj;
            damageTemp.element = DamageData.DamageElement.Physical;
            // Integer division: 100 + (int)(50 × 2.5) = 225 becomes 56 per tick, so the four ticks
            // total 224.
            damageTemp.Amount = damageTemp.Amount / 4;
            battleManager.StartCoroutine(target.animateMultiDamageTick(damageTemp, 4, 0.09f, "ENEMY_IMPACT_PUNCH_TWO_SMALL", SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT_SLASH));
        }
        BEHAVIOUR_affectTargetsWithEffects(caster, targets, parentSkill, battleManager, 100f);


    }
    /// <summary>
    /// Consume hook: a non-null consumer receives the stackable debuff from
    /// getAnnihilationStabEffect, built with the original caster.
    /// </summary>
    public static void OnConsume_AnnihilationStab(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getAnnihilationStabEffect(parentSkill, caster));
        }
    }

    /// <summary>
    /// Stackable, dispelable physical damage over time whose tick grows with stacks; it removes
    /// itself once the bearer is at or above 90 percent of max health.
    /// </summary>
    public EffectData getAnnihilationStabEffect(Skill parentSkill, Character caster)
    {

        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object>
            {
                {OPT_EFF_ISPERMANENT,false},
                {OPT_EFF_TRACKSTACKSTGT,false},
                {OPT_EFF_ISDISPELABLE,true},
                {OPT_EFF_ISTACKABLE,true}
            });
        Effect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {

            DamageData damageTemp = new DamageData();
            damageTemp.isBlockable = false;
            damageTemp.isDodgeable = false;
            damageTemp.element = DamageData.DamageElement.Physical;
            // Tick damage scales linearly with stacks: spell power 40, SecondaryEffectMulti 0.5
            // and 3 stacks give RoundToInt(60) = 60. The caster's spell power is read on every
            // tick.
            damageTemp.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.SecondaryEffectMulti * effect.currentStack);

            character.damage(damageTemp);
        };
        Effect.OnHealthChange += delegate (Character character, BattleManager battleManager)
        {
            // Checked on every health change; with maxHealth 1000 the threshold is 900.
            if (character.currentHealth >= (character.maxHealth * 0.9f))
            {
                character.RemoveOngoingEffect(Effect, true, true);
            }
        };

        return Effect;
    }

    /// <summary>
    /// Hits every character in targets for truncated spell power × BaseEffectMulti, unblockable and
    /// undodgeable, heals the caster, then attaches the Dissect effect.
    /// </summary>
    public static void OnCast_Dissect(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");
        AudioManager.PlayOneShotAudio("ENEMY_ICE_SLASH");
        foreach (Character target in targets)
        {
            DamageData damageTemp = new DamageData();
            damageTemp.Amount = (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            damageTemp.DamageSource = bossContainer.BossCharacterObj;
            damageTemp.element = DamageData.DamageElement.Physical;
            damageTemp.isDodgeable = false;
            damageTemp.isBlockable = false;
            SpriteManager.SPM.SpawnVFXInterface(target, SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_ICE, 1);
            int x = target.damage(damageTemp);
            // The heal uses the int returned by target.damage, so it follows the amount that call
            // reports rather than the requested Amount.
            caster.heal(x);
            target.AddOngoingEffect(SDM.getDissectEffect(parentSkill, caster));
        }
    }

}
