using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Linq;

/// <summary>
/// Talent synergy to get modifier from talents
/// </summary>
[Serializable]
public class TalentSynergy
{
    public SynergyType type;
    public Talent.ClassType talentClassType;
    public string talentKey = string.Empty;
    /// <summary>
    /// The multiplier defaults to 1, so an entry with no value set leaves a bonus unchanged.
    /// </summary>
    public float syergyMulti = 1;
    public string text = string.Empty;
    /// <summary>
    /// A Class synergy matches talentClassType and a Talent synergy matches talentKey, as the field
    /// names suggest.
    /// </summary>
    public enum SynergyType
    {
        Class,
        Talent,
    }
}
