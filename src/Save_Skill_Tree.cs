using System.Collections.Generic;

#region SkilLoadOut
/// <summary>
/// This class holds skillTreeSaveInfo with name attached at the top
/// </summary>
[System.Serializable]
public class SkillTreeLoadOutInfo
{
    public string name;
    public int index;
    /// <summary>
    /// list of skill tree info
    /// </summary>
    public List<SkillTreeSaveInfo> SkillTreeSaveInfo;

    /// <summary>
    /// Holds talent chosen for each level
    /// </summary>
    public List<TalentMasterySaveInfo> masterySaveInfos;
    
    /// <summary>
    /// Holds container level for each talent chosen
    /// </summary>
    public List<MasterySaveInfo> masteryOverallSaveInfos;
    
    /// <summary>
    /// Contains skill/weapon slot information
    /// </summary>
    public List<string> skillBindingInfo;
    
    /// <summary>
    /// Starts with empty lists and eight "NONE" bindings, matching PlayerData's defaults, so a
    /// loadout can be applied without null checks.
    /// </summary>
    public SkillTreeLoadOutInfo()
    {
        name = string.Empty;
        SkillTreeSaveInfo = new List<SkillTreeSaveInfo>();
        masterySaveInfos = new List<TalentMasterySaveInfo>();
        masteryOverallSaveInfos = new List<MasterySaveInfo>();
        skillBindingInfo = new List<string>{"NONE", "NONE", "NONE", "NONE", "NONE", "NONE", "NONE", "NONE"};
    }
}
#endregion

#region SkilTreeUpgrade
/// <summary>
/// Use to Save each Skill's level
/// </summary>
[System.Serializable]
public class SkillTreeSaveInfo
{
    /// <summary>
    /// Key used to match entries in UpgradeTalent and DowngradeTalent; it should be unique within a
    /// list.
    /// </summary>
    public string skillTreeNodekey;
    public int currentLevel;
    public bool isFavorite;
}
#endregion

#region SkillTreeMastery

[System.Serializable]
public class TalentMasterySaveInfo
{
    public string talentKey;
    public int currentLevel;
}
#endregion
