/*
 * Describes one hit: its amount, source, element and delivery type, plus flags for how the hit is
 * resolved and shown. The copy constructor carries most of these over.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DamageData {
    public int Amount = 0;
    public Character DamageSource = null;
    public DamageElement element = DamageElement.Physical;
    public DamageType Type = DamageType.Skill;
    public bool canCriticallyStrike = false;
    public bool showNumber = true;
    public bool isBlockable = true;
    public bool isDodgeable = true;
    public bool isCrit = false;
    public bool isNoticeableType = false;
    public bool causeShake = false;
    public bool reverseAlreadyConverted = false;
    public bool showZero = false;
    public bool fullyAbsorbed = false;
    public bool converted = false;
    public bool ignoreResistances = false;
    public string associatedSkillKey = string.Empty;
    public bool goesThroughInvuln;
    public bool minimumOne = true;

    public enum DamageType {
        AutoPhysical,
        Skill,
    }

    public enum DamageElement {
        Physical,
        Fire,
        Ice,
        Lightning,
        Nemesis,
        None,
    }

    public DamageData() { }

    /// <summary>
    /// Fields not listed here, such as showZero, fullyAbsorbed, converted, reverseAlreadyConverted
    /// and minimumOne, keep their defaults in the copy rather than the source's values.
    /// </summary>
    public DamageData(DamageData _damageData) {
        Amount = _damageData.Amount;
        DamageSource = _damageData.DamageSource;
        element = _damageData.element;
        canCriticallyStrike = _damageData.canCriticallyStrike;
        isCrit = _damageData.isCrit;
        ignoreResistances = _damageData.ignoreResistances;
        isNoticeableType = _damageData.isNoticeableType;
        causeShake = _damageData.causeShake;
        isBlockable = _damageData.isBlockable;
        showNumber = _damageData.showNumber;
        isDodgeable = _damageData.isDodgeable;
        goesThroughInvuln = _damageData.goesThroughInvuln;
        Type = _damageData.Type;
        associatedSkillKey = _damageData.associatedSkillKey;
    }

    /// <summary>
    /// This picks only Fire, Ice or Lightning, in roughly equal thirds. For example, 0.8 gives
    /// Fire, 0.5 gives Ice and 0.2 gives Lightning. A value of exactly 0.66 falls to Ice.
    /// </summary>
    public static DamageElement getRandomElement() {
        float random = UnityEngine.Random.value;
        return random > 0.66f ? DamageElement.Fire : random > 0.33f ? DamageElement.Ice : DamageElement.Lightning;
    }
}
