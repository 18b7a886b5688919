/// <summary>
/// Saved upgrade count for one skill, stored by its key.
/// </summary>
[System.Serializable]
public class SkillUpgradeSaveInfo
{
    public string skillKey;
    public int numOfUpgrade;
}
