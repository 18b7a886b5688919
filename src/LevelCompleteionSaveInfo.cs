/*
 * Holds one level's saved completion record: per-difficulty done flags, best times and kill
 * counts, two monster-mod lists and chaos crystal counters, kept in the player's save list and
 * written out as JSON with it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Use to Save to each level Player has completed
/// </summary>
[Serializable]
public class LevelCompleteionSaveInfo
{
    public int LevelId;
    public bool NormalDone;
    public bool BrutalDone;
    public bool InsaneDone;
    /// <summary>
    /// Best times start at -1 rather than 0, so a new record holds a negative time until one is
    /// set.
    /// </summary>
    public float normalBestTime = -1f;
    public float brutalBestTime = -1f;
    public float insaneBestTime = -1f;
    public List<MonsterModSaveAttribute> chaosMods = new List<MonsterModSaveAttribute>();
    public List<MonsterModSaveAttribute> seedCM = new List<MonsterModSaveAttribute>();
    public int numOfNormalKills;
    public int numOfBrutalKills;
    public int numOfInsaneKills;
    public bool isDungeon;
    public int numOfChaosCrystalFed;
    public int highestNumOfChaosCrystalFedBeaten;
}
