using System;

/// <summary>
/// Use to Save each artifact slot the player has equipped
/// </summary>
[Serializable]
public class ArtifactEquippedSaveInfo
{
    public int slotPosition = 0;
    /// <summary>
    /// -1 marks an empty slot with no artifact saved in it.
    /// </summary>
    public int saveId       = -1;
}
