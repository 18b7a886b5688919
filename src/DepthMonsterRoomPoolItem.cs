/*
 * Serializable data for one monster room option. It holds the key lists for bosses, minions,
 * environmental effects and environmental items, a score that defaults to 2, and lists for
 * resolved Boss objects. The constructors store the caller's list references rather than copies.
 * The four-argument overload leaves minionKeys as a new empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DepthMonsterRoomPoolItem
{
    public List<string> bossKeys = new List<string>();

    public List<string> minionKeys = new List<string>();

    public List<string> EnvironmentalEffects = new List<string>();
    public List<string> EnvironmentalItems = new List<string>();

    public int score = 2;

    /// <summary>
    /// Neither constructor sets these lists, so they start empty unless filled elsewhere.
    /// </summary>
    public List<Boss> filledBosses = new List<Boss>();
    public List<Boss> filledMinion = new List<Boss>();

    public DepthMonsterRoomPoolItem() { }
    /// <summary>
    /// Without minion keys, minionKeys keeps its empty default.
    /// </summary>
    public DepthMonsterRoomPoolItem(List<string> _bossKeys, List<string> _EnvironmentalEffects, List<string> _EnvironmentalItems, int _score)
    {
        bossKeys = _bossKeys;
        EnvironmentalEffects = _EnvironmentalEffects;
        EnvironmentalItems = _EnvironmentalItems;
        score = _score;
    }

    public DepthMonsterRoomPoolItem(List<string> _bossKeys, List<string> _minionKeys, List<string> _EnvironmentalEffects, List<string> _EnvironmentalItems, int _score)
    {
        bossKeys = _bossKeys;
        minionKeys = _minionKeys;
        EnvironmentalEffects = _EnvironmentalEffects;
        EnvironmentalItems = _EnvironmentalItems;
        score = _score;
    }
}
