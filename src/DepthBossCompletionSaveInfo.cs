using System;

/// <summary>
/// Use to Save each depth boss the Player has defeated
/// </summary>
[Serializable]
public class DepthBossCompletionSaveInfo
{
    public int killCount;
    public string bossKey   = String.Empty;
    /// <summary>
    /// -1 marks that no best time has been recorded yet.
    /// </summary>
    public float bestTime   = -1f;
}
