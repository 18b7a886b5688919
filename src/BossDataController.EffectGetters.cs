/*
 * Builds the effect objects used in boss fights and battle environments. Each getter fills a Skill
 * and passes it, with an option dictionary, to UtilsManager.getGenericSkillEffect or
 * getGenericShieldEffect. It then sets the displayed description lines and attaches delegates to
 * the effect's events, and those delegates hold the behaviour. Frenzy's expiry adds a separate
 * Frenzied effect to each boss, and the Mindless curse adds a shield effect to each current
 * character. Several begin and end handlers change a value by a fixed amount and change it back,
 * such as damageMulti or the shared GLOBAL_COOLDOWN, so they must run in pairs. The class ends
 * with static threshold values.
 */
using System.Collections.Generic;
using UnityEngine;
using static Character;
using static EnemyContainer;
using static Skill;
using static UtilsManager;


public partial class BossDataController : MonoBehaviour
{
    /* Boss Effect Getters -START */
    public EffectData getFrenzyEffect()
    {
        // The same text serves as the Skill description and as the single override line below, so
        // both stay in step.
        string frenzyEffDes = "All enemies will gain 200% damage bonus after 3 minutes";
        // The duration of 3 * 60 gives 180 seconds, and the effect is not permanent, so that
        // duration applies. It can't be dispelled, so expiry is the only trigger for the handler
        // below. It does nothing while active.
        EffectData frenzyEFF = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Frenzy",
            Key = "FRENZY",
            duration = 3 * 60,
            Icon = BossDataController.BDM.FrenzyIcon,
            Description = frenzyEffDes,
        }, EffectData.EffectType.DETRIMENTAL, new Dictionary<string, System.Object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
            {UtilsManager.OPT_EFF_SHOULDSHOWICON, true}
        });
        frenzyEFF.descriptionOverride = new List<string>
        {
            $"[s]{frenzyEffDes}"
        };

        // When the 180 seconds end, every enemy container is checked. The character passed to the
        // handler is ignored, so bosses in all containers are affected, not just the effect's
        // holder.
        frenzyEFF.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager) {
            foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
            {
                // Containers without a boss object are skipped, so minion-only containers never
                // become frenzied.
                if (enemyContainer.BossCharacterObj)
                {
                    // A new Frenzied instance is built per boss, so each boss's begin and end
                    // handlers adjust only that boss's own damageMulti.
                    enemyContainer.BossCharacterObj.AddOngoingEffect(BossDataController.BDM.getFrenziedEffect(), false);
                }
            }
        };


        return frenzyEFF;
    }
    public EffectData getFrenziedEffect()
    {
        string effDesc = "Frenzied, damage is massively increased";
        // This effect is permanent and not dispelable, so once applied by Frenzy's expiry it lasts
        // the rest of the fight.
        EffectData frenziedEffect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Frenzied",
            Key = "FRENZIED",
            Icon = BossDataController.BDM.FrenzyIcon,
            Description = effDesc
        }, EffectData.EffectType.DETRIMENTAL, new Dictionary<string, System.Object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
            {UtilsManager.OPT_EFF_SHOULDSHOWICON, true},
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_DAMAGE_TWO"},
            {UtilsManager.OPT_EFF_VFX_BEGIN, BossDataController.BDM.GeneralEnpowerPrefab_RED}
        });

        frenziedEffect.descriptionOverride = new List<string>
        {
            $"[s]{effDesc}"
        };

        // The multiplier rises additively by 2. For example, a damageMulti of 1 becomes 3, the
        // 200% bonus the Frenzy text promises.
        frenziedEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.damageMulti += 2;
        };

        // Subtracting the same 2 restores the exact earlier value, even if other effects changed
        // damageMulti in between. A begin without a matching end would leave the bonus in place.
        frenziedEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.damageMulti -= 2;
        };


        return frenziedEffect;
    }
    public EffectData getCorruptionEffect()
    {
        string corEffDes = "All party members' damage taken is taken as Nemesis damage instead";
        EffectData corruptionEffect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Corruption",
            Key = "CORRUPTION",
            Icon = BossDataController.BDM.CorruptionIcon,
            Description = corEffDes
        }, EffectData.EffectType.DETRIMENTAL, new Dictionary<string, System.Object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
            {UtilsManager.OPT_EFF_SHOULDSHOWICON, true},
        });

        corruptionEffect.descriptionOverride = new List<string>
        {
            $"[s]{corEffDes}"
        };

        // Runs before the elemental part of damage is worked out. For any non-enemy character, the
        // incoming element is replaced with Nemesis, while damage to enemies keeps its element.
        corruptionEffect.OnCharacterPreDamageElementalCalculation += delegate (Character character, EffectData effect, DamageData damageData, BattleManager battleManager) {

            if (!character.isEnemy)
            {
                damageData.element = DamageData.DamageElement.Nemesis;
            }

            // The same DamageData is returned whether or not it was changed, so enemy damage
            // passes through untouched.
            return damageData;
        };
        return corruptionEffect;
    }

    public static EffectData getTwinElementRingEffect()
    {
     
        // The full Description joins the two ring texts with ". " and a blank line. The override
        // below lists them as separate lines instead. The local functions are legal to call before
        // their declarations in C#.
        EffectData Effect = UtilsManager.getGenericSkillEffect(
        new Skill()
        {
            SkillName = "Twin Elemental Ring",
            Key = "TWIN_ELEMENT_RING",
            Description = $"{getFireRingDescription()}. \n\n{getFrostRingDescription()}",

            Icon = SpriteManager.loadSpriteFromResource("Image/Skills/TWIN_RING_FLAME_ICE"),
        },
        EffectData.EffectType.BENEFICIAL, new Dictionary<string, System.Object> {
        { UtilsManager.OPT_EFF_ISPERMANENT, true },
        { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
        { UtilsManager.OPT_EFF_ISDISPELABLE, false },
        { UtilsManager.OPT_EFF_ISTACKABLE, false },
        { UtilsManager.OPT_EFF_SHOULDSHOWICON, true },
        });
        // Marked as an environment effect rather than a skill effect, like the portal curses
        // below.
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        Effect.descriptionOverride = new List<string> {
            $"[s]{getFireRingDescription()}",
            $"[s]{getFrostRingDescription()}"
         };

        string getFireRingDescription()
        {
            return "Standing in the Ring of Flame will increase Fire damage taken and reduce Ice damage taken for the entire party";

        }
        string getFrostRingDescription()
        {
            return "Standing in Ring of Frost will increase Ice damage taken and reduce Fire damage taken for the entire party.";
        }


        // On begin, both ring prefabs are created as children of the party ground spawn area.
        // Their x positions are therefore local to that area, while the y and z values from each
        // prefab are kept.
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {

            GameObject ringflamePrefab = GameObject.Instantiate(SkillDataController.SDM.RingOfFlamePrefab, battleManagerInput.BattlePartyPositionManager.PartyGroundSpawnArea.transform);
            // Flame goes at the leftmost x of the area and frost 250 local units to its right. For
            // example, a leftmost x of -400 puts frost at -150.
            float xFlame = battleManagerInput.BattlePartyPositionManager.getLeftMostXfromArea(battleManagerInput.BattlePartyPositionManager.PartyGroundSpawnArea);
            ringflamePrefab.transform.localPosition = new Vector3(xFlame, ringflamePrefab.transform.localPosition.y, ringflamePrefab.transform.localPosition.z);

            GameObject ringfrostPrefab = GameObject.Instantiate(SkillDataController.SDM.RingOfFrostPrefab, battleManagerInput.BattlePartyPositionManager.PartyGroundSpawnArea.transform);

            float xFrost = xFlame + 250;

            ringfrostPrefab.transform.localPosition = new Vector3(xFrost, ringfrostPrefab.transform.localPosition.y, ringfrostPrefab.transform.localPosition.z);


            // The handler's closure captures Effect, so both spawned objects are recorded on this
            // effect's VFXs list.
            Effect.VFXs.Add(ringflamePrefab);
            Effect.VFXs.Add(ringfrostPrefab);




        };




        return Effect;

    }
    public static EffectData getCursedOfTheHeartlessEffect()
    {
        // The description and override lines state the rule that the OnOverHealed handler below
        // applies.
        string desc = "Fighting inside the Heartlessness Portal will cause all overhealing to remove health equal to double the amount overhealed";
        EffectData newEffect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Curse of the Heartless",
            Key = "CURSE_OF_THE_HEARTLESS",
            useImgResourcePath = true,
            Description = desc
        }, EffectData.EffectType.DETRIMENTAL, new Dictionary<string, System.Object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
        });
        newEffect.descriptionOverride = new List<string>()
        {
            "[s]All overhealing now casuses the healed targt to lose health",
            "[s]equal to double the amount overhealed",
        };
        newEffect.characterisic = EffectData.EffectCharacterisic.Environment;

        // Only the overhealed part counts. For example, healing 500 on a target missing 300
        // overheals by 200, and the handler removes 400 HP.
        newEffect.OnOverHealed += delegate (EffectData effect, Character caster, Character target, Skill usedSkill, BattleManager battleManager, int originalAmount, int overHealedAmount)
        {
            target.removeHP(Mathf.RoundToInt(overHealedAmount*2));
        };


        return newEffect;

    }

    public static EffectData getCursedOfTheHopelessEffect()
    {
        // GLOBAL_COOLDOWN is one shared value, not a per-character one, so this curse affects
        // everything that reads it.
        string desc = "Fighting inside the Hopelessness Portal will cause all spells to have a global cooldown of 2.5 seconds";
        EffectData newEffect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Curse of the Hopeless",
            Key = "CURSE_OF_THE_HOPELESS",
            useImgResourcePath = true,
            Description = desc
        }, EffectData.EffectType.DETRIMENTAL, new Dictionary<string, System.Object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
        });
        newEffect.descriptionOverride = new List<string>()
        {
            "[s]All your spells now have a global cooldown of 2.5 seconds",
        };
        newEffect.characterisic = EffectData.EffectCharacterisic.Environment;

        newEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Each active instance adds 2.5 once, so two instances active together add 5.0 in
            // total. The end handler takes off exactly the same 2.5.
            InitalStatsDataController.ISM.GLOBAL_COOLDOWN += 2.5f;
        };
        newEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // If OnEndEffect never runs, the extra 2.5 stays in GLOBAL_COOLDOWN after the fight.
            InitalStatsDataController.ISM.GLOBAL_COOLDOWN -= 2.5f;
        };


        return newEffect;

    }

    public static EffectData getCursedOfTheMindlessEffect()
    {
        string desc = "Fighting inside the Mindlessness Portal will grant you a protective shield equal to each party member's maximum health. All healing done to the party member will be converted into recharging the shield instead.";
        EffectData newEffect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Curse of the Mindless",
            Key = "CURSE_OF_THE_MINDLESS",
            useImgResourcePath = true,
            Description = desc
        }, EffectData.EffectType.DETRIMENTAL, new Dictionary<string, System.Object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
        });
        newEffect.descriptionOverride = new List<string>()
        {
            "[s]All party members gain a permanent shield",
            "[s]equal to their maximum health",
            "[s]all healing done to the party member will recharge the shield instead",
        };
        newEffect.characterisic = EffectData.EffectCharacterisic.Environment;

        // The loop uses battleManager.currentCharacters rather than the currentCharacters
        // parameter. Each party member gets its own shield instance, built with that member as
        // caster.
        newEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            foreach (Character pc in battleManager.currentCharacters)
            {
                pc.AddOngoingEffect(getMindlessShieldEffect(pc));
            }
        };


        return newEffect;
    }

    public static EffectData getMindlessShieldEffect(Character caster)
    {
        // This Key is the same as the curse's Key, so key-based lookups or removals can match both
        // effects.
        Skill skill = new Skill()
        {
            SkillName = "Mindless Shield",
            Key = "CURSE_OF_THE_MINDLESS",
            useImgResourcePath = true,
            duration = 5
        };
        // The character is both caster and target, so the shield is self-owned. The shield is
        // permanent, as the curse describes it, so the duration of 5 set above never removes it.
        EffectData Effect = UtilsManager.UTILM.getGenericShieldEffect(caster, caster, skill.SkillName, skill.Key, skill.Icon, skill.duration);
        Effect.isPermanent = true;
        // Every incoming heal is added to this shield rather than to health, and the handler
        // returns 0 as the heal amount. The closure reads and writes the captured Effect, so each
        // character's shield is updated separately.
        Effect.OnCharacterPreHeal += delegate (Character character, int amount, string associatedSkillKey, BattleManager battleManager)
        {
            Effect.currentShieldValue += amount;


            // Caps the shield at max health. For example, with maxHealth 1000, a shield of 800 and
            // a heal of 300, the sum of 1100 is set back to 1000.
            if (System.Convert.ToInt64(Effect.currentShieldValue) > character.maxHealth)
            {
                Effect.currentShieldValue = Mathf.RoundToInt(character.maxHealth);
            }
            return 0;
        };
        Effect.descriptionOverride = new List<string>
            {
                "[s]All healing done will recharge this shield instead"
            };
        return Effect;
    }

    /// <summary>
    /// A displayed environment marker with no event handlers attached here. Its text describes the
    /// encounter rules to the player.
    /// </summary>
    public static EffectData getOrraRequestEnvEffect()
    {


        EffectData Effect = UtilsManager.getGenericSkillEffect(
       new Skill()
       {
           SkillName = "Orra's Request",
           Key = "ORRA_REQUEST",
           Description = "Orra will help you tank and fight the golem. \n\nOrra can be damaged by the golem but can also be healed by you if he is selected. \n\nLose if Orra's health reaches 0.",
           useImgResourcePath = true
       },
       EffectData.EffectType.DETRIMENTAL, new Dictionary<string, System.Object> {
           { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
       });
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        return Effect;
    }

    /// <summary>
    /// Runs as a pre-attack handler. Each call adds one stack of a stackable buff keyed by
    /// skill.Key, with at most three stacks. When three are held, the stacks are cleared and every
    /// current party character takes a lightning strike.
    /// </summary>
    public static void OnPreAttack_ThunderAssault(Character character, Skill skill, DamageData damageData, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute = null, Character target = null)
    {
          // The buff reuses the attacking skill itself, so its key and icon come from the skill,
          // and stacks are counted by skill.Key.
          EffectData rollPowerBuff = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.BENEFICIAL, new Dictionary<string, System.Object> {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, true},
            { UtilsManager.OPT_EFF_ISDISPELABLE, true},
            { UtilsManager.OPT_EFF_ISTACKABLE, true},
            { UtilsManager.OPT_EFF_MAXSTACK, 3 }
        });
        character.AddOngoingEffect(rollPowerBuff);
        // The count is checked after adding, so the third call triggers the strike. With a cap of
        // 3 the count can't exceed 3, and the check only ever sees 3.
        if (character.getNumOfStacksByEffectKey(skill.Key) >= 3)
        {
            // Removing every stack starts a new cycle, so the next strike needs three more calls.
            character.removeEffectByKey(skill.Key, true);
            AudioManager.PlayOneShotAudio("ENEMY_IMPACT_LIGHTNING_TWO");
            foreach (Character target2 in battleManager.currentCharacters)
            {
                DamageData dmgData = new DamageData();
                // Damage is spell power times the skill multiplier, rounded. For example, spell
                // power 200 and BaseEffectMulti 1.5 deal 300 to each character.
                dmgData.Amount = Mathf.RoundToInt(character.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
                dmgData.element = DamageData.DamageElement.Lightning;
                dmgData.DamageSource = character;
                // Barriers (invulnerability) and blocks do not stop this strike.
                dmgData.goesThroughInvuln = true;
                dmgData.isBlockable = false;
                target2.damage(dmgData);
                SpriteManager.SPM.SpawnVFXInterface(target2, SpriteManager.SPM.VFX_COMMON_ENEMY_IMPACT_LIGHTNING_YELLOW, 1.5f);
            }
        }
    }




    /* Boss Effect Getters -END */


    /* Boss Numerical Values-START */
    public static float IGNATIUS_IGNITE_THE_ROOM_THRESHOLD=100;
    /// <summary>
    /// These values use two scales: whole numbers up to 100, and fractions below 1. A new or
    /// changed value must match the scale its reader expects.
    /// </summary>
    public static float IGNATIUS_TURN_UP_THE_HEAT_THRESHOLD = 70;
    public static float IGNATIUS_MAXIMUM_FIRE_THRESHOLD=30;
    public static float MANA_VOID_MANA_MULTI = 0.6F;
    public static float SEDOK_PORTAL_PHASE = 97;
    public static float SHADOW_CLONE_PHASE = 90;
    /// <summary>
    /// These fields are not public, so only code in this partial class can read them.
    /// </summary>
    static float SUMMONED_SEAL_GUARDIAN_THRESHHOLD = 0.05f;
    static float FOURTY_PERCENT_PHASE = 0.4f;
    static float EIGHTY_PERCENT_PHASE = 0.8f;
    public static float MUMP_CALLING_THRESHOLD = 40f;
    public static float ZIX_REVERSE_EFFECT = 40f;
    public static float BEEZT_DISRUPTION_EFFECT = 50f;
    public static float RusherroxEnrageThreshold = 0.3f;
    public static float LomCassThreshold = 0.75f;
    public static float LomGrunzarThreshold = 0.5f;
    public static float LomGorlThreshold = 0.25f;
    public static float RALDON_TOTEM_TWO_THRESHOLD = 0.66f;
    public static float RALDON_TOTEM_THREE_THRESHOLD = 0.33f;
    public static float VOLKAN_BERZERK_POTION_THRESHOLD = 0.15f;
    static float GeyserPhaseOne = 0.66f;
    static float GeyserPhaseTwo = 0.33f;
    /* Boss Numerical Values-End */
}
