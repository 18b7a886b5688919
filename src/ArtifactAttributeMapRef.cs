/// <summary>
/// One entry of an artifact's attribute pool: which attribute, how likely it is picked (weight),
/// the lowest monster level it can roll at, and optional overrides. refId names the talent or skill
/// of TALENT_LEVEL/SKILL_LEVEL attributes; MIN and MAX override the rolled range (-1 keeps the
/// attribute's own range); isNegative marks a cursed attribute.
/// </summary>
[System.Serializable]
public class ArtifactAttributeMapRef
{
    public ArtifactAttribute.AttriubteType attributeType;
    public float weight;
    public string refId = string.Empty;
    public int minMonsterLevel = 1;
    public int MIN = -1;
    public int MAX = -1;
    public bool isNegative;

    public ArtifactAttributeMapRef(ArtifactAttributeMapRef mapRef)
    {
        attributeType = mapRef.attributeType;
        weight = mapRef.weight;
        refId = mapRef.refId;
        minMonsterLevel = mapRef.minMonsterLevel;
        MIN = mapRef.MIN;
        MAX = mapRef.MAX;
        isNegative = mapRef.isNegative;
    }

    public ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType _attributeType, float _weight)
    {
        attributeType = _attributeType;
        weight = _weight;
    }

    public ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType _attributeType, float _weight, int _MIN, int _MAX)
        : this(_attributeType, _weight)
    {
        MIN = _MIN;
        MAX = _MAX;
    }

    public ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType _attributeType, float _weight, string _refId, int _minMonsterLevel, int _MIN, int _MAX, bool _isNegative = false)
        : this(_attributeType, _weight, _MIN, _MAX)
    {
        refId = _refId;
        minMonsterLevel = _minMonsterLevel;
        isNegative = _isNegative;
    }
}
