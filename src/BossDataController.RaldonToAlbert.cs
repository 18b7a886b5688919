/*
 * Builds the status effects and health-threshold handlers for the Raldon, Volkan and Albert boss
 * fights as part of the BossDataController partial class. Each factory fills a throwaway Skill
 * with a name, key, icon and tuning numbers, and gets an EffectData from it. The Raldon and Volkan
 * factories get it through UtilsManager.getGenericSkillEffect; the Albert ones mostly build it
 * field by field. Each then attaches delegates that the battle system calls on begin, end, expire,
 * tick, update, stack change or pre-heal. Counters such as absorb pools, cooldowns and countdowns
 * are locals captured by those delegates, so each returned effect keeps its own copy. Effects
 * chain into one another: totem expiries hand out Winter's Embrace, Shocked or Anger, Time Warp
 * pulses add AGE stacks, and the health handlers write phase markers into the boss's first
 * difficulty context list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BossDataController : MonoBehaviour
{

    //Define Raldon specific stuff
    public static EffectData getElementalTotemEffect(DamageData.DamageElement element, ElementalTotem totemObj = null, Character caster = null)
    {
        // Flame values are the defaults. Any element other than Ice or Lightning, Fire included,
        // keeps this name, key, 12-second duration and these multipliers, and gets the Fire branch
        // in OnExpire. totemObj and caster default to null; with no totemObj the effect still
        // exists, but its expiry does nothing at all.
        string  name        = "Flame Totem";
        string  key         = "FLAME_TOTEM";
        string  description = string.Format("Every 12 seconds, Flame Totem will heal all enemies for a small amount of health as well as giving them a permanent 5% damage bonus");
        // duration is copied into the dummy skill and sets how often the totem acts: 12, 8 or 2
        // seconds, matching the period quoted in each description.
        float   duration    = 12;
        // BaseEffectMulti is read by code that receives dummySkill. For Ice it scales the Winter's
        // Embrace absorb pool (spell power times 0.6). For Lightning it is the multiplier used by
        // BEHAVIOUR_damageTargetBasedOnDamage. SecondaryEffectMulti is left at 0.05 by every
        // branch.
        float   BaseEffectMulti = 0.25f;
        float   SecondaryEffectMulti = 0.05f;
        // compo is changed only for Lightning, where the damage is moved entirely onto the
        // Lightning component so the totem pulse deals no physical damage.
        DamageCompo compo = new DamageCompo();

        if(element == DamageData.DamageElement.Ice)
        {
            name = "Ice Totem";
            key = "ICE_TOTEM";
            description = string.Format("Every 8 seconds, Ice Totem will debuff 1 random party members with Hypothermia, absorbing a moderate amount of healing received.");
            duration = 8;
            BaseEffectMulti = 0.6f;
        } 
        else if(element == DamageData.DamageElement.Lightning)
        {
            name = "Lightning Totem";
            key = "LIGHTNING_TOTEM";
            description = string.Format("Every 2 seconds, Lightning Totem will deal a small amount of Lightning damage to all party members. The damage will also instantly kill any party member that is below 15% health.");
            duration = 2;
            BaseEffectMulti = 0.05f;
            compo.PhysicalDmgCompo = 0.0f;
            compo.LightningDmgCompo = 1.0f;
        }
        // OnExpire captures this one dummySkill object, so every pulse targets and damages with
        // exactly these values. TargetBehaviour Random matches the behaviour passed to
        // bossSelectTarget in the Ice branch.
        Skill dummySkill = new Skill()
        {
            SkillName = name,
            Key = key,
            useImgResourcePath = true,
            Description = description,
            duration = duration,
            BaseEffectMulti = BaseEffectMulti,
            SecondaryEffectMulti = SecondaryEffectMulti,
            damageElementCompo = compo,
            TargetBehaviour = Skill.TargetBehaviourEnum.Random,
        };

        // The options make the totem permanent and non-dispellable and set it to reset on expire.
        // OnExpire below holds the action taken each time the duration runs out. OnEndEffect runs
        // only when the totem itself is removed.
        EffectData totemEffect = UtilsManager.getGenericSkillEffect(dummySkill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_RESETONEXPIRE, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
        });
        totemEffect.characterisic = EffectData.EffectCharacterisic.Environment;
        // The element, totemObj, caster and dummySkill captured from the factory decide what each
        // expiry does. The character and effect parameters of the handler are not used. The
        // animator trigger fires first on every expiry, whatever the element.
        totemEffect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            if (totemObj != null)
            {
                totemObj.animator.SetTrigger("tick");

                if (element == DamageData.DamageElement.Ice)
                {
                    // One party member is picked at random on each Ice expiry. Each pick builds a
                    // fresh Winter's Embrace, whose absorb pool comes from the caster's spell
                    // power at that moment.
                    Character target = battleManager.bossSelectTarget(Skill.TargetBehaviourEnum.Random, caster, dummySkill);
                    target.AddOngoingEffect(getWinterEmbraceEffect(caster, dummySkill));
                }
                else if (element == DamageData.DamageElement.Lightning)
                {
                    foreach (Character currentCharacter in battleManager.currentCharacters)
                    {
                        // Casting maxHealth to float keeps the division fractional; with two
                        // integer fields, 14 / 100 would truncate to 0.
                        float hpPercentage = currentCharacter.currentHealth / (float)currentCharacter.maxHealth;
                        // This check uses health from before this pulse's damage, which is dealt
                        // after the loop. Example with maxHealth 100: at 14 health the ratio is
                        // 0.14 and the character dies at once. At 15 the ratio is 0.15, which is
                        // not below 0.15, so the character is Shocked and then takes the damage.
                        if (hpPercentage < 0.15f)                   
                        {
                            currentCharacter.currentHealth = 0;
                            currentCharacter.PlayerDie();
                        } else
                        {
                            // Shocked is re-applied on every 2-second pulse and has a matching
                            // 2-second duration. It only shows the threshold in the tooltip; the
                            // kill itself is done just above.
                            currentCharacter.AddOngoingEffect(getShockedEffect());
                        }
                    }
                    AudioManager.PlayOneShotAudio("ENEMY_LIGHTNING_SLASH");
                    // Damage goes to the whole party list in one call with the totem's dummy
                    // skill, so it scales with BaseEffectMulti 0.05 and uses the all-Lightning
                    // compo set earlier. The empty dictionary passes no extra options.
                    SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(caster, battleManager.currentCharacters, dummySkill, battleManager, new Dictionary<string, object>());
                }
                else if (element == DamageData.DamageElement.Fire)
                {
                    // Every enemy container that has a boss character gets one more Anger stack
                    // per Fire expiry. Anger's stack handler adds 0.05 damageMulti per stack, so
                    // repeated expiries keep raising the bonus.
                    foreach (EnemyContainer enemy in battleManager.allEnemiesContainers)
                    {
                        if (enemy.BossCharacterObj != null)
                        {
                            enemy.BossCharacterObj.AddOngoingEffect(getAngerEffect());

                            AudioManager.PlayOneShotAudio("ENEMY_BUFF_FIVE");
                            // This is a static method with no MonoBehaviour of its own, so the VFX
                            // coroutine is started on battleManager, with the boss transform, the
                            // red empower prefab and a 2.0 argument.
                            battleManager.StartCoroutine(SpriteManager.SpawnVFX(
        enemy.BossCharacterObj.transform, BDM.GeneralEnpowerPrefab_RED, 2.0f));
                        }
                    }
                }
            }
        };
        // Runs when the totem effect is removed. For Lightning it strips every SHOCKED marker from
        // the party, since no further pulses will refresh them. Ice and Fire leave their Winter's
        // Embrace and Anger effects in place.
        totemEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            //reset shocked
            if (element == DamageData.DamageElement.Lightning)
            {
                foreach (Character currentCharacter in battleManager.currentCharacters)
                {
                    currentCharacter.removeAllEffectByKey("SHOCKED");
                }
            }
        };

        return totemEffect;
    }

    public static EffectData getShockedEffect()
    {
        // A display marker for the Lightning totem. It has no handlers of its own; the under-15%
        // kill it advertises is carried out in the totem's OnExpire.
        string effectName = "Shocked";
        string key = "SHOCKED";

        // The 2-second duration matches the Lightning totem's 2-second period, so a fresh Shocked
        // arrives on each pulse.
        Skill dummySkill = new Skill()
        {
            SkillName = effectName,
            Key = key,
            useImgResourcePath = true,
            duration = 2f
        };

        EffectData effect1 = UtilsManager.getGenericSkillEffect(dummySkill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
        });
        // descriptionOverride supplies the tooltip lines shown for the effect. Every tooltip line
        // in this file starts with the [s] prefix.
        effect1.descriptionOverride = new List<string>(new string[] {
            "[s]Instantly killed if health drops below 15%"
        }); //set shown tool tip

        return effect1;
    }

    public static EffectData getWinterEmbraceEffect(Character caster, Skill parentSkill)
    {
        // Winter's Embrace soaks up a fixed pool of incoming healing and removes itself once that
        // pool is used up.
        string effectName = "Winter's Embrace";
        string key = "WINTER_EMBRACE";

        Skill dummySkill = new Skill()
        {
            SkillName = effectName,
            Key = key,
            useImgResourcePath = true
        };

        EffectData Effect = UtilsManager.getGenericSkillEffect(dummySkill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_TEN" },
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_CHARACTER_DEBUFF_SWIRL_BLUE },
        });
        // The pool is fixed once, when the effect is built: caster spell power times the parent
        // skill's BaseEffectMulti, rounded to an int. From the Ice totem, spell power 500 times
        // 0.6 gives a pool of 300.
        int totalAbsorbAmount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

        Effect.descriptionOverride = new List<string>(new string[] {
            "[s]Absorbing healing received"
        }); //set shown tool tip


        // Returns the amount of healing that gets through. Example with a 300 pool: a 120 heal
        // leaves 180 and returns 0. A further 200 heal drives the pool to -20, returns 20 and
        // removes the effect. If the pool starts at 0 or below, for example with zero spell power,
        // heals pass unchanged and this handler never removes the effect.
        Effect.OnCharacterPreHeal += delegate (Character character, int amount, string associatedSkillKey, BattleManager battleManager)
        {
            if (totalAbsorbAmount > 0)
            {
                // totalAbsorbAmount is a captured local, so the remaining pool carries over
                // between heals and belongs to this one effect instance.
                totalAbsorbAmount -= amount;
                if (totalAbsorbAmount > 0)
                {
                    amount = 0;
                }
                else
                {
                    amount = -totalAbsorbAmount;
                    // The overflow is computed before removal. The handler still returns it, so
                    // the heal that breaks the pool is only partly absorbed.
                    character.removeEffect(Effect);
                }
            }
            return amount;
        };


        return Effect;

    }

    public static EffectData getAngerEffect()
    {
        // Anger is a dispellable, stackable buff. Its three handlers keep the bonus applied to
        // damageMulti equal to 0.05 times currentStack.
        string effectName = "Anger";
        string key = "ANGER";

        Skill dummySkill = new Skill()
        {
            SkillName = effectName,
            Key = key,
            useImgResourcePath = true
        };

        EffectData Effect = UtilsManager.getGenericSkillEffect(dummySkill, EffectData.EffectType.Buff, new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, true },
            { UtilsManager.OPT_EFF_ISTACKABLE, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
        });

        Effect.descriptionOverride = new List<string>(new string[] {
            "[s]Damage increased",
            "[s]Totem damage increased"
        }); //set shown tool tip

        Effect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            // The old contribution is removed before the new one is added, so stacks are never
            // counted twice. Example: going from 2 to 3 stacks subtracts 0.10 and adds 0.15, a net
            // gain of 0.05.
            character.damageMulti -= 0.05f * oldNumOfStacks;
            character.damageMulti += 0.05f * effect.currentStack;
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            // Begin applies the full current stack count and End removes the count held at
            // removal. This pairs with the stack handler, which has already moved damageMulti to
            // match each change in between.
            character.damageMulti += 0.05f * ActualEffectObj.currentStack;
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            character.damageMulti -= 0.05f * ActualEffectObj.currentStack;
        };

        return Effect;

    }

    public static EffectData getActivateTotemEffect()
    {
        // A tooltip-only environment debuff: it carries a name, key, description and tooltip but
        // attaches no handlers.
        string effectName = "Activate Totem";
        string key = "ACTIVATE_TOTEM";


        string description     = string.Format("Pick a totem to let Raldon activate by clicking on one the three totems");

        Skill dummySkill = new Skill()
        {
            SkillName = effectName,
            Key = key,
            useImgResourcePath = true,
            Description = description,
            
        };

        EffectData Effect = UtilsManager.getGenericSkillEffect(dummySkill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
        });
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;    
        Effect.descriptionOverride = new List<string>(new string[] {
            "[s]Pick a totem to let Raldon activate by clicking on one the three totems",
        }); //set shown tool tip

        return Effect;

    }

    public static void OnHealthChange_Raldon(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        float ratio = character.currentHealth / (float)character.maxHealth;
        // The handler is passed the damaged character, but it reads and changes the container
        // found under the RALDON key. Its phase markers live in the context list of that boss's
        // first difficulty entry.
        EnemyContainer enemyContainer = battlemanager.getEnemyContaineByBossKey("RALDON");
        // This branch writes the _II marker. This method never adds the _DONE marker, but either
        // marker stops the branch from firing again. Because the two phases use if / else-if, one
        // health change can start at most one totem phase.
        if (ratio <= RALDON_TOTEM_TWO_THRESHOLD && !enemyContainer.BossObj.Difficulties[0].context.Contains("ACTIVATE_TOTEM_II")
            && !enemyContainer.BossObj.Difficulties[0].context.Contains("ACTIVATE_TOTEM_II_DONE"))
        {
            // Health is snapped back to exactly the threshold fraction of max health and a Barrier
            // effect is added, so any damage past the threshold from the same hit is discarded.
            // With maxHealth 1000 and threshold t, health becomes round(1000 × t), however low the
            // hit went.
            enemyContainer.BossCharacterObj.currentHealth = Mathf.RoundToInt(enemyContainer.BossCharacterObj.maxHealth * RALDON_TOTEM_TWO_THRESHOLD);
            enemyContainer.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(
                SkillDataController.SDM.getSkillByKey("BARRIER")));
            enemyContainer.BossObj.Difficulties[0].context.Add("ACTIVATE_TOTEM_II");
        }
        else if(ratio <= RALDON_TOTEM_THREE_THRESHOLD && !enemyContainer.BossObj.Difficulties[0].context.Contains("ACTIVATE_TOTEM_III")
            && !enemyContainer.BossObj.Difficulties[0].context.Contains("ACTIVATE_TOTEM_III_DONE"))
        {
            enemyContainer.BossCharacterObj.currentHealth = Mathf.RoundToInt(enemyContainer.BossCharacterObj.maxHealth * RALDON_TOTEM_THREE_THRESHOLD);
            enemyContainer.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(
                SkillDataController.SDM.getSkillByKey("BARRIER")));
            enemyContainer.BossObj.Difficulties[0].context.Add("ACTIVATE_TOTEM_III");
        }
    }


    //DEFINE VOLKAN SPECIFIC STUFF
    public static void OnPreEngage_Volkan(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
    }
    public static void OnHealthChange_Volkan(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Same pattern as the Raldon handler, with one phase. The first time Volkan's health ratio
        // reaches VOLKAN_BERZERK_POTION_THRESHOLD, health is snapped to that fraction and a
        // Barrier is added. The BERZERKING_POTION marker written below then blocks a repeat.
        float ratio = character.currentHealth / (float)character.maxHealth;
        EnemyContainer enemyContainer = battlemanager.getEnemyContaineByBossKey("VOLKAN");
        if (ratio <= VOLKAN_BERZERK_POTION_THRESHOLD && !enemyContainer.BossObj.Difficulties[0].context.Contains("BERZERKING_POTION")
            && !enemyContainer.BossObj.Difficulties[0].context.Contains("BERZERKING_POTION_DONE"))
        {
            //set boss health
            enemyContainer.BossCharacterObj.currentHealth = Mathf.RoundToInt(enemyContainer.BossCharacterObj.maxHealth * VOLKAN_BERZERK_POTION_THRESHOLD);
            //add barrier
            enemyContainer.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(
                SkillDataController.SDM.getSkillByKey("BARRIER")));
            enemyContainer.BossObj.Difficulties[0].context.Add("BERZERKING_POTION");
        }
    }



    public static EffectData getBehindEnemyLineEffect()
    {
        // Built with no options dictionary, so only the generic defaults of getGenericSkillEffect
        // apply to this buff.
        EffectData mudguard = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Behind Enemy Lines",
            Key = "BEHIND_ENEMY_LINES",
            useImgResourcePath = true,
            Description = "You can now freely move past the Tank",
        }, EffectData.EffectType.Buff);

        mudguard.descriptionOverride = new List<string>(new string[] {
            "[s]You can now freely move past the Tank",
            "[s]You will be automatically teleported back to Ranger's position",
            "[s]when this effect ends"
        }); //set shown tool tip

        mudguard.characterisic = EffectData.EffectCharacterisic.Environment;

        mudguard.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Only the Tank's model changes layer, whichever character holds the effect: it goes
            // to 17 on begin and is set to 18 on end, without regard to its earlier value.
            battleManager.Tank.characterModel.gameObject.layer = 17;
        };

        mudguard.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            battleManager.Tank.characterModel.gameObject.layer = 18;
            // On end, the Healer's model is moved to DPS2's model position, regardless of which
            // character the effect was on.
            battleManager.Healer.characterModel.gameObject.transform.position = battleManager.DPS2.characterModel.transform.position;
        };

        return mudguard;
    }

    public static EffectData getUnstableConcotionEffect()
    {
        // cooldown is a captured local that drops by one per tick. Starting at 5, the first throw
        // comes on the fifth tick.
        float cooldown = 5;
        
        Skill dummySkill = new Skill()
        {
            SkillName = "Unstable Concoction",
            Key = "UNSTABLE_CONCOCTION",
            useImgResourcePath = true,
            Description = "Volkan will periodically throw out 2 types of potion. You can pick up the potion by walking over it and drop it by dispelling yourself while holding a potion.\n\nPurple potion will deal heavy Nemesis damage to the party when explode. \nGreen potion will heal Volkan for a moderate amount if he is hit by it.",
            BaseEffectMulti = 5,
            SecondaryEffectMulti = 0.1f,
        };

        EffectData mudguard = UtilsManager.getGenericSkillEffect(dummySkill, EffectData.EffectType.Buff);

        mudguard.descriptionOverride = new List<string>(new string[] {
            "[s]Volkan will periodically throw out 2 types of potion",
            "[s]pick up potions by walking over them",
            "[s]drop potions by dispelling yourself while holding a potion",
            "[s]Purple potion will deal heavy Nemesis damage",
            "[s] Green potion will heal Volkan for a moderate amount."
        }); //set shown tool tip

        mudguard.characterisic = EffectData.EffectCharacterisic.Environment;

        mudguard.OnTick += delegate (Character characterInput, EffectData effect, BattleManager battleManager)
        {
            cooldown--;

            if (cooldown <= 0)
            {
                EnemyContainer bossContainer = battleManager.getEnemyContaineByBossKey("VOLKAN");
                // If no VOLKAN container is found, or it has no boss character, this cycle throws
                // nothing, but the cooldown below is still reset.
                if (bossContainer != null)
                {
                    if (bossContainer.BossCharacterObj != null) //safety guard
                    {
                        int num = 1;
                        float hpPercentage = bossContainer.BossCharacterObj.getHPPercentage();

                        // getHPPercentage is compared with 50.0f, so here it is read on a 0–100
                        // scale. Below that value each volley has two potions; otherwise it has
                        // one.
                        if (hpPercentage < 50.0f)
                        {
                            num = 2;
                        }

                        // spawnPotion is a coroutine and this is a static context, so it runs on
                        // battleManager. Every potion receives the shared dummySkill, which
                        // carries BaseEffectMulti 5 and SecondaryEffectMulti 0.1.
                        battleManager.StartCoroutine(spawnPotion(num, dummySkill, battleManager, bossContainer.BossCharacterObj));
                    }
                }

                // The next delay is a random float from 10 to 13. It drops by whole units and
                // fires at zero or below, so a delay of 12.3 fires on the 13th tick (0.3 is left
                // after 12). A delay of exactly 10 fires on the 10th.
                cooldown = UnityEngine.Random.Range(10.0f, 13.0f);

                
            }
        };

        return mudguard;
    }

    private static IEnumerator spawnPotion(int num, Skill skill, BattleManager battleManager, Character caster)
    {
        for (int i = 0; i < num; i++)
        {
            // Each potion is created as a child of the party ground spawn area. It is later moved
            // to the caster's x position, keeping the y and z it got under that parent.
            GameObject spawnedPotion = Instantiate(SkillDataController.SDM.UnstableConcoctionPrefab,
                                battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
            UnstableConcoction.PotionType chosenPotionType = UnstableConcoction.PotionType.Healing;
            // Random.value lies in [0, 1], so about 30% of potions are Damaging and 70% Healing.
            if (UnityEngine.Random.value < 0.3f)
            {
                chosenPotionType = UnstableConcoction.PotionType.Damaging;
            }

            AudioManager.PlayOneShotAudio(chosenPotionType == UnstableConcoction.PotionType.Damaging ?
                            "ENEMY_POTION_ONE" :    //DAMAGING
                            "ENEMY_POTION_TWO");
            
            spawnedPotion.GetComponent<UnstableConcoction>().potionType = chosenPotionType;
            spawnedPotion.GetComponent<UnstableConcoction>().caster = caster;
            spawnedPotion.GetComponent<UnstableConcoction>().skill = skill;
            // Instantiate leaves the object already active. Turning it off and on again makes
            // Unity run OnEnable on its components a second time, now with potionType, caster,
            // skill and the new position all in place.
            spawnedPotion.SetActive(false);
            spawnedPotion.transform.position = new Vector3(caster.characterModel.transform.position.x, spawnedPotion.transform.position.y, spawnedPotion.transform.position.z);
            spawnedPotion.SetActive(true);

            if (chosenPotionType == UnstableConcoction.PotionType.Damaging)
            {
                // Damaging potions get a negative x force between -70 and -45 and a strong upward
                // force of 80 to 140. Healing potions get a small positive x of 10 to 25 and 40 to
                // 45 upward.
                float force_x = UnityEngine.Random.Range(-45.0f,-70.0f);
                float force_y = UnityEngine.Random.Range(80.0f,140.0f);
                spawnedPotion.GetComponent<Rigidbody2D>().AddForce(new Vector2(force_x, force_y));
            } else
            {
                float force_x = UnityEngine.Random.Range(10.0f, 25.0f);
                float force_y = UnityEngine.Random.Range(40.0f, 45.0f);
                spawnedPotion.GetComponent<Rigidbody2D>().AddForce(new Vector2(force_x, force_y));
            }

            battleManager.BattleFieldItemManager.CurrentEnvItems.Add(spawnedPotion);

            // With num 2, the second potion appears 1.5 seconds after the first, each with its own
            // random type and force.
            yield return new WaitForSeconds(1.5f);
        }
        
    }



    //DEFINE ALBERT SPECIFIC STUFF
    public EffectData getTimeWarpEffect()
    {
        // This instance method fills the EffectData fields by hand and reads this controller's
        // TimeWarpIcon field, so it has to be called on an instance rather than statically.
        EffectData TimeWarpEffect = new EffectData();
        Skill DummySkill = new Skill();
        DummySkill.SkillName = "Time Warp";
        DummySkill.Key = "TIME_WARP";
        DummySkill.Icon = TimeWarpIcon;
        DummySkill.Description = string.Format("Every 1 second all enemies and party member will gain an age stack. \n\n" +
            "Heal/Heal over time skill will decrease the age stack on the target. \n\n" +
            "Party members will die when they reach 0 or 50 age stacks");
        TimeWarpEffect.ParentSkill = DummySkill;
        TimeWarpEffect.isDispelable = false;
        TimeWarpEffect.isStackable = false;
        TimeWarpEffect.characterisic = EffectData.EffectCharacterisic.Environment;
        TimeWarpEffect.type = EffectData.EffectType.Debuff;
        TimeWarpEffect.EffectIcon = DummySkill.Icon;

        // currentDuration is a captured countdown starting at 9999. It is not the effect's
        // lifetime but a clock whose whole-second crossings drive the age pulses.
        float maxDuration = 9999;
        float currentDuration = maxDuration;




        TimeWarpEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // A pulse fires when the countdown crosses a whole-second boundary while the battle is
            // engaged. Example: 9998.2 minus 0.3 is 9997.9, the floor drops from 9998 to 9997, and
            // one pulse fires. The next frame, 9997.9 minus 0.3 is 9997.6 and nothing fires. A
            // frame longer than one second still yields only one pulse.
            int previousDuration = Mathf.FloorToInt(currentDuration);
            currentDuration -= deltaTime;

            // engaged gates only the pulse; the countdown also runs before engage, so the first
            // pulse comes at the next boundary after engage.
            if ((Mathf.FloorToInt(currentDuration) < previousDuration) && battleManager.engaged)
            {
                // Bosses and party members age on the same pulse. A party member holding a
                // TIME_LOCK effect is skipped for that pulse only.
                foreach (EnemyContainer enemy in battleManager.allEnemiesContainers)
                {
                    if (enemy.BossCharacterObj)
                    {
                        enemy.BossCharacterObj.AddOngoingEffect(getAgeBossEffect());
                    }
                }

                foreach (Character currentCharacter in battleManager.currentCharacters)
                {
                    
                    //check if timelock is active will not apply
                    if(!currentCharacter.effectExist("TIME_LOCK"))
                    {
                        // AGE is stackable with stacks tracked together, so each pulse adds one to
                        // the character's AGE count. Reaching 50 kills through the AGE
                        // OnStackChanged handler.
                        currentCharacter.AddOngoingEffect(getAgeCharacterEffect(1));
                    }

                    
                }
            }

            if (currentDuration == 0)
            {
                currentDuration = maxDuration;
            }
        };

        TimeWarpEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
        };

        TimeWarpEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
        };

        TimeWarpEffect.OnCastEffect += delegate (Character character, Skill skill, EffectData effect, BattleManager battleManager)
        {
        };

        return TimeWarpEffect;
    }




    /// <summary>
    ///  On battle engaged add the inital age stuff
    /// </summary>
    public void OnPostEngage_Albert(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // The board's setup runs the post-engage handlers once before the engage too: the age is given on the engage only.
        if (!battlemanager.engaged) { return; }
        // The coroutine is started through BDM. Each party member gets its starting age in the
        // same frame, since a coroutine body runs up to its first yield as soon as StartCoroutine
        // is called.
        foreach (Character currentCharacter in battlemanager.currentCharacters)
        {
            battlemanager.StartCoroutine(BDM.addInitalAgeDebuff(currentCharacter));
        }
    }

    public IEnumerator addInitalAgeDebuff(Character TempCharacter)
    {
        // The offset goes on first with the same 25 stacks. Its -0.50 on every dealt and taken
        // multiplier cancels the +0.50 from AGE, so a character at 25 AGE is neutral. At 30 AGE
        // the net is +0.10; at 20 AGE it is -0.10.
        TempCharacter.AddOngoingEffect(getAgeCharacterOffsetEffect(25));
        TempCharacter.AddOngoingEffect(getAgeCharacterEffect(25));
        // Both effects are already applied before this yield; it only ends the coroutine one frame
        // later.
        yield return null;
    }

    public EffectData getAgeCharacterOffsetEffect(int numOfStack)
    {
        EffectData TimeWarpEffect2 = new EffectData();
        Skill DummySkill = new Skill();
        DummySkill.SkillName = "Age Character Offset";
        DummySkill.Key = "AGE_OFFSET";
        DummySkill.Icon = TimeWarpIcon;
        TimeWarpEffect2.ParentSkill = DummySkill;
        TimeWarpEffect2.isDispelable = false;
        TimeWarpEffect2.isStackable = true;
        TimeWarpEffect2.trackStacksTogether = true;
        // Hidden from the status icons; it exists only to carry a fixed counterweight to the AGE
        // bonus.
        TimeWarpEffect2.shouldShowIcon = false;
        TimeWarpEffect2.currentStack = numOfStack;
        TimeWarpEffect2.type = EffectData.EffectType.Debuff;
        TimeWarpEffect2.EffectIcon = DummySkill.Icon;

        // 0.02 per stack on both outgoing and incoming multipliers, the same rate as AGE, so the
        // two cancel stack for stack.
        float modifyier = 0.02f;


        TimeWarpEffect2.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };

        // Applied from the stack count at begin and removed with the stack count at end. With no
        // OnStackChanged handler, those two moments are the only ones that touch the multipliers.
        TimeWarpEffect2.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            character.PhysicalDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.FireDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.IceDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.LightningDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgMulti -= ActualEffectObj.currentStack * modifyier;

            character.PhysicalDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.FireDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.IceDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.LightningDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgTaken -= ActualEffectObj.currentStack * modifyier;
        };

        TimeWarpEffect2.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            character.PhysicalDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.FireDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.IceDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.LightningDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgMulti += ActualEffectObj.currentStack * modifyier;

            character.PhysicalDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.FireDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.IceDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.LightningDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgTaken += ActualEffectObj.currentStack * modifyier;
        };

        return TimeWarpEffect2;
    }

    /// <summary>
    /// AGE raises every element's damage-dealt and damage-taken multipliers by 0.02 per stack. It
    /// kills the character when its AGE total reaches 50 or drops to 0. numOfStack is the count
    /// carried by this new effect.
    /// </summary>
    public EffectData getAgeCharacterEffect(int numOfStack)
    {
        EffectData TimeWarpEffect = new EffectData();
        Skill DummySkill = new Skill();
        DummySkill.SkillName = "Age Character";
        DummySkill.Key = "AGE";
        DummySkill.Icon = TimeWarpIcon;
        TimeWarpEffect.ParentSkill = DummySkill;
        TimeWarpEffect.isDispelable = false;
        TimeWarpEffect.isStackable = true;
        TimeWarpEffect.trackStacksTogether = true;

        TimeWarpEffect.currentStack = numOfStack;
        TimeWarpEffect.type = EffectData.EffectType.Debuff;
        TimeWarpEffect.EffectIcon = DummySkill.Icon;

        float modifyier = 0.02f;


        TimeWarpEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };

        TimeWarpEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            character.PhysicalDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.FireDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.IceDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.LightningDmgMulti += ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgMulti += ActualEffectObj.currentStack * modifyier;

            character.PhysicalDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.FireDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.IceDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.LightningDmgTaken += ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgTaken += ActualEffectObj.currentStack * modifyier;
        };

        TimeWarpEffect.OnStackChanged += delegate (EffectData ActualEffectObj, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            // The death test reads the character's AGE total through getNumOfStacksByEffectKey
            // rather than this object's currentStack, and skips characters already dead. With 49
            // stacks, one Time Warp pulse makes 50 and kills; a drop to 0 kills the same way.
            if ((character.getNumOfStacksByEffectKey("AGE") >= 50 && !character.isDead) || (character.getNumOfStacksByEffectKey("AGE") <= 0 && !character.isDead))
            {
                character.currentHealth = 0;
                character.PlayerDie();
            }
            else
            {
                // Otherwise the old stack contribution is swapped for the new one on all ten
                // multipliers. Example: going from 25 to 26 stacks subtracts 0.50 and adds 0.52, a
                // net +0.02 on damage dealt and taken.
                character.PhysicalDmgMulti -= oldNumOfStacks * modifyier;
                character.FireDmgMulti -= oldNumOfStacks * modifyier;
                character.IceDmgMulti -= oldNumOfStacks * modifyier;
                character.LightningDmgMulti -= oldNumOfStacks * modifyier;
                character.NemesisDmgMulti -= oldNumOfStacks * modifyier;

                character.PhysicalDmgTaken -= oldNumOfStacks * modifyier;
                character.FireDmgTaken -= oldNumOfStacks * modifyier;
                character.IceDmgTaken -= oldNumOfStacks * modifyier;
                character.LightningDmgTaken -= oldNumOfStacks * modifyier;
                character.NemesisDmgTaken -= oldNumOfStacks * modifyier;

                character.PhysicalDmgMulti += ActualEffectObj.currentStack * modifyier;
                character.FireDmgMulti += ActualEffectObj.currentStack * modifyier;
                character.IceDmgMulti += ActualEffectObj.currentStack * modifyier;
                character.LightningDmgMulti += ActualEffectObj.currentStack * modifyier;
                character.NemesisDmgMulti += ActualEffectObj.currentStack * modifyier;

                character.PhysicalDmgTaken += ActualEffectObj.currentStack * modifyier;
                character.FireDmgTaken += ActualEffectObj.currentStack * modifyier;
                character.IceDmgTaken += ActualEffectObj.currentStack * modifyier;
                character.LightningDmgTaken += ActualEffectObj.currentStack * modifyier;
                character.NemesisDmgTaken += ActualEffectObj.currentStack * modifyier;
            }

        };

        // Removes the contribution for the stacks held at removal, mirroring OnBeginEffect.
        TimeWarpEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            character.PhysicalDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.FireDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.IceDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.LightningDmgMulti -= ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgMulti -= ActualEffectObj.currentStack * modifyier;

            character.PhysicalDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.FireDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.IceDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.LightningDmgTaken -= ActualEffectObj.currentStack * modifyier;
            character.NemesisDmgTaken -= ActualEffectObj.currentStack * modifyier;
        };
        return TimeWarpEffect;
    }



    /// <summary>
    /// Boss aging scales only outgoing damage, at 0.01 per stack, half the party rate, and leaves
    /// damage taken untouched.
    /// </summary>
    public EffectData getAgeBossEffect()
    {
        EffectData EnrageBoss = UtilsManager.getGenericSkillEffect(new Skill() { SkillName = "Age Boss", Key = "AGE_BOSS", Icon = TimeWarpIcon },
                EffectData.EffectType.Buff);

        float multiPerStack = 0.01f;

        EnrageBoss.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            character.PhysicalDmgMulti += ActualEffectObj.currentStack * multiPerStack;
            character.FireDmgMulti += ActualEffectObj.currentStack * multiPerStack;
            character.IceDmgMulti += ActualEffectObj.currentStack * multiPerStack;
            character.LightningDmgMulti += ActualEffectObj.currentStack * multiPerStack;
            character.NemesisDmgMulti += ActualEffectObj.currentStack * multiPerStack;
        };


        // Same swap as AGE but with no death check: going from 40 to 41 stacks removes 0.40 and
        // adds 0.41 to each element's damage multiplier.
        EnrageBoss.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            character.PhysicalDmgMulti -= oldNumOfStacks * multiPerStack;
            character.FireDmgMulti -= oldNumOfStacks * multiPerStack;
            character.IceDmgMulti -= oldNumOfStacks * multiPerStack;
            character.LightningDmgMulti -= oldNumOfStacks * multiPerStack;
            character.NemesisDmgMulti -= oldNumOfStacks * multiPerStack;

            character.PhysicalDmgMulti += effect.currentStack * multiPerStack;
            character.FireDmgMulti += effect.currentStack * multiPerStack;
            character.IceDmgMulti += effect.currentStack * multiPerStack;
            character.LightningDmgMulti += effect.currentStack * multiPerStack;
            character.NemesisDmgMulti += effect.currentStack * multiPerStack;
        };


        EnrageBoss.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData ActualEffectObj)
        {
            character.PhysicalDmgMulti -= ActualEffectObj.currentStack * multiPerStack;
            character.FireDmgMulti -= ActualEffectObj.currentStack * multiPerStack;
            character.IceDmgMulti -= ActualEffectObj.currentStack * multiPerStack;
            character.LightningDmgMulti -= ActualEffectObj.currentStack * multiPerStack;
            character.NemesisDmgMulti -= ActualEffectObj.currentStack * multiPerStack;
        };



        return EnrageBoss;
    }

}
