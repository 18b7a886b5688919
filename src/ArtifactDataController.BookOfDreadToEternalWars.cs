/*
 * Static artifact handlers for a battle game, in two groups. Equip and bonus hooks take (artifact,
 * quality, saveInfo) and change shared static stat totals in OtherGameDataController,
 * InitalStatsDataController or skill data. They add or subtract and never assign, so each call
 * stacks onto whatever totals already hold. Battle hooks take the BattleManager and respond to
 * heals, attacks, crits, blocks, casts, pre-damage and procs by spawning VFX, dealing damage,
 * healing or attaching EffectData. Instance methods build the longer effects, and static handlers
 * reach them through ADM. Chance-based handlers compare UnityEngine.Random.value, which lies in
 * [0,1], against a percent divided by 100.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System;
using System.Linq;
using DG.Tweening;

public partial class ArtifactDataController : MonoBehaviour
{
    // Passives 


    public static void OnHeal_BookOfDread (Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager)
    {
        // Turns a Lesser Heal into Nemesis skill damage on the selected enemy's boss. The damage
        // is the heal amount times a percent multiplier, so a 250 heal at 40 gives
        // round(250*40/100) = 100.
        if (associatedSkillKey == "LESSER_HEAL")
        {
            // Divine copies read their own class constant. Both constants are percents, which is
            // why the amount is divided by 100 below.
            float damageMulti = artifact.isDivine == true ? BookofDreadLesserHealDamageDivine : BookofDreadLesserHealDamage;
            var targetEnemy = battleManager.getSelectedEnemyContainer();
            // The VFX spawns before the target check, so it also plays when no enemy or boss is
            // selected.
            battleManager.spawnArtifactVFX(artifact, null);

            // The Healer is the damage source, so the hit counts as coming from the party's
            // healer.
            DamageData damageData = new DamageData
            {
                Amount = Mathf.RoundToInt(healAmount * damageMulti / 100f),
                DamageSource = battleManager.Healer,
                Type = DamageData.DamageType.Skill,
                element = DamageData.DamageElement.Nemesis
            };

            // Nothing is dealt when no container is selected or the container has no boss object.
            if (targetEnemy != null && targetEnemy.BossCharacterObj != null)
            {
                targetEnemy.BossCharacterObj.damage(damageData, true);
            }
        }

        // Same flow as the Lesser Heal branch, using the Ample Heal constants. The two checks are
        // separate ifs, but one key can match only one of them.
        if (associatedSkillKey == "AMPLE_HEAL")
        {
            float damageMulti = artifact.isDivine == true ? BookofDreadAmpleHealDamageDivine : BookofDreadAmpleHealDamage;
            var targetEnemy = battleManager.getSelectedEnemyContainer();
            battleManager.spawnArtifactVFX(artifact, null);

            DamageData damageData = new DamageData
            {
                Amount = Mathf.RoundToInt(healAmount * damageMulti / 100f),
                DamageSource = battleManager.Healer,
                Type = DamageData.DamageType.Skill,
                element = DamageData.DamageElement.Nemesis
            };

            if (targetEnemy != null && targetEnemy.BossCharacterObj != null)
            {
                targetEnemy.BossCharacterObj.damage(damageData, true);
            }
        }
    }


    public static void OnAttack_Anguish(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // Fires only when a Berzerker attacks, with no friendly or enemy check.
        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            // The return below leaves on values under 0.95, so the effect goes ahead on about 5%
            // of attacks.
            float hitRate = UnityEngine.Random.value;
            if (hitRate < (100 - 5) / 100f)
                return;

            battleManager.spawnArtifactVFX(artifact, null);
            // Passes the same attacker to attackFinished with false after the VFX, handing the hit
            // back to the battle manager's attack-finished handling.
            battleManager.attackFinished(attacker, false);
        }
    }


    public static void OnAttack_LuminousWord(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // healMulti is applied to damage directly with no division by 100, so it acts as a
        // fraction. For example, 200 damage at 0.1 heals 20.
        float healMulti = artifact.isDivine == true ? LuminousWordHealDivine : LuminousWordHeal; 

        // On the party side, the healer's attacks heal the Tank.
        if (attacker.characterType == OtherGameDataController.CharacterType.Healer)
        {
            var tank = battleManager.Tank;
            tank.heal(Mathf.RoundToInt(damage * healMulti), false, true);
        }
        else if (attacker.characterType == OtherGameDataController.CharacterType.ROGUE_HEALER)
        {
            foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
            {
                // The boss object is tested for existence before its type is read, so empty
                // containers are skipped.
                if (enemyContainer.BossCharacterObj && enemyContainer.BossCharacterObj.characterType == OtherGameDataController.CharacterType.ROGUE_TANK)
                {
                    enemyContainer.BossCharacterObj.heal(Mathf.RoundToInt(damage * healMulti), false, true);
                }
            }
        }
    }

    public static void OnAddCurrentBonus_Partnership(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Converts the Tank's total current HP into flat base physical damage for the three other
        // roles. The result depends on the tank HP at the moment of the call, so it must come
        // after that HP is known. For example, 1000 HP at 5% adds 50.
        int totalTankHp = OtherGameDataController.getTotalCurrentHPByChar(OtherGameDataController.CharacterType.Tank);
        OtherGameDataController.basePhysicalDamageBerzerker += totalTankHp * PartnershipBerzerker / 100f;
        OtherGameDataController.basePhysicalDamageRanger += totalTankHp * PartnershipRanger / 100f;
        OtherGameDataController.basePhysicalDamageHealer += totalTankHp * PartnershipHealer / 100f;       
    }


    public static void OnBlock_ToothAndNail(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput)
    {
        // Only a party Tank's blocks count. Enemy blocks and blocks by other roles return before
        // any VFX.
        if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Tank)
            return;

        battleManager.spawnArtifactVFX(artifact, null);

        float percentAmount = artifact.isDivine == true ? ToothAndNailBlockDivineDamage : ToothAndNailBlockDamage;
        // Scales with the Tank's total current HP rather than with the blocked damage. For
        // example, 800 HP at 10% gives 80.
        float damageAmount = OtherGameDataController.getTotalCurrentHPByChar(OtherGameDataController.CharacterType.Tank) * percentAmount / 100f;

        DamageData damageData = new DamageData();
        damageData.DamageSource = battleManager.Tank;
        damageData.Amount = Mathf.RoundToInt(damageAmount);
        // Floors a negative result, such as one from a negative percent, at zero damage.
        if (damageData.Amount <= 0)
            damageData.Amount = 0;

        damageData.Type = DamageData.DamageType.Skill;
        damageData.element = DamageData.DamageElement.Physical;
        // Block retaliation never crits; it is always marked as a non-crit Physical skill hit.
        damageData.isCrit = false;

        // As in Book of Dread, the damage is skipped when no container or boss is selected.
        var targetEnemy = battleManager.getSelectedEnemyContainer();
        if (targetEnemy != null && targetEnemy.BossCharacterObj != null)
            targetEnemy.BossCharacterObj.damage(damageData, true);
    }


    public static void OnEquip_Motivation_N(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Each Motivation tier adds its own percent, divided by 100, into the same shared
        // crit-chance total, so equipping several tiers stacks them.
        OtherGameDataController.MotivationCritChance += AttributesManager.MotivationCritChance_N / 100f;
    }

    public static void OnEquip_Motivation_B(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        OtherGameDataController.MotivationCritChance += AttributesManager.MotivationCritChance_B / 100f;
    }

    public static void OnEquip_Motivation_I(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        OtherGameDataController.MotivationCritChance += AttributesManager.MotivationCritChance_I / 100f;
    }

    public static void OnEngageBrutalityAura(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {
        // Each party member gets at most one Brutality Aura. Members who already carry the key are
        // skipped, which keeps repeated engage calls from stacking the buff.
        foreach (Character member in characters)
        {
            if (member.effectExist("BRUTALITY_AURA"))
                continue;

            EffectData auraEffect = new EffectData();
            auraEffect.ParentSkill = new Skill
            {
                SkillName = "Brutality Aura",
                Key = "BRUTALITY_AURA",
                Icon = artifact.Icon
            };

            // Non-dispelable and non-stackable, flagged as an aura buff, with the artifact icon on
            // both the skill and the effect.
            auraEffect.isDispelable = false;
            auraEffect.isStackable = false;
            auraEffect.type = EffectData.EffectType.Buff;
            auraEffect.characterisic = EffectData.EffectCharacterisic.Aura;

            auraEffect.EffectIcon = artifact.Icon;

            // An empty update handler: the aura has no countdown and lasts until it is removed.
            auraEffect.OnUpdate += (character, deltaTime, statusIcon, battleManagerInput, effect) => {};
            auraEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) => {
                // The bonus is the AURA_MASTERY talent level times its ratio, plus a flat 0.03.
                // With level 2 and ratio 0.01 that is 0.05 added to damageMulti.
                character.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * TalentDataController.AuraMasteryRatio;
                character.damageMulti += 0.03f;
            };
            auraEffect.OnEndEffect+= (character, currentEnemies, currentCharacters, battleManagerInput, effect) => {
                // Undoes the begin handler by subtracting the same talent-based expression and the
                // same 0.03.
                character.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * TalentDataController.AuraMasteryRatio;
                character.damageMulti -= 0.03f;
            };

            member.AddOngoingEffect(auraEffect, false);
        }
    }


    public static void OnCrit_Thor(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // Only party crits count, and only a Tank's crits apply the shock.
        if (attacker.isEnemy)
            return;

        if (attacker.characterType == OtherGameDataController.CharacterType.Tank)
        {
            battleManager.spawnArtifactVFX(artifact, null);
            // Puts a shock effect on the selected enemy's boss. AttributesManager supplies its
            // damage-taken percent (divided by 100 into a fraction) and its duration, and false
            // marks it as the non-divine shock.
            battleManager.getSelectedEnemyContainer().BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getShockEffect(AttributesManager.ThorShockDamageTaken / 100f, AttributesManager.ThorShockDuration, false), false);
        }
    }

    public static void OnCrit_ThorDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        if (attacker.isEnemy)
            return;

        if (attacker.characterType == OtherGameDataController.CharacterType.Tank)
        {
            battleManager.spawnArtifactVFX(artifact, null);
            // The divine version reads class-level constants and passes true together with a stack
            // value to the shock builder.
            battleManager.getSelectedEnemyContainer().BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getShockEffect(DivineThorShockDamageTaken / 100f, DivineThorShockDuration, true, DivineThorShockStack), false);
        }
    }

    public static void OnAddCurrentBonus_ArcaneKnowledge(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // The bonus is multiplied by the number of ARCANE_KNOWLEDGE artifacts equipped. With 2
        // equipped and a quality delta of 5, heal power rises by 2*0.05 = 0.10.
        int ArtifactsEquipped = PlayerDataController.PDM.getNumberofEquippedArtifactsByKey("ARCANE_KNOWLEDGE");
        // getQualityDelta returns an integer from the min/max percent pair based on quality, so
        // this bonus moves in whole percent steps. Wisdom and Meek Cunning use the float variant
        // instead.
        int healpowerDeltaPerc = getQualityDelta(AttributesManager.ArcaneKnowledgeMinHealpowerPercent, AttributesManager.ArcaneKnowledgeMaxHealpowerPercent, quality);
        OtherGameDataController.currentHealPowerMulti += ArtifactsEquipped * (healpowerDeltaPerc / 100f);
    }


    public static void OnAddCurrentBonus_Wisdom(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Each talent tree feeds one stat. Occultist points raise HP for all four roles, Druid
        // points raise damage for all four roles, and Priest points raise heal power.
        int totalPointsSpentInDruid = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Druid);
        int totalPointsSpentInPriest = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Priest);
        int totalPointsSpentInOccultist = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Occultist);

        float wisdomDeltaHP = getQualityDeltaFloat(AttributesManager.WisdomMinHealthPercent, AttributesManager.WisdomMaxHealthPercent, quality);
        float wisdomDeltaDmg = getQualityDeltaFloat(AttributesManager.WisdomMinDamagePercent, AttributesManager.WisdomMaxDamagePercent, quality);
        float wisdomDeltaHealpower = getQualityDeltaFloat(AttributesManager.WisdomMinHPPercent, AttributesManager.WisdomMaxHPPercent, quality);

        // Percent per point times points spent: a 0.5 delta with 20 Occultist points adds
        // 0.5/100*20 = 0.10 to each role's HP multiplier.
        OtherGameDataController.currentTankHPMulti +=            ((wisdomDeltaHP / 100f) * totalPointsSpentInOccultist);
        OtherGameDataController.currentBerzerkerHPMulti +=       ((wisdomDeltaHP / 100f) * totalPointsSpentInOccultist);
        OtherGameDataController.currentRangerHPMulti +=          ((wisdomDeltaHP / 100f) * totalPointsSpentInOccultist);
        OtherGameDataController.currentHealerHPMulti +=          ((wisdomDeltaHP / 100f) * totalPointsSpentInOccultist);

        OtherGameDataController.currentTankDamageMulti +=        ((wisdomDeltaDmg / 100f) * totalPointsSpentInDruid);
        OtherGameDataController.currentBerzerkerDamageMulti +=   ((wisdomDeltaDmg / 100f) * totalPointsSpentInDruid);
        OtherGameDataController.currentRangerDamageMulti +=      ((wisdomDeltaDmg / 100f) * totalPointsSpentInDruid);
        OtherGameDataController.currentHealerDamageMulti +=      ((wisdomDeltaDmg / 100f) * totalPointsSpentInDruid);

        OtherGameDataController.currentHealPowerMulti +=         ((wisdomDeltaHealpower / 100f) * totalPointsSpentInPriest);
    }


    public static void OnAddCurrentBonus_MeekCunning(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Every bonus below except resistance is multiplied by the number of Uncommon artifacts
        // equipped. With none equipped they add nothing.
        int numOfUncommonEquipped = PlayerDataController.PDM.getNumberofEquippedArtifactsByRarity(Artifact.RarityType.Uncommon);

        float MeekCunningHPDelta          = getQualityDeltaFloat(AttributesManager.MeekCunningHPMin,          AttributesManager.MeekCunningHPMax,             quality);
        float MeekCunningDamageDelta      = getQualityDeltaFloat(AttributesManager.MeekCunningDamageMin,      AttributesManager.MeekCunningDamageMax,         quality);
        float MeekCunningAllResistDelta   = getQualityDeltaFloat(AttributesManager.MeekCunningAllResistMin,   AttributesManager.MeekCunningAllResistMax,       quality);
        float MeekCunningHealpowerDelta   = getQualityDeltaFloat(AttributesManager.MeekCunningHealpowerMin,   AttributesManager.MeekCunningHealpowerMax,       quality);
        float MeekCunningExpDelta         = getQualityDeltaFloat(AttributesManager.MeekCunningExpMin,         AttributesManager.MeekCunningExpMax,            quality);
        float MeekCunningGoldDelta        = getQualityDeltaFloat(AttributesManager.MeekCunningGoldMin,        AttributesManager.MeekCunningGoldMax,           quality);

        OtherGameDataController.currentTankHPMulti +=            ((MeekCunningHPDelta / 100f) * numOfUncommonEquipped);
        OtherGameDataController.currentBerzerkerHPMulti +=       ((MeekCunningHPDelta / 100f) * numOfUncommonEquipped);
        OtherGameDataController.currentRangerHPMulti +=          ((MeekCunningHPDelta / 100f) * numOfUncommonEquipped);
        OtherGameDataController.currentHealerHPMulti +=          ((MeekCunningHPDelta / 100f) * numOfUncommonEquipped);

        OtherGameDataController.currentTankDamageMulti +=        ((MeekCunningDamageDelta / 100f) * numOfUncommonEquipped);
        OtherGameDataController.currentBerzerkerDamageMulti +=   ((MeekCunningDamageDelta / 100f) * numOfUncommonEquipped);
        OtherGameDataController.currentRangerDamageMulti +=      ((MeekCunningDamageDelta / 100f) * numOfUncommonEquipped);
        OtherGameDataController.currentHealerDamageMulti +=      ((MeekCunningDamageDelta / 100f) * numOfUncommonEquipped);


        OtherGameDataController.currentHealPowerMulti +=         ((MeekCunningHealpowerDelta / 100f) * numOfUncommonEquipped);
        // Experience and gold multipliers grow with the same per-Uncommon scaling as the combat
        // stats.
        OtherGameDataController.expMulti +=                      ((MeekCunningExpDelta / 100f) * numOfUncommonEquipped);
        OtherGameDataController.goldMulti +=                     ((MeekCunningGoldDelta / 100f) * numOfUncommonEquipped);

        // The all-resist delta is added once, not multiplied by the Uncommon count and not divided
        // by 100. It goes into fire, ice and lightning resistance for all four roles in the
        // initial stats.
        InitalStatsDataController.ISM.TankFireResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.BerzerkerFireResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.RangerFireResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.HealerFireResistance += MeekCunningAllResistDelta;

        InitalStatsDataController.ISM.TankIceResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.BerzerkerIceResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.RangerIceResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.HealerIceResistance += MeekCunningAllResistDelta;

        InitalStatsDataController.ISM.TankLightningResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.BerzerkerLightningResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.RangerLightningResistance += MeekCunningAllResistDelta;
        InitalStatsDataController.ISM.HealerLightningResistance += MeekCunningAllResistDelta;
    }



    public static void OnNonCrit_Rampage(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // Together with OnCrit_Rampage this forms a cycle for party Berzerkers: each non-crit adds
        // the effect from getRampageEffict, and a crit clears it.
        if (attacker.isEnemy)
            return;

        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            attacker.AddOngoingEffect(OtherGameDataController.GDM.getRampageEffict(), false);
        }
    }


    public static void OnCrit_Rampage(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        if (attacker.isEnemy)
            return;

        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            // Removes every effect under the RAMPAGE key at once, whatever number the non-crits
            // have built up.
            attacker.removeAllEffectByKey("RAMPAGE", true);
        }
    }

    public static void OnEquip_WindForce(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Equipping Windforce turns off the normal Rapid Shot cast flag. From then on, Rapid Shot
        // comes only from the attack proc below.
        OtherGameDataController.CanCastRapidShot = false;
    }

    public static void OnAttack_Windforce(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        if (attacker.characterType == OtherGameDataController.CharacterType.Ranger)
        {
            // Proc succeeds when the roll is at or under the chance. For example, a chance of 15
            // succeeds on rolls up to 0.15.
            float procRate = UnityEngine.Random.value;
            float targetRate = artifact.isDivine == true ? AttributesManager.DivineWindforceRapidShotProcChance : AttributesManager.WindforceRapidShotProcChance;
            if (procRate > targetRate / 100f)
                return;

            // The VFX is shown only when the RAPID_SHOT talent has a level above zero. The
            // cast-finished call below runs on every successful proc either way.
            if (TalentDataController.TDM.FindTalentByKey("RAPID_SHOT").currentLevel > 0)
            {
                battleManager.spawnArtifactVFX(artifact, null);
            }
            // Reports RAPID_SHOT as cast by the attacking Ranger with a zero third argument, so
            // the battle manager resolves the skill without the player casting it.
            battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey("RAPID_SHOT"), attacker, 0f);
        }
    }


    public static void OnAttack_EdgeOfEternity(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // Chance and duration are integers chosen by divinity. The chance is divided by 100f
        // below, so a chance of 20 procs on rolls up to 0.2.
        int artifactProcChance = artifact.isDivine == true ? AttributesManager.EdgeOEternityProcChanceDivine : AttributesManager.EdgeOEternityProcChance;
        int artifactDuration = artifact.isDivine == true ? AttributesManager.EdgeOEternityDurationDivine : AttributesManager.EdgeOEternityDuration;

        if (attacker.characterType == OtherGameDataController.CharacterType.Healer)
        {
            if (UnityEngine.Random.value > artifactProcChance / 100f)
                return;

            battleManager.spawnArtifactVFX(artifact, null);

            EffectData effect = OtherGameDataController.GDM.getEdgeOfEternityEffect(artifact, artifactDuration);
            // The effect goes on the battle as a whole rather than on one character.
            battleManager.addOngoingGlobalEffect(effect);
        }
    }


    public static void OnHeal_DoomGuard(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager)
    {
        // Only Lesser Heal applies Borrowed Time, and only while FORESIGHT is not equipped. When
        // FORESIGHT is equipped the heal goes through with no debuff.
        if (associatedSkillKey == "LESSER_HEAL")
        {
            bool isForesight = PlayerDataController.PDM.isArtifactEquipped("FORESIGHT");
            if (isForesight)
                return;

            // The instance builder is reached through ADM because this handler is static.
            healedCharacter.AddOngoingEffect(ADM.getBorrowedTimeEffect(healAmount), false);
        }
    }

    public EffectData getBorrowedTimeEffect(int healedAmout)
    {
        Skill skill = new Skill
        {
            SkillName = "Borrowed Time",
            Key = "BORROWED_TIME",
            Icon = DoomGuardIcon
        };

        // Builds a stackable, non-dispelable, non-permanent debuff whose duration is overridden to
        // DoomGuardDmgDuration. Each Lesser Heal can therefore add another copy.
        EffectData borrowedTimeEffect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Debuff, new Dictionary<string, object> 
        {
            {UtilsManager.OPT_EFF_DURATIONOVERRIDE,     DoomGuardDmgDuration},
            {UtilsManager.OPT_EFF_ISPERMANENT,          false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT,       false},
            {UtilsManager.OPT_EFF_ISDISPELABLE,         false},
            {UtilsManager.OPT_EFF_ISTACKABLE,           true}
        });

        // Computed once, when the effect is built: percent of the heal spread over the duration. A
        // 300 heal at 50% over 5 gives round(300*50/100/5) = 30 per tick.
        int damagePerSec = Mathf.RoundToInt(healedAmout * DoomGuardDmgPercent/ 100f / DoomGuardDmgDuration); 
        borrowedTimeEffect.OnTick += (character, effect, battleManager) =>
        {
            DamageData damageData = new DamageData();
            damageData.Amount = damagePerSec;
            // The ice damage has no source character, so nothing is credited as its attacker.
            damageData.DamageSource = null;
            damageData.element = DamageData.DamageElement.Ice;
            damageData.Type = DamageData.DamageType.Skill;

            character.damage(damageData, true);
        };

        return borrowedTimeEffect;
    }


    public static void OnEquip_RainbowSoul(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Needs at least one equipped artifact of each of the four listed rarities. Missing any
        // one rarity gives no bonus at all.
        if (PlayerDataController.PDM.getNumberofEquippedArtifactsByRarity(Artifact.RarityType.Uncommon) > 0 &&
            PlayerDataController.PDM.getNumberofEquippedArtifactsByRarity(Artifact.RarityType.Rare) > 0 &&
            PlayerDataController.PDM.getNumberofEquippedArtifactsByRarity(Artifact.RarityType.Epic) > 0 &&
            PlayerDataController.PDM.getNumberofEquippedArtifactsByRarity(Artifact.RarityType.Legendary) > 0)
        {
            // The bonus is a flat percent to heal power and to every role's damage multiplier,
            // with no quality scaling.
            OtherGameDataController.currentHealPowerMulti += AttributesManager.RainbowSoulHealpowerPercent / 100f;
            OtherGameDataController.currentTankDamageMulti += AttributesManager.RainbowSoulDamagePercent / 100f;
            OtherGameDataController.currentBerzerkerDamageMulti += AttributesManager.RainbowSoulDamagePercent / 100f;
            OtherGameDataController.currentRangerDamageMulti += AttributesManager.RainbowSoulDamagePercent / 100f;
            OtherGameDataController.currentHealerDamageMulti += AttributesManager.RainbowSoulDamagePercent / 100f;
        }
    }


    public static void OnAddCurrentBonus_HandofMadness(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Applies only while the WEAPON slot is empty. Equipping any weapon-slot artifact turns
        // the damage bonus off at the next recalculation.
        if (PlayerDataController.PDM.getNumberofEquippedArtifactsBySlotType(Artifact.ArtifactSlotType.WEAPON) == 0)
        {
            OtherGameDataController.currentTankDamageMulti +=        AttributesManager.HoMDamagePercent / 100f;
            OtherGameDataController.currentBerzerkerDamageMulti +=   AttributesManager.HoMDamagePercent / 100f;
            OtherGameDataController.currentRangerDamageMulti +=      AttributesManager.HoMDamagePercent / 100f;
            OtherGameDataController.currentHealerDamageMulti +=      AttributesManager.HoMDamagePercent / 100f;
        }
    }


    public static void OnAttack_Sunlight(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // One roll per healer attack. When it succeeds, every living party member in
        // currentCharacters is healed.
        if (attacker.characterType == OtherGameDataController.CharacterType.Healer && UnityEngine.Random.value < AttributesManager.SunLightHealChance / 100f)
        {
            battleManager.spawnArtifactVFX(artifact, null);

            foreach (Character character in battleManager.currentCharacters)
            {
                if (character.isDead == false)
                {
                    // The heal is the current heal power times a percent, so 400 heal power at 25%
                    // heals 100. The value is recomputed for each character but comes out the same
                    // for all of them.
                    int healPower = Mathf.RoundToInt((float)OtherGameDataController.getCurrentHealPower() * (float)AttributesManager.SunLightHealPercent / 100f);
                    character.heal(healPower, false, true);
                }
            }
        }
    }

    public static void OnAddCurrentBonus_FaithKeeper(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // The Tank's total block chance is rounded to a whole number before conversion, so 23.6
        // becomes 24.
        int totalTankBlockChance = Mathf.RoundToInt(OtherGameDataController.getTotalTankBlockChance());
        // HP is converted at the AttributesManager percent, and the other roles' block chance at a
        // class-level percent. With 24 block and 50%, each gets 12/100 of the rounded figure
        // scaled that way.
        float healthConversion = totalTankBlockChance * AttributesManager.FaithKeeperPercentConversion / 100f;
        float blockConversion = totalTankBlockChance * FaithKeeperBlockConversion / 100f;

        OtherGameDataController.currentTankHPMulti +=           healthConversion;
        OtherGameDataController.currentBerzerkerHPMulti +=      healthConversion;
        OtherGameDataController.currentRangerHPMulti +=         healthConversion;
        OtherGameDataController.currentHealerHPMulti +=         healthConversion;

        // The Tank loses a fixed 5 base block chance whatever the conversion gives. The three
        // other roles gain the converted amount.
        OtherGameDataController.baseBlockChanceTank -= 5;
        OtherGameDataController.baseBlockChanceBerzerker +=     blockConversion;
        OtherGameDataController.baseBlockChanceRanger +=        blockConversion;
        OtherGameDataController.baseBlockChanceHealer +=        blockConversion;
    }


    public static void OnAddCurrentBonus_Mercy(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Divides heal power by MercyDamageReductionHP and then by 100 to get a fraction. For
        // example, 600 heal power with a divisor of 20 gives 0.30.
        float damageReductionPercent = (OtherGameDataController.getCurrentHealPower() / AttributesManager.MercyDamageReductionHP) / 100f;

        // Caps the reduction at MercyDamageReductionMultiCap, so extra heal power beyond the cap
        // adds nothing.
        if (damageReductionPercent > AttributesManager.MercyDamageReductionMultiCap)
        {
            damageReductionPercent = AttributesManager.MercyDamageReductionMultiCap;
        }

        // The same reduction is subtracted from the damage-taken percent of all four roles.
        OtherGameDataController.TankDamageTakenPercent -= damageReductionPercent;
        OtherGameDataController.BerzerkerDamageTakenPercent -= damageReductionPercent;
        OtherGameDataController.RangerDamageTakenPercent -= damageReductionPercent;
        OtherGameDataController.HealerDamageTakenPercent -= damageReductionPercent;
    }

    public static void OnCast_CelestiaDivine(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        // Divine Celestia reacts only to Lesser Heal. It gives every target of the cast a shield
        // using the divine multiplier and duration from this class.
        if (skill.Key == "LESSER_HEAL")
        {
            battleManager.spawnArtifactVFX(artifact, null);
            foreach (Character target in targets)
            {
                // The shield is a percent of the current heal power at cast time. 500 heal power
                // at 30% gives a 150 shield.
                int shieldAmount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * CelestiaDivineShieldMulti / 100f);

                // Every shield is credited to the Healer and uses the key Celestia_SHIELD, with an
                // empty float list and three false flags passed to the generic shield builder.
                EffectData shieldEffect = UtilsManager.UTILM.getGenericShieldEffect(battleManager.Healer, target, "Celestia Shield", "Celestia_SHIELD", artifact.Icon, CelestiaDivineShieldDuration, shieldAmount, new List<float>(), false, false, false);
                target.AddOngoingEffect(shieldEffect, false);
            }
        }
    }

    public static void OnCast_Celestia(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        // The non-divine Celestia follows the same path, but its multiplier and duration come from
        // AttributesManager.
        if (skill.Key == "LESSER_HEAL")
        {
            battleManager.spawnArtifactVFX(artifact, null);

            foreach (Character target in targets)
            {
                int shieldAmount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * AttributesManager.CELESTIA_Shield_Multi / 100f);

                EffectData shieldEffect = UtilsManager.UTILM.getGenericShieldEffect(battleManager.Healer, target, "Celestia Shield", "Celestia_SHIELD", artifact.Icon, AttributesManager.CELESTIA_Shield_Duration, shieldAmount, new List<float>(), false, false, false);
                target.AddOngoingEffect(shieldEffect, false);
            }
        }
    }


    // PROC


    public static void OnBattleProc_DragonHeart(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager)
    {
        // Resets the proc cooldown to its full length before applying the effect, so the artifact
        // cannot proc again until the cooldown has run down.
        artifact.procCooldownRemaining = artifact.procCooldown;

        // Only living Tanks on the party side get the DragonHeart Defense effect. The effect then
        // starts cycling between defense and offense for that tank.
        foreach (Character target in battleManager.currentCharacters)
        {
            if (target.isEnemy == false && target.isDead == false && target.characterType == OtherGameDataController.CharacterType.Tank)
            {
                target.AddOngoingEffect(ADM.getDragonHeartDefenseEffect(), false);
            }
        }
    }

    /// <summary>
    /// Defense half of a cycle that repeats every 6 seconds. When it expires it removes itself and
    /// adds the Offense effect, whose expiry adds Defense again. The cycle runs until the effect is
    /// removed some other way.
    /// </summary>
    public EffectData getDragonHeartDefenseEffect()
    {
        EffectData DragonHeartEffect = new EffectData();
        DragonHeartEffect.ParentSkill = new Skill
        {
            SkillName = "DragonHeart Defense",
            Key = "DRAGONHEART"
        };
        DragonHeartEffect.isDispelable = false;
        DragonHeartEffect.isStackable = false;
        DragonHeartEffect.type = EffectData.EffectType.Buff;
        DragonHeartEffect.EffectIcon = DragonHeartIcon;

        // Each built effect has its own captured duration, so every new Defense or Offense
        // instance starts at a full 6 seconds.
        float MaxDuration = 6f;
        float duration = MaxDuration;

        DragonHeartEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
            int prevSec = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon)
            {
                Image filler = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // Fills the status icon's overlay from 0 to 1 as time runs out: abs(d/6 - 1) is
                // 0.5 when 3 seconds remain.
                filler.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
            }

            if (duration <= 0f)
            {
                // Removal comes before adding the Offense effect, so the end handler reverts the
                // defensive stats before the offensive ones are applied.
                character.RemoveOngoingEffect(DragonHeartEffect, true);
                character.AddOngoingEffect(ADM.getDragonHeartOffenseEffect(), false);
            }
        };

        DragonHeartEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) => {
            // Start appling buff
            character.damageTakenPercent -= (AttributesManager.DragonHeart_DmgTaken_Multi / 100f);
            character.damageMulti -= (AttributesManager.DragonHeart_Dmg_Multi / 100f);
        };

        DragonHeartEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) => {
            // Reverses exactly what the begin handler changed, so the stats are back to their
            // previous values when the effect ends.
            character.damageTakenPercent += (AttributesManager.DragonHeart_DmgTaken_Multi / 100f);
            character.damageMulti += (AttributesManager.DragonHeart_Dmg_Multi / 100f);
        };

        return DragonHeartEffect;
    }

    /// <summary>
    /// Offense half of the cycle: while active it raises damage taken and damage dealt, and after 6
    /// seconds it hands back to Defense.
    /// </summary>
    public EffectData getDragonHeartOffenseEffect()
    {
        EffectData DragonHeartEffect = new EffectData();
        DragonHeartEffect.ParentSkill = new Skill
        {
            SkillName = "DragonHeart Offense",
            Key = "DRAGONHEART_OFFENSE"
        };
        DragonHeartEffect.isDispelable = false;
        DragonHeartEffect.isStackable = false;
        DragonHeartEffect.type = EffectData.EffectType.Buff;
        DragonHeartEffect.EffectIcon = DragonHeartIcon;

        float MaxDuration = 6f;
        float duration = MaxDuration;

        DragonHeartEffect.OnUpdate += (character, deltaTime, statusIcon, battleManager, effect) => {
            int prevSec = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon)
            {
                Image filler = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                filler.fillAmount = Mathf.Abs(duration / MaxDuration - 1);
            }

            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(DragonHeartEffect, true);
                character.AddOngoingEffect(ADM.getDragonHeartDefenseEffect(), false);
                // switch to defense
            }
        };

        DragonHeartEffect.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) => {
            // Start appling buff
            character.damageTakenPercent += (AttributesManager.DragonHeart_DmgTaken_Multi / 100f);
            character.damageMulti += (AttributesManager.DragonHeart_Dmg_Multi / 100f);
        };

        DragonHeartEffect.OnEndEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) => {
            character.damageTakenPercent -= (AttributesManager.DragonHeart_DmgTaken_Multi / 100f);
            character.damageMulti -= (AttributesManager.DragonHeart_Dmg_Multi / 100f);
        };

        return DragonHeartEffect;
    }


    public static void OnCrit_GauntletOfHolyMight(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // Only a party Berzerker's crit procs this, cutting the FLASH_HEAL cooldown by 1 through
        // the skill list UI manager.
        if (attacker.isEnemy)
            return;

        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            battleManager.spawnArtifactVFX(artifact, null);
            battleManager.SkillListUIManager.reduceSkillCooldown(SkillDataController.SDM.getSkillByKey("FLASH_HEAL"), 1);
        }
    }


    public static void OnEquip_Shiverspine(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Need to add more mana cost, and add offensive tag to flash heal skill
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL").manaCost += SHIVERSPINE_Flash_Heal_ManaIncrease; 

        // The skill's tags array is copied into a list, Offensive is appended and the list is
        // written back as a new array. Each call raises the mana cost again and appends another
        // Offensive tag, because existing tags are not checked.
        List<Skill.Tag> tags = new List<Skill.Tag>(SkillDataController.SDM.getSkillByKey("FLASH_HEAL").tags);
        tags.Add(Skill.Tag.Offensive);
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL").tags = tags.ToArray();
    }


    public static void OnCast_Shiverspine(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        // A Flash Heal cast also deals Ice skill damage, always marked as a crit, to the selected
        // enemy's boss. The amount is heal power times the Shiverspine percent, so 400 at 50%
        // gives 200.
        if (skill.Key == "FLASH_HEAL")
        {
            battleManager.spawnArtifactVFX(artifact, null);

            DamageData damageData = new DamageData
            {
                Amount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * AttributesManager.SHIVERSPINE_Flash_Heal_Multi / 100f),
                DamageSource = battleManager.Healer,
                element = DamageData.DamageElement.Ice,
                Type = DamageData.DamageType.Skill,
                isCrit = true
            };

            var targetEnemy = battleManager.getSelectedEnemyContainer();
            // Skips the damage when no enemy container or boss is selected. The VFX above has
            // already played.
            if (targetEnemy != null && targetEnemy.BossCharacterObj != null)
                targetEnemy.BossCharacterObj.damage(damageData, true);
        }
    }

    public static void OnPreDamaged_Eternal_Wars(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // The non-divine version protects only Healer targets. The divine version passes this
        // check for every target type.
        if (target.characterType != OtherGameDataController.CharacterType.Healer && artifact.isDivine == false)
            return;
        
        // The chance is a percent. With a chance of 10, rolls above 0.10 return and the effect is
        // added on about 10% of pre-damage events.
        float artifactProc = artifact.isDivine == true ? AttributesManager.ETERNAL_WARS_ChanceDivine : AttributesManager.ETERNAL_WARS_Chance;

        float rate = UnityEngine.Random.value;
        if (rate > artifactProc / 100f)
            return;

        // The effect comes from the ADM instance and is attached to the character about to be
        // damaged.
        target.AddOngoingEffect(ADM.getEternalWarEffect(artifact), false);
    }
}
