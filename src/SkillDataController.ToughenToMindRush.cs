/*
 * Builds the buff and debuff EffectData objects for a set of skills, plus the OnCast, OnConsume
 * and OnOverHealed handlers that apply them in battle. Each effect factory computes its stat
 * amounts once, when the effect is created, and captures them in closures. OnBeginEffect adds
 * those amounts to a character or to static OtherGameDataController multipliers, and OnEndEffect
 * subtracts the same captured values, so each pair has to stay symmetric. Hand-built effects run
 * their own countdown in OnUpdate, fill the status icon's timer overlay and remove themselves at
 * zero. Other effects come from UtilsManager.getGenericSkillEffect and are configured through an
 * options dictionary. Enemy casts skip the "skill" animation and apply enemy-specific variants.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;
using UnityEngine;

public partial class SkillDataController : MonoBehaviour
{

    /// <summary>
    /// Returns a non-dispelable, non-stackable buff that raises the character's health multiplier
    /// and physical resist. It can also add physical damage and reduce all damage taken, depending
    /// on the MINOTAUR_FACEGUARD artifact and the RAMPART talent.
    /// </summary>
    public EffectData getToughenEffect(Skill skill, int levelOverride = -1)
    {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = skill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = skill.Icon;

        // The MINOTAUR_FACEGUARD artifact doubles the skill's duration, so a 10 s duration becomes
        // 20 s.
        float maxDuration = PlayerDataController.PDM.isArtifactEquipped("MINOTAUR_FACEGUARD") ? skill.duration * 2 : skill.duration;
        // This local is captured by the OnUpdate closure, so each returned effect keeps its own
        // timer.
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect)
        {
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                Image timerImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The fill grows from 0 to 1 as time runs out. With max 20 and current 15, the
                // result is |0.75 - 1| = 0.25.
                timerImage.fillAmount = Mathf.Abs(currentDuration / maxDuration - 1f);
            }
            if (currentDuration <= 0)
            {
                character.RemoveOngoingEffect(effect, true);
            }
        };

        // The primary scaled number is treated as a percentage and divided by 100. The secondary
        // number (the true flag) is added to PhysicalResist as it is.
        float healthIncrease = OtherGameDataController.getScaledSkillNumber(skill) / 100f;
        float physResist = OtherGameDataController.getScaledSkillNumber(skill, false, 0, true);
        // Scales with the RAMPART talent level. For example, level 2 with a bonus constant of 5
        // gives 2 * 5 / 100 = 0.1 less damage taken.
        float allDmgReduction = PlayerDataController.PDM.getTalentCurrentLevel("RAMPART") * TalentDataController.RAMPART_DAMAGE_REUDCTION_BONUS / 100f;
        float physDmgBonus = PlayerDataController.PDM.isArtifactEquipped("MINOTAUR_FACEGUARD") ? ArtifactDataController.MinotaurToughenPhysDmgIncrease / 100f : 0;

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // updateMaxHP runs right after the multiplier changes, here and in OnEndEffect, so max
            // HP follows the buff both ways.
            character.healthMulti += healthIncrease;
            character.updateMaxHP();
            character.PhysicalResist += physResist;
            character.PhysicalDmgMulti += physDmgBonus;
            character.damageTakenPercent -= allDmgReduction;
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // Reverses OnBeginEffect with the values captured at creation. Talent or artifact
            // changes made while the buff is active do not change what gets removed.
            character.healthMulti -= healthIncrease;
            character.updateMaxHP();
            character.PhysicalResist -= physResist;
            character.PhysicalDmgMulti -= physDmgBonus;
            character.damageTakenPercent += allDmgReduction;
        };
        return Effect;
    }

    /// <summary>
    /// Applies to every character in battleManager.currentCharacters rather than to the targets
    /// parameter. The VFX plays on battleManager.Healer.
    /// </summary>
    public static void OnCast_HeavenMelody(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
        SDM.StartCoroutine(SpriteManager.SpawnVFX(battleManager.Healer.transform, SDM.HeavenMelodyEffectPrefab, SDM.getSkillByKey("HEAVEN_MELODY").VFXTime));
        // Rounded once, so every target receives the same heal amount.
        int shieldAmt = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill));
        foreach (Character target in battleManager.currentCharacters)
        {
            // With ANGEL_TUNE equipped, the heal and the AGE removal are skipped, but the buff
            // below is still applied. Its bonus then comes from the artifact.
            if (!PlayerDataController.PDM.isArtifactEquipped("ANGEL_TUNE"))
            {
                target.heal(shieldAmt, false, true, skill.Key);
                target.removeEffectByKey("AGE");
            }
            // Each target gets a fresh effect instance and so its own countdown.
            target.AddOngoingEffect(SDM.getHeavenMelodyEffect(skill));
        }
        // When the ORRA_CHALLENGE or SAVE_THE_SPIRIT global effect exists, the middle boss is
        // treated like an ally. It is healed unless ANGEL_TUNE is equipped, and it receives the
        // buff.
        if (battleManager.effectExist("ORRA_CHALLENGE") || battleManager.effectExist("SAVE_THE_SPIRIT"))
        {
            if (!PlayerDataController.PDM.isArtifactEquipped("ANGEL_TUNE"))
            {
                battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj.heal(shieldAmt, false, true, skill.Key);
            }
            battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj.AddOngoingEffect(SDM.getHeavenMelodyEffect(skill));
        }
    }

    /// <summary>
    /// Returns a buff that raises both heal-received and shield-received percentages by the same
    /// amount for the skill's duration. When it expires, it removes itself through
    /// character.removeEffect.
    /// </summary>
    public EffectData getHeavenMelodyEffect(Skill parentSkill)
    {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = parentSkill.Icon;

        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect)
        {
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                Image timerImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerImage.fillAmount = Mathf.Abs(currentDuration / maxDuration - 1f);
            }
            if (currentDuration <= 0)
            {
                character.removeEffect(Effect);
            }
        };

        // The secondary scaled number is a percentage, so 25 becomes 0.25.
        float healShieldReceivedBonus = OtherGameDataController.getScaledSkillNumber(parentSkill, false, 0, true) / 100;

        if (PlayerDataController.PDM.isArtifactEquipped("ANGEL_TUNE"))
        {
            // ANGEL_TUNE replaces the skill-based bonus outright rather than adding to it, and its
            // value is used without dividing by 100.
            healShieldReceivedBonus = ArtifactDataController.AngelTuneHealShieldPercent;
        }
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.healReceivePercent += healShieldReceivedBonus;
            character.shieldReceivePercent += healShieldReceivedBonus;
        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.healReceivePercent -= healShieldReceivedBonus;
            character.shieldReceivePercent -= healShieldReceivedBonus;
        };
        return Effect;
    }

    /// <summary>
    /// The effect goes on the battle as a global effect rather than on a character, because it
    /// changes static healer-wide multipliers.
    /// </summary>
    public static void OnCast_AngelicInfusion(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
        battleManager.addOngoingGlobalEffect(SDM.getAngelicInfusionEffect(skill));
    }

    /// <summary>
    /// Does nothing. All of this skill's work is done by the global effect added in OnCast.
    /// </summary>
    public static void OnConsume_AngelicInfusion(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
    }
    /// <summary>
    /// Returns a generic non-dispelable, non-stackable buff. When active, it raises heal power and
    /// healer cast speed and lowers global mana cost and cooldown multipliers. The duration
    /// argument is passed as the duration override option.
    /// </summary>
    public EffectData getAngelicInfusionEffect(Skill parentSkill, float duration = -1)
    {
        Skill skill = parentSkill;

        var options = new Dictionary<string, object>() {
                            { UtilsManager.OPT_EFF_ISPERMANENT, false},
                            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
                            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
                            { UtilsManager.OPT_EFF_ISTACKABLE, false},
                            { UtilsManager.OPT_EFF_DURATIONOVERRIDE, duration},
                            { UtilsManager.OPT_EFF_VFX_BEGIN, SDM.AngelicInfusionEffectPrefab }
        };

        EffectData AngelicInfusionEffect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Buff, options);
        float totalAmpHealpower = OtherGameDataController.getScaledSkillNumber(parentSkill) / 100f;
        float totalAmpCastSpeed = TalentDataController.AngelicInfustionCastSpeedMulit;
        // Cooldown reduction scales with the ANGELIC_INFUSION talent level and is zero at level 0.
        float globalCDR = PlayerDataController.PDM.getTalentCurrentLevel("ANGELIC_INFUSION") * TalentDataController.BELSSED_WINDS_CDR / 100f;
        float totalManaCostReduction = OtherGameDataController.getScaledSkillNumber(parentSkill, false, 0, true) / 100f;
        // The talent's mana cost is the base minus the level times the per-level reduction. If the
        // base were 50 and the reduction 10, level 2 would give 30.
        float belssedWindsCost = TalentDataController.BELSSED_WINDS_MANA_COST_BASE - PlayerDataController.PDM.getTalentCurrentLevel("ANGELIC_INFUSION") * TalentDataController.BELSSED_WINDS_MANA_COST_REDUCTION;

        // Once the talent has any level, the skill's mana reduction is replaced by the negative of
        // that cost. Subtracting it in OnBeginEffect then raises globalManaCostMulti: with a cost
        // of 30, the value is -0.3 and the multiplier goes up by 0.3.
        if (PlayerDataController.PDM.getTalentCurrentLevel("ANGELIC_INFUSION") > 0)
        {
            totalManaCostReduction = -belssedWindsCost / 100f;
        }
        // On expiry, the effect takes itself out of the battle's global effect list.
        AngelicInfusionEffect.OnExpire += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            battleManager.RemoveGlobalOngoingEffect(AngelicInfusionEffect);
        };
        // Only static OtherGameDataController fields change, so the character argument is not
        // used. The change affects every cast while the effect lasts.
        AngelicInfusionEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            OtherGameDataController.currentHealPowerMulti += totalAmpHealpower;
            OtherGameDataController.healerCastSpeedMulti += totalAmpCastSpeed;
            OtherGameDataController.globalManaCostMulti -= totalManaCostReduction;
            OtherGameDataController.globalCooldownMulti -= globalCDR;
        };
        AngelicInfusionEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Undoes exactly the four changes from OnBeginEffect, including the sign flip of the
            // mana term.
            OtherGameDataController.currentHealPowerMulti -= totalAmpHealpower;
            OtherGameDataController.healerCastSpeedMulti -= totalAmpCastSpeed;
            OtherGameDataController.globalManaCostMulti += totalManaCostReduction;
            OtherGameDataController.globalCooldownMulti += globalCDR;

        };
        return AngelicInfusionEffect;
    }


    /// <summary>
    /// An enemy caster puts the enemy variant on each target and returns. A player caster animates
    /// and passes the selected enemy's boss, with battleManager.Healer, to skill.Consume.
    /// </summary>
    public static void OnCast_SiphonLife(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {

        if (caster.isEnemy)
        {
            foreach (Character target in targets)
            {
                target.AddOngoingEffect(getEnemySiphonLifeEffct(skill, caster));
            }
            return;
        }
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
        skill.Consume(battleManager.getSelectedEnemyContainer().BossCharacterObj, battleManager.Healer);
    }

    /// <summary>
    /// Returns the dispelable enemy version. Each tick, it hits the afflicted character with
    /// unblockable, undodgeable damage and heals every enemy boss. Each application also adds an
    /// ANARCHY_ENEMY global effect.
    /// </summary>
    public static EffectData getEnemySiphonLifeEffct(Skill parentSkill, Character caster)
    {


        var options = new Dictionary<string, object>() {
                            { UtilsManager.OPT_EFF_ISPERMANENT, false},
                            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
                            { UtilsManager.OPT_EFF_ISDISPELABLE, true},
                            { UtilsManager.OPT_EFF_ISTACKABLE, false}
        };

        EffectData SiphonLifeEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, options);

        SiphonLifeEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {

            // Each ANARCHY_ENEMY stack adds 5% damage, so 4 stacks give a multiplier of 1.2.
            float anarchyMulti = 1 + battleManager.getNumOfStacksByEffectKey("ANARCHY_ENEMY") * 0.05f;

            DamageData dmg = new DamageData();
            dmg.element = DamageData.DamageElement.Nemesis;
            dmg.isBlockable = false;
            dmg.isDodgeable = false;
            // Flat base plus scaled spell power, rounded. With base 10, spell power 100, multi 0.5
            // and 4 stacks: 10 + round(100 * 0.5 * 1.2) = 70.
            dmg.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt((float)caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti * anarchyMulti);
            int actualDmg = character.damage(dmg, true);

            // Every container with a non-null boss is healed by the same amount on each tick. That
            // amount comes from SecondaryEffectMulti and does not depend on the damage dealt.
            foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
            {
                if (enemyContainer.BossCharacterObj != null)
                {
                    int healAmt = Mathf.RoundToInt((float)caster.getPlayerSpellPowerValue() * parentSkill.SecondaryEffectMulti);
                    enemyContainer.BossCharacterObj.heal(healAmt);
                }

            }

        };

        // Each time the debuff begins on a character, a new Anarchy effect is added globally. It
        // is permanent, stackable and tracks stacks, and its key is the one the tick reads to
        // scale damage.
        SiphonLifeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            Skill anarchySkill = new Skill()
            {
                SkillName = "Anarchy",
                Key = "ANARCHY_ENEMY",
                useImgResourcePath = true
            };

            var anarchyOptions = new Dictionary<string, object>() {
                            { UtilsManager.OPT_EFF_ISPERMANENT, true},
                            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true},
                            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
                            { UtilsManager.OPT_EFF_ISTACKABLE, true},
            };

            EffectData AnarchyEffect = UtilsManager.getGenericSkillEffect(anarchySkill, EffectData.EffectType.Debuff, anarchyOptions);
            battleManager.addOngoingGlobalEffect(AnarchyEffect);
        };

        return SiphonLifeEffect;
    }

    /// <summary>
    /// Player version. It builds a debuff on the consumer that damages it on each tick, heals the
    /// currently selected ally and, if set, heals some random extra allies.
    /// </summary>
    public static void OnConsume_SiphonLife(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {

        var options = new Dictionary<string, object>() {
                            { UtilsManager.OPT_EFF_ISPERMANENT, false},
                            { UtilsManager.OPT_EFF_ISTACKABLE, false},
                            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
                            { UtilsManager.OPT_EFF_VFX_BEGIN, SDM.SiphonLifeVFXPrefab}
        };

        EffectData SiphonLifeEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, options);

        SiphonLifeEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            // Recomputed on every tick, so sacrifices made while the debuff is active count. For
            // example, a base of 100 with 3 sacrificed talents at 0.1 each gives round(100 * 1.3)
            // = 130.
            int baseSpellDmg = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill) * OtherGameDataController.SiphonLifeBonusDamage);
            float sacrificeMulti = 1 + OtherGameDataController.getTotalSacrificedTalents() * TalentDataController.SiphonLifeDamagePerSac;
            int totalSpellDmg = Mathf.RoundToInt(baseSpellDmg * sacrificeMulti);

            // The damage can critically strike only while the Purgatory rune word is equipped.
            bool critical = SocketDataController.isRuneWordEquipped(SocketDataController.Purgatory);

            DamageData dmg = new DamageData();
            dmg.Type = DamageData.DamageType.Skill;
            dmg.element = DamageData.DamageElement.Nemesis;
            dmg.Amount = totalSpellDmg;
            dmg.DamageSource = caster;
            dmg.canCriticallyStrike = critical;
            int actualDmg = character.damage(dmg, true);

            // Healing uses the secondary scaled number with the same sacrifice multiplier as the
            // damage, then SiphonLifeBonusHealing.
            int healAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill, false, 0, true) * sacrificeMulti * OtherGameDataController.SiphonLifeBonusHealing);
            battleManager.currentSelectedCharacter.heal(healAmount);

            // The number of extra allies healed on each tick. A value of zero skips the whole
            // block.
            int bonusTarget = InitalStatsDataController.ISM.SIPHON_LIFE_BONUS_TARGET;
            if (bonusTarget > 0)
            {
                // Shuffles the shared battleManager.currentCharacters list in place, so the extra
                // allies are random and the list's order changes on every tick.
                battleManager.currentCharacters.Shuffle();
                foreach (Character currentCharacter in battleManager.currentCharacters)
                {

                    if (bonusTarget == 0)
                    {
                        break;
                    }
                    // The selected character is skipped without using up a slot. A dead ally is
                    // not healed but still uses one. With 2 slots and the order [dead A, selected,
                    // B, C], A takes one slot, B is healed and C is not reached.
                    if (currentCharacter.characterType == battleManager.currentSelectedCharacter.characterType)
                    {
                        continue;
                    }
                    if (!currentCharacter.isDead && currentCharacter.characterType != battleManager.currentSelectedCharacter.characterType)
                    {
                        currentCharacter.heal(healAmount);
                    }
                    bonusTarget--;
                }
            }
        };


        // The debuff is built in any case but only attached when a consumer is present.
        if (consumer)
        {
            consumer.AddOngoingEffect(SiphonLifeEffect);
        }
    }

    /// <summary>
    /// An enemy caster applies the non-permanent enemy Banish to each target and returns. A player
    /// caster consumes the skill on the selected enemy's boss.
    /// </summary>
    public static void OnCast_Banish(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        if (caster.isEnemy)
        {
            foreach (Character target in targets)
            {
                target.AddOngoingEffect(getEnemyBanishEffect(skill, false));
            }
            return;
        }
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
        skill.Consume(battleManager.getSelectedEnemyContainer().BossCharacterObj, caster);
    }

    public static void OnConsume_Banish(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
        if (consumer)
        {
            consumer.AddOngoingEffect(SDM.getBanishEffect(parentSkill));
        }
    }

    /// <summary>
    /// Returns a stackable, stack-tracking enemy Banish debuff. It lowers damageMulti by the
    /// skill's unscaled BaseEffectMulti and destroys its VFX objects when it ends.
    /// </summary>
    public static EffectData getEnemyBanishEffect(Skill parentSkill, bool isPermanent)
    {


        var options = new Dictionary<string, object>() {
                            { UtilsManager.OPT_EFF_ISPERMANENT, isPermanent},
                            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true},
                            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
                            { UtilsManager.OPT_EFF_ISTACKABLE, true},
                            { UtilsManager.OPT_EFF_VFX_BEGIN, SDM.BanishEffectPrefab }
        };

        EffectData BanishEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, options);

        float dmgReduction = parentSkill.BaseEffectMulti;

        BanishEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageMulti -= dmgReduction;
        };

        BanishEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.damageMulti += dmgReduction;

            foreach (var VFX in BanishEffect.VFXs)
            {
                Destroy(VFX);
            }
        };
        return BanishEffect;
    }

    /// <summary>
    /// Returns the player's Banish debuff. It lowers the target's damage and attack speed and its
    /// fire, ice and lightning resists. It times itself unless OBSIDIAN_GLORY is equipped.
    /// </summary>
    public EffectData getBanishEffect(Skill parentSkill)
    {
        EffectData BanishEffect = new EffectData();
        BanishEffect.ParentSkill = parentSkill;
        BanishEffect.isDispelable = false;
        BanishEffect.isStackable = false;
        BanishEffect.type = EffectData.EffectType.Debuff;
        BanishEffect.EffectIcon = parentSkill.Icon;

        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;

        float dmgReduction = OtherGameDataController.getScaledSkillNumber(parentSkill) / 100f;

        // Each sacrificed talent adds a fixed amount on top of the scaled percentage. The attack
        // speed reduction below is built the same way.
        dmgReduction += (OtherGameDataController.getTotalSacrificedTalents() * TalentDataController.BanishSacDmgReduction);

        float attkSpdReduction = InitalStatsDataController.ISM.HEXING_ATTACK_SPD_REDUCTION;

        attkSpdReduction += (OtherGameDataController.getTotalSacrificedTalents() * TalentDataController.HexingSacAttkSpdReduction);

        // The elemental resist reduction comes only from the BANISH talent level and is not
        // affected by OBSIDIAN_GLORY.
        float eleResReduction = PlayerDataController.PDM.getTalentCurrentLevel("BANISH") * TalentDataController.RUNES_OF_DESPAIR_ELE_RES;

        // OBSIDIAN_GLORY scales the damage and attack speed reductions by aura effectiveness and
        // then by 0.37. A reduction of 0.3 at effectiveness 1 becomes 0.111.
        if (PlayerDataController.PDM.isArtifactEquipped("OBSIDIAN_GLORY"))
        {
            dmgReduction *= OtherGameDataController.AllAuraEffectiveness;
            dmgReduction *= 0.37f;

            attkSpdReduction *= OtherGameDataController.AllAuraEffectiveness;
            attkSpdReduction *= 0.37f;
        }

        BanishEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

            // With OBSIDIAN_GLORY equipped, the countdown never runs, so this closure never
            // removes the debuff. The VFX is spawned with a duration of -1 in that case.
            if (PlayerDataController.PDM.isArtifactEquipped("OBSIDIAN_GLORY"))
            {
                return;
            }

            currentDuration -= deltaTime;
            // Keeps leftOverDuration in step with the closure's timer.
            BanishEffect.leftOverDuration = currentDuration;
            if (statusIcon)
            {
                Image timerImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerImage.fillAmount = Mathf.Abs(currentDuration / maxDuration - 1f);
            }
            if (currentDuration <= 0)
            {
                // When the timer reaches zero, DARK_INTENT may refresh it to full instead of
                // ending the debuff. A percent of 20 means a 0.2 chance on each expiry.
                if (PlayerDataController.PDM.isArtifactEquipped("DARK_INTENT") && UnityEngine.Random.value < ArtifactDataController.DarkIntentPercent / 100f)
                {
                    battleManager.spawnArtifactVFX(ArtifactDataController.ADM.getArtifactByKey("DARK_INTENT"));
                    currentDuration = maxDuration;
                }
                else
                {
                    character.RemoveOngoingEffect(BanishEffect, true);
                }
            }
        };

        BanishEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.damageMulti -= dmgReduction;
            character.attackSpeedMulti -= attkSpdReduction;
            character.FireResist -= eleResReduction;
            character.IceResist -= eleResReduction;
            character.LightningResist -= eleResReduction;
            // Passes BanishEffect along with the duration. OnEndEffect destroys whatever objects
            // are in BanishEffect.VFXs.
            SpriteManager.SPM.SpawnVFXInterface(character, BanishEffectPrefab,
             PlayerDataController.PDM.isArtifactEquipped("OBSIDIAN_GLORY") ? -1f : maxDuration, BanishEffect);
        };

        BanishEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.damageMulti += dmgReduction;
            character.attackSpeedMulti += attkSpdReduction;
            character.FireResist += eleResReduction;
            character.IceResist += eleResReduction;
            character.LightningResist += eleResReduction;
            foreach (var VFX in BanishEffect.VFXs)
            {
                Destroy(VFX);
            }
        };

        return BanishEffect;
    }

    /// <summary>
    /// Heals each target by the rounded scaled number and removes its AGE effect.
    /// </summary>
    public static void OnCast_ShadowRipple(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
        foreach (Character target in targets)
        {
            int healAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill));
            target.heal(healAmount, associatedSkillKey: parentSkill.Key);
            target.removeEffectByKey("AGE");
        }
    }

    /// <summary>
    /// On overheal, existing WICKED_BLOOM global effects are all removed and no penalty applies.
    /// Otherwise, four times the skill's total mana cost is drained, so a cost of 30 drains 120.
    /// </summary>
    public static void OnOverHealed_ShadowRipple(Character caster, Character target, Skill skill, BattleManager battleManager, int originalAmount, int overHealedAmount, EnemyContainer bossContainer = null)
    {
        if (battleManager.effectExist("WICKED_BLOOM"))
        {
            battleManager.removeAllGlobalEffectByKey("WICKED_BLOOM");
        }
        else
        {
            int baseSkillManaCost = skill.getTotalManaCost();
            battleManager.ManaManager.removeMana(Mathf.RoundToInt(baseSkillManaCost * 4f));
        }
    }

    /// <summary>
    /// Every current character loses a percentage of max HP, given by the secondary scaled number.
    /// The second argument to removeHP is true when HOPELESS_SPIRAL or THE_LICH is equipped.
    /// </summary>
    public static void OnCast_DemonicContract(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");

        foreach (Character target in battleManager.currentCharacters)
        {
            // With max health 1000 and a secondary number of 20, the character loses 200 HP.
            target.removeHP(Convert.ToInt64(target.maxHealth * OtherGameDataController.getScaledSkillNumber(skill, false, 0, true) / 100),
            PlayerDataController.PDM.isArtifactEquipped("HOPELESS_SPIRAL") || PlayerDataController.PDM.isArtifactEquipped("THE_LICH"));

            battleManager.StartCoroutine(SpriteManager.SpawnVFX(target.characterModel.transform, skill.VFXPrefab, skill.VFXTime));
        }

        // THE_LICH grants the whole mana gain at once, as a percentage of the healer's max mana.
        // Otherwise, the mana comes in over time through a global effect.
        if (PlayerDataController.PDM.isArtifactEquipped("THE_LICH"))
        {
            float manaGain = OtherGameDataController.getCurrentHealerMaxMana() * OtherGameDataController.getScaledSkillNumber(skill) / 100f;
            battleManager.ManaManager.addMana(Mathf.RoundToInt(manaGain), true);
        }
        else
        {
            battleManager.addOngoingGlobalEffect(SDM.getDemonicContractEffect(skill, battleManager));
        }
    }

    public static void OnConsume_DemonicContract(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0)
    {
    }

    /// <summary>
    /// Returns a global buff that restores mana once for every whole second of its duration. It has
    /// no begin or end stat changes.
    /// </summary>
    public EffectData getDemonicContractEffect(Skill parentSkill, BattleManager battleManager)
    {
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = parentSkill.Icon;

        float maxDuration = parentSkill.duration;
        // Mana per second is max mana times the percentage, spread over the duration. 1000 mana at
        // 30% over 10 s gives 30 per second. Max mana is read once, at creation.
        float totalManaRestoredPS = OtherGameDataController.getCurrentHealerMaxMana() * OtherGameDataController.getScaledSkillNumber(parentSkill) / 100 / maxDuration;
        float currentDuration = maxDuration;

        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect)
        {
            // Compares ceilings before and after the decrement to find whole-second boundaries.
            // Going from 9.02 to 8.97 changes the ceiling from 10 to 9, which grants one restore.
            int tempCurrentDuration = Mathf.CeilToInt(currentDuration);
            currentDuration -= deltaTime;
            if (statusIcon)
            {
                Image timerImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerImage.fillAmount = Mathf.Abs(currentDuration / maxDuration - 1f);
            }

            if (Mathf.CeilToInt(currentDuration) < tempCurrentDuration)
            {
                battleManagerInput.ManaManager.addMana(Mathf.RoundToInt(totalManaRestoredPS), true);
            }

            if (currentDuration <= 0)
            {
                // Removal uses the battleManager captured when the effect was created, not the one
                // passed to the update.
                battleManager.RemoveGlobalOngoingEffect(Effect);
            }
        };

        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
        };

        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // no effect at end
        };

        return Effect;
    }

    /// <summary>
    /// An enemy caster puts the enemy Mind Rush on the first container whose boss is non-null, then
    /// stops.
    /// </summary>
    public static void OnCast_MindRush(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        if (caster.isEnemy)
        {
            foreach (EnemyContainer EC in battleManager.allEnemiesContainers)
            {
                if (EC.BossCharacterObj != null)
                {
                    EC.BossCharacterObj.AddOngoingEffect(SDM.getEnemyMindRushEffect(skill));
                    break;
                }
            }
            return;
        }

        caster.characterModel.GetComponent<Animator>().SetTrigger("skill");
        // With DISPERSION equipped, every current character is targeted and the artifact's VFX
        // plays. Otherwise, skill.targets is used rather than the targets parameter.
        var charactersToCastTo = PlayerDataController.PDM.isArtifactEquipped("DISPERSION") ? battleManager.currentCharacters : skill.targets;

        if (PlayerDataController.PDM.isArtifactEquipped("DISPERSION"))
        {
            battleManager.spawnArtifactVFX(ArtifactDataController.ADM.getArtifactByKey("DISPERSION"));
        }

        foreach (Character target in charactersToCastTo)
        {
            target.AddOngoingEffect(SDM.getMindRushEffect(skill));
        }

    }

}
