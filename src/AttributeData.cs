using System.Collections.Generic;

/// <summary>
/// The shape of GameData/Attribute/AttributesData: every artifact attribute the game knows.
/// </summary>
[System.Serializable]
public class AttributeData
{
    public List<ArtifactAttribute> ArtifactAttributes;
}
