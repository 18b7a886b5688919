/*
 * Looks up skills by key in skillData.skillsMap, checks the player's bound skills against level
 * and talent investment, and resets any binding that fails these checks to "NONE". The static
 * BEHAVIOUR_ methods carry out skill effects in battle: one builds a damage record per target from
 * the caster's spell power and the skill's numbers, and the other rolls a chance per target to
 * apply the skill's effect. getBleedEffect builds a negative effect whose tick callback deals
 * physical damage. The OnGetDetailedDesc_ methods build multi-line tooltip text, comparing values
 * at the current level with those at the next level. Player state is read throughout from
 * PlayerDataController.PDM.currentPlayerData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using DG.Tweening;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Returns null for an unknown key whatever createNew is. With createNew true, a new Skill is
    /// built from the stored entry, so the caller does not hold the object shared through the map.
    /// With createNew false, callers get the map's own instance.
    /// </summary>
    public Skill getSkillByKey(string Key, bool createNew = false)
    {
        if (skillData.skillsMap.ContainsKey(Key))
            return createNew ? new Skill(skillData.skillsMap[Key]) : skillData.skillsMap[Key];

        return null;
    }

    /// <summary>
    /// Resolves each bound key through SDM. Keys that are not in the map, such as an empty slot,
    /// are skipped. The result can therefore be shorter than the binding list, and its positions do
    /// not match slot indexes.
    /// </summary>
    public List<Skill> getAllPLayerSkills()
    {
        List<Skill> ret = new List<Skill>();
        foreach(string skillKey in PlayerDataController.PDM.currentPlayerData.skillBindingInfo)
        {
            Skill skill = SDM.getSkillByKey(skillKey);
            if (skill != null)
                ret.Add(skill);
        }

        return ret;
    }

    /// <summary>
    /// Unlocking is inclusive. At level 5 a skill with unlockLevel 5 is unlocked, and a skill with
    /// unlockLevel 6 is not.
    /// </summary>
    public bool isSkillUnlocked(Skill skill)
    {
        return PlayerDataController.PDM.currentPlayerData.currentLevel >= skill.unlockLevel;
    }

    /// <summary>
    /// A skill must be unlocked and must also have enough talent points invested in its own
    /// classType. For example, 8 points invested against talentInvestmentPointsNeeded of 10 returns
    /// false even when the level requirement is met.
    /// </summary>
    public bool isSkillUseable(Skill skill)
    {
        return isSkillUnlocked(skill) && PlayerDataController.PDM.getTotalPointsInvested(skill.classType) >= skill.talentInvestmentPointsNeeded;
    }

    /// <summary>
    /// Walks every binding slot and sets to "NONE" any slot whose key is unknown, not yet unlocked
    /// or not yet useable. This keeps bindings valid after level or talent changes.
    /// </summary>
    public void validateCurrentSkillSetup()
    {
        int index = 0;
        // Enumerates a copy of the binding list, so setSkillBindingKey can change the real list
        // without invalidating this foreach. index follows positions in the copy, and these are
        // the slot positions.
        foreach (string skillKey in new List<string>(PlayerDataController.PDM.currentPlayerData.skillBindingInfo))
        {
            Skill skill = SDM.getSkillByKey(skillKey);
            // Short-circuit order matters. The null check comes first, so the two checks after it
            // never receive a null skill.
            if (skill == null || !isSkillUnlocked(skill) || !isSkillUseable(skill))
                PlayerDataController.PDM.setSkillBindingKey(index, "NONE");

            // index advances for every slot, including slots just cleared, so it stays aligned
            // with the slot numbers.
            index++;
        }
    }

    //Skill Bevious, all need this signature
    #region BASE
    public static void BEHAVIOUR_damageTargetBasedOnDamage(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, Dictionary<string, object> optionsOverride)
    {
        #region OVERRIDE
        //----PARSING OPTION OVERRIDE----//
        Dictionary<string, object> options = new Dictionary<string, object>() { 
        { OPT_DMG_ISNOTICIBALE, false}, 
        { OPT_DMG_CHARACTERSHAKE, false}, 
        { OPT_DMG_SCREENSHAKE, false},
        { OPT_DMG_SHAKETYPE, CameraManager.CameraShakeType.HORIZONTAL_SMALL},
        { OPT_DMG_ISBLOCKABLE, true},
        { OPT_DMG_ISDOGEABLE, true},
        { OPT_DMG_SFX_ONHIT, string.Empty},
        { OPT_DMG_SFX_VOLUME_OVERRIDE, -1f},
        { OPT_DMG_VFX_ONHIT, null},
        { OPT_DMG_BONUS_MULTI, 1f},
    };

        // Each default is replaced only when optionsOverride contains that key. Keys that are not
        // listed here are ignored. optionsOverride must not be null, because ContainsKey is called
        // on it directly.
        if (optionsOverride.ContainsKey(OPT_DMG_BONUS_MULTI))
            options[OPT_DMG_BONUS_MULTI] = optionsOverride[OPT_DMG_BONUS_MULTI];

        if (optionsOverride.ContainsKey(OPT_DMG_SFX_VOLUME_OVERRIDE))
            options[OPT_DMG_SFX_VOLUME_OVERRIDE] = optionsOverride[OPT_DMG_SFX_VOLUME_OVERRIDE];

        if (optionsOverride.ContainsKey(OPT_DMG_ISNOTICIBALE))
            options[OPT_DMG_ISNOTICIBALE] = optionsOverride[OPT_DMG_ISNOTICIBALE];

        if (optionsOverride.ContainsKey(OPT_DMG_CHARACTERSHAKE))
            options[OPT_DMG_CHARACTERSHAKE] = optionsOverride[OPT_DMG_CHARACTERSHAKE];

        if (optionsOverride.ContainsKey(OPT_DMG_SCREENSHAKE))
            options[OPT_DMG_SCREENSHAKE] = optionsOverride[OPT_DMG_SCREENSHAKE];

        if (optionsOverride.ContainsKey(OPT_DMG_SHAKETYPE))
            options[OPT_DMG_SHAKETYPE] = optionsOverride[OPT_DMG_SHAKETYPE];

        if (optionsOverride.ContainsKey(OPT_DMG_ISBLOCKABLE))
            options[OPT_DMG_ISBLOCKABLE] = optionsOverride[OPT_DMG_ISBLOCKABLE];

        if (optionsOverride.ContainsKey(OPT_DMG_ISDOGEABLE))
            options[OPT_DMG_ISDOGEABLE] = optionsOverride[OPT_DMG_ISDOGEABLE];

        if (optionsOverride.ContainsKey(OPT_DMG_SFX_ONHIT))
            options[OPT_DMG_SFX_ONHIT] = optionsOverride[OPT_DMG_SFX_ONHIT];

        if (optionsOverride.ContainsKey(OPT_DMG_VFX_ONHIT))
            options[OPT_DMG_VFX_ONHIT] = optionsOverride[OPT_DMG_VFX_ONHIT];
        #endregion

        #region OVERRIDE_HARVEST
        // Read all override options into relevant variables
        bool isNoticeableType = (bool)(options[OPT_DMG_ISNOTICIBALE]);
        // These reads unbox the option values, so an override must hold exactly the expected type.
        // For example, passing the int 2 for OPT_DMG_BONUS_MULTI instead of 2f throws
        // InvalidCastException when it is unboxed to float.
        bool causeShake = (bool)(options[OPT_DMG_CHARACTERSHAKE]);
        bool isScreenShake = (bool)(options[OPT_DMG_SCREENSHAKE]);
        CameraManager.CameraShakeType shakeType = (CameraManager.CameraShakeType)(options[OPT_DMG_SHAKETYPE]);
        bool isBlockable = (bool)(options[OPT_DMG_ISBLOCKABLE]);
        bool isDodgeable = (bool)(options[OPT_DMG_ISDOGEABLE]);
        string sfxOnHit = (string)(options[OPT_DMG_SFX_ONHIT]);
        float sfxVolumeOverride = (float)(options[OPT_DMG_SFX_VOLUME_OVERRIDE]);

        float bonusMulti = (float)(options[OPT_DMG_BONUS_MULTI]);
        // A null entry stays null, so the per-target VFX spawn further down is skipped when no
        // effect object was supplied.
        GameObject vfxOnHit = options[OPT_DMG_VFX_ONHIT] != null ? (GameObject)options[OPT_DMG_VFX_ONHIT] : null;

        // SFX should only play once
        if (sfxOnHit != string.Empty)
            AudioManager.PlayOneShotAudio(sfxOnHit, sfxVolumeOverride);
        #endregion

        // The hit sound above plays once per call, before any targets are processed. It still
        // plays when targets is empty. The screen shake after the loop is likewise applied once,
        // however many targets there are.
        foreach (Character target in targets)
        {
            //calculating base
            DamageData dmgData = new DamageData();
            // baseAmount does not depend on the target, so every target gets the same value. For
            // example, a BaseEffectNumber of 10, spell power of 50 and a BaseEffectMulti of 0.4
            // give 10 + 20 = 30.
            float baseAmount = skill.BaseEffectNumber + (caster.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
            #region OVERRIDE_CALC
            // The bonus multiplier is applied before rounding. Continuing the example, a
            // bonusMulti of 1.5 gives 45. Mathf.RoundToInt rounds halves to the even integer, so
            // 22.5 becomes 22.
            dmgData.Amount = Mathf.RoundToInt(baseAmount * bonusMulti);
            dmgData.DamageSource = caster;

            dmgData.associatedSkillKey = skill.Key;
            dmgData.isNoticeableType = isNoticeableType;
            dmgData.causeShake = causeShake;
            dmgData.isBlockable = isBlockable;
            dmgData.isDodgeable = isDodgeable;

            dmgData.DamageSource = caster;

            #endregion

            //this should be split
            List<DamageData> dmgDatas = OtherGameDataController.splitDamageDatabyElements(dmgData, skill.damageElementCompo);

            // The single DamageData is split by the skill's damageElementCompo, and the resulting
            // list is applied to this target. The flags set above are therefore carried into the
            // split records.
            OtherGameDataController.damageCharacterByListOfDamageData(target, dmgDatas);

            // The VFX is spawned for each target hit, unlike the sound and the screen shake, which
            // happen once per call.
            if (vfxOnHit != null)
                SpriteManager.SPM.SpawnVFXInterface(target, vfxOnHit);
        }

        // Camera Shakes
        if (isScreenShake)
            CameraManager.CamM.screenShakeBasedOnType(shakeType);
    }

    /// <summary>
    /// Applies the skill's effect to each target independently by calling skill.Consume(target,
    /// caster). affectChance is a percentage, and the default of 100 applies the effect to every
    /// target.
    /// </summary>
    public static void BEHAVIOUR_affectTargetsWithEffects(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, float affectChance = 100f)
    {
        // Each target gets its own roll. For example, an affectChance of 25 compares Random.value
        // with 0.25. Any value of 100 or more always passes, because Random.value never exceeds 1.
        foreach(Character target in targets)
            if(UnityEngine.Random.value <= (affectChance / 100f))
                skill.Consume(target, caster);
    }
    #endregion

    #region Effect Generation
    /// <summary>
    /// Builds a negative, non-permanent effect. Its tick damage is computed at tick time from the
    /// captured caster's spell power, so spell power changes during the effect alter later ticks.
    /// maxDuration becomes the duration of the generated effect.
    /// </summary>
    public static EffectData getBleedEffect(Skill parentSkill, int baseAmount, float amountMulti, float maxDuration, 
        Character caster, Character target, bool stackable = true, bool isDispelable = true)
    {
        // A Skill is built only to describe the effect (name, key, icon and duration) for
        // getGenericSkillEffect. It is not looked up in skillsMap.
        Skill tempBleedSkill = new Skill()
        {
            SkillName = "Bleed",
            Key = "BLEED",
            Icon = ArtifactDataController.ADM.BleedIcon,
            duration = maxDuration
        };

        int stackThreshold = 1;
        #region OVERRIDE_EFFECT
        // The stackable and isDispelable parameters are passed into the effect options. The tick
        // sound key is fixed here.
        Dictionary<string, object> options = new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, isDispelable },
            { UtilsManager.OPT_EFF_ISTACKABLE, stackable },
            { UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_BLOOD_SPLAT" },
        };
        #endregion
        #region OVERRIDE_EFFECT_Generate
        EffectData bleedEffect = UtilsManager.getGenericSkillEffect(tempBleedSkill, EffectData.EffectType.NEGATIVE, options);
        // The handler ignores the battleManager argument and damages the character passed in at
        // tick time. That character is the one carrying the effect, not the target parameter
        // captured here.
        bleedEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManager)
        {
            DamageData dmgData = new DamageData();
            // Bleed ticks cannot be blocked or dodged, and they are always Physical, whatever the
            // parent skill's elements are.
            dmgData.isBlockable = false;
            dmgData.isDodgeable = false;
            
            dmgData.element = DamageData.DamageElement.Physical;
            // For example, a baseAmount of 5, spell power of 40 and an amountMulti of 0.25 give 5
            // + RoundToInt(10) = 15 damage per tick.
            dmgData.Amount = baseAmount + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * amountMulti);

            // The bleed VFX is spawned before damage is applied, so it appears on every tick.
            SpriteManager.SPM.SpawnVFXInterface(character, SpriteManager.SPM.VFX_COMMON_BLEED);
            character.damage(dmgData);

            return;
        };
        #endregion
        return bleedEffect;
    }
    #endregion

    #region Skill Description Generation
    #region COMMON
    /// <summary>
    /// "n0" formats without decimals and with group separators. For example, under en-US culture,
    /// 1234.6 becomes "1,235". The upgrade part is shown inside the color tag only when
    /// displayUpgrades is set.
    /// </summary>
    private static string getBaseHealText(Skill skill, float number, bool displayUpgrades = false, float upgradeNumber = -1f)
    {
        return string.Format("BaseHeal: {0}<color=#FF911F>{1}</color>", number.ToString("n0"),
                                                                                        displayUpgrades ?
                                                                                            string.Format("(+{0})", upgradeNumber.ToString("n0"))
                                                                                            : string.Empty);
    }

    /// <summary>
    /// Inputs are fractions, shown as percentages with one decimal. For example, a number of 0.35
    /// with an upgradeNumber of 0.05 produces "Healpower bonus: 35.0" followed by "(+5.0)" in the
    /// color tag and a trailing "%". bonusText replaces the leading label.
    /// </summary>
    private static string getHealpowerBonusText(Skill skill, float number, bool displayUpgrades = false, float upgradeNumber = -1f, string bonusText = ("Healpower"))
    {
        return string.Format("{2} bonus: {0}<color=#FF911F>{1}</color>%", (number * 100f).ToString("F1"),
                                                                                        displayUpgrades ?
                                                                                            string.Format("(+{0})", (upgradeNumber * 100f).ToString("F1"))
                                                                                            : string.Empty,
                                                                                            bonusText);
    }
    #endregion
    #region Real

    /// <summary>
    /// Produces three lines: base heal, scaling bonus and total heal. Each line can append the gain
    /// from the next level. Level arguments of -1 produce the figures shown as current, and passing
    /// the player's current skill level produces the figures shown as the next level's.
    /// </summary>
    public static string OnGetDetailedDesc_LesserHeal(Skill skill, Character caster, bool displayUpgrades = false)
    {
        // When this artifact is equipped, the flag is passed to getScaledSkillNumber and the bonus
        // label changes to "Maximum Mana". The displayed scaling then names that stat instead of
        // Healpower.
        bool serpantHungerEquipped = PlayerDataController.PDM.isArtifactEquipped("SERPANT_HUNGER");

        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        // The base number is kept as a float here and is rounded only by the "n0" format. That
        // format rounds halves away from zero, so 12.5 shows as "13", whereas the Mathf.RoundToInt
        // path used by the other heal descriptions would show "12".
        float baseNumberAtCurrentLevel = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1, false);
        float baseNumberAtNextLevel = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel, false);

        float baseMultiAtCurrentLevel = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true);
        float baseMultiAtNextLevel = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true);

        // The totals come from getScaledSkillNumber at the two level arguments, and the displayed
        // gain is their rounded difference. For example, 118 against 124 shows "(+6)".
        int currentHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1, serpantHungerEquipped));
        int nexthealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel, serpantHungerEquipped));

        // The upgrade value passed in is a difference, not the next level's absolute figure, so
        // the text reads like "120(+8)".
        string baseText = getBaseHealText(skill, baseNumberAtCurrentLevel, displayUpgrades, baseNumberAtNextLevel - baseNumberAtCurrentLevel);
        string multiText = getHealpowerBonusText(skill, baseMultiAtCurrentLevel, displayUpgrades, baseMultiAtNextLevel - baseMultiAtCurrentLevel,
                                                                                        serpantHungerEquipped ? "Maximum Mana" : "Healpower");
        string totalHealAmount = string.Format("Current healing: {0}<color=#FF911F>{1}</color>", currentHealAmount, displayUpgrades ?
                                                                                                string.Format("(+{0})", nexthealAmount - currentHealAmount)
                                                                                                : string.Empty);

        List<string> descriptions = new List<string>()
        {
            baseText,
            multiText,
            totalHealAmount
        };
        // The lines are joined with Environment.NewLine, so the tooltip shows one stat per line.
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// Same three-line layout as LesserHeal, but without the artifact check. The total line is
    /// labelled per second.
    /// </summary>
    public static string OnGetDetailedDesc_Renew(Skill skill, Character caster, bool displayUpgrades = false)
    {
        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        // The base numbers are rounded to int before formatting, so the displayed upgrade is the
        // difference of the two rounded values.
        int baseNumberAtCurrentLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1));
        int baseNumberAtNextLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel));

        float baseMultiAtCurrentLevel = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true);
        float baseMultiAtNextLevel = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true);

        int currentHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1));
        int nexthealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel));

        string baseText = getBaseHealText(skill, baseNumberAtCurrentLevel, displayUpgrades, baseNumberAtNextLevel - baseNumberAtCurrentLevel);
        string multiText = getHealpowerBonusText(skill, baseMultiAtCurrentLevel, displayUpgrades, baseMultiAtNextLevel - baseMultiAtCurrentLevel);
        string totalHealAmount = string.Format("Current healing: {0}<color=#FF911F>{1}</color> per second", currentHealAmount, displayUpgrades ?
                                                                                                string.Format("(+{0})", nexthealAmount - currentHealAmount)
                                                                                                : string.Empty);

        List<string> descriptions = new List<string>()
        {
            baseText,
            multiText,
            totalHealAmount
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// Same three lines and artifact handling as LesserHeal, except that the base numbers are
    /// rounded with Mathf.RoundToInt first and the optional last argument is not passed to
    /// getScaledBaseNumberBySkill.
    /// </summary>
    public static string OnGetDetailedDesc_RadiantHeal(Skill skill, Character caster, bool displayUpgrades = false)
    {
        bool serpantHungerEquipped = PlayerDataController.PDM.isArtifactEquipped("SERPANT_HUNGER");

        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        int baseNumberAtCurrentLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1));
        int baseNumberAtNextLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel));

        float baseMultiAtCurrentLevel = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true);
        float baseMultiAtNextLevel = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true);

        int currentHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1, serpantHungerEquipped));
        int nexthealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel, serpantHungerEquipped));

        string baseText = getBaseHealText(skill, baseNumberAtCurrentLevel, displayUpgrades, baseNumberAtNextLevel - baseNumberAtCurrentLevel);
        string multiText = getHealpowerBonusText(skill, baseMultiAtCurrentLevel, displayUpgrades, baseMultiAtNextLevel - baseMultiAtCurrentLevel,
                                                                                        serpantHungerEquipped ? "Maximum Mana" : "Healpower");

        string totalHealAmount = string.Format("Current healing: {0}<color=#FF911F>{1}</color>", currentHealAmount, displayUpgrades ?
                                                                                                string.Format("(+{0})", nexthealAmount - currentHealAmount)
                                                                                                : string.Empty);

        List<string> descriptions = new List<string>()
        {
            baseText,
            multiText,
            totalHealAmount
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// Builds the same structure as RadiantHeal, including the artifact flag and the label switch,
    /// with the same arguments to every scaling call.
    /// </summary>
    public static string OnGetDetailedDesc_FlashHeal(Skill skill, Character caster, bool displayUpgrades = false)
    {
        bool serpantHungerEquipped = PlayerDataController.PDM.isArtifactEquipped("SERPANT_HUNGER");

        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        int baseNumberAtCurrentLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1));
        int baseNumberAtNextLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel));

        float baseMultiAtCurrentLevel = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true);
        float baseMultiAtNextLevel = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true);

        int currentHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1, serpantHungerEquipped));
        int nexthealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel, serpantHungerEquipped));

        string baseText = getBaseHealText(skill, baseNumberAtCurrentLevel, displayUpgrades, baseNumberAtNextLevel - baseNumberAtCurrentLevel);
        string multiText = getHealpowerBonusText(skill, baseMultiAtCurrentLevel, displayUpgrades, baseMultiAtNextLevel - baseMultiAtCurrentLevel,
                                                                                        serpantHungerEquipped ? "Maximum Mana" : "Healpower");

        string totalHealAmount = string.Format("Current healing: {0}<color=#FF911F>{1}</color>", currentHealAmount, displayUpgrades ?
                                                                                                string.Format("(+{0})", nexthealAmount - currentHealAmount)
                                                                                                : string.Empty);

        List<string> descriptions = new List<string>()
        {
            baseText,
            multiText,
            totalHealAmount
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// The Renew-style base, bonus and total lines are followed by a fourth line giving the stack
    /// cap.
    /// </summary>
    public static string OnGetDetailedDesc_SpiritOrb(Skill skill, Character caster, bool displayUpgrades = false)
    {
        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        int baseNumberAtCurrentLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1));
        int baseNumberAtNextLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel));

        float baseMultiAtCurrentLevel = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true);
        float baseMultiAtNextLevel = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true);

        int currentHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1));
        int nexthealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel));

        string baseText = getBaseHealText(skill, baseNumberAtCurrentLevel, displayUpgrades, baseNumberAtNextLevel - baseNumberAtCurrentLevel);
        string multiText = getHealpowerBonusText(skill, baseMultiAtCurrentLevel, displayUpgrades, baseMultiAtNextLevel - baseMultiAtCurrentLevel);
        string totalHealAmount = string.Format("Current healing: {0}<color=#FF911F>{1}</color>", currentHealAmount, displayUpgrades ?
                                                                                                string.Format("(+{0})", nexthealAmount - currentHealAmount)
                                                                                                : string.Empty);
        // The cap is read from OtherGameDataController.MAX_SPIRIT_ORB_STACK when the text is
        // built, so the tooltip follows that value.
        string stackInfo = string.Format("Stacks up to {0} times", OtherGameDataController.MAX_SPIRIT_ORB_STACK);
        List<string> descriptions = new List<string>()
        {
            baseText,
            multiText,
            totalHealAmount,
            stackInfo
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// Shows a single line of mana gained per second, built from getRejuvenateManaGain at the two
    /// level arguments. Heal-style base and bonus lines are not included.
    /// </summary>
    public static string OnGetDetailedDesc_Rejuvenate(Skill skill, Character caster, bool displayUpgrades = false)
    {
        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);

        // Passing -1 yields the figure shown as current, and passing the current skill level
        // yields the figure used for the upgrade difference.
        int currentManaGain = getRejuvenateManaGain(skill, -1);
        int nextManaGain = getRejuvenateManaGain(skill, currentSkillLevel);

        string manaGainText = string.Format("Gaining {0}<color=#FF911F>{1}</color> mana per second", currentManaGain, displayUpgrades ?
                                                                                                string.Format("(+{0})", nextManaGain - currentManaGain)
                                                                                                : string.Empty);
        List<string> descriptions = new List<string>()
        {
            manaGainText,
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// The three heal lines are followed by a blank separator and a line describing how the
    /// effect's strength grows per second up to a cap.
    /// </summary>
    public static string OnGetDetailedDesc_CleansingRay(Skill skill, Character caster, bool displayUpgrades = false)
    {
        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        int baseNumberAtCurrentLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1));
        int baseNumberAtNextLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel));

        float baseMultiAtCurrentLevel = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true);
        float baseMultiAtNextLevel = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true);

        int currentHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1));
        int nexthealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel));

        string baseText = getBaseHealText(skill, baseNumberAtCurrentLevel, displayUpgrades, baseNumberAtNextLevel - baseNumberAtCurrentLevel);
        string multiText = getHealpowerBonusText(skill, baseMultiAtCurrentLevel, displayUpgrades, baseMultiAtNextLevel - baseMultiAtCurrentLevel);
        string totalHealAmount = string.Format("Current healing: {0}<color=#FF911F>{1}</color> per second", currentHealAmount, displayUpgrades ?
                                                                                                string.Format("(+{0})", nexthealAmount - currentHealAmount)
                                                                                                : string.Empty);

        // A single space is used instead of an empty string, so the separator still renders as a
        // visible blank line between the groups.
        string spacing = string.Format(" ");
        // Both constants are fractions converted to percentages. For example, a per-second value
        // of 0.05 and a maximum of 0.5 show as "5.0%" and "50.0%".
        string effDescription = string.Format("Strength increase: {0}% per second upto a maximum of {1}%", (CLEANSING_RAY_EFF_PER_SEC * 100f).ToString("F1"), (CLEANSING_RAY_EFF_MAX * 100f).ToString("F1"));
        List<string> descriptions = new List<string>()
        {
            baseText,
            multiText,
            totalHealAmount,
            spacing,
            effDescription
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// Same three per-second heal lines as Renew, with no extra lines.
    /// </summary>
    public static string OnGetDetailedDesc_HealingTotem(Skill skill, Character caster, bool displayUpgrades = false)
    {
        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        int baseNumberAtCurrentLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1));
        int baseNumberAtNextLevel = Mathf.RoundToInt(OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel));

        float baseMultiAtCurrentLevel = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true);
        float baseMultiAtNextLevel = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true);

        int currentHealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1));
        int nexthealAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel));

        string baseText = getBaseHealText(skill, baseNumberAtCurrentLevel, displayUpgrades, baseNumberAtNextLevel - baseNumberAtCurrentLevel);
        string multiText = getHealpowerBonusText(skill, baseMultiAtCurrentLevel, displayUpgrades, baseMultiAtNextLevel - baseMultiAtCurrentLevel);
        string totalHealAmount = string.Format("Current healing: {0}<color=#FF911F>{1}</color> per second", currentHealAmount, displayUpgrades ?
                                                                                                string.Format("(+{0})", nexthealAmount - currentHealAmount)
                                                                                                : string.Empty);
        List<string> descriptions = new List<string>()
        {
            baseText,
            multiText,
            totalHealAmount,
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// Builds two groups of lines, an over-time portion and an end-of-effect portion, separated by
    /// a blank line and followed by the stack cap. The end portion is chosen by passing true as the
    /// second argument of the base calls and as the fourth argument of getScaledSkillNumber.
    /// </summary>
    public static string OnGetDetailedDesc_SpiritRitual(Skill skill, Character caster, bool displayUpgrades = false)
    {
        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        //Initial Portion
        float baseNumberAtCurrentLevel_INITIAL = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1);
        // The base numbers stay as floats formatted with default ToString, so a value of 12.5 is
        // shown as "12.5" rather than rounded.
        float baseNumberAtNextLevel_INITIAL = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel);

        // The multipliers are scaled to percentages here, before "F1" formatting. For example, a
        // multiplier of 0.2 becomes 20, shown as "20.0".
        float baseMultiAtCurrentLevel_INITIAL = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true) * 100f;
        float baseMultiAtNextLevel_INITIAL = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true) * 100f;

        int currentHealAmount_INITIAL = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1));
        int nexthealAmount_INITIAL = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel));

        string baseText_INITIAL = string.Format("Overtime base healing: {0}<color=#FF911F>{1}</color> per second", baseNumberAtCurrentLevel_INITIAL, displayUpgrades ?
                                                                                                 string.Format("(+{0})", baseNumberAtNextLevel_INITIAL - baseNumberAtCurrentLevel_INITIAL)
                                                                                                 : string.Empty);

        string multiBonusText_INITIAL = string.Format("Healpower bonus: {0}<color=#FF911F>{1}</color>%", baseMultiAtCurrentLevel_INITIAL.ToString("F1"), displayUpgrades ?
                                                                                                 string.Format("(+{0})", (baseMultiAtNextLevel_INITIAL - baseMultiAtCurrentLevel_INITIAL).ToString("F1"))
                                                                                                 : string.Empty);
        string totalHealAmountText_INITIAL = string.Format("Overtime healing: {0}<color=#FF911F>{1}</color> per second", currentHealAmount_INITIAL, displayUpgrades ?
                                                                                               string.Format("(+{0})", nexthealAmount_INITIAL - currentHealAmount_INITIAL)
                                                                                               : string.Empty);

        //seperate
        string spacing = string.Format(" ");

        //End Portion
        float baseNumberAtCurrentLevel_END = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, -1);
        // The true second argument selects the end-of-effect base value instead of the over-time
        // one.
        float baseNumberAtNextLevel_END = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, currentSkillLevel);

        float baseMultiAtCurrentLevel_END = OtherGameDataController.getScaledBaseMulti(skill, true, -1, true) * 100f;
        float baseMultiAtNextLevel_END = OtherGameDataController.getScaledBaseMulti(skill, true, currentSkillLevel, true) * 100f;

        // The end-of-effect total is requested through the fourth argument. The level arguments -1
        // and currentSkillLevel follow the same pattern as in the initial portion.
        int currentHealAmount_END = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, true, false, 0f, -1));
        int nexthealAmount_END = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, true, false, 0f, currentSkillLevel));

        string baseText_END = string.Format("Effect end base healing: {0}<color=#FF911F>{1}</color>", baseNumberAtCurrentLevel_END, displayUpgrades ?
                                                                                                 string.Format("(+{0})", baseNumberAtNextLevel_END - baseNumberAtCurrentLevel_END)
                                                                                                 : string.Empty);

        string multiBonusText_END = string.Format("Healpower bonus: {0}<color=#FF911F>{1}</color>%", baseMultiAtCurrentLevel_END.ToString("F1"), displayUpgrades ?
                                                                                                 string.Format("(+{0})", (baseMultiAtNextLevel_END - baseMultiAtCurrentLevel_END).ToString("F1"))
                                                                                                 : string.Empty);
        string totalHealAmountText_END = string.Format("Effect end healing: {0}<color=#FF911F>{1}</color>", currentHealAmount_END, displayUpgrades ?
                                                                                               string.Format("(+{0})", nexthealAmount_END - currentHealAmount_END)
                                                                                               : string.Empty);

        // The stack cap comes from OtherGameDataController.SPIRIT_RITUAL_MAX_STACK and is appended
        // after both groups.
        string stackInfo = string.Format("Stacks up to {0} times", OtherGameDataController.SPIRIT_RITUAL_MAX_STACK);
        //Finaly compile
        List<string> descriptions = new List<string>()
        {
            baseText_INITIAL,
            multiBonusText_INITIAL,
            totalHealAmountText_INITIAL,
            spacing,
            baseText_END,
            multiBonusText_END,
            totalHealAmountText_END,
            stackInfo
        };
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }

    /// <summary>
    /// Same two-group structure as SpiritRitual, without the stack line. Here the group from the
    /// non-end arguments is labelled as the effect start, and the group from the end arguments is
    /// labelled as over-time healing per second.
    /// </summary>
    public static string OnGetDetailedDesc_NatureGift(Skill skill, Character caster, bool displayUpgrades = false)
    {
        int currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        //Initial Portion
        float baseNumberAtCurrentLevel_INITIAL = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, -1);
        float baseNumberAtNextLevel_INITIAL = OtherGameDataController.getScaledBaseNumberBySkill(skill, false, currentSkillLevel);

        float baseMultiAtCurrentLevel_INITIAL = OtherGameDataController.getScaledBaseMulti(skill, false, -1, true) * 100f;
        float baseMultiAtNextLevel_INITIAL = OtherGameDataController.getScaledBaseMulti(skill, false, currentSkillLevel, true) * 100f;

        int currentHealAmount_INITIAL = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, -1));
        int nexthealAmount_INITIAL = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, false, false, 0f, currentSkillLevel));

        string baseText_INITIAL = string.Format("Effect start base healing: {0}<color=#FF911F>{1}</color>", baseNumberAtCurrentLevel_INITIAL, displayUpgrades ?
                                                                                                 string.Format("(+{0})", baseNumberAtNextLevel_INITIAL - baseNumberAtCurrentLevel_INITIAL)
                                                                                                 : string.Empty);

        string multiBonusText_INITIAL = string.Format("Healpower bonus: {0}<color=#FF911F>{1}</color>%", baseMultiAtCurrentLevel_INITIAL.ToString("F1"), displayUpgrades ?
                                                                                                 string.Format("(+{0})", (baseMultiAtNextLevel_INITIAL - baseMultiAtCurrentLevel_INITIAL).ToString("F1"))
                                                                                                 : string.Empty);
        string totalHealAmountText_INITIAL = string.Format("Effect start healing: {0}<color=#FF911F>{1}</color>", currentHealAmount_INITIAL, displayUpgrades ?
                                                                                               string.Format("(+{0})", nexthealAmount_INITIAL - currentHealAmount_INITIAL)
                                                                                               : string.Empty);

        //seperate
        string spacing = string.Format(" ");

        //End Portion
        float baseNumberAtCurrentLevel_END = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, -1);
        // The true second argument selects the other base value. That value is shown under the
        // per-second over-time labels below.
        float baseNumberAtNextLevel_END = OtherGameDataController.getScaledBaseNumberBySkill(skill, true, currentSkillLevel);

        float baseMultiAtCurrentLevel_END = OtherGameDataController.getScaledBaseMulti(skill, true, -1, true) * 100f;
        float baseMultiAtNextLevel_END = OtherGameDataController.getScaledBaseMulti(skill, true, currentSkillLevel, true) * 100f;

        int currentHealAmount_END = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, true, false, 0f, -1));
        int nexthealAmount_END = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill, false, 0f, true, false, 0f, currentSkillLevel));

        string baseText_END = string.Format("Overtime base healing: {0}<color=#FF911F>{1}</color> per second", baseNumberAtCurrentLevel_END, displayUpgrades ?
                                                                                                 string.Format("(+{0})", baseNumberAtNextLevel_END - baseNumberAtCurrentLevel_END)
                                                                                                 : string.Empty);

        string multiBonusText_END = string.Format("Healpower bonus: {0}<color=#FF911F>{1}</color>%", baseMultiAtCurrentLevel_END.ToString("F1"), displayUpgrades ?
                                                                                                 string.Format("(+{0})", (baseMultiAtNextLevel_END - baseMultiAtCurrentLevel_END).ToString("F1"))
                                                                                                 : string.Empty);
        string totalHealAmountText_END = string.Format("Overtime healing: {0}<color=#FF911F>{1}</color> per second", currentHealAmount_END, displayUpgrades ?
                                                                                               string.Format("(+{0})", nexthealAmount_END - currentHealAmount_END)
                                                                                               : string.Empty);

        //Finaly compile
        List<string> descriptions = new List<string>()
        {
            baseText_INITIAL,
            multiBonusText_INITIAL,
            totalHealAmountText_INITIAL,
            spacing,
            baseText_END,
            multiBonusText_END,
            totalHealAmountText_END,
        };
        // Seven lines are joined: three for the start, the spacer, and three for the over-time
        // portion.
        return String.Join(Environment.NewLine, descriptions.ToArray());
    }


    #endregion
    #endregion
}
