/*
 * A serializable talent array, paired with a string-keyed lookup map that starts empty.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class TalentData
{
    public Talent[] Talents;
    public Dictionary<string, Talent> talentsMap = new Dictionary<string, Talent>();
}
