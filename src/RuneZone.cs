/*
 * A persistent zone that applies one of three rune debuffs to every party character while the
 * healer stands inside it. OnEnable marks the zone as permanent and tints its two particle systems
 * by the selected RuneType. The TriggerZone hooks OnCharacterEnter and OnCharacterExit add or
 * remove the effect on each character in battleManager.currentCharacters when the healer crosses
 * the edge. getRuneZoneEffect builds that effect, and getSkillByZoneType supplies the name and key
 * that tie adding to removing.
 */
using System.Collections.Generic;
using UnityEngine;

public class RuneZone : TriggerZone
{
    [Header("RuneZone variables")]
    [Space(10)]
    public RuneType type;

    public ParticleSystem shineParticle;
    public ParticleSystem sparkParticle;

    public Color BrittleParticleColor;
    public Color SlothParticleColor;
    public Color LimpParticleColor;

    private void OnEnable()
    {
        // Set on every enable, so re-enabling the object keeps the zone permanent.
        isPernament = true;

        var mainShine = shineParticle.main;
        var mainSpark = sparkParticle.main;

        Color particleColor = getParticleColorByZoneType();
        // The shine uses the rune colour at 0.2 alpha as a faint glow, while the sparks keep the
        // colour's own alpha.
        mainShine.startColor = new Color(particleColor.r, particleColor.g, particleColor.b, 0.2f);
        mainSpark.startColor = particleColor;
    }

    //-----------
    // Getter
    //--------------

    private Color getParticleColorByZoneType()
    {
        // Brittle is the fallback, so any RuneType without its own case gets BrittleParticleColor.
        Color result = BrittleParticleColor;

        switch (this.type)
        {
            case RuneType.Sloth:
                result = SlothParticleColor;
                break;
            case RuneType.Limp:
                result = LimpParticleColor;
                break;
            default: break;
        }
        return result;
    }

    private Skill getSkillByZoneType()
    {
        // The display name comes from the enum member name and the key is its upper-case form, for
        // example Sloth gives SLOTH; useImgResourcePath is set instead of assigning an Icon
        // directly.
        string name = nameof(RuneType.Brittle);
        string key = "BRITTLE";

        switch (this.type)
        {
            case RuneType.Sloth:
                name = nameof(RuneType.Sloth);
                key = "SLOTH";
                break;
            case RuneType.Limp:
                name = nameof(RuneType.Limp);
                key = "LIMP";
                break;
            default: break;
        }

        Skill skill = new Skill
        {
            SkillName = name,
            Key = key,
            useImgResourcePath = true
        };

        return skill;
    }

    //--------------
    // SkillBehaviour
    //--------------

    public override void OnCharacterEnter(Character enteredCharacter)
    {
        // Only the healer triggers the zone; each member of currentCharacters then gets its own
        // freshly built effect.
        if (enteredCharacter.characterType.Equals(OtherGameDataController.CharacterType.Healer))
        {
            foreach (Character character in battleManager.currentCharacters)
            {
                character.AddOngoingEffect(getRuneZoneEffect(), false);
            }
        }
    }

    public override void OnCharacterExit(Character exitedCharacter)
    {
        if (exitedCharacter.characterType.Equals(OtherGameDataController.CharacterType.Healer))
        {
            foreach (Character character in battleManager.currentCharacters)
            {
                // Removal matches by key alone, so it clears this rune's effect from every party
                // member even though the Skill object here is a new one.
                character.removeAllEffectByKey(getSkillByZoneType().Key, true);
            }
        }
    }

    public EffectData getRuneZoneEffect()
    {
        Skill skill = getSkillByZoneType();
        // Flagged permanent, not dispelable and not stackable, so its lifetime is driven by
        // OnCharacterExit rather than a timer.
        EffectData result  = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Status,
            new Dictionary<string, System.Object> { 
            { UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
        });

        // Values
        float BRITTLE_DMG_TAKEN_PERCENT = 0.3f;
        // All values are fractions, so 0.3 means 30 percent; the descriptions below multiply them
        // by 100 to show them as percentages.
        float BRITTLE_BLOCK_DODGE_REDUCTION = 0.1f;

        float SLOTH_ATK_SPD_REDUCTION = 0.4f;
        float SLOTH_MOVE_SPD_REDUCTION = 0.4f;
        float SLOTH_CAST_SPD_REDUCTION = 0.4f;

        float LIMB_DMG_REDUCTION = 0.3f;
        float LIMB_CRIT_CHANCE_REDUCTION = 0.1f;

        List<string> description = new List<string>();
        // Each rune gets its own tooltip lines; a RuneType without a case keeps the empty list.
        switch (type)
        {
            case RuneType.Brittle:
                description = new List<string> {
                    string.Format("[s]{0}",$"Increase all damage taken by {BRITTLE_DMG_TAKEN_PERCENT*100}%"),
                    string.Format("[s]{0}", $"Reduce all block chance by {BRITTLE_BLOCK_DODGE_REDUCTION*100}%"),
                    string.Format("[s]{0}", $"Reduce all dodge chance by {BRITTLE_BLOCK_DODGE_REDUCTION*100}%")
                };
                break;
            case RuneType.Sloth:
                description = new List<string> {
                    string.Format("[s]{0}",$"Reduce attack speed by {SLOTH_ATK_SPD_REDUCTION*100}%"),
                    string.Format("[s]{0}", $"Reduce movement speed by {SLOTH_MOVE_SPD_REDUCTION*100}%"),
                    string.Format("[s]{0}", $"Reduce cast speed by {SLOTH_CAST_SPD_REDUCTION*100}%")
                 };
                break;
            case RuneType.Limp:
                description = new List<string> {
                    string.Format("[s]{0}",$"Reduce all damage dealt by {LIMB_DMG_REDUCTION*100}%"),
                    string.Format("[s]{0}", $"Reduce all critical strike chance by {LIMB_CRIT_CHANCE_REDUCTION*100}%"),
                 };
                break;
            default: break;
        }
        result.descriptionOverride = description;

        result.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // The switch reads the type field at the moment the effect starts, not when the effect
            // was built.
            switch (type)
            {
                case RuneType.Brittle:
                    character.damageTakenPercent += BRITTLE_DMG_TAKEN_PERCENT;
                    // Block and dodge are adjusted through OtherGameDataController keyed by
                    // character type rather than on the Character object; begin passes -0.1 and
                    // end passes +0.1.
                    OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, -BRITTLE_BLOCK_DODGE_REDUCTION);
                    OtherGameDataController.setCurrentDodgeChanceByChar(character.characterType, -BRITTLE_BLOCK_DODGE_REDUCTION);
                    break;
                case RuneType.Sloth:
                    OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, -SLOTH_ATK_SPD_REDUCTION);
                    // Movement speed is changed on the Character itself, for example a multiplier
                    // of 1.0 drops to 0.6 while Sloth is active.
                    character.movementSpdMulti -= SLOTH_MOVE_SPD_REDUCTION;
                    
                    if (character.characterType == OtherGameDataController.CharacterType.Healer)
                    {
                        // Cast speed is a single value in OtherGameDataController, so it is
                        // changed only when the healer's own effect begins, once rather than once
                        // per party member.
                        OtherGameDataController.healerCastSpeedMulti -= SLOTH_CAST_SPD_REDUCTION;
                    }
                    break;
                case RuneType.Limp:
                    // Limp subtracts straight from damageMulti and critChance, for example 1.0 to
                    // 0.7 and 0.25 to 0.15.
                    character.damageMulti -= LIMB_DMG_REDUCTION;
                    character.critChance -= LIMB_CRIT_CHANCE_REDUCTION;
                    break;
                default: break;
            }
        };

        result.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            // Each case reverses its begin counterpart with the same constant and the opposite
            // sign, so one begin followed by one end leaves every stat where it started.
            switch (type)
            {
                case RuneType.Brittle:
                    character.damageTakenPercent -= BRITTLE_DMG_TAKEN_PERCENT;
                    OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, BRITTLE_BLOCK_DODGE_REDUCTION);
                    OtherGameDataController.setCurrentDodgeChanceByChar(character.characterType, BRITTLE_BLOCK_DODGE_REDUCTION);
                    break;
                case RuneType.Sloth:
                    OtherGameDataController.setCurrentAttackSpdMultiByChar(character.characterType, SLOTH_ATK_SPD_REDUCTION);
                    character.movementSpdMulti += SLOTH_MOVE_SPD_REDUCTION;
                  
                    if (character.characterType == OtherGameDataController.CharacterType.Healer)
                    {
                        OtherGameDataController.healerCastSpeedMulti += SLOTH_CAST_SPD_REDUCTION;
                    }
                    break;
                case RuneType.Limp:
                    character.damageMulti += LIMB_DMG_REDUCTION;
                    character.critChance += LIMB_CRIT_CHANCE_REDUCTION;
                    break;
                default: break;
            }

        };

        return result;
    }

    //-----------
    // Enums
    //-----------

    public enum RuneType
    { 
        Brittle,  // Increase damage taken, lower block and dodge chance
        Sloth,    // Reduce all movement speed, attack speed and cast speed
        Limp,     // Reduce damage done and crit chance
    }
}
