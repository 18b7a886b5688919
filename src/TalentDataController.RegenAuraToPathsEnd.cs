/*
 * Static talent callbacks that change shared game state when a talent is learned or fires in
 * battle. Learn handlers add per-level amounts to static pools in OtherGameDataController,
 * InitalStatsDataController.ISM and skill entries from SkillDataController.SDM. Because they use
 * +=, each call adds again. Battle handlers (proc, crit, attack, death, health change, engage)
 * either act at once, by dealing damage, healing or casting, or build an EffectData whose begin
 * and end delegates apply a modifier and later take the same amount away. Several battle handlers
 * read values that learn handlers wrote, such as the Forest Blessing heal fraction, the Infected
 * Armor damage ratio and the Paths End bonus, so learning has to run before those handlers give
 * non-zero results.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TalentDataController : MonoBehaviour
{
	/// <summary>
	/// Builds a non-dispelable, non-stackable aura buff that recomputes its regeneration every
	/// update from the talent level and the current heal power. For example, level 4 gives scaling
	/// 0.02, so with heal power 100 the amount is 4 + 2 = 6, which the two global aura multipliers
	/// then scale.
	/// </summary>
	public static EffectData getRegenAuraEffect(Talent parentTalent)
    {
        // Taken from the level once, when the effect is built. The flat part on the update line
        // reads parentTalent.currentLevel again on every tick, so a later level change alters the
        // flat part but not this heal-power ratio.
        float scaling = parentTalent.currentLevel * 0.005f;

        EffectData regenEffect = new EffectData();
        regenEffect.ParentSkill = new Skill { SkillName = parentTalent.TalentName, Key = "REGEN_AURA", Icon = parentTalent.Icon};
        regenEffect.isDispelable = false;
        regenEffect.isStackable = false;
        regenEffect.type = EffectData.EffectType.Buff;
        regenEffect.characterisic = EffectData.EffectCharacterisic.Aura;
        regenEffect.EffectIcon = parentTalent.Icon;

        regenEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            float amount = parentTalent.currentLevel * 1f + OtherGameDataController.getCurrentHealPower() * scaling ;
            amount *= OtherGameDataController.AllAuraEffectiveness;
            amount *= OtherGameDataController.REGEN_ARUA_EFFECT;

            // Writes the value and calls setRegenHP only when the amount has changed. A steady
            // amount therefore costs no recalculation each frame.
            if (regenEffect.regenProvidedPS != amount)
            {
                regenEffect.regenProvidedPS = amount;
                character.setRegenHP();
            }
        };
        regenEffect.OnBeginEffect += delegate (Character character, 
            List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // Adds the AURA_MASTERY damage bonus. The end handler subtracts the level it reads at
            // that moment, so the two cancel exactly only if the mastery level has not changed
            // between begin and end.
            character.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
        };

        regenEffect.OnEndEffect += delegate (Character character,
            List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
                character.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
        };

        regenEffect.OnHealpowerChange += delegate (Character character, BattleManager battleManager) {
        };
        return regenEffect;
    }
    /// <summary>
    /// Raises base max HP for all four character types. The tank uses its own per-level constant
    /// and the other three share one.
    /// </summary>
    public static void OnLearnJungleSurvival(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.baseMaxHPTank += totallevel * SURVIVIAL_INSTICNT_T_HP;
        OtherGameDataController.baseMaxHPHealer += totallevel * SURVIVIAL_INSTICNT_ALL_HP;
        OtherGameDataController.baseMaxHPBerzerker += totallevel * SURVIVIAL_INSTICNT_ALL_HP;
        OtherGameDataController.baseMaxHPRanger += totallevel * SURVIVIAL_INSTICNT_ALL_HP;
    }
    /// <summary>
    /// Runs on each health change of a non-enemy character. It adds the JUNGLE_SURVIVAL buff when
    /// health drops below 40% and removes it once health is back at 40% or above. For example,
    /// 39/100 gives 0.39, which adds the buff if it is absent, and 40/100 gives 0.40, which removes
    /// it if present. The effect check keeps the buff from being added twice.
    /// </summary>
    public static void OnHealthChangeJungleSurvivial(Character changedCharacter, Talent parentTalent, BattleManager battleManagerInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }
        if (changedCharacter.isEnemy)
        {
            return;
        }
        // Both bonuses use the player's JUNGLE_SURVIVAL level and are captured in locals, so the
        // begin and end delegates below apply and reverse exactly the same numbers.
        float addtionalHealReceived = PlayerDataController.PDM.getTalentCurrentLevel("JUNGLE_SURVIVAL") * SURVIVIAL_INSTICNT_ALL_HEALING_RECEIVED_BELOW;
        float dodgeChance = PlayerDataController.PDM.getTalentCurrentLevel("JUNGLE_SURVIVAL") * SURVIVIAL_INSTICNT_ALL_DODGE_BELOW;
        float threshold = 0.4f;

        // A new EffectData is built on every call, even when neither branch below ends up using
        // it.
        EffectData talentEffect = new EffectData();
        talentEffect.ParentSkill = new Skill { SkillName = parentTalent.TalentName, Key = "JUNGLE_SURVIVAL", Icon = parentTalent.Icon };
        talentEffect.isDispelable = false;
        talentEffect.isStackable = false;
        talentEffect.type = EffectData.EffectType.Buff;
        talentEffect.EffectIcon = parentTalent.Icon;

        talentEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {

        };
        talentEffect.OnBeginEffect += delegate (Character character,
            List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.healReceivePercent += addtionalHealReceived;
            OtherGameDataController.setCurrentDodgeChanceByChar(character.characterType, dodgeChance);
        };

        talentEffect.OnEndEffect += delegate (Character character,
            List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.healReceivePercent -= addtionalHealReceived;
            // The dodge chance is removed by passing the negative of the same value to the same
            // additive setter that begin used.
            OtherGameDataController.setCurrentDodgeChanceByChar(character.characterType, -dodgeChance);
        }; 
        // Both operands are cast to float because integer division would turn any health below max
        // into 0.
        float pw = (float)changedCharacter.currentHealth / (float)changedCharacter.maxHealth;
        if (pw < threshold && !changedCharacter.effectExist("JUNGLE_SURVIVAL"))
        {
            changedCharacter.AddOngoingEffect(talentEffect, false);
        }
        else if (pw >= threshold && changedCharacter.effectExist("JUNGLE_SURVIVAL"))
        {
            changedCharacter.removeEffectByKey("JUNGLE_SURVIVAL", true, -1);
        }
    }
    /// <summary>
    /// Only a critical hit by the Healer shortens the REJUVENATE cooldown, by the NEW_SPRING level
    /// times a per-level constant. Crits by any other type do nothing.
    /// </summary>
    public static void OnCrit_NewSpring(List<Character> characters, Talent parentTalent, Character character, Character target,
       int damage, BattleManager battleManager, DamageData damageDataInput)
    {
        if (character.characterType == OtherGameDataController.CharacterType.Healer)
        {
            battleManager.SkillListUIManager.reduceSkillCooldown(SkillDataController.SDM.getSkillByKey("REJUVENATE", false), PlayerDataController.PDM.getTalentCurrentLevel("NEW_SPRING") * NEW_SPRING_CD_ON_CRIT);
        }
    }
    public static void OnLearnFocusedShot(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds a per-level bonus to the Ranger physical damage multiplier.
        OtherGameDataController.RangerPhysicalDmgMulti += totallevel * RAPID_SHOT_PHYS_DMG;
    }
    public static void OnQualityLearnRapidShot(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The quality constant is a percent, so it is divided by 100. For example, a value of 5 at
        // quality 2 adds 0.1 to the Rapid Shot bonus damage.
        OtherGameDataController.RapidShotBonusDamage += (RapidShotQualityIncrease / 100f) * parentTalent.quality;
    }
    /// <summary>
    /// Fires Rapid Shot from each living, non-enemy Ranger, but only while an enemy container with
    /// a boss is selected and CanCastRapidShot is set.
    /// </summary>
    public static void OnBattleProcRapidShot(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {
        // On this early exit the proc cooldown is left as it is and not rerolled.
        if (battleManager.getSelectedEnemyContainer() == null || battleManager.getSelectedEnemyContainer().BossCharacterObj == null || !OtherGameDataController.CanCastRapidShot)
        {
            return;
        }
        // The normal cooldown is rolled before the loop. A stunned Ranger below replaces it.
        parentTalent.procCooldownRemaining = Random.Range(OtherGameDataController.RapidShotMinCooldown, OtherGameDataController.RapidShotMaxCooldown);
        foreach (Character m_char in characters)
        {
            if (!m_char.isEnemy && !m_char.isDead)
            {
                if (m_char.characterType == OtherGameDataController.CharacterType.Ranger)
                {
                    if (m_char.isStunned)
                    {
                        // Unity's integer Random.Range leaves out its upper bound, so this yields
                        // 2 or 3. Returning here stops the loop, so Rangers after the stunned one
                        // in the list do not cast, while any earlier ones already have.
                        parentTalent.procCooldownRemaining = Random.Range(2, 4);
                        return;
                    }
                    m_char.CastBar.castSpellInterface(SkillDataController.SDM.getSkillByKey("RAPID_SHOT", false), m_char);
                }
            }
        }
    }
    public static void OnLearnNewSpring(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Adds a fixed reduction on every call, whatever totallevel is.
        InitalStatsDataController.ISM.NEW_SPRING_REJUVENATE_CD_REDUCTION += NEW_SPRING_REJUVENATE_CD;
    }
    public static void OnLearnBotanist(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Raises the Restoration Totem effect multiplier and the global AoE radius multiplier in
        // proportion to totallevel.
        SkillDataController.SDM.getSkillByKey("RESTORATION_TOTEM", false).EffectNumberMulit += totallevel * BOTANIST_TOTEM_EFFECT;
        InitalStatsDataController.ISM.aoeRadiusMulti += totallevel * BOTANIST_AOE_RADIUS;
    }
    public static void OnLearnForestBlessing(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * FOREST_BLESSING_HP;
        InitalStatsDataController.ISM.BLESSING_OF_THE_FOREST_HEALTH_RESTORED += totallevel * FOREST_BLESSING_HEAL_P;
        // The mastery bonus needs both totallevel and totalMasteryLevel to be at least 3, so it
        // adds exactly 0.01 on top of the per-level heal fraction.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.BLESSING_OF_THE_FOREST_HEALTH_RESTORED += 0.01f; // mastery bonus
        }
    }
    /// <summary>
    /// Resets the proc cooldown, then heals every character in the list by a fraction of its
    /// missing health. For example, maxHealth 1000, currentHealth 600 and a fraction of 0.1 heal
    /// 40, and a character at full health heals 0.
    /// </summary>
    public static void OnBattleProcForestBlessing(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManager)
    {
        parentTalent.procCooldownRemaining = parentTalent.getProcCooldown();
        float healPercent = InitalStatsDataController.ISM.BLESSING_OF_THE_FOREST_HEALTH_RESTORED;
        // The sound plays once per proc, while the leaf VFX spawns once per character.
        AudioManager.PlayOneShotAudio("CHARACTER_HEAL_SMALL", -1f, false);
        bool HasVitalize = SocketDataController.isRuneWordEquipped(SocketDataController.Vitalize);
        foreach (Character m_Char in characters)
        {
            SpriteManager.SPM.SpawnVFXInterface(m_Char, SpriteManager.SPM.VFX_COMMON_LEAF_EXPLOSION, 1f);
            // This mana top-up sits inside the character loop, so with Vitalize equipped it runs
            // once per character. Each pass recomputes the space left from the current mana, for
            // example max 200, current 100 and a ratio of 0.1 give 10.
            if (HasVitalize)
            {
                float spaceleft = OtherGameDataController.getCurrentHealerMaxMana(battleManager.effectExist("MANAVOID")) - battleManager.ManaManager.healerCurrentMana;
                battleManager.ManaManager.addMana(Mathf.RoundToInt(spaceleft * ArtifactDataController.VITALIZE_MANA), true);
            }
            m_Char.heal(Mathf.RoundToInt((m_Char.maxHealth - m_Char.currentHealth) * healPercent), false, true);
        }
    }
    public static void OnLearnNimbleAura(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // The max-mana reduction is applied only when totallevel or totalMasteryLevel is below 3.
        // With both at 3 or more, this handler changes nothing.
        if (totallevel < 3 || totalMasteryLevel < 3)
        {
            OtherGameDataController.healerMaxManaMulti -= (totallevel * NIMBLE_AURA_MANA_REDUCTION) * OtherGameDataController.AuraManaReudctionPercent;
        }
    }
    public static void OnEngageNimbleAura(List<Character> characters, Talent parentTalent, Character attackingCharacter, List<Character> currentTargets, BattleManager battlemanager)
    {
        // The four totals are computed before the level check. At level 0 they are all zero, and
        // the method returns right after.
        float totalAttackSpdMulti = (NIMBLE_AURA_ATK_SPD_MULIT * parentTalent.currentLevel) * OtherGameDataController.AllAuraEffectiveness;
        float totalDodgeChance = (NIMBLE_AURA_DODGE_CHANCE * parentTalent.currentLevel) * OtherGameDataController.AllAuraEffectiveness;
        float totalMoveSpdMulti = (NIMBLE_AURA_MOVE_SPD * parentTalent.currentLevel) * OtherGameDataController.AllAuraEffectiveness;
        float totalCastSpdMulti = (NIMBLE_AURA_CAST_SPD * parentTalent.currentLevel) * OtherGameDataController.AllAuraEffectiveness;

        if (parentTalent.currentLevel == 0)
        {
            return;
        }

        float healScaling = parentTalent.currentLevel * 0.01f;
        float healAmount = parentTalent.currentLevel + OtherGameDataController.getCurrentHealPower() * healScaling; // scaled with healpower

        foreach (Character m_char in characters)
        {
            // Only characters that do not already carry NIMBLE_AURA get a new one, so engaging
            // again does not stack the buff.
            if (!m_char.effectExist("NIMBLE_AURA"))
            {
                EffectData talentEffect = new EffectData();
                talentEffect.ParentSkill = new Skill { SkillName = parentTalent.TalentName, Key = "NIMBLE_AURA", Icon = parentTalent.Icon };
                talentEffect.isDispelable = false;
                talentEffect.isStackable = false;
                talentEffect.type = EffectData.EffectType.Buff;
                talentEffect.characterisic = EffectData.EffectCharacterisic.Aura;
                talentEffect.EffectIcon = parentTalent.Icon;

                talentEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
                {

                };
                // The totals are captured when the effect is built, so the end delegate reverses
                // exactly what begin added. The mastery term is the exception, as it is read again
                // at end.
                talentEffect.OnBeginEffect += delegate (Character character,
                    List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
                {
                    character.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
                    OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, totalAttackSpdMulti);
                    OtherGameDataController.setCurrentDodgeChanceByChar(character.characterType, totalDodgeChance);
                    // healerCastSpeedMulti is a single global value, so every character carrying
                    // the aura adds its own share here, and each one's end delegate takes that
                    // share away.
                    OtherGameDataController.healerCastSpeedMulti += totalCastSpdMulti;
                    character.movementSpdMulti += totalMoveSpdMulti;
                };

                talentEffect.OnEndEffect += delegate (Character character,
                    List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
                {
                    character.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * AuraMasteryRatio;
                    OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -totalAttackSpdMulti);
                    OtherGameDataController.setCurrentDodgeChanceByChar(character.characterType, -totalDodgeChance);
                    OtherGameDataController.healerCastSpeedMulti -= totalCastSpdMulti;
                    character.movementSpdMulti -= totalMoveSpdMulti;
                }; 
                m_char.AddOngoingEffect(talentEffect, false);
            }
        }
    }
    /// <summary>
    /// Adds flat heal power and raises the fire, ice, lightning and nemesis resistances of all four
    /// types. The resist constants are fractions and are multiplied by 100 into resistance points,
    /// for example 0.02 per level at level 3 adds 6.
    /// </summary>
    public static void OnLearnTranquility(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * TranquilityHealpower;
        InitalStatsDataController.ISM.TankFireResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.BerzerkerFireResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.RangerFireResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.HealerFireResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.TankIceResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.BerzerkerIceResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.RangerIceResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.HealerIceResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.TankLightningResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.BerzerkerLightningResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.RangerLightningResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.HealerLightningResistance += totallevel * TranquilityEleResist * 100f;
        InitalStatsDataController.ISM.TankNemesisResistance += totallevel * TranquilityNemesisResist * 100f;
        InitalStatsDataController.ISM.BerzerkerNemesisResistance += totallevel * TranquilityNemesisResist * 100f;
        InitalStatsDataController.ISM.RangerNemesisResistance += totallevel * TranquilityNemesisResist * 100f;
        InitalStatsDataController.ISM.HealerNemesisResistance += totallevel * TranquilityNemesisResist * 100f;
        // The tiers are cumulative. Level 1 enables critical heals for RENEW, level 2 adds
        // SPIRIT_RITUAL and level 3 adds NATURE_GIFT, and re-setting a flag to true has no further
        // effect.
        if (totallevel >= 1)
        {
            SkillDataController.SDM.getSkillByKey("RENEW", false).canCriticallyHeal = true;
        }
        if (totallevel >= 2)
        {
            SkillDataController.SDM.getSkillByKey("RENEW", false).canCriticallyHeal = true;
            SkillDataController.SDM.getSkillByKey("SPIRIT_RITUAL", false).canCriticallyHeal = true;
        }
        if (totallevel >= 3)
        {
            SkillDataController.SDM.getSkillByKey("RENEW", false).canCriticallyHeal = true;
            SkillDataController.SDM.getSkillByKey("SPIRIT_RITUAL", false).canCriticallyHeal = true;
            SkillDataController.SDM.getSkillByKey("NATURE_GIFT", false).canCriticallyHeal = true;
        }
    }
    public static void OnLearn_Typhoon(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Either Thunder Cloud variant switches the proc window from the Typhoon bounds to the
        // artifact bounds.
        bool HasThunderCloud = PlayerDataController.PDM.isArtifactEquipped("THUNDERCLOUD") || PlayerDataController.PDM.isArtifactEquipped("THUNDERCLOUD_DIVINE");
        float minCD = HasThunderCloud ? ArtifactDataController.THUNDERCLOUD_MIN_CD : TYPHOON_MIN_CD;
        float maxCD = HasThunderCloud ? ArtifactDataController.THUNDERCLOUD_MAX_CD : TYPHOON_MAX_CD;
        parentTalent.procCooldownMin = minCD;
        parentTalent.procCooldownMax = maxCD;
    }
    /// <summary>
    /// Checks the artifact again at proc time so the cooldown roll follows the current equipment,
    /// then adds a freshly built Typhoon effect as a global effect.
    /// </summary>
    public static void OnBattleProcTyphoon(List<Character> characters, Talent parentTalent, List<Character> currentTargets, BattleManager battleManagerInput)
    {
        bool HasThunderCloud = PlayerDataController.PDM.isArtifactEquipped("THUNDERCLOUD") || PlayerDataController.PDM.isArtifactEquipped("THUNDERCLOUD_DIVINE");
        float minCD = HasThunderCloud ? ArtifactDataController.THUNDERCLOUD_MIN_CD : TYPHOON_MIN_CD;
        float maxCD = HasThunderCloud ? ArtifactDataController.THUNDERCLOUD_MAX_CD : TYPHOON_MAX_CD;
        parentTalent.procCooldownRemaining = Random.Range(minCD, maxCD);
        battleManagerInput.addOngoingGlobalEffect(getTyphoonEffect(parentTalent));
    }
    /// <summary>
    /// Builds one Typhoon effect. Without Thunder Cloud it is single-stack and, for its duration,
    /// lowers every boss's physical and ice resistance and its attack speed. With Thunder Cloud it
    /// becomes stackable, skips those debuffs and deals lightning damage each whole second, scaled
    /// by heal power.
    /// </summary>
    public static EffectData getTyphoonEffect(Talent parentTalent)
    {
        bool HasThunderCloud = PlayerDataController.PDM.isArtifactEquipped("THUNDERCLOUD") || PlayerDataController.PDM.isArtifactEquipped("THUNDERCLOUD_DIVINE");
        bool isDivine = PlayerDataController.PDM.isArtifactEquipped("THUNDERCLOUD_DIVINE");
        float healpowerDmgPersec = isDivine ? ArtifactDataController.DIVINE_THUNDERCLOUD_HEALPOWER_BONUS : ArtifactDataController.THUNDERCLOUD_HEALPOWER_BONUS;
        EffectData TyphoonEffect = new EffectData();
        TyphoonEffect.ParentSkill = new Skill { SkillName = "Typhoon", Key = "TYPHOON" };
        TyphoonEffect.isDispelable = false;
        TyphoonEffect.isStackable = HasThunderCloud ? true : false;
        // This is a nested conditional. Divine Thunder Cloud allows 99 stacks, the regular
        // artifact uses its configured maximum, and no artifact means 1.
        TyphoonEffect.maxStackSize = HasThunderCloud ? isDivine ? 99 : (int)ArtifactDataController.THUNDERCLOUD_MAX_STACK : 1;
        TyphoonEffect.type = EffectData.EffectType.Buff;
        TyphoonEffect.EffectIcon = parentTalent.Icon;

        // Each built effect gets its own captured countdown, which OnUpdate lowers by deltaTime.
        float duration = TYPHOON_DURATION;
        float PhysicalDmgTaken = parentTalent.currentLevel * TYPHOON_PHYS_ICE_DMG_TAKEN_MUTLI * InitalStatsDataController.ISM.TYPHOON_EFFECT;
        float IceDmgTaken = parentTalent.currentLevel * TYPHOON_PHYS_ICE_DMG_TAKEN_MUTLI * InitalStatsDataController.ISM.TYPHOON_EFFECT;
        float attackSpeedReduction = parentTalent.currentLevel * TYPHOON_ATK_SPD_MUTLI * InitalStatsDataController.ISM.TYPHOON_EFFECT;

        TyphoonEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {
            // A damage tick fires whenever the whole-second floor drops. For example, 3.0 minus
            // 0.02 gives 2.98, floor 2 < 3, so it ticks, and with a whole-number start the first
            // frame ticks at once.
            int pastSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;
            if (statusIcon)
            {
                Image durationImage = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The overlay fills as time runs out on a 5-second scale. A duration of 5 gives 0,
                // 2.5 gives 0.5 and 0 gives 1.
                durationImage.fillAmount = Mathf.Abs((duration / 5f) -1);
            }
            if (HasThunderCloud && Mathf.FloorToInt(duration) < pastSeconds)
            {
                foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                {
                    if (enemyContainer.BossCharacterObj != null)
                    {
                        DamageData dd = new DamageData();
                        // Tick damage is heal power times the per-second ratio (divine or regular)
                        // times TYPHOON_EFFECT, rounded, and it goes to every container that holds
                        // a boss.
                        dd.Amount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * healpowerDmgPersec * InitalStatsDataController.ISM.TYPHOON_EFFECT);
                        dd.element = DamageData.DamageElement.Lightning;
                        dd.DamageSource = battleManager.Healer;
                        enemyContainer.BossCharacterObj.damage(dd);
                    }
                }
            }
            // Once the countdown reaches zero, the effect removes itself from the global effect
            // list.
            if (duration <= 0)
            {
                battleManager.RemoveGlobalOngoingEffect(TyphoonEffect);
            }
        };
        TyphoonEffect.OnBeginEffect += delegate (Character character, 
            List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
                // Starts the battlefield Typhoon with the full base duration. Only the local
                // countdown in OnUpdate is reduced.
                battleManager.BattleFieldItemManager.addTyphoon(TYPHOON_DURATION);
                foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                {
                    if (enemyContainer.BossCharacterObj != null)
                    {
                        if (PlayerDataController.PDM.isArtifactEquipped("TWISTER") || PlayerDataController.PDM.isArtifactEquipped("TWISTER_DIVINE"))
                        {
                            // Divine Twister uses DPS2's total current damage as its base, while
                            // the regular Twister uses only its ice auto-attack damage.
                            float damageBase = PlayerDataController.PDM.isArtifactEquipped("TWISTER_DIVINE") ? battleManager.DPS2.getTotalCurrentDmg(false) : battleManager.DPS2.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, false);
                            DamageData dd = new DamageData();
                            dd.element = DamageData.DamageElement.Ice;
                            dd.Amount = Mathf.RoundToInt(ArtifactDataController.TwisterTyphoonDmg * damageBase * InitalStatsDataController.ISM.TYPHOON_EFFECT);
                            dd.DamageSource = battleManager.DPS2;
                            enemyContainer.BossCharacterObj.damage(dd);
                        }
                        // The boss reference is checked again after the Twister damage call,
                        // before the resistances are changed.
                        if(enemyContainer.BossCharacterObj != null && !HasThunderCloud)
                        {
                            // Resistances are stored as points, so the fractions are multiplied by
                            // 100 to match the identical amounts the end delegate adds back.
                            enemyContainer.BossCharacterObj.PhysicalResist -= PhysicalDmgTaken * 100f;
                            enemyContainer.BossCharacterObj.IceResist -= IceDmgTaken * 100f;
                            enemyContainer.BossCharacterObj.attackSpeedMulti -= attackSpeedReduction;
                        }
                    }
                }
        };

        TyphoonEffect.OnEndEffect += delegate (Character character,
            List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
                foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                {
                    // Restores the resistances and attack speed only without Thunder Cloud. That
                    // flag was captured when the effect was built, so begin and end always agree
                    // on it.
                    if (enemyContainer.BossCharacterObj != null && !HasThunderCloud)
                    {
                        enemyContainer.BossCharacterObj.PhysicalResist += PhysicalDmgTaken * 100f;
                        enemyContainer.BossCharacterObj.IceResist += IceDmgTaken * 100f;
                        enemyContainer.BossCharacterObj.attackSpeedMulti += attackSpeedReduction;
                    }
                }
        };


        return TyphoonEffect;
    }

    /// <summary>
    /// Raises healer mana regeneration and lowers the cooldown multipliers of five healer skills
    /// per level. Mastery (both values at least 3) takes a flat 0.1 more off each one, for example
    /// 3 levels at 0.05 plus mastery gives 0.25.
    /// </summary>
    public static void OnLearnEverGreen(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.healerManaRegenPS += totallevel * EVERYGREEN_MANA_REGEN;
        SkillDataController.SDM.getSkillByKey("RENEW", false).cooldownMulti -= totallevel * EVERYGREEN_RENEW_CD;
        SkillDataController.SDM.getSkillByKey("RESTORATION_TOTEM", false).cooldownMulti -= totallevel * EVERYGREEN_HEALING_TOTEM_CD;
        SkillDataController.SDM.getSkillByKey("REJUVENATE", false).cooldownMulti -= totallevel * EVERYGREEN_REJUVENATE_CD;
        SkillDataController.SDM.getSkillByKey("NATURE_GIFT", false).cooldownMulti -= totallevel * EVERYGREEN_NATURE_GIFT_CD;
        SkillDataController.SDM.getSkillByKey("DISPEL", false).cooldownMulti -= totallevel * EVERYGREEN_DISPEL_CD;
        float masteryBonus = 0.1f;
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            SkillDataController.SDM.getSkillByKey("RENEW", false).cooldownMulti -= masteryBonus;
            SkillDataController.SDM.getSkillByKey("RESTORATION_TOTEM", false).cooldownMulti -= masteryBonus;
            SkillDataController.SDM.getSkillByKey("REJUVENATE", false).cooldownMulti -= masteryBonus;
            SkillDataController.SDM.getSkillByKey("NATURE_GIFT", false).cooldownMulti -= masteryBonus;
            SkillDataController.SDM.getSkillByKey("DISPEL", false).cooldownMulti -= masteryBonus;
        }
    }
    public static void OnLearn_InfectedArmor(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.currentFlatHealPower += totallevel * InfectedArmorHealpower;
        OtherGameDataController.currentTankHPMulti += totallevel * InfectedArmorHPMulti;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * InfectedArmorHPMulti;
        OtherGameDataController.currentRangerHPMulti += totallevel * InfectedArmorHPMulti;
        OtherGameDataController.currentHealerHPMulti += totallevel * InfectedArmorHPMulti;
        // The base damage ratio is added once per call, whatever the level, and mastery adds a
        // further 0.07.
        InitalStatsDataController.ISM.INFECTED_ARMOR_HEALPOWER_DMG_RATIO += InfectedArmorBaseDmgMulti;
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.INFECTED_ARMOR_HEALPOWER_DMG_RATIO += 0.07f;
        }
    }
    /// <summary>
    /// Lets a non-enemy attacker other than the Healer or Ranger trigger a fire burst on every
    /// boss, but only while a boss is selected. Proc chance is 0.05 per level plus 0.05, so level 3
    /// gives 0.2, and Random.value above that chance skips the burst.
    /// </summary>
    public static void OnAttack_InfectedArmor(List<Character> characters, Talent parentTalent, Character attackingCharacter, Character currentTarget, int damage, BattleManager battleManagerInput, DamageData damageDataInput)
    {
        if (parentTalent.currentLevel == 0)
        {
            return;
        }
        if(battleManagerInput.getSelectedEnemyContainer() == null || battleManagerInput.getSelectedEnemyContainer().BossCharacterObj == null)
        {
            return;
        }
        if (attackingCharacter.isEnemy || attackingCharacter.characterType == OtherGameDataController.CharacterType.Healer || attackingCharacter.characterType == OtherGameDataController.CharacterType.Ranger)
        {
            return;
        }
        float InfectionProc = (parentTalent.currentLevel * 0.05f) + 0.05f;
        float roll = Random.value;
        if (roll > InfectionProc)
        {
            return;
        }

        float damageBase = OtherGameDataController.getCurrentHealPower() * InitalStatsDataController.ISM.INFECTED_ARMOR_HEALPOWER_DMG_RATIO;
        // SPIRIT_RITUAL stacks are counted before they are removed below. Each stack raises the
        // damage by InfectedArmorStackDmgMulti over the heal-power base.
        int stackCount = attackingCharacter.getNumOfStacksByEffectKey("SPIRIT_RITUAL");
        float unBuffedDmg = damageBase * (1 + InfectedArmorStackDmgMulti * stackCount);
        unBuffedDmg *= OtherGameDataController.InfectedArmorDamage;

        // The burst hits every container holding a boss, not only the selected one.
        foreach (EnemyContainer enemyContainer in battleManagerInput.allEnemiesContainers)
        {
            if (enemyContainer.BossCharacterObj != null)
            {
                DamageData dd = new DamageData();
                dd.element = DamageData.DamageElement.Fire;
                dd.DamageSource = attackingCharacter;
                dd.Amount = Mathf.RoundToInt(unBuffedDmg);
                enemyContainer.BossCharacterObj.damage(dd);
            }
        }

        // All SPIRIT_RITUAL stacks are consumed after the burst, so the next proc starts from zero
        // stacks.
        attackingCharacter.removeAllEffectByKey("SPIRIT_RITUAL", true);
        // With Infected Striker equipped, each proc also gives DPS2 a permanent, non-dispelable
        // stackable buff that starts at 3 stacks, capped at the artifact's maximum.
        if (PlayerDataController.PDM.isArtifactEquipped("INFECTED_STRIKER"))
        {
            Skill skill = new Skill();
            skill.SkillName = "Infected Striker";
            skill.Key = "INFECTED_STRIKER";
            skill.Icon = ArtifactDataController.ADM.InfectedStrikerIcon;

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
            dict.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, true);
            dict.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
            dict.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
            dict.Add(UtilsManager.OPT_EFF_INITSTACK, 3);
            dict.Add(UtilsManager.OPT_EFF_MAXSTACK, ArtifactDataController.InfectedStrikerMaxStack);
            EffectData effect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Buff, dict);
            battleManagerInput.DPS2.AddOngoingEffect(effect);
        }
    }
    /// <summary>
    /// Raises base max HP for each type by its own per-level constant.
    /// </summary>
    public static void OnLearnResilience(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        OtherGameDataController.baseMaxHPTank += totallevel * RESILIENCE_HEALTH_T;
        OtherGameDataController.baseMaxHPBerzerker += totallevel * RESILIENCE_HEALTH_B;
        OtherGameDataController.baseMaxHPRanger += totallevel * RESILIENCE_HEALTH_R;
        OtherGameDataController.baseMaxHPHealer += totallevel * RESILIENCE_HEALTH_H;
    }
    public static void OnQualityLearnResilience(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Uses the same percent-over-100 quality rule as Rapid Shot and applies it to all four HP
        // multipliers.
        OtherGameDataController.currentTankHPMulti += (ResilienceQualityIncrease / 100f) * parentTalent.quality;
        OtherGameDataController.currentBerzerkerHPMulti += (ResilienceQualityIncrease / 100f) * parentTalent.quality;
        OtherGameDataController.currentRangerHPMulti += (ResilienceQualityIncrease / 100f) * parentTalent.quality;
        OtherGameDataController.currentHealerHPMulti += (ResilienceQualityIncrease / 100f) * parentTalent.quality;
    }
    public static void OnLearn_PathsEnd(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {
        // Sets the heal-power bonus granted per ally death at a per-level rate, and mastery adds a
        // further 0.05.
        InitalStatsDataController.ISM.PATHS_END_HEALPOWER_BONUS += totallevel * PathEndDeathMulti;
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.PATHS_END_HEALPOWER_BONUS += 0.05f;
        }
    }
    /// <summary>
    /// Each non-enemy death adds the learned bonus to the global heal power multiplier, and this
    /// adds up over repeated deaths. Enemy deaths change nothing.
    /// </summary>
    public static void OnDeath_PathsEnd(List<Character> characters, Talent parentTalent, Character character, Character target)
    {
        if (!character.isEnemy)
        {
            OtherGameDataController.currentHealPowerMulti += InitalStatsDataController.ISM.PATHS_END_HEALPOWER_BONUS;
        }
    }
}
