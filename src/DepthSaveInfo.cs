/*
 * Per-tier depth progress stored in the player data: its completion count, current chaos level and
 * chaos attributes.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DepthSaveInfo
{
    public int tier = 1;
    public int numOfCompletion = 0;
    public int currentChaosTier = 0;
    public List<MonsterModSaveAttribute> chaosAttributes = new List<MonsterModSaveAttribute>();
}
