/*
 * Builds boss-fight effects and boss event handlers for several encounters. Each effect factory
 * fills a Skill, passes it to UtilsManager.getGenericSkillEffect and attaches delegates. Those
 * delegates change character damage-taken multipliers, spawn or remove battlefield objects, or
 * force party deaths. The per-boss OnPreEngage/OnHealthChange handlers keep fight phase as string
 * flags in a boss difficulty's context list, and they re-add a barrier effect when a health
 * threshold is crossed. The Stone Golem handlers and the Target Dummy tick share per-role DPS/HPS
 * accumulators on battleManager.TrainingDummyUIController: the handlers add to them, and each tick
 * saves them as samples and then zeroes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public partial class BossDataController : MonoBehaviour
{
    /// <summary>
    /// Permanent, non-dispellable, stackable debuff that raises a character's IceDmgTaken by 0.2
    /// per stack. Any hit tagged with the SUN_RAY skill key removes all of it.
    /// </summary>
    public static EffectData getStiffenEffect()
    {
        Skill skill = new Skill
        {
            SkillName = "Stiffen",
            Key = "STIFFEN",
            useImgResourcePath = true,
            Description = string.Format("Ice damage taken increased heavily. Can be completely removed by taking damage from Sun Ray")
        };

        EffectData.EffectType effectType = EffectData.EffectType.Debuff;
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, true);
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, effectType, options);
        
        // Takes back the old stack contribution before adding the new one, so IceDmgTaken always
        // carries exactly 0.2 × currentStack from this effect. Example: going from 2 to 3 stacks
        // subtracts 0.4 and adds 0.6, a net +0.2, which leaves the total bonus at 0.6.
        Effect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            character.IceDmgTaken -= 0.2f * oldNumOfStacks;
            character.IceDmgTaken += 0.2f * effect.currentStack;
        };
        Effect.OnCharacterPostTakeDamage += delegate (Character character, DamageData damageData, BattleManager battleManager)
        {
            // Only damage whose associatedSkillKey is exactly "SUN_RAY" clears the debuff. Every
            // other hit leaves it alone and passes damageData through unchanged.
            if (damageData.associatedSkillKey == "SUN_RAY")
            {
                // Removes by the parent skill key, so every Stiffen instance on the character
                // goes, not only this one.
                character.removeAllEffectByKey(Effect.ParentSkill.Key);
            }
            return damageData;
        };
        return Effect;
    }

    /// <summary>
    /// For each container whose boss key is ARNEY, appends "SUN_RAY" to the context of the
    /// difficulty chosen in LevelDataController. The list is not cleared first, so every call adds
    /// one more entry.
    /// </summary>
    public static void OnPreEngage_Arney(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer container in battlemanager.allEnemiesContainers)
        {
            if (container.BossObj != null && container.BossObj.Key == "ARNEY")
            {
                // Unlike the Keto and Bragon handlers, this indexes Difficulties by the currently
                // selected difficulty rather than by slot 0.
                container.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Add("SUN_RAY");
            }
        }
    }

    public static void OnPreEngage_Brney(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {

    }

    /// <summary>
    /// Neutral, permanent stance effect that cannot be stacked or dispelled. While it is active,
    /// the character takes 0.5 less fire damage multiplier and 0.3 more ice damage multiplier.
    /// </summary>
    public EffectData getFireWalkerEffect()
    {
        Skill skill = new Skill
        {
            SkillName = "Fire Walker",
            Key = "FIRE_WALKER",
            duration = 99f,
            Icon = OtherGameDataController.GDM.fireElementTexture
        };
        EffectData.EffectType effectType = EffectData.EffectType.Neutral;
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_DEFENSE");
        options.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_SHIELD_RED);
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, effectType, options);

        // ICE_WALKER is removed before this stance's own modifiers are applied, so the two stances
        // never hold their adjustments at the same time on one character.
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            //remove ice walker and cancel out fire dmg taken increase
            character.removeAllEffectByKey("ICE_WALKER");

            character.FireDmgTaken -= 0.5f;
            character.IceDmgTaken += 0.3f;
        };
        // Reverses the begin handler by the same amounts, so the multipliers return to their
        // earlier values once the effect ends.
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.FireDmgTaken += 0.5f;
            character.IceDmgTaken -= 0.3f;
        };
        return Effect;
    }

    /// <summary>
    /// Mirror image of Fire Walker: lowers IceDmgTaken by 0.5 and raises FireDmgTaken by 0.3, and
    /// it replaces any active FIRE_WALKER.
    /// </summary>
    public EffectData getIceWalkerEffect()
    {
        Skill skill = new Skill
        {
            SkillName = "Ice Walker",
            Key = "ICE_WALKER",
            duration = 99f,
            Icon = OtherGameDataController.GDM.iceElementTexture
        };

        EffectData.EffectType effectType = EffectData.EffectType.Neutral;
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_DEFENSE");
        options.Add(UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_SHIELD_BLUE);
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, effectType, options);

        // FIRE_WALKER is removed first, then the ice-favouring modifiers are applied. The order
        // matches getFireWalkerEffect.
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            //remove fire walker and cancel out ice dmg taken increase
            character.removeAllEffectByKey("FIRE_WALKER");

            character.IceDmgTaken -= 0.5f;
            character.FireDmgTaken += 0.3f;
        };
        // Undoes the begin handler exactly: +0.5 ice and −0.3 fire.
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.IceDmgTaken += 0.5f;
            character.FireDmgTaken -= 0.3f;
        };
        return Effect;
    }

    /// <summary>
    /// Environment debuff that lasts 25 and is not permanent. When it expires, it tears down the
    /// current rune zones, spawns three new ones in a shuffled order and installs a fresh copy of
    /// itself as a global effect. The chamber therefore keeps cycling for as long as expiry keeps
    /// happening.
    /// </summary>
    public static EffectData getRuneChamberEffect()
    {
        Skill skill = new Skill
        {
            SkillName = "Rune Zones",
            Key = "RUNE_CHAMBER",
            duration = 25,
            useImgResourcePath = true,
            Description = string.Format("3 rune zones have been summoned, standing on each one will debuff all party members differently. Rune zones will switch positions every few seconds")
        };

        EffectData.EffectType effectType = EffectData.EffectType.Debuff;
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, effectType, options);
        // The "[s]" lines replace the single Description string in the effect's displayed text.
        Effect.descriptionOverride = new List<string>() { 
                                                            "[s]3 rune zones have been summoned", 
                                                            "[s]standing on each one will debuff all party members differently", 
                                                            "[s]Rune zones will switch positions every few seconds" };
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        // Runs when the effect expires. Both the cleanup and the respawn happen inside this
        // handler, so each expiry swaps one set of zones for the next.
        Effect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            //remove all rune zone
            for (int i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; --i)
            {
                // The loop walks backwards because entries are removed from AllCurrentSkillPrefabs
                // while iterating. Going backwards keeps the not-yet-visited indices valid.
                GameObject skillPrefab = battleManager.AllCurrentSkillPrefabs[i];
                if (skillPrefab.GetComponent<RuneZone>() != null)
                {
                    battleManager.AllCurrentSkillPrefabs.Remove(skillPrefab);
                    skillPrefab.GetComponent<RuneZone>().remove();
                }
            }

            //shuffle the rune type order
            List<RuneZone.RuneType> runeOrder = new List<RuneZone.RuneType>();
            // Each of the three rune types appears exactly once per cycle; only their order
            // changes.
            runeOrder.Add(RuneZone.RuneType.Brittle);
            runeOrder.Add(RuneZone.RuneType.Sloth);
            runeOrder.Add(RuneZone.RuneType.Limp);
            // Shuffle is an extension method on List that reorders runeOrder in place, so each
            // cycle puts the types in different slots.
            runeOrder.Shuffle();

            // Recursive call that builds a fresh chamber effect for the next cycle. The new zones
            // are registered as its VFXs.
            EffectData nextRuneChamber = getRuneChamberEffect();
            //spawn 3 runes
            for (int i = 0; i < runeOrder.Count; ++i)
            {
                // Zones are parented to the party ground spawn area and kept inactive until their
                // type and position are set.
                GameObject runeZoneObj = UnityEngine.Object.Instantiate(SkillDataController.SDM.RuneZonePrefab, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
                runeZoneObj.SetActive(false);

                runeZoneObj.GetComponent<RuneZone>().type = runeOrder[i];

                // Slots are fixed positions: index 0 is x = −380, index 1 is x = 0 and index 2 is
                // x = −190. Only the rune type in each slot changes between cycles; y and z keep
                // the prefab's local values.
                float xPos = -380;
                if (i == 1)
                    xPos = 0;
                if (i == 2)
                    xPos = -190;

                runeZoneObj.transform.localPosition = new Vector3(xPos, runeZoneObj.transform.localPosition.y, runeZoneObj.transform.localPosition.z);
                // Registering the zone in AllCurrentSkillPrefabs is what lets the next expiry find
                // and remove it.
                battleManager.AllCurrentSkillPrefabs.Add(runeZoneObj);
                runeZoneObj.SetActive(true);
                nextRuneChamber.VFXs.Add(runeZoneObj);
            }
            // The new chamber is only added after all three zones exist and are attached to its
            // VFXs.
            battleManager.addOngoingGlobalEffect(nextRuneChamber);
        };
        return Effect;
    }

    /// <summary>
    /// Stackable debuff that starts at initialStack stacks. It cuts incoming damage by 2% per stack
    /// and kills a party member, but not an enemy, once the stacks reach 25.
    /// </summary>
    public EffectData getDreadEffect(int initialStack = 1)
    {
        EffectData DreadEffect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Dread",
            Key = "DREAD",
            Icon = BossDataController.BDM.DreadIcon,
            Description = "Shivering in fear, taking more careful actions\nReduces all damage taken by 2% per stack\n\nWill instantly die if reaches 25 stacks"
        }, EffectData.EffectType.Debuff, true, true, false, true, true, initialStack);

        // Damage handling goes through the static OnPretakeDamageRef_Dread, which reads the live
        // currentStack on every hit.
        DreadEffect.OnCharacterPreDamage += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
        {
            return OnPretakeDamageRef_Dread(character, effect, damageData, battleManager);
        };
        DreadEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            // The threshold check runs on every stack change, so any change that leaves a party
            // member at 25 or more stacks kills them at once.
            if (effect.currentStack >= 25 && !character.isEnemy)
            {
                // PlayerDie is called first, and then health is forced to 0.
                character.PlayerDie();
                character.currentHealth = 0;
            }
        };
        return DreadEffect;
    }

    /// <summary>
    /// Scales damage by (1 − 0.02 × currentStack) and rounds to the nearest int. Example: 10 stacks
    /// and a 150 hit give 150 × 0.8 = 120; at 24 stacks the same hit gives round(150 × 0.52) = 78.
    /// </summary>
    public static DamageData OnPretakeDamageRef_Dread(Character character, EffectData effect, DamageData damageData, BattleManager battleManager)
    {
        damageData.Amount = Mathf.RoundToInt(damageData.Amount * (1 - (effect.currentStack * 0.02f)));
        return damageData;
    }

    /// <summary>
    /// Sets up the Keto fight. It adds a global Puppet of Fear effect that gives every party member
    /// 5 Dread stacks at the start and one more Dread application every 3 seconds. It then resets
    /// each boss's slot-0 context, gives each boss a barrier and marks the welcome phase.
    /// </summary>
    public static void OnPreEngage_Keto(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        //apply unavoidable dread effect on character 
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Puppet of Fear",
            Key = "PUPPET_OF_FEAR",
            Icon = BossDataController.BDM.DreadIcon,
        }, EffectData.EffectType.Debuff, true, true, false, false, true, 1);

        // On begin, every character in currentCharacters gets a Dread effect built with 5 initial
        // stacks.
        Effect.OnBeginEffect += delegate (Character characterInput, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            foreach (Character partyCharacter in currentCharacters)
            {
                partyCharacter.AddOngoingEffect(BossDataController.BDM.getDreadEffect(5));
            }
        };

        // Countdown captured by the OnUpdate closure below. It belongs to this single Puppet of
        // Fear instance and is not shared.
        float durationTillDread = 3;
        Effect.OnUpdate += delegate (Character characterInput, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // deltaTime is subtracted each update. When the countdown reaches zero or below, it is
            // reset to a full 3 and not carried over, so any overshoot past zero is dropped.
            durationTillDread = durationTillDread - deltaTime;

            if (durationTillDread <= 0)
            {
                // This uses battleManager.currentCharacters at tick time rather than the list
                // given at begin, so the current party members are the ones hit.
                foreach (Character partyCharacter in battleManager.currentCharacters)
                {
                    partyCharacter.AddOngoingEffect(BossDataController.BDM.getDreadEffect(1));
                }
                durationTillDread = 3;
            }
        };
        // The effect is global and attached to the battle manager, not to the character passed in.
        battlemanager.addOngoingGlobalEffect(Effect);

        //clear the context in case the level has been entered before
        foreach (EnemyContainer container in battlemanager.allEnemiesContainers)
        {
            if (container.BossObj != null)
            {
                // Clearing slot 0 first stops phase flags left over from an earlier attempt at the
                // level from skipping phases.
                container.BossObj.Difficulties[0].context.Clear();
                container.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER", false), null));
                // Flag read elsewhere to drive the welcome phase. Phase logic here relies only on
                // slot 0 of Difficulties.
                container.BossObj.Difficulties[0].context.Add("KETO_WELCOME_PHASE");
            }
        }
    }

    /// <summary>
    /// Starts Keto's second phase the first time its health falls to 30% or below. It clamps health
    /// back up to exactly 30%, adds a barrier and records the phase flag so this does not run
    /// again.
    /// </summary>
    public static void OnHealthChange_Keto(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Percentage is on a 0–100 scale here, unlike Bragon's, which is a fraction. Example: 250
        // of 1000 gives 25.
        float healthPercentage = ((float)character.currentHealth / (float)character.maxHealth) * 100;

        EnemyContainer container = battlemanager.getEnemyContaineByBossKey("KETO");
        List<string> context = container.BossObj.Difficulties[0].context;

        // The two flag checks stop re-entry once the phase has started, and also once a flag named
        // "CASTED" has been recorded.
        if (healthPercentage <= 30 && !container.BossObj.Difficulties[0].context.Contains("PUPPET_MASTER_AWAKEN_CASTED") && !container.BossObj.Difficulties[0].context.Contains("PUPPET_MASTER_AWAKEN_PHASE"))
        {
            //Enter Phase 2
            container.BossCharacterObj.currentHealth = Mathf.RoundToInt(container.BossCharacterObj.maxHealth * 0.3f);
            // Health is clamped on the container's boss character, not on the character parameter.
            // Example: max 1000, dropped to 250, is set back to 300.
            container.BossObj.Difficulties[0].context.Add("PUPPET_MASTER_AWAKEN_PHASE");
            container.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER", false), null));
        }

    }

    public static void OnCast_KetoCrystal(Character self, Character caster, List<Character> targets, Skill skill, BattleManager battleManager)
    {
    }

    /// <summary>
    /// Buff whose dispel handler swaps it for the Disabled variant. It also removes
    /// ABSORB_FEAR_ENABLED from the owner's boss context, so dispelling it turns the absorb flag
    /// off.
    /// </summary>
    public static EffectData getAbsorbDreadEffect()
    {
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Absorbing Dread",
            Key = "ABSORBING_FEAR",
            Icon = SkillDataController.SDM.AbsorbFearIcon
        }, EffectData.EffectType.Buff, true, true, true);


        Effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerCrystal, EffectData effect)
        {
            // Requires character.BossObj to be set, so this buff is only meant for boss
            // characters.
            character.BossObj.Difficulties[0].context.Remove("ABSORB_FEAR_ENABLED");

            // Every ABSORBING_FEAR instance is removed before the Disabled effect is added, so at
            // most one state is applied by this swap.
            character.removeAllEffectByKey("ABSORBING_FEAR");
            character.AddOngoingEffect(BossDataController.getAbsorbDreadDisabledEffect());
        };

        return Effect;
    }

    /// <summary>
    /// Counterpart of getAbsorbDreadEffect: dispelling it adds ABSORB_FEAR_ENABLED back to the boss
    /// context and puts the Absorbing Dread buff back. The two effects toggle between each other on
    /// each dispel.
    /// </summary>
    public static EffectData getAbsorbDreadDisabledEffect()
    {
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Absorbing Dread Disabled",
            Key = "ABSORBING_FEAR_DISABLED",
            Icon = BossDataController.BDM.AbsorbingFearDisabledIcon
        }, EffectData.EffectType.Buff, true, true, true);


        Effect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerCrystal, EffectData effect)
        {
            // List.Add puts the flag back without checking for duplicates. The other dispel
            // handler's Remove takes away only one occurrence.
            character.BossObj.Difficulties[0].context.Add("ABSORB_FEAR_ENABLED");

            character.removeAllEffectByKey("ABSORBING_FEAR_DISABLED");
            character.AddOngoingEffect(BossDataController.getAbsorbDreadEffect());
        };

        return Effect;
    }

    /// <summary>
    /// Puts the Target Dummy effect on every container that has a boss character. Containers
    /// without one are skipped.
    /// </summary>
    public static void OnPreEngage_StoneGolem(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer container in battlemanager.allEnemiesContainers)
        {
            if(container.BossCharacterObj != null)
            {
                container.BossCharacterObj.AddOngoingEffect(BossDataController.getTargetDummyEffect());
            }
        }
    }

    /// <summary>
    /// Buff whose tick turns the per-role DPS/HPS accumulators into rolling sample lists. The
    /// damage and heal handlers below fill those accumulators between ticks.
    /// </summary>
    public static EffectData getTargetDummyEffect()
    {
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Target Dummy",
            Key = "TARGET_DUMMY",
            Icon = BossDataController.BDM.StoneGolemnIcon,
            Description = string.Format("Stone Golem will recover all damage taken and display DPS/HPS information")
        }, EffectData.EffectType.Buff,true, false, false,false, true, 1, -1);

        Effect.OnTick += delegate (Character characterInput, EffectData effect, BattleManager battleManager)
        {
            // Each list works as a sliding window: push the current value, then drop the oldest
            // entry at index 0 once the count goes past MAX_SAMPLE_SIZE. The count therefore never
            // stays above that size.
            battleManager.TrainingDummyUIController.previousTankDPSSamples.Add(battleManager.TrainingDummyUIController.currentTankDPS);
            if (battleManager.TrainingDummyUIController.previousTankDPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousTankDPSSamples.RemoveAt(0);
            }
            battleManager.TrainingDummyUIController.previousBerzerkerDPSSamples.Add(battleManager.TrainingDummyUIController.currentBerzerkerDPS);
            if (battleManager.TrainingDummyUIController.previousBerzerkerDPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousBerzerkerDPSSamples.RemoveAt(0);
            }
            battleManager.TrainingDummyUIController.previousRangerDPSSamples.Add(battleManager.TrainingDummyUIController.currentRangerDPS);
            if (battleManager.TrainingDummyUIController.previousRangerDPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousRangerDPSSamples.RemoveAt(0);
            }
            battleManager.TrainingDummyUIController.previousHealerDPSSamples.Add(battleManager.TrainingDummyUIController.currentHealerDPS);
            if (battleManager.TrainingDummyUIController.previousHealerDPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousHealerDPSSamples.RemoveAt(0);
            }
            // Damage with no source has an "Other" DPS bucket, but there is no matching Other HPS
            // list or reset in this tick.
            battleManager.TrainingDummyUIController.previousOtherDPSSamples.Add(battleManager.TrainingDummyUIController.currentOtherDPS);
            if (battleManager.TrainingDummyUIController.previousOtherDPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousOtherDPSSamples.RemoveAt(0);
            }

            battleManager.TrainingDummyUIController.previousTankHPSSamples.Add(battleManager.TrainingDummyUIController.currentTankHPS);
            if (battleManager.TrainingDummyUIController.previousTankHPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousTankHPSSamples.RemoveAt(0);
            }
            battleManager.TrainingDummyUIController.previousBerzerkerHPSSamples.Add(battleManager.TrainingDummyUIController.currentBerzerkerHPS);
            if (battleManager.TrainingDummyUIController.previousBerzerkerHPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousBerzerkerHPSSamples.RemoveAt(0);
            }
            battleManager.TrainingDummyUIController.previousRangerHPSSamples.Add(battleManager.TrainingDummyUIController.currentRangerHPS);
            if (battleManager.TrainingDummyUIController.previousRangerHPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousRangerHPSSamples.RemoveAt(0);
            }
            battleManager.TrainingDummyUIController.previousHealerHPSSamples.Add(battleManager.TrainingDummyUIController.currentHealerHPS);
            if (battleManager.TrainingDummyUIController.previousHealerHPSSamples.Count > TrainingDummyUIController.MAX_SAMPLE_SIZE)
            {
                battleManager.TrainingDummyUIController.previousHealerHPSSamples.RemoveAt(0);
            }

            // The accumulators are zeroed only after they are saved, so each sample holds exactly
            // what was gathered since the previous tick.
            battleManager.TrainingDummyUIController.currentTankDPS = 0;
            battleManager.TrainingDummyUIController.currentBerzerkerDPS = 0;
            battleManager.TrainingDummyUIController.currentRangerDPS = 0;
            battleManager.TrainingDummyUIController.currentHealerDPS = 0;
            battleManager.TrainingDummyUIController.currentOtherDPS = 0;

            battleManager.TrainingDummyUIController.currentTankHPS = 0;
            battleManager.TrainingDummyUIController.currentBerzerkerHPS = 0;
            battleManager.TrainingDummyUIController.currentRangerHPS = 0;
            battleManager.TrainingDummyUIController.currentHealerHPS = 0;
        };
        return Effect;
    }

    /// <summary>
    /// Credits each hit on the dummy to the attacker's role, and then restores the dummy to full
    /// health, so damage never lowers it for good.
    /// </summary>
    public static void OnPostTakeDamage_StoneGolem(Character character, DamageData damageData, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // A null DamageSource is counted as Other, which the existing comment ties to runes.
        if(damageData.DamageSource == null) //from runes
        {
            battlemanager.TrainingDummyUIController.currentOtherDPS += damageData.Amount;
        }
        else
        {
            // Sources whose characterType is none of the four listed roles are not counted
            // anywhere.
            if (damageData.DamageSource.characterType == OtherGameDataController.CharacterType.Tank)
            {
                battlemanager.TrainingDummyUIController.currentTankDPS += damageData.Amount;
            }
            else if (damageData.DamageSource.characterType == OtherGameDataController.CharacterType.Berzerker)
            {
                battlemanager.TrainingDummyUIController.currentBerzerkerDPS += damageData.Amount;
            }
            else if (damageData.DamageSource.characterType == OtherGameDataController.CharacterType.Ranger)
            {
                battlemanager.TrainingDummyUIController.currentRangerDPS += damageData.Amount;
            }
            else if (damageData.DamageSource.characterType == OtherGameDataController.CharacterType.Healer)
            {
                battlemanager.TrainingDummyUIController.currentHealerDPS += damageData.Amount;
            }
        }
        // Runs after the crediting and whatever the damage was, which keeps the dummy alive.
        character.currentHealth = character.maxHealth;
    }

    /// <summary>
    /// Adds the healed amount to the HPS bucket of the passed character's type. Types outside the
    /// four roles are ignored.
    /// </summary>
    public static void OnPostPartyCharacterHeal_StoneGolem(Character character, int amount, BattleManager battlemanager)
    {
        if (character.characterType == OtherGameDataController.CharacterType.Tank)
        {
            battlemanager.TrainingDummyUIController.currentTankHPS += amount;
        }
        else if (character.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            battlemanager.TrainingDummyUIController.currentBerzerkerHPS += amount;
        }
        else if (character.characterType == OtherGameDataController.CharacterType.Ranger)
        {
            battlemanager.TrainingDummyUIController.currentRangerHPS += amount;
        }
        else if (character.characterType == OtherGameDataController.CharacterType.Healer)
        {
            battlemanager.TrainingDummyUIController.currentHealerHPS += amount;
        }
    }

    /// <summary>
    /// Permanent party debuff: it turns off party jumping and moves DPS2's model to layer 18. The
    /// battle is lost when both Ranger and Healer are dead.
    /// </summary>
    public EffectData getTogetherEffect()
    {
        Skill skill = new Skill
        {
            SkillName = "Together We Stand",
            Key = "TOGETHER_WE_STAND",
            Description = "Ranger and Healer now stays closer together and move together. Lose the battle if both Ranger and Healer die",
            Icon = BossDataController.BDM.MovementIcon
        };

        EffectData.EffectType effectType = EffectData.EffectType.Debuff;
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SHOULDSHOWICON, true);
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, effectType, options);


        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // allowJumping is turned back on in OnEndEffect, while the layer change is only undone
            // in the death handler.
            battleManagerInput.BattlePartyPositionManager.allowJumping = false;
            battleManagerInput.DPS2.characterModel.gameObject.layer = 18;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            battleManagerInput.BattlePartyPositionManager.allowJumping = true;
        };

        // con1 is the partner role whose death is checked. A dying Healer checks Ranger; a dying
        // Ranger keeps Healer. Any other dying role also checks Healer, so a Tank or Berzerker
        // death ends the battle when the Healer is already dead.
        Effect.OnCharacterPreDeath += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            OtherGameDataController.CharacterType con1 = OtherGameDataController.CharacterType.Healer;

            if (character.characterType == OtherGameDataController.CharacterType.Healer)
            {
                con1 = OtherGameDataController.CharacterType.Ranger;
                // A Healer or Ranger death moves DPS2's model to layer 17.
                battleManager.DPS2.characterModel.gameObject.layer = 17;
            }
            else if(character.characterType == OtherGameDataController.CharacterType.Ranger)
            {
                battleManager.DPS2.characterModel.gameObject.layer = 17;
            }

            foreach (Character loopChar in battleManager.currentCharacters)
            {
                // Dead partner found: every current party member is sent through PlayerDie, which
                // loses the battle.
                if (loopChar.characterType == con1 && loopChar.isDead)
                {
                    foreach (Character pc in battleManager.currentCharacters)
                    {
                        pc.PlayerDie();
                    }
                }
            }
        };

        Effect.descriptionOverride = new List<string>() {
                                                            string.Format("[s]{0}", "Ranger and Healer now stays closer together"), 
                                                            string.Format("[s]{0}", "Lose the battle if both Ranger and Healer die") 
                                                        };

        return Effect;
    }

    /// <summary>
    /// Resets Bragon's slot-0 context, gives each boss a barrier and starts the geyser spawn phase.
    /// Clearing first removes eruption flags left by an earlier attempt.
    /// </summary>
    public static void OnPreEngage_Bragon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        //clear the context in case the level has been entered before
        foreach (EnemyContainer container in battlemanager.allEnemiesContainers)
        {
            if (container.BossObj != null)
            {
                container.BossObj.Difficulties[0].context.Clear();
                container.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER", false), null));
                container.BossObj.Difficulties[0].context.Add("POISON_GEYSER_SPAWN_PHASE");
            }
        }
    }

    /// <summary>
    /// Enters eruption phase one or two as health crosses GeyserPhaseOne or GeyserPhaseTwo, given
    /// as fractions of max health. Each entry clamps health to that fraction, adds a barrier and
    /// records a flag.
    /// </summary>
    public static void OnHealthChange_Bragon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // This ratio is a 0–1 fraction, not a percentage. Example: 400 of 1000 gives 0.4.
        float healthPercentage = ((float)character.currentHealth / (float)character.maxHealth);

        EnemyContainer container = battlemanager.getEnemyContaineByBossKey("BRAGON");

        // Phase one is checked first and else-if stops both from firing on one change. A hit that
        // crosses both thresholds only triggers phase one, and phase two can start on a later
        // change.
        if (healthPercentage <= GeyserPhaseOne && !container.BossObj.Difficulties[0].context.Contains("ERUPTION_P1") && !container.BossObj.Difficulties[0].context.Contains("ERUPTION_P1_DONE"))
        {
            // Example: with max 1000 and a threshold of 0.5, health is set to round(500) = 500
            // whatever it dropped to.
            container.BossCharacterObj.currentHealth = Mathf.RoundToInt(container.BossCharacterObj.maxHealth * GeyserPhaseOne);
            container.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER", false), null));
            container.BossObj.Difficulties[0].context.Add("ERUPTION_P1");
        }
        else if (healthPercentage <= GeyserPhaseTwo && !container.BossObj.Difficulties[0].context.Contains("ERUPTION_P2") && !container.BossObj.Difficulties[0].context.Contains("ERUPTION_P2_DONE"))
        {
            container.BossCharacterObj.currentHealth = Mathf.RoundToInt(container.BossCharacterObj.maxHealth * GeyserPhaseTwo);
            container.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER", false), null));
            container.BossObj.Difficulties[0].context.Add("ERUPTION_P2");
        }
    }


    /// <summary>
    /// Permanent level debuff that spawns the geysers on begin and removes them on end. Eruption
    /// timing runs through SkillDataController's shared update handler.
    /// </summary>
    public EffectData getPoisonGeyserEffect()
    {
        Skill skill = new Skill
        {
            SkillName = "Poison Geyser",
            Key = "POISON_GEYSER",
            Icon = BossDataController.BDM.PoisonGeyserIcon
        };

        EffectData.EffectType effectType = EffectData.EffectType.Debuff;


        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SHOULDSHOWICON, true);
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, effectType, options);

        Effect.descriptionOverride = new List<string>() {
                                                            string.Format("[s]{0}", "This level contains 5 poison geysers, geysers will periodically erupt"),
                                                            string.Format("[s]{0}", "dealing massive Nemesis damage to anyone hit with it"),
                                                            string.Format("[s]{0}", "Ranger and Healer can be moved by the 2 extra action buttons below the geysers")
                                                        };

        // A static handler is attached rather than a closure, so its timing state lives in
        // SkillDataController's static fields.
        Effect.OnUpdate += SkillDataController.OnUpdate_PoisonGeyserEffect;

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // eruptTime is static and shared. Resetting it before spawning makes each new geyser
            // effect start from a normal cycle.
            SkillDataController.eruptTime = SkillDataController.NORMAL_ERUPT_CYCLE;
            battleManager.BattleFieldItemManager.spawnGeysers();
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            battleManager.BattleFieldItemManager.removeGeysers();
        };

        return Effect;
    }

    /// <summary>
    /// Permanent party debuff that turns any party member's death into a loss for the whole party.
    /// </summary>
    public EffectData getSoulLinkEffect()
    {
        Skill skill = new Skill
        {
            SkillName = "Soul Link",
            Key = "SOUL_LINK",
            Icon = BossDataController.BDM.SoulLinkIcon,
            Description = "Lose the battle if any party member dies",
        };

        EffectData.EffectType effectType = EffectData.EffectType.Debuff;
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SHOULDSHOWICON, true);
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, effectType, options);

        // Fires before any one character dies and kills every current party member, including the
        // one already dying.
        Effect.OnCharacterPreDeath += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            foreach (Character loopChar in battleManager.currentCharacters)
            {
                loopChar.PlayerDie();
                // Health is set to 0 after PlayerDie for each member, the same order used in the
                // Dread handler.
                loopChar.currentHealth = 0;
            }
        };

        Effect.descriptionOverride = new List<string>() {
                                                            string.Format("[s]{0}", "Lose the battle if any party member dies")
                                                        };
        return Effect;
    }
}
