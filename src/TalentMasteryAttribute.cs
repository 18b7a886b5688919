/*
 * A serializable talent mastery attribute: its type, amount, a negative flag, a reference id and
 * surrounding text.
 */
using System;

[System.Serializable]
public class TalentMasteryAttribute
{
    public ArtifactAttribute.AttriubteType attriubteType;
    public float number;
    public bool isNegative;
    public string refId = string.Empty;
    /// <summary>
    /// Text fields default to empty strings rather than null.
    /// </summary>
    public string preText = string.Empty;
    public string postText = string.Empty;
}
