/*
 * Builds the effects and lifecycle hooks used in boss fights. The effects are EffectData objects
 * whose delegates change Character stats or battle state. The static hooks take the affected
 * Character and the BattleManager, and reach the instance factories (which read the icon fields)
 * through BDM. Most effects pair an OnBeginEffect delta with an OnEndEffect that subtracts the
 * same amount, so a stat returns to its prior value only if end runs once per begin. Several
 * effects chain into others: the two skins replace each other on timeout, Merciless stacks turn
 * into a heal-reduction debuff, and Health Link re-adds itself when it expires. Boss behaviour is
 * also driven by adding keys to a boss difficulty's context list.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class BossDataController : MonoBehaviour
{
    /// <summary>
    /// Returns a permanent, non-dispelable effect that negates both movement values on begin and
    /// negates them again on end, which restores their signs. The values live on the shared
    /// InitalStatsDataController.ISM, not on the character, so the swap applies globally. Two
    /// copies active together cancel out: a value of 1 becomes -1 after the first begin and 1 again
    /// after the second.
    /// </summary>
    public static EffectData getDiscruptionEffect() { 
        EffectData toReturn = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Disruption",
            Key = "DISRUPTION",
            useImgResourcePath = true,
            Description = string.Format($"Movement direction is swapped")
        }, EffectData.EffectType.Buff, new Dictionary<string, object>() { 
            {UtilsManager.OPT_EFF_ISPERMANENT,true },
            {UtilsManager.OPT_EFF_ISDISPELABLE,false }
        }) ;
        toReturn.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            InitalStatsDataController.ISM.MOVE_LEFT *= -1;
            InitalStatsDataController.ISM.MOVE_RIGHT *= -1;

        };
        toReturn.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            InitalStatsDataController.ISM.MOVE_LEFT *= -1;
            InitalStatsDataController.ISM.MOVE_RIGHT *= -1;
        };
        // The characteristic is set after getGenericSkillEffect has built the effect, so it
        // overrides whatever that builder chose.
        toReturn.characterisic = EffectData.EffectCharacterisic.Environment;
        return toReturn;
    }
    /// <summary>
    /// Builds a fresh non-stackable, non-dispelable buff on each call. maxDuration and
    /// currentDuration are locals captured by the OnUpdate closure, so every returned instance has
    /// its own 10-unit countdown. The countdown runs in whatever units the caller passes as
    /// deltaTime.
    /// </summary>
    public EffectData getStoneSkinEffect()
    {
        EffectData StoneSkinEffect = new EffectData();
        Skill StoneSkinSkill = new Skill();
        StoneSkinSkill.SkillName = "StoneSkin";
        StoneSkinSkill.Key = "StoneSkin";
        StoneSkinSkill.Icon = StoneSkinIcon;
        StoneSkinEffect.ParentSkill = StoneSkinSkill;
        StoneSkinEffect.isDispelable = false;
        StoneSkinEffect.isStackable = false;
        StoneSkinEffect.type = EffectData.EffectType.Buff;
        StoneSkinEffect.EffectIcon = StoneSkinSkill.Icon;
        float maxDuration = 10;
        float currentDuration = maxDuration;
        /* On Update call*/
        StoneSkinEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            // The countdown is driven entirely by the deltaTime each update supplies; nothing else
            // resets it.
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                // The status icon needs a child named RemainingTimeOverlay with an Image
                // component. The fill is |remaining/max - 1|, so it grows as time passes: with 7.5
                // of 10 left, |0.75 - 1| = 0.25.
                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                remainingTimeOverlay.fillAmount = Math.Abs((currentDuration / maxDuration) - 1);
            }
            // On timeout the effect removes itself before adding a new SpectreSkin from BDM. Each
            // skin therefore hands over to the other every 10 units for as long as the character
            // holds one.
            if (currentDuration <= 0)
            {
                character.RemoveOngoingEffect(StoneSkinEffect);
                character.AddOngoingEffect(BDM.getSpectreSkinEffect());

            }

        };
        /*On Player Engaged call*/
        StoneSkinEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // This lowers the physical and nemesis damage-taken multipliers by 0.5 and 0.2, and
            // OnEndEffect adds the same amounts back. With a value of 1.0, physical damage taken
            // becomes 0.5 while the effect is active.
            character.PhysicalDmgTaken -= 0.5f;
            character.NemesisDmgTaken -= 0.2f;

        };
        /* On Player Disengaged call */
        StoneSkinEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.PhysicalDmgTaken += 0.5f;
            character.NemesisDmgTaken += 0.2f;
        };
        return StoneSkinEffect;
    }
    /// <summary>
    /// Mirrors getStoneSkinEffect, with its own captured 10-unit timer and overlay fill. It gives
    /// elemental resistance instead of physical and hands over to a new StoneSkin on timeout.
    /// </summary>
    public EffectData getSpectreSkinEffect()
    {
        EffectData SpectreSkinEffect = new EffectData();
        Skill SpectreSkinSkill = new Skill();
        SpectreSkinSkill.SkillName = "SpectreSkin";
        SpectreSkinSkill.Key = "SpectreSkin";
        SpectreSkinSkill.Icon = SpectreSkinIcon;
        SpectreSkinEffect.ParentSkill = SpectreSkinSkill;
        SpectreSkinEffect.isDispelable = false;
        SpectreSkinEffect.isStackable = false;
        SpectreSkinEffect.type = EffectData.EffectType.Buff;
        SpectreSkinEffect.EffectIcon = SpectreSkinSkill.Icon;
        float maxDuration = 10;
        float currentDuration = maxDuration;
        /* On Update call*/
        SpectreSkinEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                Image remainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                remainingTimeOverlay.fillAmount = Math.Abs((currentDuration / maxDuration) - 1);
            }
            if (currentDuration <= 0)
            {
                // Removing this instance before adding the StoneSkin keeps only one skin on the
                // character at a time.
                character.RemoveOngoingEffect(SpectreSkinEffect);
                character.AddOngoingEffect(BDM.getStoneSkinEffect());

            }

        };
        /*On Player Engaged call*/
        SpectreSkinEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Fire, ice and lightning damage taken each drop by 0.4. OnEndEffect adds exactly 0.4
            // back to each, so the three stay balanced.
            character.FireDmgTaken -= 0.4f;
            character.IceDmgTaken -= 0.4f;
            character.LightningDmgTaken -= 0.4f;

        };
        /* On Player Disengaged call */
        SpectreSkinEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.FireDmgTaken += 0.4f;
            character.IceDmgTaken += 0.4f;
            character.LightningDmgTaken += 0.4f;
        };
        return SpectreSkinEffect;
    }

    #region - Gorl -
    /// <summary>
    /// Adding StoneSkin before engagement starts the StoneSkin/SpectreSkin alternation. The method
    /// is static, so it reaches the instance factory through BDM.
    /// </summary>
    public static void OnPreEngage_Gorl(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        character.AddOngoingEffect(BDM.getStoneSkinEffect());
    }
    #endregion

    #region - Chief -
    /// <summary>
    /// Builds a non-dispelable Environment debuff. Its only handler with logic is OnCharacterHeal;
    /// the update, begin and end delegates are empty.
    /// </summary>
    public EffectData getMercliessPresenceEffect() {
        EffectData toReturn = new EffectData();
        Skill NewSkill = new Skill();
        NewSkill.SkillName = "Merciless Presence";
        NewSkill.Key = "MERCILESS_PRESENCE";
        NewSkill.Icon = MercliessPresenceIcon;
        NewSkill.Description = string.Format($"Whenever a party member is healed they will gain a merciless stack. \n\nUpon reaching {GlobalConfigManager.MERCILESS_PRESENCE_TRIGGER_STACK} stacks, reduce healing received by {GlobalConfigManager.MERCILESS_PRESENCE_DEBUFF_AMOUNT}% for a short duration");
        toReturn.ParentSkill = NewSkill;
        toReturn.isDispelable = false;
        toReturn.isStackable = false;
        toReturn.characterisic = EffectData.EffectCharacterisic.Environment; toReturn.type = EffectData.EffectType.Debuff;
        toReturn.EffectIcon = NewSkill.Icon;
        toReturn.descriptionOverride = new List<string>() {
            "[s]Whenever a party member is healed, they gain a merciless stack",
            $"[s]Upon reaching {GlobalConfigManager.MERCILESS_PRESENCE_TRIGGER_STACK} stacks, reduce healing received by {GlobalConfigManager.MERCILESS_PRESENCE_DEBUFF_AMOUNT}%",
            "[s]for a short duration"
        };
        toReturn.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };
        // Each heal on a character that is not an enemy adds a Merciless effect. The heal amount
        // is ignored, so a heal of 1 counts the same as a large one.
        toReturn.OnCharacterHeal += delegate (Character character, int amount, BattleManager battleManager) {
            if (!character.isEnemy) {
                character.AddOngoingEffect(getMercliessEffect());

            }
        };
        /*On Player Engaged call*/
        toReturn.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };
        /* On Player Disengaged call */
        toReturn.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        return toReturn;
    }
    /// <summary>
    /// Builds a permanent, stackable Merciless buff capped at the trigger stack from
    /// GlobalConfigManager. When OnStackChanged reports a count at or above the trigger, all
    /// MERCILESS effects are cleared and the heal-reduction debuff is added. For example, with a
    /// trigger of 5, the fifth counted heal clears the stacks and applies the reduction, and the
    /// next heal starts building stacks again.
    /// </summary>
    public EffectData getMercliessEffect()
    {
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Merciless",
            Key = "MERCILESS",
            Icon = MercliessPresenceIcon
        }, EffectData.EffectType.Buff, new Dictionary<string, object>() { 
            {UtilsManager.OPT_EFF_ISPERMANENT,true },
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT,true },
            {UtilsManager.OPT_EFF_ISDISPELABLE,false },
            {UtilsManager.OPT_EFF_ISTACKABLE,true },
            {UtilsManager.OPT_EFF_MAXSTACK, GlobalConfigManager.MERCILESS_PRESENCE_TRIGGER_STACK }
        }); ;
        Effect.descriptionOverride = new List<string>()
        {
                $"[s]Upon reaching {GlobalConfigManager.MERCILESS_PRESENCE_TRIGGER_STACK} stacks, reduce healing received by {GlobalConfigManager.MERCILESS_PRESENCE_DEBUFF_AMOUNT}%"
        };
        Effect.OnStackChanged += new EffectData.OnStackChangedHandler(delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            if (effect.currentStack >= GlobalConfigManager.MERCILESS_PRESENCE_TRIGGER_STACK)
            {
                // Clearing every MERCILESS effect by key resets the stack count before the debuff
                // goes on, so one trigger yields one debuff.
                character.removeAllEffectByKey("MERCILESS", true);
                character.AddOngoingEffect(getMercliessHealReductionEffect());

            }
        });

        return Effect; ;
    }
    /// <summary>
    /// Builds a timed, non-stackable and non-dispelable heal-reduction effect. Its duration is
    /// MERCILESS_PRESENCE_DEBUFF_DURATION, and it uses the configured red swirl VFX and a sound key
    /// at begin.
    /// </summary>
    public EffectData getMercliessHealReductionEffect()
    {
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Merciless Reduction",
            Key = "MERCILESS_REDUCTION",
            duration = GlobalConfigManager.MERCILESS_PRESENCE_DEBUFF_DURATION,
            Icon = MercliessPresenceIcon
        }, EffectData.EffectType.Buff, new Dictionary<string, object>() {
            {UtilsManager.OPT_EFF_ISPERMANENT,false },
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT,false},
            {UtilsManager.OPT_EFF_ISDISPELABLE,false},
            {UtilsManager.OPT_EFF_ISTACKABLE,false },
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_CHARACTER_DEBUFF_SWIRL_RED},
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_SHORT_TWO"}
        });
        Effect.descriptionOverride = new List<string>()
        {
                $"[s]Reducing healing received by {GlobalConfigManager.MERCILESS_PRESENCE_DEBUFF_AMOUNT}%" ,
                "[s]for a short duration"
        };
        Effect.OnBeginEffect += new EffectData.StateEventHandler(delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Dividing by 100f turns the configured percentage into a fraction and forces float
            // division. An amount of 30 lowers healReceivePercent by 0.3, for example from 1.0 to
            // 0.7, and OnEndEffect adds the same 0.3 back.
            character.healReceivePercent -= GlobalConfigManager.MERCILESS_PRESENCE_DEBUFF_AMOUNT / 100f;
        });
        Effect.OnEndEffect += new EffectData.StateEventHandler(delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.healReceivePercent += GlobalConfigManager.MERCILESS_PRESENCE_DEBUFF_AMOUNT / 100f;
        });

        return Effect;
    }
    #endregion

    #region - Bohdo -
    /// <summary>
    /// Builds a non-dispelable, non-stackable Environment debuff carrying the skill name, key and
    /// description. All of its update, begin and end delegates are empty.
    /// </summary>
    public EffectData getTheReverseEffect()
    {
        EffectData toReturn = new EffectData();
        Skill NewSkill = new Skill();
        NewSkill.SkillName = "The Reverse";
        NewSkill.Key = "THE_REVERSE";
        NewSkill.useImgResourcePath = true;
        NewSkill.Description = string.Format($"Whever a party member is healed, they will take Nemesis damage instead. Whenver a party member takes damage, they will heal instead.");
        toReturn.ParentSkill = NewSkill;
        toReturn.isDispelable = false;
        toReturn.isStackable = false;
        toReturn.characterisic = EffectData.EffectCharacterisic.Environment;toReturn.type = EffectData.EffectType.Debuff;
        // EffectIcon is copied from NewSkill.Icon, which this method never assigns; only
        // useImgResourcePath is set on the skill.
        toReturn.EffectIcon = NewSkill.Icon;
        /* On Update call*/
        toReturn.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };

        /*On Player Engaged call*/
        toReturn.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };
        /* On Player Disengaged call */
        toReturn.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        return toReturn;
    }

    #endregion

    #region - Clara -
    /// <summary>
    /// Builds a non-dispelable, non-stackable debuff that raises maximum health on begin, kills the
    /// holder at full health while Clara is alive and engaged, and scales health back on end.
    /// OnHealthChange is empty.
    /// </summary>
    public EffectData getClarasCurseEffect()
    {
        EffectData toReturn = new EffectData();
        Skill NewSkill = new Skill();
        NewSkill.SkillName = "Clara's Curse";
        NewSkill.Key = "CLARA_CURSE";
        NewSkill.Icon = ClarasCurseIcon;
        NewSkill.Description = "Increase maximum health by 10%. \n\nWhen a party member's health reaches 0 or full, they will instantly die. \n\nStart with 30% health";
        toReturn.ParentSkill = NewSkill;
        toReturn.isDispelable = false;
        toReturn.isStackable = false;
        toReturn.type = EffectData.EffectType.Debuff;
        toReturn.EffectIcon = NewSkill.Icon;
        /* On Update call*/
        toReturn.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

            // Kills the holder only when current health exactly equals maximum, the battle is
            // engaged, and the CLARA boss container and its character exist and are not dead. Each
            // && stops at the first false test, so the later lookups run only after the earlier
            // null checks pass.
            if ((character.currentHealth == character.maxHealth) && battleManager.engaged && battleManager.getEnemyContaineByBossKey("CLARA") != null && battleManager.getEnemyContaineByBossKey("CLARA").BossCharacterObj != null && !battleManager.getEnemyContaineByBossKey("CLARA").BossCharacterObj.isDead)
            {
                character.PlayerDie();
            }
        };
        /*On Player Engaged call*/
        toReturn.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Maximum health rises by 10% and current health is set to 30% of the new maximum. A
            // maximum of 1000 becomes 1100 with 330 current. Convert.ToInt64 rounds the float to
            // the nearest whole number.
            character.maxHealth = Convert.ToInt64(character.maxHealth * 1.1f); character.currentHealth = Convert.ToInt64(character.maxHealth * 0.30f);
        };
        /* On Player Disengaged call */
        toReturn.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Only a living holder gets rescaled. A dead character keeps the raised maximum.
            if (!character.isDead)
            {
                // The health percentage is captured before maximum health shrinks, so the holder
                // keeps the same fraction of health. getHPPercentage is divided by 100 here, so it
                // is read as a 0–100 value. For example, 1100 × 0.9 gives a maximum of 990, and
                // 50% of that is 495 current.
                float tempHPPercentage = character.getHPPercentage(); character.maxHealth = Convert.ToInt64(character.maxHealth * 0.90f); character.currentHealth = Convert.ToInt64((tempHPPercentage / 100) * character.maxHealth);
            }
        };
        toReturn.OnHealthChange += delegate (Character character, BattleManager battleManager)
        {
        };
        return toReturn;
    }
    /// <summary>
    /// Gives each living party member its own curse instance. Dead members are skipped, so their
    /// health is never rescaled.
    /// </summary>
    public static void OnPostEngage_Clara(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null) {
        foreach (Character c in battlemanager.currentCharacters)
        {
            if (!c.isDead)
            {
                c.AddOngoingEffect(BDM.getClarasCurseEffect());
            }
        }
    }
    #endregion

    #region - Mirrored Healer -
    /// <summary>
    /// Builds a permanent, non-dispelable Environment buff. On every update, if the healer's mana
    /// is at or below 0, it calls PlayerDie on every current character. The check ignores which
    /// character holds the effect and repeats on each update while the condition holds.
    /// </summary>
    public static EffectData getManaDeficiencyEffect() { 
        EffectData toReturn = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Mana Deficiency",
            Key = "MANA_DEFICIENCY",
            useImgResourcePath = true,
            Description = string.Format($"Lose if your mana reaches 0")
        }, EffectData.EffectType.Buff, new Dictionary<string, object>() {
            {UtilsManager.OPT_EFF_ISPERMANENT, true },
            {UtilsManager.OPT_EFF_ISDISPELABLE, false }
        });
        toReturn.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            if (battleManager.ManaManager.healerCurrentMana <= 0) {
                foreach (Character player in battleManager.currentCharacters) {
                    player.PlayerDie();
                }
            }
        };
        toReturn.characterisic = EffectData.EffectCharacterisic.Environment;
        return toReturn;
    }
    /// <summary>
    /// Builds the same kind of loss check as Mana Deficiency, but for full mana.
    /// </summary>
    public static EffectData getManaSurplusEffect() {
        EffectData toReturn = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Mana Surplus",
            Key = "MANA_SURPLUS",
            useImgResourcePath = true,
            Description = string.Format($"Gain mana instead of spend mana when casting spells.\nLose if your mana reaches full")
        }, EffectData.EffectType.Buff, new Dictionary<string, object>() {
            {UtilsManager.OPT_EFF_ISPERMANENT, true },
            {UtilsManager.OPT_EFF_ISDISPELABLE, false }
        });
        toReturn.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            // Triggers only when current mana exactly equals the value returned by
            // getCurrentHealerMaxMana(false), and then kills every current character.
            if (battleManager.ManaManager.healerCurrentMana == OtherGameDataController.getCurrentHealerMaxMana(false)) {
                foreach (Character player in battleManager.currentCharacters) {
                    player.PlayerDie();
                }
            }
        };
        toReturn.characterisic = EffectData.EffectCharacterisic.Environment;
        return toReturn;
    }
    /// <summary>
    /// Clears mirrorHealerLast when any container still has a boss with a living character. If no
    /// such boss remains, the flag is left as it was.
    /// </summary>
    public static void OnDeath_MirroredHealer(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null) {
        foreach (EnemyContainer e in battlemanager.allEnemiesContainers)
        {
            if (e.BossObj != null && e.BossCharacterObj != null && !e.BossCharacterObj.isDead)
            {
                battlemanager.mirrorHealerLast = false;
            }
        }
    }
    #endregion

    #region - Norrix -
    /// <summary>
    /// StopAllCoroutines stops every coroutine started on BattleFieldItemManager, not only
    /// soul-related ones. After that, every environment item keyed SOUL is removed.
    /// </summary>
    public static void OnDeath_Norrix(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        battlemanager.BattleFieldItemManager.StopAllCoroutines(); battlemanager.BattleFieldItemManager.removeAllEnvItemsByKey("SOUL");
    }
    public static void OnDeath_NorrixPipe(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Each pipe death adds one soul through BattleFieldItemManager.
        battlemanager.BattleFieldItemManager.addSoul();
    }
    #endregion

    #region - Sargaris -
    /// <summary>
    /// Starts the boss at 25% of maximum health, rounded with Mathf.RoundToInt (10000 becomes
    /// 2500), and adds a Corrupted Barrier effect. CHANNEL_HEAL is added to the context of every
    /// difficulty entry, not just the selected one.
    /// </summary>
    public static void OnPreEngage_Sargaris(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        character.currentHealth = Mathf.RoundToInt(character.maxHealth * 0.25f);
        character.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("CORRUPTED_BARRIER"), null));
        foreach (BossDifficultyData d in character.BossObj.Difficulties) {
            d.context.Add("CHANNEL_HEAL");
        }
    }
    /// <summary>
    /// Grants Unholy Might once the boss reaches 75% health. Both operands are cast to float so the
    /// ratio is not truncated by integer division: 7400/10000 is 0.74 and returns early, while
    /// 7500/10000 is 0.75 and proceeds. The effectExist check stops a second copy from being added
    /// on later health changes. Once the ratio is met, all DECAY effects and the barrier are
    /// removed.
    /// </summary>
    public static void OnHealthChange_Sargaris(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        float tempNum = (float)character.currentHealth / (float)character.maxHealth;
        if (tempNum < 0.75f) { return; }
        if (character.effectExist("UNHOLY_MIGHT")) { return; }
        character.removeAllEffectByKey("DECAY");
        character.removeEffectByKey("CORRUPTED_BARRIER");
        Skill skill = SkillDataController.SDM.getSkillByKey("UNHOLY_MIGHT");
        // The spell power bonus is computed once, from spell power at this moment, and captured by
        // both delegates. End therefore subtracts exactly what begin added, even if spell power
        // changes in between.
        int spellPowerIncrease = Mathf.RoundToInt(character.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
        EffectData UnholyMightEffect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Debuff, new Dictionary<string, object>()
        {
            {UtilsManager.OPT_EFF_ISPERMANENT, true},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
            {UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_BUFF_RED},
            {UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_BUFF_NINE"}
        });
        UnholyMightEffect.OnBeginEffect += new EffectData.StateEventHandler(delegate (Character characterTemp, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Begin adds BaseEffectMulti to both baseDamage and damageTakenPercent and blocks
            // healing. End reverses each change and sets canBeHealed back to true regardless of
            // its earlier value.
            characterTemp.baseDamage += skill.BaseEffectMulti;
            characterTemp.baseSpellPower += spellPowerIncrease;
            characterTemp.damageTakenPercent += skill.BaseEffectMulti;
            characterTemp.canBeHealed = false;
        });
        UnholyMightEffect.OnEndEffect += new EffectData.StateEventHandler(delegate (Character characterTemp, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            characterTemp.baseDamage -= skill.BaseEffectMulti;
            characterTemp.baseSpellPower -= spellPowerIncrease;
            characterTemp.damageTakenPercent -= skill.BaseEffectMulti;
            characterTemp.canBeHealed = true;
        });
        character.AddOngoingEffect(UnholyMightEffect);
    }
    /// <summary>
    /// While the boss still holds CORRUPTED_BARRIER, every current character takes unblockable,
    /// undodgeable skill damage of 20 + round(spellPower × 9999). For example, a spell power of
    /// 0.01 gives 20 + 100 = 120. The boss's health is then set back to 25% of maximum and the
    /// method returns, skipping the CHANNEL_HEAL cleanup. Without the barrier, CHANNEL_HEAL is
    /// removed from every current character.
    /// </summary>
    public static void OnBeforeDeath_Sargaris(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null) {
        if (character != null && character.effectExist("CORRUPTED_BARRIER")) {
            foreach (Character player in battlemanager.currentCharacters) {
                DamageData toDeal = new DamageData();
                toDeal.isBlockable = false; toDeal.isDodgeable = false;
                toDeal.Type = DamageData.DamageType.Skill;
                toDeal.Amount = 20 + Mathf.RoundToInt(character.getPlayerSpellPowerValue() * 9999f);
                toDeal.DamageSource = character;
                player.damage(toDeal, true);
            }
            character.currentHealth = Mathf.RoundToInt(character.maxHealth * 0.25f); return;
        }
        foreach (Character player in battlemanager.currentCharacters) {
            player.removeEffectByKey("CHANNEL_HEAL");
        }
    }
    #endregion

    #region - Droto -
    /// <summary>
    /// Casting currentSelectedDifficulty to int indexes Difficulties directly, so the enum order
    /// must match the list order. FREEZE_TRAP is added only to the selected difficulty's context.
    /// </summary>
    public static void OnPreEngage_Droto(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        character.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Add("FREEZE_TRAP");
    }
    public static void OnHealthChange_Droto(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null) {
    }
    /// <summary>
    /// When Droto is about to die, REVIVE_DROTO is added to the selected-difficulty context of
    /// every LOCKJAW boss in the battle. Containers with no BossObj are skipped.
    /// </summary>
    public static void OnBeforeDeath_Droto(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null)
            {
                if (enemy.BossObj.Key == "LOCKJAW")
                {
                    enemy.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Add("REVIVE_DROTO");
                }
            }
        }
    }
    /// <summary>
    /// This is the counterpart of OnBeforeDeath_Droto: when the pet is about to die, every DROTO
    /// boss gets REVIVE_LOCKJAW in its selected-difficulty context.
    /// </summary>
    public static void OnBeforeDeath_Droto_Pet(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        foreach (EnemyContainer enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossObj != null)
            {
                if (enemy.BossObj.Key == "DROTO")
                {
                    enemy.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].context.Add("REVIVE_LOCKJAW");
                }
            }
        }
    }
    #endregion

    #region - Izki -
    /// <summary>
    /// If the dying character was petrified, a new Petrify sourced from the boss goes to the first
    /// character in currentCharacters with health above 0. The break limits this to one recipient,
    /// and nothing happens if no character has health left.
    /// </summary>
    public static void OnCharacterPreDeath_Izki(Character deadCharacter, Character boss, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        if (deadCharacter.effectExist("PETRIFY"))
        {
            foreach (Character player in battlemanager.currentCharacters) {
                if (player.currentHealth > 0)
                {
                    player.AddOngoingEffect(OtherGameDataController.GDM.getPetrifyEffect(SkillDataController.SDM.getSkillByKey("PETRIFY"), boss));
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Builds a stackable, non-permanent Environment buff lasting 13. On expiry it synchronises
    /// golem health and then adds a fresh Health Link as a global effect, so the synchronisation
    /// repeats every 13 for as long as the effect keeps expiring.
    /// </summary>
    public EffectData getHealthLinkEffect()
    {
        EffectData toReturn = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Health Link",
            Key = "HEALTH_LINK",
            Icon = HealthLinkIcon,
            Description = string.Format($"Every few seconds the 2 golems synchronize their health together, healing the one with the lower health to be the same health as the other one"),
            duration = 13
        }, EffectData.EffectType.Buff, new Dictionary<string, object>() {
            {UtilsManager.OPT_EFF_ISPERMANENT, false },
            {UtilsManager.OPT_EFF_ISDISPELABLE, false },
            {UtilsManager.OPT_EFF_ISTACKABLE, true }
        });
        toReturn.characterisic = EffectData.EffectCharacterisic.Environment;
        toReturn.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            //SYNCHRONIZATION
            long greaterHealth = 0; Character returnedGreaterHealthChar = null;
            foreach(EnemyContainer enemy in battleManager.allEnemiesContainers)
            {
                // Finds the MINDLESS_GOLEM with the most current health. Because the test is >=,
                // the later golem wins a tie, and since greaterHealth starts at 0, a golem at 0
                // health can still be chosen.
                if(enemy.BossCharacterObj != null && enemy.BossObj.Key == "MINDLESS_GOLEM" && enemy.BossCharacterObj.currentHealth >= greaterHealth)
                {
                    greaterHealth = enemy.BossCharacterObj.currentHealth;
                    returnedGreaterHealthChar = enemy.BossCharacterObj;
                }
            }
            foreach (EnemyContainer enemy in battleManager.allEnemiesContainers)
            {
                // Every golem other than the chosen one is healed by the difference, plays VFX and
                // a sound. With 800 and 500 health, the second golem is healed by 300. A golem
                // tied with the chosen one is still processed, with a heal of 0.
                if(enemy.BossCharacterObj != null && enemy.BossObj.Key == "MINDLESS_GOLEM" && enemy.BossCharacterObj != returnedGreaterHealthChar)
                {
                    SpriteManager.SPM.SpawnVFXInterface(enemy.BossCharacterObj, SpriteManager.SPM.VFX_COMMON_EMPOWER_GREEN, 3f);
                    AudioManager.PlayOneShotAudio("ENEMY_HEAL_SHORT");
                    enemy.BossCharacterObj.heal(greaterHealth - enemy.BossCharacterObj.currentHealth);
                }
            }
                battleManager.addOngoingGlobalEffect(BDM.getHealthLinkEffect());
        };
        return toReturn;
    }
    #endregion

    #region Arney
    public static void OnBeforeDeath_Arney(Character character, BattleManager battlemanager, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Walking the list from the end lets entries be removed during the loop without shifting
        // indices that have not been visited yet.
        for (int i = battlemanager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            GameObject tempObj = battlemanager.AllCurrentSkillPrefabs[i];
            if (tempObj.GetComponent<SunRay>() != null)
            {
                battlemanager.AllCurrentSkillPrefabs.Remove(tempObj);
                // Each SunRay object is taken out of AllCurrentSkillPrefabs before Destroy is
                // called, so the list does not keep a reference to an object Unity is destroying.
                Destroy(tempObj);
            }
        }
    }
    #endregion

    #region - Whickter -
    /// <summary>
    /// Builds a permanent, stackable, non-dispelable buff that tracks stacks, where each stack adds
    /// 0.2 to fire damage taken.
    /// </summary>
    public static EffectData getBurnEffect() {
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Burn",
            Key = "BURN",
            useImgResourcePath = true,
            Description = string.Format($"Fire damage taken increased heavily. Can be completely removed by taking damage from Stiffen")
        }, EffectData.EffectType.Buff, new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true }
        });
        Effect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            // The old stacks' contribution is removed and the new count's is added. Going from 2
            // to 3 stacks subtracts 0.4 and adds 0.6, a net change of +0.2.
            character.FireDmgTaken -= 0.2f * oldNumOfStacks;
            character.FireDmgTaken += 0.2f * effect.currentStack;
        };
        Effect.OnCharacterPostTakeDamage += new EffectData.OnCharacterPostTakeDamageEventHandler(delegate (Character character, DamageData damageData, BattleManager battleManager)
        {
            // Damage tagged with the STIFFEN skill removes every effect keyed by this effect's
            // parent skill key, clearing all Burn stacks at once.
            if (damageData.associatedSkillKey == "STIFFEN")
            {
                character.removeAllEffectByKey(Effect.ParentSkill.Key);
            }
            // The handler must return a DamageData, and this one passes the damage through
            // unchanged.
            return damageData;
        });
        return Effect;
    }
    #endregion
}
