/// <summary>
/// Saved form of one artifact attribute: its added type, attribute type, tier, quality, lock and
/// negative flags, a reference id, and min and max overrides that default to -1.
/// </summary>
[System.Serializable]
public class ArtifactSaveAttribute
{
    public OtherGameDataController.DarkAltarType trioType;

    public bool isLocked;

    public bool isNegative;

    public ArtifactAttribute.AttriubteType attributeType = ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT;

    public ArtifactAttribute.AddedType addedType = ArtifactAttribute.AddedType.AUGMENTATION;

    public int tier = 1;

    public int quality = 1;

    public string refId = string.Empty;

    public int minOverride = -1;

    public int maxOverride = -1;

}
