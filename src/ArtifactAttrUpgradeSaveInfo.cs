/*
 * Save record of how many times one base attribute, picked by attribute and added type, was
 * upgraded.
 */
using System;

[Serializable]
public class ArtifactAttrUpgradeSaveInfo
{
    public ArtifactAttribute.AttriubteType attributeType = ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT;
    public ArtifactAttribute.AddedType addedType = ArtifactAttribute.AddedType.BASE;
    public int numUpgrade = 1;
}
