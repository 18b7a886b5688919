/*
 * Holds the cast and consume handlers for a set of boss and enemy skills, each taking the caster,
 * the targets, the skill, the battle manager and the boss container. Cast handlers mostly fire an
 * animator trigger and then deal damage, heal, spawn prefabs or call parentSkill.Consume per
 * target. Consume handlers build a debuff EffectData and attach it to the consumer. Those debuffs
 * change character or global stats in OnBeginEffect and undo the same amount in OnEndEffect. Soul
 * handlers read and change the soul count kept by BattleFieldItemManager, and the Static Field
 * pair shares state through battleManager.AllCurrentSkillPrefabs, so its start handler must run
 * before its cast handler.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static BattleManager;
using static CameraManager;
using static EffectData;
using static OtherGameDataController;
using static SpriteManager;
using static UtilsManager;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Heals every boss except the caster, scaling the heal by the soul count and then spending one
    /// soul.
    /// </summary>
    public static void OnCast_ConsumeSoul(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        // The soul count is read before consumeOneSoul runs at the end, so the soul spent by this
        // cast still adds to the bonus.
        int SoulStack = battleManager.BattleFieldItemManager.getNumOfObjectbyKey("SOUL");
        // The base heal is BaseEffectNumber plus the boss's spell power times BaseEffectMulti,
        // with the product cut toward zero by the int cast. For example, 100 + (int)(50 * 0.5) =
        // 125.
        int healValue = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
        // Each soul adds 15 percent. With 3 souls, 125 * 1.45 = 181.25, which rounds to 181. With
        // 0 souls the heal is unchanged.
        healValue = Mathf.RoundToInt(healValue * (1f + (0.15f * SoulStack)));
        
        AudioManager.PlayOneShotAudio("ENEMY_HEAL_ONE");
        
        foreach (EnemyContainer bossCont in battleManager.allEnemiesContainers)
        {
            // Containers whose boss character or boss data is gone are skipped, so defeated or
            // empty slots get no heal and no VFX.
            if (bossCont.BossCharacterObj != null && bossCont.BossObj != null)
            {
                // The caster is excluded by comparing boss keys rather than object references, so
                // any other boss that shares the caster's key is skipped too.
                if (bossCont.BossObj.Key != caster.BossObj.Key)
                {
                    bossCont.BossCharacterObj.heal(healValue, false, true, parentSkill.Key);
                    SpriteManager.SPM.SpawnVFXInterface(bossCont.BossCharacterObj, SpriteManager.SPM.VFX_BOSS_HEAL, 2f);
                }
            }
        }
        
        // One soul is consumed per cast, even when no other boss was healed.
        battleManager.BattleFieldItemManager.consumeOneSoul();
    }
    
    /// <summary>
    /// Plays the summon animation and sound, then spawns a minion through the battle manager. The
    /// targets are not used.
    /// </summary>
    public static void OnCast_SummonFlute(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON");
        
        battleManager.spawnMinion();
        
    }
    /// <summary>
    /// Deals the skill's standard damage through the shared damage behaviour. The optional
    /// parameters only add a character shake and a fire impact VFX and sound on each hit.
    /// </summary>
    public static void OnCast_SoulBlast(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        Dictionary<string, object> optionalParams = new Dictionary<string, object>()
        {
            {OPT_DMG_CHARACTERSHAKE, true },
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_HEAVY_IMPACT_FIRE },
            {OPT_DMG_SFX_ONHIT,"ENEMY_IMPACT_FIRE" },
        };

        BEHAVIOUR_damageTargetBasedOnDamage(caster,targets,parentSkill,battleManager,optionalParams);
    }
    /// <summary>
    /// Damages each entry of parentSkill.targets rather than the targets argument, adding 10
    /// percent per soul without consuming any souls.
    /// </summary>
    public static void OnCast_SoulExplosion(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        // The soul count is read once, so every target in this cast gets the same bonus.
        int SoulStack = battleManager.BattleFieldItemManager.getNumOfObjectbyKey("SOUL");
        AudioManager.PlayOneShotAudio("ENEMY_IMPACT_NEM_MEDIUM");
        
        foreach (Character target in parentSkill.targets)
        {
            SpriteManager.SPM.SpawnVFXInterface(target, SpriteManager.SPM.VFX_COMMON_NEM_IMPACT_SMALL,0.8f);
            
            DamageData dmg = new DamageData();
            // The amount is rebuilt on each pass but depends only on the skill and the boss, so it
            // is the same for every target. For example, 100 + (int)(40 * 1.0) = 140.
            dmg.Amount = parentSkill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            // With 2 souls, 140 * 1.2 = 168. Zero souls leaves 140.
            dmg.Amount = Mathf.RoundToInt(dmg.Amount * (1f + (0.1f * SoulStack)));
            // The boss character, not the caster argument, is recorded as the damage source.
            dmg.DamageSource = bossContainer.BossCharacterObj;
            target.damage(dmg);
        }
    }
    
    /// <summary>
    /// Triggers the second skill animation and hands each skill target to parentSkill.Consume, with
    /// the boss character as caster. What the shackle does is decided by the consume step, not
    /// here.
    /// </summary>
    public static void OnCast_Shackle(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        foreach (Character target in parentSkill.targets)
        {
            parentSkill.Consume(target, bossContainer.BossCharacterObj);
        }
    }
    
    /// <summary>
    /// Same flow as Shackle. The effect itself is built in OnConsume_MindBlast when Consume reaches
    /// each target.
    /// </summary>
    public static void OnCast_MindBlast(Character caster, List<Character> targets, Skill parentSkill,
        BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        foreach (Character target in parentSkill.targets)
        {
            parentSkill.Consume(target, bossContainer.BossCharacterObj);
        }
    }
    
    /// <summary>
    /// Builds a dispelable, non-stacking debuff that slows the healer's cast speed while it lasts
    /// and gives the bosses a soul if it is dispelled.
    /// </summary>
    public static void OnConsume_MindBlast(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        EffectData BlastEffect = getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff,
            new Dictionary<string, object>()

            {
                {OPT_EFF_ISPERMANENT,false},
                {OPT_EFF_TRACKSTACKSTGT,false},
                {OPT_EFF_ISDISPELABLE,true},
                {OPT_EFF_ISTACKABLE,false},
                {OPT_EFF_SFX_BEGIN,"ENEMY_DEBUFF_SIX"},
                {OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE},
            }
        );
        
        
        BlastEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // healerCastSpeedMulti is a static on OtherGameDataController, so this changes a
            // global value, not the consumer. Each active Mind Blast on any character lowers it by
            // BaseEffectMulti, and each must reach its end handler to give the amount back.
            OtherGameDataController.healerCastSpeedMulti = OtherGameDataController.healerCastSpeedMulti - parentSkill.BaseEffectMulti;
        };
        
        BlastEffect.OnEndEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Adds back exactly the amount subtracted at the beginning. The delegate reads
            // parentSkill.BaseEffectMulti again when it runs, so the two steps only match while
            // that value stays the same.
            OtherGameDataController.healerCastSpeedMulti = OtherGameDataController.healerCastSpeedMulti + parentSkill.BaseEffectMulti;
        };
        
        BlastEffect.OnDispelEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Dispelling the debuff adds a soul to the battlefield. That soul then raises later
            // Consume Soul heals and Soul Explosion damage.
            battleManager.BattleFieldItemManager.addSoul();
        };
        
        // The effect is only attached when the consumer is a live Unity object. Otherwise the
        // built effect and its handlers are dropped.
        if (consumer)
        {
            consumer.AddOngoingEffect(BlastEffect, false);
        }
    }
    
    /// <summary>
    /// Deals the skill's standard damage with a small horizontal screen shake, a character shake,
    /// and lightning slash sound and VFX on each hit.
    /// </summary>
    public static void OnCast_Sweep(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        Dictionary<string, object> optionalParams = new Dictionary<string, object>()
        {
            {OPT_DMG_ISNOTICIBALE,true},
            {OPT_DMG_CHARACTERSHAKE, true},
            {OPT_DMG_SCREENSHAKE, true},
            {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
            {OPT_DMG_SFX_ONHIT,"ENEMY_LIGHTNING_SLASH" },
            {OPT_DMG_VFX_ONHIT,SpriteManager.SPM.VFX_COMMON_IMPACT_SLASH_LIGHTNING },
        };

        BEHAVIOUR_damageTargetBasedOnDamage(caster,targets,parentSkill,battleManager,optionalParams);
    }
    
    /// <summary>
    /// Plays a debuff sound once and then applies the torment consume step to each skill target
    /// that is not already dead.
    /// </summary>
    public static void OnCast_Torment(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");
        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FOUR");
        foreach (Character target in parentSkill.targets)
        {
            // Dead targets are skipped so they gain no stat change and cannot later add stress
            // when the effect expires.
            if (!target.isDead)
            {
                parentSkill.Consume(target, bossContainer.BossCharacterObj);
            }
        }
    }
    
    /// <summary>
    /// Builds a dispelable, non-stacking debuff that raises five of the consumer's elemental damage
    /// multipliers and adds battlefield stress when it expires.
    /// </summary>
    public static void OnConsume_Torment(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        EffectData TormentEffect = getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff,
            new Dictionary<string, object>()

            {
                {OPT_EFF_ISPERMANENT,false},
                {OPT_EFF_TRACKSTACKSTGT,false},
                {OPT_EFF_ISDISPELABLE,true},
                {OPT_EFF_ISTACKABLE,false},
                {OPT_EFF_SFX_EXPIRE,"ENEMY_MADNESS"},
                {OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_CHARACTER_MIST_GREEN},
                {OPT_EFF_VFX_EXPIRE,SpriteManager.SPM.VFX_COMMON_CHARACTER_CLOUD_GREEN},
            }
        );
        
        
        TormentEffect.OnExpire += delegate(Character character, EffectData effect, BattleManager battleManagerInput)
        {
            // Expiry adds one stress through the battle manager passed to the handler. The handler
            // for dispelling below is empty, so a dispelled torment adds no stress.
            battleManagerInput.BattleFieldItemManager.addStress(1);
        };
        
        TormentEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // BaseEffectMulti is added to each of the five damage multipliers. For example, a
            // value of 0.25 lifts 1.0 to 1.25 for physical, fire, ice, lightning and nemesis
            // alike.
            character.PhysicalDmgMulti = character.PhysicalDmgMulti + parentSkill.BaseEffectMulti;
            character.FireDmgMulti = character.FireDmgMulti + parentSkill.BaseEffectMulti;
            character.IceDmgMulti = character.IceDmgMulti + parentSkill.BaseEffectMulti;
            character.LightningDmgMulti = character.LightningDmgMulti + parentSkill.BaseEffectMulti;
            character.NemesisDmgMulti = character.NemesisDmgMulti + parentSkill.BaseEffectMulti;
        };
        
        TormentEffect.OnEndEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Subtracts the same BaseEffectMulti from the same five multipliers, so the
            // character's values return to what they were before, provided nothing else reset them
            // meanwhile.
            character.PhysicalDmgMulti = character.PhysicalDmgMulti - parentSkill.BaseEffectMulti;
            character.FireDmgMulti = character.FireDmgMulti - parentSkill.BaseEffectMulti;
            character.IceDmgMulti = character.IceDmgMulti - parentSkill.BaseEffectMulti;
            character.LightningDmgMulti = character.LightningDmgMulti - parentSkill.BaseEffectMulti;
            character.NemesisDmgMulti = character.NemesisDmgMulti - parentSkill.BaseEffectMulti;
        };
        
        TormentEffect.OnDispelEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            
        };
        
        if (consumer)
        {
            consumer.AddOngoingEffect(TormentEffect, false);
        }
    }
    
    /// <summary>
    /// Applies the drench consume step to each skill target, and only then plays the water impact
    /// sound once.
    /// </summary>
    public static void OnCast_Drench(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        foreach (Character target in parentSkill.targets)
        {
            parentSkill.Consume(target, bossContainer.BossCharacterObj);
        }
        AudioManager.PlayOneShotAudio("ENEMY_IMPACT_WATER");
    }
    
    /// <summary>
    /// Builds a permanent, non-dispelable, stackable debuff that raises the consumer's damage
    /// taken.
    /// </summary>
    public static void OnConsume_Drench(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        EffectData DrenchEffect = getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff,
            new Dictionary<string, object>()

            {
                {OPT_EFF_ISPERMANENT,true},
                {OPT_EFF_TRACKSTACKSTGT,false},
                {OPT_EFF_ISDISPELABLE,false},
                {OPT_EFF_ISTACKABLE,true},
                {OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_COMMON_WATER_BUBBLE},
            }
        );
        
        
        DrenchEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Adds BaseEffectMulti to damageTakenPercent on begin. Because the effect can stack,
            // this handler's amount can be added more than once to the same character.
            character.damageTakenPercent = character.damageTakenPercent + parentSkill.BaseEffectMulti;
        };
        
        DrenchEffect.OnEndEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Removes the same amount, so each ended drench undoes exactly its own share of the
            // increase.
            character.damageTakenPercent = character.damageTakenPercent - parentSkill.BaseEffectMulti;
        };
        
        if (consumer)
        {
            consumer.AddOngoingEffect(DrenchEffect, false);
        }
    }

    /// <summary>
    /// Runs at cast start. It spawns a Static Field prefab under the party ground spawn area and
    /// registers it so OnCast_StaticField can find and detonate it later.
    /// </summary>
    public static void OnCastStart_StaticField( 
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        // The field's local x is fixed at -280 inside the spawn area, while its y and z stay as
        // set by the prefab.
        float x_pos = -280f;
        
        GameObject staticFieldObject =
            Instantiate(SDM.StaticFieldPrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea.transform);

        staticFieldObject.transform.localPosition = new Vector3(x_pos, staticFieldObject.transform.localPosition.y,
            staticFieldObject.transform.localPosition.z);
        // The StaticField component gets the caster and skill before the object is added to the
        // list.
        staticFieldObject.GetComponent<StaticField>().caster = caster; 
        staticFieldObject.GetComponent<StaticField>().parentSkill = parentSkill; 
        // Registration here is what lets the cast handler find the field. If the start handler
        // does not run first, the cast finds nothing to detonate.
        battleManager.AllCurrentSkillPrefabs.Add(staticFieldObject);
    }
    
    /// <summary>
    /// Detonates every registered StaticField, turns each one into a global effect, then strips the
    /// caster's barrier and removes the cast flag from the current difficulty's context.
    /// </summary>
    public static void OnCast_StaticField(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        // The list is walked from the end because matching entries are removed inside the loop.
        // Walking forward would shift the next element into the removed slot and skip it.
        for (int i = battleManager.AllCurrentSkillPrefabs.Count-1; i >= 0; i--)
        {
            GameObject zone = battleManager.AllCurrentSkillPrefabs[i];
            // Other skill prefabs in the shared list are left in place. Only objects that carry a
            // StaticField component are detonated and removed.
            if (zone.GetComponent<StaticField>() != null)
            {
                zone.GetComponent<StaticField>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(zone);
                // Each detonated field adds its own global effect built from the skill and that
                // zone, so two fields give two effects.
                battleManager.addOngoingGlobalEffect(BossDataController.getStaticFieldEffect(parentSkill,zone));
            }
        }

        // Every effect keyed "BARRIER" is removed from the caster, with true passed as the second
        // argument.
        caster.removeAllEffectByKey("BARRIER", true);
        // The difficulty is picked by casting the selected difficulty enum to an index into
        // Difficulties. The "CAST_STATIC_FIELD" key is removed from that entry's context.
        bossContainer.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Remove("CAST_STATIC_FIELD");
    }
    
    /// <summary>
    /// Spawns one Ball Lightning object in each target's particle container and hands it the caster
    /// and the skill.
    /// </summary>
    public static void OnCast_BallLightning(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        foreach (Character target in targets)
        {
            GameObject BallLightningObject =
                Instantiate(
                    SDM.BallLightningPrefab, target.characterModel.GetComponent<CharacterManager>().ParticleContainer.transform);

            BallLightningObject.transform.localPosition = new Vector3(BallLightningObject.transform.localPosition.x, BallLightningObject.transform.localPosition.y,
                BallLightningObject.transform.localPosition.z);
            // The object is turned off before the fields are set and back on afterwards. This way
            // any OnEnable logic on the component runs again with caster and skill already
            // assigned.
            BallLightningObject.SetActive(false);
            BallLightningObject.GetComponent<BallLightning>().caster = caster; 
            BallLightningObject.GetComponent<BallLightning>().skill = parentSkill; 
            BallLightningObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stuns every character in currentCharacters for the skill's duration, regardless of the
    /// targets passed in.
    /// </summary>
    public static void OnCast_DemoralizingShout(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        foreach (Character target in battleManager.currentCharacters)
        {
            target.AddOngoingEffect(OtherGameDataController.GDM.getStunnedEffect(parentSkill.duration),false);
        }
    }

    /// <summary>
    /// Heals the enemy with the lowest health percentage by BaseEffectMulti times the caster's
    /// spell power.
    /// </summary>
    public static void OnCast_Mirrored_LesserHeal(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        // The search starts from the first container. If that container has no boss character, the
        // first loop pass replaces it with the container being checked.
        EnemyContainer minHealthContainer = battleManager.allEnemiesContainers[0];
        foreach (EnemyContainer cont in battleManager.allEnemiesContainers)
        {
            if (!minHealthContainer.BossCharacterObj)
            {
                minHealthContainer = cont;
            } 
            else if (cont.BossCharacterObj != null && cont.BossCharacterObj.getHPPercentage() < minHealthContainer.BossCharacterObj.getHPPercentage())
            {
                minHealthContainer = cont;
            }
        }

        // The heal has no flat base. For example, 0.8 * 120 spell power = 96.
        int amount = Mathf.RoundToInt(parentSkill.BaseEffectMulti * caster.getPlayerSpellPowerValue());
        // The chosen boss is added to parentSkill.targets before healing, so the skill keeps a
        // record of whom it healed.
        parentSkill.targets.Add(minHealthContainer.BossCharacterObj);
        minHealthContainer.BossCharacterObj.heal(amount);
    }
    
    /// <summary>
    /// Heals every live boss by the same amount, computed once from BaseEffectMulti and the
    /// caster's spell power, and records each one in the skill's targets.
    /// </summary>
    public static void OnCast_Mirrored_RadiantHeal(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        
        
            int amount = Mathf.RoundToInt(parentSkill.BaseEffectMulti * caster.getPlayerSpellPowerValue());
            foreach (EnemyContainer cont in battleManager.allEnemiesContainers)
            {
                if (cont.BossCharacterObj != null)
                {
                    parentSkill.targets.Add(cont.BossCharacterObj);
                    cont.BossCharacterObj.heal(amount);
                }
                
            }
            // The heal sound plays once after the loop, not once per boss.
            AudioManager.PlayOneShotAudio("CHARACTER_RADIANT_HEAL");
    }
    
    /// <summary>
    /// Gives every live boss its own Light's Faith buff and records each one in
    /// parentSkill.targets.
    /// </summary>
    public static void OnCast_Mirrored_LIGHTS_FAITH_N_B(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        foreach (EnemyContainer cont in battleManager.allEnemiesContainers)
        {
            if (cont.BossCharacterObj != null)
            {
                parentSkill.targets.Add(cont.BossCharacterObj);
                // A fresh effect is built for each boss, so each buff's begin and end handlers act
                // only on the character that holds it.
                cont.BossCharacterObj.AddOngoingEffect(getLightsFaithEffect(parentSkill), false);
            }
            
        }
        
        
    }
    
    /// <summary>
    /// Does the same as the previous handler: every live boss is recorded in the targets and gets a
    /// new Light's Faith buff.
    /// </summary>
    public static void OnCast_Mirrored_LIGHTS_FAITH_I(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManager,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");

        foreach (EnemyContainer cont in battleManager.allEnemiesContainers)
        {
            if (cont.BossCharacterObj != null)
            {

                parentSkill.targets.Add(cont.BossCharacterObj);
                cont.BossCharacterObj.AddOngoingEffect(getLightsFaithEffect(parentSkill), false);
            }
        }
    }

    /// <summary>
    /// Builds a dispelable, non-stacking buff that raises all five elemental resistances by
    /// BaseEffectMulti scaled to percentage points.
    /// </summary>
    public static EffectData getLightsFaithEffect(Skill parentSkill)
    {
        EffectData LightsFaith = getGenericSkillEffect(parentSkill, EffectData.EffectType.Buff,
            new Dictionary<string, object>()

            {
                {OPT_EFF_ISPERMANENT,false},
                {OPT_EFF_TRACKSTACKSTGT,false},
                {OPT_EFF_ISDISPELABLE,true},
                {OPT_EFF_ISTACKABLE,false},
                {OPT_EFF_SFX_BEGIN,"ENEMY_BUFF_SHIELD_TWO"},
            }
        );
            
            
        LightsFaith.OnBeginEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The multiplier is scaled by 100, so 0.2 adds 20 to each resistance.
            character.PhysicalResist = character.PhysicalResist + parentSkill.BaseEffectMulti * 100f;
            character.FireResist = character.FireResist + parentSkill.BaseEffectMulti * 100f;
            character.IceResist = character.IceResist + parentSkill.BaseEffectMulti * 100f;
            character.LightningResist = character.LightningResist + parentSkill.BaseEffectMulti * 100f;
            character.NemesisResist = character.NemesisResist + parentSkill.BaseEffectMulti * 100f;
        };
        
        LightsFaith.OnEndEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Takes off the same 100-scaled amount from the same five resistances, undoing the
            // begin step.
            character.PhysicalResist = character.PhysicalResist - parentSkill.BaseEffectMulti * 100f;
            character.FireResist = character.FireResist - parentSkill.BaseEffectMulti * 100f;
            character.IceResist = character.IceResist - parentSkill.BaseEffectMulti * 100f;
            character.LightningResist = character.LightningResist - parentSkill.BaseEffectMulti * 100f;
            character.NemesisResist = character.NemesisResist - parentSkill.BaseEffectMulti * 100f;
        };

        return LightsFaith;
    }
    
    
        /// <summary>
        /// Deals unblockable, undodgeable lightning damage to each skill target and applies a
        /// damage-lowering debuff. Both are changed by the current level's enemy artifacts.
        /// </summary>
        public static void OnCast_Mirrored_MIRRORED_SMITE(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManagerInput,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        
        //Check Level's Enemy Artifacts
        bool hasThunderTorrent = false;
        if (LevelDataController.LDM.CurrentLevel != null)
        {
            foreach (ArtifactSaveInfo artifact in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
            {
                if (artifact.ArtifactKey == "LIGHTNING_APPRENTICE")
                {
                    // A Lightning Apprentice global effect is added for each matching artifact
                    // entry on every cast, before damage is worked out. The stack count read below
                    // already includes the stack added by this cast.
                    battleManagerInput.addOngoingGlobalEffect(getEnemyLightningApprenticeEffect());
                }
                else if (artifact.ArtifactKey == "THUNDER_TORRENT")
                {
                    // Thunder Torrent only sets a flag. It is checked later for the damage cut and
                    // captured by the debuff handlers.
                    hasThunderTorrent = true;
                }
            }
            
        }
        foreach(Character target in parentSkill.targets)
        {
            //Damage
            DamageData dmgData = new DamageData();
            dmgData.element = DamageData.DamageElement.Lightning;
            dmgData.isBlockable = false;
            dmgData.isDodgeable = false;
            // The spell power part is rounded, not cut off, unlike the soul handlers. For example,
            // 50 + RoundToInt(33 * 1.5) = 50 + 50 = 100, since 49.5 rounds to the even 50.
            dmgData.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            
            //Lightning Apprentice damage bonus
            int numOfApprenticeStacks= battleManagerInput.getNumOfStacksByEffectKey("LIGHTNING_APPRENTICE_ENEMY");
            if (numOfApprenticeStacks > 0)
            {
                // Each stack adds LightningApprenticeDmg as a fraction. With 2 stacks and a value
                // of 0.1, the factor is 1.2, so 100 becomes 120.
                float percentInc = 1 + (numOfApprenticeStacks * ArtifactDataController.LightningApprenticeDmg);
                dmgData.Amount = Mathf.RoundToInt(percentInc * dmgData.Amount);
            }
            
            //Thunder Torrent
            if (hasThunderTorrent)
            {
                // The penalty is treated as a percentage. A penalty of 20 multiplies the amount by
                // 0.8, so 120 becomes 96.
                dmgData.Amount = Mathf.RoundToInt((100f - ArtifactDataController.ThunderTorrentSmitePenalty) / 100f * dmgData.Amount);
            }
                
            target.damage(dmgData);
            
            //Add damage debuff
            EffectData smitedDebuff = getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff,
                new Dictionary<string, object>()

                {
                    {OPT_EFF_ISPERMANENT,false},
                    {OPT_EFF_TRACKSTACKSTGT,false},
                    {OPT_EFF_ISDISPELABLE,true},
                    {OPT_EFF_ISTACKABLE,false},
                    {OPT_EFF_SFX_BEGIN,"CHARACTER_SMITE"},
                }
            );
            
            
            // Each target gets its own debuff object. The handlers capture hasThunderTorrent as it
            // was at cast time, so begin and end always agree on whether the lightning damage
            // taken is changed.
            smitedDebuff.OnBeginEffect += delegate(Character characterInput, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                // Smite lowers all five damage multipliers, the reverse of Torment, which raises
                // them.
                characterInput.PhysicalDmgMulti -= parentSkill.BaseEffectMulti;
                characterInput.FireDmgMulti -= parentSkill.BaseEffectMulti;
                characterInput.IceDmgMulti -= parentSkill.BaseEffectMulti;
                characterInput.LightningDmgMulti -= parentSkill.BaseEffectMulti;
                characterInput.NemesisDmgMulti -= parentSkill.BaseEffectMulti;
                if (hasThunderTorrent)
                {
                    // ThunderTorrentSmiteLightningDmgPercent is divided by 100, so a value of 15
                    // adds 0.15 to LightningDmgTaken.
                    characterInput.LightningDmgTaken += ArtifactDataController.ThunderTorrentSmiteLightningDmgPercent / 100f;
                }                    
                
            };
            
            smitedDebuff.OnEndEffect += delegate(Character characterInput, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                // Adds back exactly what the begin handler subtracted, including the Thunder
                // Torrent part when that flag was set.
                characterInput.PhysicalDmgMulti += parentSkill.BaseEffectMulti;
                characterInput.FireDmgMulti += parentSkill.BaseEffectMulti;
                characterInput.IceDmgMulti += parentSkill.BaseEffectMulti;
                characterInput.LightningDmgMulti += parentSkill.BaseEffectMulti;
                characterInput.NemesisDmgMulti += parentSkill.BaseEffectMulti;
                if (hasThunderTorrent)
                {
                    characterInput.LightningDmgTaken -= ArtifactDataController.ThunderTorrentSmiteLightningDmgPercent / 100f;
                }     
            };
            
            target.AddOngoingEffect(smitedDebuff,false);
        }
    }
    
    /// <summary>
    /// Builds a global, stackable, non-dispelable debuff keyed "LIGHTNING_APPRENTICE_ENEMY". It
    /// times itself out and removes every global effect with that key.
    /// </summary>
    public static EffectData getEnemyLightningApprenticeEffect()
    {
        EffectData effectData = new EffectData();
        // A Skill is built here only to carry the name, key and icon the effect system reads from
        // ParentSkill. The smite handler counts stacks by this key.
        Skill DummySkill = new Skill();
        DummySkill.SkillName = "Lightning Apprentice";
        DummySkill.Key = "LIGHTNING_APPRENTICE_ENEMY";
        DummySkill.Icon = ArtifactDataController.ADM.LightningApprenticeIcon;
        effectData.ParentSkill = DummySkill;
        effectData.isDispelable = false;
        effectData.isStackable = true;
        effectData.maxStackSize = ArtifactDataController.LightningApprenticeStacksize;
                
        effectData.type = EffectData.EffectType.Debuff;
        effectData.EffectIcon = DummySkill.Icon;
                
        float MaxDuration = ArtifactDataController.LightningApprenticeDuration;
        // The remaining time lives in a closure variable shared by this effect's OnUpdate handler,
        // so each built effect counts down on its own.
        float duration = MaxDuration;
        
        effectData.OnUpdate += delegate( Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // deltaTime is taken from the remaining time on every update.
            duration -= deltaTime;
                    
            if (statusIcon)
            {
                Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject
                    .GetComponent<Image>();
                // The overlay fills as time runs out: |duration/Max - 1| is 0 at the start. With 5
                // of 10 seconds left it is 0.5, and at 0 seconds it reaches 1.
                image.fillAmount = Mathf.Abs((duration / MaxDuration) - 1);
            }
                    
            // When time runs out, every global effect with this key is removed at once, not just
            // this one.
            if (duration <= 0)
            {
                battleManager.removeAllGlobalEffectByKey(DummySkill.Key);
            }
        };
               
        // The begin and end handlers are empty. The effect acts only through its stack count,
        // which the smite damage reads.
        effectData.OnBeginEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        effectData.OnEndEffect += delegate(Character character, List<EnemyContainer> enemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };

        return effectData;
    }
    
        
    /// <summary>
    /// Deals the skill's standard damage through the shared behaviour, made unblockable and
    /// undodgeable, with screen and character shake and a sound on each hit.
    /// </summary>
    public static void OnCast_MIRRORED_CHAOS_STRIKE(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManagerInput,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        Dictionary<string, object> optionalParams = new Dictionary<string, object>()
        {
            {OPT_DMG_ISNOTICIBALE,true},
            {OPT_DMG_CHARACTERSHAKE, true},
            {OPT_DMG_SCREENSHAKE, true},
            {OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
            {OPT_DMG_ISBLOCKABLE,false},
            {OPT_DMG_ISDOGEABLE,false},
            {OPT_DMG_SFX_ONHIT,"CHARACTER_CHAOS_STRIKE" },
        };

        BEHAVIOUR_damageTargetBasedOnDamage(caster,targets,parentSkill,battleManagerInput,optionalParams);
    }
    
    /// <summary>
    /// Plays the skill animation and passes everything to the shared effect-applying behaviour,
    /// together with the fixed argument 100f.
    /// </summary>
    public static void OnCast_CULL_THE_WEAK(
        Character caster,
        List<Character> targets,
        Skill parentSkill,
        BattleManager battleManagerInput,
        EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill");
        BEHAVIOUR_affectTargetsWithEffects(caster,targets,parentSkill,battleManagerInput,100f);
    }
}
