/*
 * Tank and healer talent hooks fall into two groups. The learn and quality-learn hooks fold a
 * talent's level, mastery level or quality into shared static stat pools: OtherGameDataController,
 * InitalStatsDataController.ISM and skill definitions from SkillDataController.SDM. The battle
 * hooks (engage, attack, block, pre-damage, health change, channel, cast and proc) read those
 * pools while fighting and deal damage, heal, shield or attach EffectData buffs. The learn hooks
 * add onto the pools instead of assigning them, so each call stacks on earlier values. Most buffs
 * pair a begin handler that adds captured amounts with an end handler that subtracts the same
 * amounts, so the two must stay symmetric.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



public partial class TalentDataController : MonoBehaviour
{



    /// <summary>
    /// Gives each listed character a non-dispelable, non-stackable aura buff. The buff raises the
    /// health multiplier and heal-received percent, and adds a damage bonus taken from the
    /// AURA_MASTERY talent level. The amounts are computed once before the loop, so every character
    /// gets identical values.
    /// </summary>
    public static void OnEngageProtectionAura(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        // nothing done if new level is 0
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // The amount scales linearly with level and the global aura effectiveness; for example, a
        // multiplier of 0.05 at level 3 with effectiveness 1 gives 0.05 * 3 * 1 = 0.15 extra
        // health multiplier.
        float totalHealthIncrease = PROTECTION_AURA_HEALTH_MULTI * parentTalent.currentLevel * OtherGameDataController.AllAuraEffectiveness;
        float healingReceivedIncrease = (parentTalent.currentLevel) * PROTECTION_AURA_HEAL_RECEIVED_MULTI * OtherGameDataController.AllAuraEffectiveness;

        // The effectExist check on the key PROTECTION_AURA keeps a character who already has the
        // aura from getting a second copy and double-counting the stats.
        foreach (Character character in characters)
        {

            // skip if aura already applied
            if (character.effectExist("PROTECTION_AURA"))
            {
                continue;
            }


            // define generic skill for the aura
            Skill genericSkill = new Skill
            {
                SkillName = parentTalent.TalentName,
                Key = "PROTECTION_AURA",
                Icon = parentTalent.Icon
            };

            // add aura
            EffectData auraEffect = new EffectData();
            // The generic skill carries the PROTECTION_AURA key, which the effectExist check above
            // looks for on later calls.
            auraEffect.ParentSkill = genericSkill;
            auraEffect.isDispelable = false;
            auraEffect.isStackable = false;
            auraEffect.type = EffectData.EffectType.Buff;
            auraEffect.characterisic = EffectData.EffectCharacterisic.Aura;
            auraEffect.EffectIcon = parentTalent.Icon;
            // An empty update handler is attached, so the aura does nothing per frame; its whole
            // effect lives in the begin and end handlers.
            auraEffect.OnUpdate += delegate (Character tempCharacter, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { };
            auraEffect.OnBeginEffect += delegate (Character tempCharacter, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerTemp, EffectData effect)
            {

                // The aura-mastery damage bonus is read from the player's talent level each time
                // the handler runs rather than captured, unlike the health and heal values, which
                // are closed over from the enclosing method.
                tempCharacter.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * TalentDataController.AuraMasteryRatio;

                tempCharacter.healthMulti += totalHealthIncrease;
                tempCharacter.healReceivePercent += healingReceivedIncrease;
                // updateMaxHP is called after healthMulti changes so the new multiplier reaches
                // the character's maximum health.
                tempCharacter.updateMaxHP();

            };
            auraEffect.OnEndEffect += delegate (Character tempCharacter, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerTemp, EffectData effect)
            {

                // This subtracts what the begin handler added, using the same captured health and
                // heal amounts, so ending the aura restores the earlier stats.
                tempCharacter.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * TalentDataController.AuraMasteryRatio;

                tempCharacter.healthMulti -= totalHealthIncrease;
                tempCharacter.healReceivePercent -= healingReceivedIncrease;
                tempCharacter.updateMaxHP();

            };

            // The effect is attached only after all handlers are wired, so the begin handler
            // already has its stat changes in place when the effect starts.
            character.AddOngoingEffect(auraEffect, false);

        }


    }

    //start talents
    public static void OnLearnShieldBash(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // base
        OtherGameDataController.baseBlockChanceTank += totallevel * SHIELD_BASH_BLOCK_CHANCE;

    }

    /// <summary>
    /// Quality scales linearly: the constant is treated as a percent per quality point, so the
    /// result is the constant divided by 100, times quality. Shield bash block chance and its bonus
    /// damage multiplier both grow this way.
    /// </summary>
    public static void OnQualityLearnShieldBash(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // base
        OtherGameDataController.baseBlockChanceTank += TalentDataController.ShieldBashBlockQualityIncrease / 100f * parentTalent.quality;
        // ShiledBashBonusDamamge is the final multiplier applied to every shield bash hit in the
        // two methods below.
        OtherGameDataController.ShiledBashBonusDamamge += TalentDataController.ShieldBashDmgQualityIncrease / 100f * parentTalent.quality;
    }

    /// <summary>
    /// On a player tank's attack, this may strike the selected enemy boss with a shield bash. It
    /// runs only when the talent has a level, an enemy boss is selected, the attacker is a player
    /// tank, and an enabled shield artifact is equipped. It then rolls a flat 15% chance before
    /// dealing damage.
    /// </summary>
    public static void OnAttackShieldBash(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character currentTarget, int damage, BattleManager battleManagerInput, DamageData damageDataInput)
    {

        // no block chance
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // if there's no enemy, it doesnt go off
        if (battleManagerInput.getSelectedEnemyContainer() == null || battleManagerInput.getSelectedEnemyContainer().BossCharacterObj == null)
        {
            // Both the container and its boss object are checked because the damage, VFX and
            // effects below all go through BossCharacterObj.
            return;
        }

        // double check attack is coming from a tank
        if (attackingCharacter.isEnemy || attackingCharacter.characterType != OtherGameDataController.CharacterType.Tank)
        {
            return;
        }


        // scan for artifact
        bool shieldArtifactEquipped = false;
        // Any equipped SHIELD artifact counts, unless the SHIELD type is listed in
        // disabledArtifactType; the loop keeps scanning after a match but the flag only turns
        // true.
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            if (artifact.Type == Artifact.ArtifactType.SHIELD && !OtherGameDataController.disabledArtifactType.Contains(Artifact.ArtifactType.SHIELD))
            {
                shieldArtifactEquipped = true;
            }
        }
        if (!shieldArtifactEquipped)
        {
            return;
        }



		// roll for block chance (flat 15% chance)
		float BlockChance = 0.15f;
		// UnityEngine.Random.value lies in [0, 1], so the method returns for values above 0.15 and
		// goes on for about 15% of attacks.
		if (UnityEngine.Random.value > BlockChance) {
			return;
		}

		
        // The bash scales from the tank's current total damage; the false argument is passed
        // through unchanged as in the block version below.
        int multiBaseDamage = attackingCharacter.getTotalCurrentDmg(false);
        DamageData dmgData = new DamageData();
        // Two roundings happen in order, level scaling first and the bonus multiplier second. For
        // example, with 100 damage, level 2 and a block multi of 0.5, the first step gives 100; a
        // bonus of 1.2 then gives 120.
        dmgData.Amount = Mathf.RoundToInt((multiBaseDamage) * (((float)parentTalent.currentLevel) * SHIELD_BASH_BLOCK_MULTI));
        dmgData.Amount = Mathf.RoundToInt(dmgData.Amount * OtherGameDataController.ShiledBashBonusDamamge);
        dmgData.isCrit = false;
        // The damage source is the battle manager's Tank, not necessarily attackingCharacter,
        // although the checks above ensure the attacker is a player tank.
        dmgData.DamageSource = battleManagerInput.Tank;
        dmgData.Type = DamageData.DamageType.AutoPhysical;


        // The second argument of damage is true here, while the Heroism redirect below passes
        // false.
        battleManagerInput.getSelectedEnemyContainer().BossCharacterObj.damage(dmgData, true);
        SpriteManager.SPM.SpawnVFXInterface(battleManagerInput.getSelectedEnemyContainer().BossCharacterObj, SpriteManager.SPM.VFX_COMMON_ENEMY_IMPACT_PUNCH_BLUE, 2f);
        AudioManager.PlayOneShotAudio("CHARACTER_SHIELD_BASH");

        // the challenger
        if (PlayerDataController.PDM.isArtifactEquipped("THE_CHALLENGER"))
        {
            // With THE_CHALLENGER equipped, each bash adds one effect to the enemy boss and
            // another to the bashing tank.
            battleManagerInput.getSelectedEnemyContainer().BossCharacterObj.AddOngoingEffect(ArtifactDataController.getTheChallengerEnemyEffect(), false);
            attackingCharacter.AddOngoingEffect(ArtifactDataController.getTheChallengerSelfEffect(), false);
        }
    }


    /// <summary>
    /// When a non-enemy blocks and an enabled shield artifact is equipped, every player tank in the
    /// list bashes the selected enemy boss. There is no random roll here. The damage formula
    /// matches OnAttackShieldBash, but uses each tank's own current damage.
    /// </summary>
    public static void OnBlock_ShieldBash(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character blockedCharacter, int damage, BattleManager battleManager, DamageData damageDataInput)
    {

        // scan for artifact
        bool shieldArtifactEquipped = false;
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            if (artifact.Type == Artifact.ArtifactType.SHIELD && !OtherGameDataController.disabledArtifactType.Contains(Artifact.ArtifactType.SHIELD))
            {
                shieldArtifactEquipped = true;
            }
        }
        if (!shieldArtifactEquipped)
        {
            return;
        }

        // Blocks made by enemies are ignored, so only a player character's block triggers the
        // bashes.
        if (blockedCharacter.isEnemy)
        {
            return;
        }


        // loop all tanks
        foreach(Character character in characters)
        {
            // Each qualifying tank makes its own separate hit, with its own VFX, sound and
            // Challenger effects, so two tanks produce two bashes.
            if (!character.isEnemy && character.characterType == OtherGameDataController.CharacterType.Tank)
            {
                int multiBaseDamage = character.getTotalCurrentDmg(false);
                DamageData dmgData = new DamageData();
                // With currentLevel 0, the level factor is 0, so the rounded amount is 0.
                dmgData.Amount = Mathf.RoundToInt((multiBaseDamage) * (((float)parentTalent.currentLevel) * SHIELD_BASH_BLOCK_MULTI));
                dmgData.Amount = Mathf.RoundToInt(dmgData.Amount * OtherGameDataController.ShiledBashBonusDamamge);
                dmgData.isCrit = false;
                dmgData.DamageSource = battleManager.Tank;
                dmgData.Type = DamageData.DamageType.AutoPhysical;


                battleManager.getSelectedEnemyContainer().BossCharacterObj.damage(dmgData, true);
                SpriteManager.SPM.SpawnVFXInterface(battleManager.getSelectedEnemyContainer().BossCharacterObj, SpriteManager.SPM.VFX_COMMON_ENEMY_IMPACT_PUNCH_BLUE, 2f);
                AudioManager.PlayOneShotAudio("CHARACTER_SHIELD_BASH");


                // the challenger
                if (PlayerDataController.PDM.isArtifactEquipped("THE_CHALLENGER"))
                {
                    battleManager.getSelectedEnemyContainer().BossCharacterObj.AddOngoingEffect(ArtifactDataController.getTheChallengerEnemyEffect(), false);
                    character.AddOngoingEffect(ArtifactDataController.getTheChallengerSelfEffect(), false);
                }
            }

        }

    }



    //FREE
    public static void OnLearnLastStand(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Last Stand's learn hook raises the tank HP multiplier per level and stores the damage
        // bonus that the buff in OnHealthChangeLastStand later applies.
        OtherGameDataController.currentTankHPMulti += totallevel * LAST_STAND_BASE_HEALTH;

        InitalStatsDataController.ISM.LAST_STAND_DMG_BONUS += TalentDataController.LAST_STAND_DMG * totallevel;
        // Reaching level 3 and mastery 3 adds a flat 0.2 (20f / 100) on top of the per-level
        // damage bonus.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.LAST_STAND_DMG_BONUS += 20f / 100;
        }


    }

    /// <summary>
    /// Runs on a health change and toggles the LAST_STAND buff. It adds the buff when the character
    /// drops below 20% of maximum health and removes it once they are back at or above 20%. Tanks
    /// qualify, and so do other player characters while LIFE_EDGE is equipped; enemies never
    /// qualify.
    /// </summary>
    public static void OnHealthChangeLastStand(Character changedCharacter, Talent parentTalent, BattleManager battleManagerInput)
    {

        // nothing done if new level is 0
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        // Equipping LIFE_EDGE lifts the tank-only restriction, so any non-enemy character can gain
        // Last Stand.
        bool shieldArtifactEquiped = PlayerDataController.PDM.isArtifactEquipped("LIFE_EDGE");

        // nonsense for non tanks
        if ( ( changedCharacter.characterType != OtherGameDataController.CharacterType.Tank && !shieldArtifactEquiped ) ||
            changedCharacter.isEnemy)
        {
            return;
        }



        // buffs/debuffs
        float dmgIncrease = InitalStatsDataController.ISM.LAST_STAND_DMG_BONUS;
        // Damage taken falls by level times LAST_STAND_DMG_TAKEN, while the damage increase comes
        // from the pool that OnLearnLastStand fills.
        float dmgReduction = (((float)parentTalent.currentLevel) * LAST_STAND_DMG_TAKEN);

        float healthPercentCutOff = 0.2f;

        // define generic skill for the buff
        Skill genericSkill = new Skill
        {
            SkillName = parentTalent.TalentName,
            Key = "LAST_STAND",
            Icon = parentTalent.Icon
        };

        // add buff
        EffectData Effect = UtilsManager.getGenericSkillEffect(
            genericSkill,
            EffectData.EffectType.Buff,
            new Dictionary<string, object>
            {
                { UtilsManager.OPT_EFF_ISPERMANENT, true },
                { UtilsManager.OPT_EFF_ISDISPELABLE, true },
                { UtilsManager.OPT_EFF_ISTACKABLE, false },
				{UtilsManager.OPT_EFF_VFX_BEGIN,SpriteManager.SPM.VFX_COMMON_CHARACTER_BUFF_SHIELD_SPINNING}
            });
        // The effect object is built on every health change, but it is only attached when the
        // threshold check below adds it.
        Effect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) { };
        // The begin and end handlers add and subtract the same captured dmgIncrease and
        // dmgReduction, so removing the buff undoes it exactly.
        Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // apply stats
            character.damageMulti += dmgIncrease;
            character.damageTakenPercent -= dmgReduction;

        };
        Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // un-apply stats
            character.damageMulti -= dmgIncrease;
            character.damageTakenPercent += dmgReduction;

        };


        // Both operands are cast to float so the ratio is not truncated by integer division; for
        // example, 150 / 1000 gives 0.15 rather than 0.
        float healthPercent = ((float)changedCharacter.currentHealth / (float)changedCharacter.maxHealth);
        // The effectExist checks make each transition happen once: at 0.15 without the buff it is
        // added, at 0.15 with the buff nothing happens, and at 0.25 with the buff it is removed.
        if (healthPercent < healthPercentCutOff && !changedCharacter.effectExist("LAST_STAND"))
        {
            changedCharacter.AddOngoingEffect(Effect, false);

        }
        else if (healthPercent >= healthPercentCutOff && changedCharacter.effectExist("LAST_STAND"))
        {
            // The arguments true and -1 are passed to removeEffectByKey as they are; the key
            // LAST_STAND matches the generic skill's key above.
            changedCharacter.removeEffectByKey("LAST_STAND", true, -1);
        }


    }

    /// <summary>
    /// Raises the tank's base maximum HP and grows the Heroism redirect ratio. It then lowers the
    /// damage-taken percent of the berserker, ranger and healer classes by the whole accumulated
    /// ratio, not just this call's increase.
    /// </summary>
    public static void OnLearnHeroism(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {

        // base
        OtherGameDataController.baseMaxHPTank += totallevel * HEROISM_HEALTH_T;

        // special
        InitalStatsDataController.ISM.HEROISM_DMG_REDIRECT_RATIO += TalentDataController.HEROISM_REDIRECT_DMG * totallevel;
        // At level 3 with mastery 3, the redirect ratio gains an extra 0.015 (1.5f / 100).
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.HEROISM_DMG_REDIRECT_RATIO += 1.5f / 100;
        }

        // dmg taken
        OtherGameDataController.BerzerkerDamageTakenPercent -= InitalStatsDataController.ISM.HEROISM_DMG_REDIRECT_RATIO;
        OtherGameDataController.RangerDamageTakenPercent -= InitalStatsDataController.ISM.HEROISM_DMG_REDIRECT_RATIO;
        OtherGameDataController.HealerDamageTakenPercent -= InitalStatsDataController.ISM.HEROISM_DMG_REDIRECT_RATIO;
    }

    /// <summary>
    /// Before a non-tank player character takes damage, this deals a share of that damage to the
    /// battle manager's Tank. The hook itself does not shrink the target's damage; the other
    /// classes' reduction comes from the damage-taken percents lowered in OnLearnHeroism.
    /// </summary>
    public static void OnPreDamagedHeroism(List<Character> characters, Talent parentTalent, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput)
    {

        // Enemies and tanks are skipped, so a tank never redirects damage to itself.
        if (target.isEnemy || target.characterType == OtherGameDataController.CharacterType.Tank)
        {
            return;
        }

        // for heroism
        float multi = InitalStatsDataController.ISM.HEROISM_DMG_REDIRECT_RATIO;
        // For example, 200 incoming damage at a ratio of 0.1 rounds to 20 damage for the tank.
        int secondaryDmgcap = Mathf.RoundToInt(damage * multi);
        DamageData dmgData = new DamageData();
        dmgData.Amount = secondaryDmgcap;
        dmgData.DamageSource = attacker;
        dmgData.isBlockable = false;
        dmgData.isDodgeable = false;
        dmgData.Type = DamageData.DamageType.Skill;


        // The redirected hit cannot be blocked or dodged, and it is credited to the original
        // attacker.
        battleManager.Tank.damage(dmgData, false);
    }

    /// <summary>
    /// Devotion's learn hook raises the HP multipliers of all four classes by the same per-level
    /// amount.
    /// </summary>
    public static void OnLearnDevotion(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // base
        OtherGameDataController.currentTankHPMulti += totallevel * DevotionHealthIncreaseMulti;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * DevotionHealthIncreaseMulti;
        OtherGameDataController.currentRangerHPMulti += totallevel * DevotionHealthIncreaseMulti;
        OtherGameDataController.currentHealerHPMulti += totallevel * DevotionHealthIncreaseMulti;

    }

    /// <summary>
    /// When a healer starts channeling, this gives every other current character a permanent,
    /// non-dispelable Devotion buff. The buff raises physical and nemesis resistance, class block
    /// chance and damage multiplier. OnChannelEnd_Devotion removes it by the talent key.
    /// </summary>
    public static void OnChannelStart_Devotion(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {

        // only works when a healer channels
        if (caster.characterType != OtherGameDataController.CharacterType.Healer)
        {
            return;
        }

        // The loop walks battleManager.currentCharacters, not the characters parameter, and skips
        // the caster.
        foreach (Character character in battleManager.currentCharacters)
        {

            if (character != caster)
            {
                // define generic skill for the buff
                Skill genericSkill = new Skill
                {
                    SkillName = parentTalent.TalentName,
                    Key = parentTalent.Key,
                    useImgResourcePath = true
                };

                // add aura
                EffectData devotionEffect = UtilsManager.getGenericSkillEffect(
                genericSkill,
                EffectData.EffectType.Buff,
                new Dictionary<string, object>
                {
                 { UtilsManager.OPT_EFF_ISPERMANENT, true },
                 { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                 { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                 { UtilsManager.OPT_EFF_ISTACKABLE, false }
                });

                // Resistance is multiplied by 100, which puts it on the same percent scale that
                // OnLearn_TimeInNeed uses for resistances.
                float resIncrease = parentTalent.currentLevel * DevotionRes * 100f;
                float blockIncrease = parentTalent.currentLevel * DevotionBlock;
                float dmgIncrease = parentTalent.currentLevel * DevotionAllDmg;



                // Block chance is changed per class through setCurrentBlockChanceByChar with a
                // positive amount. The end handler passes the negated amount, so the two calls
                // cancel.
                devotionEffect.OnBeginEffect += delegate (Character tempCharacter, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
                {
                    tempCharacter.PhysicalResist += resIncrease;
                    tempCharacter.NemesisResist += resIncrease;

                    OtherGameDataController.setCurrentBlockChanceByChar(tempCharacter.characterType, blockIncrease);

                    tempCharacter.damageMulti += dmgIncrease;
                };
                devotionEffect.OnEndEffect += delegate (Character tempCharacter, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
                {
                    tempCharacter.PhysicalResist -= resIncrease;
                    tempCharacter.NemesisResist -= resIncrease;

                    OtherGameDataController.setCurrentBlockChanceByChar(tempCharacter.characterType, -blockIncrease);

                    tempCharacter.damageMulti -= dmgIncrease;
                };

                // Because the buff is non-stackable, a character who already carries it is left to
                // AddOngoingEffect's handling of duplicates.
                character.AddOngoingEffect(devotionEffect, false);
            }
        }

    }

    /// <summary>
    /// Strips every effect keyed by this talent from each current character except the caster,
    /// which removes the Devotion buffs added at channel start.
    /// </summary>
    public static void OnChannelEnd_Devotion(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        foreach (Character character in battleManager.currentCharacters)
        {
            if (character != caster)
            {
                character.removeAllEffectByKey(parentTalent.Key, true);
            }
        }
    }

    public static void OnLearnLeadership(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {

    }
    public static void OnQualityLearnLeadership(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {


        // Leadership's quality raises tank attack speed and the Inspire damage bonus, each scaled
        // as the constant divided by 100, times quality.
        OtherGameDataController.currentTankAttackSpdMulti += TalentDataController.InspireAttackSpdQualityIncrease / 100f * parentTalent.quality;
        OtherGameDataController.InspireDamageBuffBonus += TalentDataController.InspireDmgQualityIncrease / 100f * parentTalent.quality;
    }

    /// <summary>
    /// A proc that makes each living, unstunned player tank cast the INSPIRE skill through its cast
    /// bar, if Inspire may be cast. The cooldown is reset to a random value between the Inspire
    /// minimum and maximum before anything else happens.
    /// </summary>
    public static void OnBattleProcLeaderShip(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {

        if (!OtherGameDataController.CanCastInspire)
        {
            return;
        }

        //restart cooldown
        parentTalent.procCooldownRemaining = Random.Range( OtherGameDataController.InspireMinCooldown, OtherGameDataController.InspireMaxCooldown);

        foreach (Character character in characters)
        {
            if (!character.isEnemy && character.characterType == OtherGameDataController.CharacterType.Tank)
            {
                // A dead tank ends the method at once with the fresh cooldown, so no INSPIRE cast
                // occurs on this proc.
                if (character.isDead)
                {
                    return;
                }
                // A stunned tank replaces the cooldown with Unity's integer Random.Range(2, 4),
                // which gives 2 or 3 because the upper bound is exclusive. This brings the retry
                // sooner.
                if (character.isStunned)
                {
                    //retry
                    parentTalent.procCooldownRemaining = Random.Range(2, 4);
                    return;
                }
                
                // The cast goes through the tank's cast bar with the INSPIRE skill definition, so
                // normal casting rules apply.
                character.CastBar.castSpellInterface(SkillDataController.SDM.getSkillByKey("INSPIRE", false), character, false, null);

            }
        }
    }

    //healers
    public static void OnPreLearnAuraMastery(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Aura Mastery lowers the aura mana reservation percent and raises the flat heal power,
        // each by level times its constant.
        OtherGameDataController.AuraManaReudctionPercent -= totallevel * AURA_MASTERY_MANA_RESERVCE_REDUCTION;
        OtherGameDataController.currentFlatHealPower += totallevel * AURA_MASTERY_HP;
    }

    public static void OnLearn_FortunateFaith(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The heal constants are percents; for example, a value of 5 at level 2 adds 0.1 to the
        // skill's effect multiplier.
        SkillDataController.SDM.getSkillByKey("LESSER_HEAL").EffectNumberMulit += totallevel * FORTUNATE_FAITH_LESSER_HEAL_EFF/100f;
        SkillDataController.SDM.getSkillByKey("AMPLE_HEAL").EffectNumberMulit += totallevel * FORTUNATE_FAITH_AMPLE_HEAL_EFF/100f;

    }

    /// <summary>
    /// When LESSER_HEAL is cast, this rolls for a one-time free AMPLE_HEAL. On success it adds a
    /// global effect that registers an instant cast-time entry for AMPLE_HEAL while the effect is
    /// active.
    /// </summary>
    public static void OnCast_FortunateFaith(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, Skill skill, BattleManager battleManagerInput)
    {
        // nothing done if new level is 0
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        if (skill.Key != "LESSER_HEAL")
        {
            return;
        }

        // The chance is a percent per level; for example, 10 per level at level 3 gives 0.3, and
        // Random.value <= 0.3 succeeds about 30% of the time.
        float chance = parentTalent.currentLevel * FORTUNATE_FAITH_AMPLE_HEAL_CHANCE/100f;

        if (Random.value <= chance)
        {

            // adding ongoing effect - cant have 2 oneshot same effect same time as not stackable
            // define generic skill for the buff
            Skill genericSkill = new Skill
            {
                SkillName = "Fortunate Faith",
                Key = "FORTUNATE_FAITH",
                useImgResourcePath = true
            };

            // add effect
            EffectData Effect = UtilsManager.getGenericSkillEffect(
                genericSkill,
                EffectData.EffectType.Buff,
                new Dictionary<string, object>
                {
                    { UtilsManager.OPT_EFF_ISPERMANENT, true },
                 { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                 { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                 { UtilsManager.OPT_EFF_ISTACKABLE, false }
                });



            // The MultiListItem says that AMPLE_HEAL's cast time is multiplied by 0, which makes
            // it instant; sourceKey ties the entry to this talent.
            MultiListItem castTimeBonus = new MultiListItem();
            castTimeBonus.skillKey = "AMPLE_HEAL";
            castTimeBonus.sourceKey = parentTalent.Key;
            castTimeBonus.type = OneTimeMultiListItemType.CastTime;
            castTimeBonus.multi = 0; // 0 for instant case


            Effect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                // The item is added to the shared one-time list and then linked back to its global
                // effect through globalEffect.
                OtherGameDataController.OneTimeMultiList.addMutliItem(castTimeBonus);
                castTimeBonus.globalEffect = Effect;
            };
            // The end handler removes the list entry by the AMPLE_HEAL skill key, so the
            // instant-cast bonus ends with the effect.
            Effect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                OtherGameDataController.OneTimeMultiList.removeListItemBySkillKey("AMPLE_HEAL");
            };


            // The effect is added as a global battle effect rather than to a character, because
            // the cast-time bonus lives in a shared list.
            battleManagerInput.addOngoingGlobalEffect(Effect);
        }


    }

    /// <summary>
    /// Time in Need raises tank and healer physical resistance on a percent scale (times 100) and
    /// grows the tank heal fraction used by OnBattleProcTimeInNeed.
    /// </summary>
    public static void OnLearn_TimeInNeed(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // resistance
        InitalStatsDataController.ISM.TankPhysicalResistance += totallevel * TimeInNeedTankPhysResist * 100f;
        InitalStatsDataController.ISM.HealerPhysicalResistance += totallevel * TimeInNeedHealerPhysResist * 100f;

        // heal
        InitalStatsDataController.ISM.TIME_IN_NEED_HEALTH_HEAL += totallevel * TIME_IN_NEED_HP_HEAL;

        // At level 3 with mastery 3, the heal fraction gains another 0.01 (1f / 100).
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.TIME_IN_NEED_HEALTH_HEAL += 1f/100;
        }



    }

    /// <summary>
    /// A periodic proc that resets its own cooldown and then heals each player tank by a fraction
    /// of its maximum health; for example, 5000 max health at 0.03 heals 150.
    /// </summary>
    public static void OnBattleProcTimeInNeed(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {

        // restart talent cooldown
        parentTalent.procCooldownRemaining = parentTalent.getProcCooldown();

        float healPercent = InitalStatsDataController.ISM.TIME_IN_NEED_HEALTH_HEAL;

        foreach (Character character in characters)
        {
            if (!character.isEnemy && character.characterType == OtherGameDataController.CharacterType.Tank)
            {
                // heal tank
                character.heal(Mathf.RoundToInt(character.maxHealth * healPercent), false);
            }
        }
    }

    public static void OnLearnDivineAegis(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // base
        OtherGameDataController.baseBlockChanceTank += totallevel * DIVINE_AEGIS_BLOCK;



        // This stores the heal fraction that OnBlockDivineAegis uses, alongside the per-level tank
        // block chance.
        InitalStatsDataController.ISM.DIVINE_AEGIS_HEAL_PERCENTAGE += totallevel * DIVINE_AEGIS_HEAL;

        // At level 3 with mastery 3, the fraction gains another 0.002 (0.2f / 100).
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.DIVINE_AEGIS_HEAL_PERCENTAGE += 0.2f / 100;
        }

    }

    /// <summary>
    /// When any non-enemy character blocks, every player tank in the list heals by the stored
    /// Divine Aegis fraction of its maximum health, rounded to whole health.
    /// </summary>
    public static void OnBlockDivineAegis(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character blockedCharacter, int damage, BattleManager battleManager, DamageData damageDataInput)
	{
		if (blockedCharacter.isEnemy)
		{
			return;
		}

        float multi = InitalStatsDataController.ISM.DIVINE_AEGIS_HEAL_PERCENTAGE;

        foreach (Character character in characters)
        {
            if (!character.isEnemy && character.characterType == OtherGameDataController.CharacterType.Tank)
            {
                // heal tank
                character.heal(Mathf.RoundToInt(character.maxHealth * multi), false);
            }
        }
    }

    /// <summary>
    /// Final Verdict changes the FLASH_HEAL skill definition itself: its effect multiplier, base
    /// cooldown and mana-cost multiplier, each scaled by totallevel.
    /// </summary>
    public static void OnLearnFinalVerdict(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {

        SkillDataController.SDM.getSkillByKey("FLASH_HEAL").EffectNumberMulit += FinalVerdictFlashHealIncreaseMulti * totallevel;
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL").baseCooldownWhenUsed -= FinalVerdictFlashHealCD * totallevel;
        SkillDataController.SDM.getSkillByKey("FLASH_HEAL").manaCostMulti += FinalVerdictFlashHealMana * totallevel;

    }

    /// <summary>
    /// Holy Halo raises heal power, scales RADIANT_HEAL's effect and cast time, and grows the
    /// shield ratio that OnCast_HolyHalo applies.
    /// </summary>
    public static void OnLearnHolyHalo(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {

        // base in
        OtherGameDataController.currentHealPowerMulti += totallevel * HolyHaloHealpowerMulti;

        SkillDataController.SDM.getSkillByKey("RADIANT_HEAL").EffectNumberMulit += totallevel * HolyHaloRadiantHealMulti;
        SkillDataController.SDM.getSkillByKey("RADIANT_HEAL").castTime += totallevel * HolyHaloRHealCastTime;

        // passive
        InitalStatsDataController.ISM.HOLY_HALO_SHIELD_RATIO += totallevel * HolyHaloRHealShieldMulti;

        // At level 3 with mastery 3, the shield ratio gains a flat 0.05.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.HOLY_HALO_SHIELD_RATIO += 5f / 100;
        }

    }

    /// <summary>
    /// Each RADIANT_HEAL cast gives every current character a Holy Halo shield. Its size is the
    /// current heal power times the stored shield ratio, and it is sourced from the battle
    /// manager's Healer.
    /// </summary>
    public static void OnCast_HolyHalo(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, Skill skill, BattleManager battleManagerInput)
    {
        // nothing done if new level is 0
        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        if (skill.Key != "RADIANT_HEAL")
        {
            return;
        }

        foreach (Character target in battleManagerInput.currentCharacters)
        {
            // The amount is recomputed for each target, but nothing in the loop changes heal power
            // or the ratio, so all targets get the same value.
            int ongoingShield = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * InitalStatsDataController.ISM.HOLY_HALO_SHIELD_RATIO);
            // The value 6f and the empty float list are passed to getGenericShieldEffect as they
            // are; HOLY_HALO is the effect key.
            EffectData shieldEffect = UtilsManager.UTILM.getGenericShieldEffect(battleManagerInput.Healer, target, "Holy Halo", "HOLY_HALO", parentTalent.Icon, 6f, ongoingShield, new List<float>(), false, false, false);
            target.AddOngoingEffect(shieldEffect, false);
        }


    }



    public static void OnLearn_HolyFury(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Holy Fury adds its mana constant to CLEANSING_RAY once, whatever totallevel is.
        SkillDataController.SDM.getSkillByKey("CLEANSING_RAY").manaCostMulti += HOLY_FURY_MANA_MULTI;
    }


    /// <summary>
    /// When CLEANSING_RAY is channeled at a hostile boss, this spawns the beam visuals. A radial
    /// wheel appears at the top of the enemy area, with a line from its centre to the boss and an
    /// end marker at the boss. All three objects are recorded in skill.spawnedVFX so the skill can
    /// delete them later.
    /// </summary>
    public static void OnChannelStart_Judgement(List<Character> characters, Talent parentTalent, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {

        // start sequence for Judgment
        if (skill.Key != "CLEANSING_RAY")
        {
            return;
        }

        // Both the container and the boss character must exist before the boss's model is read
        // below.
        if (battleManager.currentEnemyContainer == null || battleManager.currentEnemyContainer.BossCharacterObj == null)
        {
            return;
        }

        //only works on enemies

        if(battleManager.currentEnemyContainer.BossObj == null || battleManager.currentEnemyContainer.BossObj.isFriendly)
        {
            return;
        }

        

        // vfx
        // Instantiate our radial wheel at top of screen
        GameObject cleansingRayWheel = Instantiate(SkillDataController.SDM.HolyFuryCleansingRayWheel, battleManager.BattlePartyPositionManager.EnemySkyMiddleSpawnArea);
        // The beam starts at the WheelCenter child of the spawned wheel.
        Transform parent = cleansingRayWheel.transform.Find("WheelCenter");

        List<Character> heroes = new List<Character>();

        // Only the current boss is added, so the loop below handles a single target.
        heroes.Add(battleManager.currentEnemyContainer.BossCharacterObj);


        foreach (Character hero in heroes)
        {

            if (hero == null || hero.characterModel == null)
            {
                continue;
            }

            //Instantitate our laser prefabs
            //--Also, creating the 2 vectors that will be feeding into both the collider and linecast
            GameObject cleansingRayBeam = Instantiate(SkillDataController.SDM.CleasningRayPrefabBeam, battleManager.Healer.characterModel.transform.parent.transform);
            GameObject cleansingRayEnd = Instantiate(SkillDataController.SDM.CleasningRayPrefabEnd, battleManager.Healer.characterModel.transform.parent.transform);


            Vector3 posA = new Vector3(parent.position.x, parent.position.y, 100f);
            // The beam ends one unit above the boss model's position.
            Vector3 posB = new Vector3(hero.characterModel.transform.position.x, hero.characterModel.transform.position.y + 1f, hero.characterModel.transform.position.z);

            // Both line points are set to z 100, so the LineRenderer draws the beam on one depth
            // plane between wheel and boss.
            Vector3[] inputOrigins = {
            new Vector3(posA.x, posA.y, 100f),
            new Vector3(posB.x, posB.y, 100f),
            };


            // temporary end fast fix
            cleansingRayEnd.transform.position = posB;

            cleansingRayBeam.GetComponent<LineRenderer>().positionCount = 2;
            cleansingRayBeam.GetComponent<LineRenderer>().SetPositions(inputOrigins);


            // add to list for  later deletion
            skill.spawnedVFX.Add(cleansingRayWheel);

            // The tags label the three objects as the enemy wheel centre, line and end.
            cleansingRayWheel.tag = "CleansingRayEnemyWheelCenter";
            cleansingRayBeam.tag = "CleansingRayEnemyLine";
            cleansingRayEnd.tag = "CleansingRayEnemyEnd";

            skill.spawnedVFX.Add(cleansingRayBeam);
            skill.spawnedVFX.Add(cleansingRayEnd);

        }

    }

}
