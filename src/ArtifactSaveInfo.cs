/*
 * Holds the saved state of one artifact instance along with its crafting bookkeeping. A material
 * log keeps one entry per key, with a summed amount and a use count, and the mutation crystal cost
 * is read from and reset through that count. Queries scan SaveAttributes for augmentation or
 * mutation entries. Base-attribute upgrades are counted in AttributeUpgrade, and both the
 * ore-upgrade check and the random upgrade fetch the definition by ArtifactKey and test each base
 * attribute against a cap or an override.
 */
using System.Collections.Generic;
using System.Linq;


[System.Serializable]
public class ArtifactSaveInfo
{
    public string ArtifactKey;
    public List<Socket> sockets = new List<Socket>();
    public int savedArtifactId;
    public List<ArtifactAttribute> attributes = new List<ArtifactAttribute>();

    public List<ArtifactSaveAttribute> SaveAttributes = new List<ArtifactSaveAttribute>();

    public List<ArtifactSaveAttribute> enhancementAttr = new List<ArtifactSaveAttribute>();
    public int tier = 1;

    /// <summary>
    /// One record per added type and attribute type pair, because upgradeRandomBaseAttribute adds a
    /// record only when the lookup finds none.
    /// </summary>
    public List<ArtifactAttrUpgradeSaveInfo> AttributeUpgrade = new List<ArtifactAttrUpgradeSaveInfo>();
    /// <summary>
    /// One entry per material key, because logUseMaterial and resetMutationCrystalUsed add an entry
    /// only when no entry with that key exists.
    /// </summary>
    public List<ArtifactMaterialUsed> ArtifactMaterialUsed = new List<ArtifactMaterialUsed>();
    public int hiddenQuality;
    public bool isEquipped;
    public bool isNew;
    public bool isFavorited;
    public bool isCursed;
    public int equipSlot;
    public int numOfUpgrade;
    public int slotPosition;
    public int mutatedCount;
    public int spriteIndex = -1;
    public int rarityOverride = -1;

    public int hiddenLevelOverride = -1;

    /// <summary>
    /// The cost grows by one with each logged use: no uses gives 1, and three logged uses give 4.
    /// </summary>
    public long getMutationCrystalRequried()
    {
        return getMatTimeUsedByKey("MUTATION_CRYSTAL") + 1;
    }

    /// <summary>
    /// Only the use count is cleared, so the next cost drops back to 1, while the summed amount is
    /// kept and returned. With no entry, an empty one is added and 0 is returned.
    /// </summary>
    public long resetMutationCrystalUsed()
    {
        foreach (ArtifactMaterialUsed artifactMaterialUsed in this.ArtifactMaterialUsed)
        {
            if (artifactMaterialUsed.key == "MUTATION_CRYSTAL")
            {
                artifactMaterialUsed.timeUsed = 0;
                return artifactMaterialUsed.amountUsed;
            }
        }
        ArtifactMaterialUsed artifactMaterialUsed2 = new ArtifactMaterialUsed();
        artifactMaterialUsed2.key = "MUTATION_CRYSTAL";
        artifactMaterialUsed2.amountUsed = 0L;
        artifactMaterialUsed2.timeUsed = 0;
        this.ArtifactMaterialUsed.Add(artifactMaterialUsed2);
        return 0L;
    }

    /// <summary>
    /// Returns the running total for the key, kept in one entry a key. With alsoLogCount false the
    /// amount is added but the use count is left as it is (0 for a new entry).
    /// </summary>
    public long logUseMaterial(string materialKey, long numberUsed = 1L, bool alsoLogCount = true)
    {
        foreach (ArtifactMaterialUsed artifactMaterialUsed in this.ArtifactMaterialUsed)
        {
            if (artifactMaterialUsed.key == materialKey)
            {
                // For an existing entry holding 5, logging 3 returns 8.
                artifactMaterialUsed.amountUsed += numberUsed;
                if (alsoLogCount)
                    artifactMaterialUsed.timeUsed++;
                return artifactMaterialUsed.amountUsed;
            }
        }
        ArtifactMaterialUsed artifactMaterialUsed2 = new ArtifactMaterialUsed();
        artifactMaterialUsed2.key = materialKey;
        artifactMaterialUsed2.amountUsed = numberUsed;
        artifactMaterialUsed2.timeUsed = alsoLogCount ? 1 : 0;
        this.ArtifactMaterialUsed.Add(artifactMaterialUsed2);
        return numberUsed;
    }

    /// <summary>
    /// The first entry with the key wins, and an unknown key reads as 0.
    /// </summary>
    public long getMatAmountusedByKey(string materialKey)
    {
        foreach (ArtifactMaterialUsed artifactMaterialUsed in this.ArtifactMaterialUsed)
        {
            if (artifactMaterialUsed.key == materialKey)
            {
                return artifactMaterialUsed.amountUsed;
            }
        }
        return 0L;
    }

    /// <summary>
    /// The int count is widened to long. An unknown key reads as 0, which
    /// getMutationCrystalRequried turns into a cost of 1.
    /// </summary>
    public long getMatTimeUsedByKey(string materialKey)
    {
        foreach (ArtifactMaterialUsed artifactMaterialUsed in this.ArtifactMaterialUsed)
        {
            if (artifactMaterialUsed.key == materialKey)
            {
                return artifactMaterialUsed.timeUsed;
            }
        }
        return 0L;
    }

    /// <summary>
    /// True unless some augmentation is below MaxQuality, so an artifact with no augmentations also
    /// counts as fully upgraded.
    /// </summary>
    public bool hasFullyUpgradedAug()
    {
        foreach (ArtifactSaveAttribute artifactSaveAttribute in this.SaveAttributes)
        {
            if (artifactSaveAttribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION && artifactSaveAttribute.quality < OtherGameDataController.MaxQuality)
                return false;
        }
        return true;
    }

    public bool hasAug()
    {
        foreach (ArtifactSaveAttribute artifactSaveAttribute in this.SaveAttributes)
        {
            if (artifactSaveAttribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a new list on each call, in the order of SaveAttributes.
    /// </summary>
    public List<ArtifactSaveAttribute> getAugs()
    {
        return SaveAttributes.Where(delegate(ArtifactSaveAttribute attribute)
        {
            return attribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION;
        }).ToList<ArtifactSaveAttribute>();
    }

    /// <summary>
    /// Unlike hasFullyUpgradedAug, one mutation at or above MaxQuality is enough, and with no
    /// mutations the result is false.
    /// </summary>
    public bool hasFullyUpgradedMut()
    {
        foreach (ArtifactSaveAttribute artifactSaveAttribute in this.SaveAttributes)
        {
            if (artifactSaveAttribute.addedType == ArtifactAttribute.AddedType.MUTATION && artifactSaveAttribute.quality >= OtherGameDataController.MaxQuality)
                return true;
        }
        return false;
    }

    public bool hasMut()
    {
        foreach (ArtifactSaveAttribute artifactSaveAttribute in this.SaveAttributes)
        {
            if (artifactSaveAttribute.addedType == ArtifactAttribute.AddedType.MUTATION)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first matching record, or null when the pair has never been upgraded.
    /// </summary>
    public ArtifactAttrUpgradeSaveInfo getArtifactAttrUpgradeSaveInfoByTypeAndAddedType(ArtifactAttribute.AddedType addedType, ArtifactAttribute.AttriubteType attriubteType)
    {
        foreach (ArtifactAttrUpgradeSaveInfo artifactAttrUpgradeSaveInfo in this.AttributeUpgrade)
        {
            if (artifactAttrUpgradeSaveInfo.addedType == addedType && artifactAttrUpgradeSaveInfo.attributeType == attriubteType)
                return artifactAttrUpgradeSaveInfo;
        }
        return null;
    }

    /// <summary>
    /// The value is overwritten on each match, so with several records for one pair the last one
    /// counts; no record gives 0.
    /// </summary>
    public int getNumOfAttrUpgradeByTypeAndAddedType(ArtifactAttribute.AddedType addedType, ArtifactAttribute.AttriubteType attriubteType)
    {
        int numUpgrade = 0;
        foreach (ArtifactAttrUpgradeSaveInfo artifactAttrUpgradeSaveInfo in this.AttributeUpgrade)
        {
            if (artifactAttrUpgradeSaveInfo.addedType == addedType && artifactAttrUpgradeSaveInfo.attributeType == attriubteType)
                numUpgrade = artifactAttrUpgradeSaveInfo.numUpgrade;
        }
        return numUpgrade;
    }

    /// <summary>
    /// True as soon as one base attribute still has room: it has no record, its count is under
    /// CRAFTING_MAX_BASE_ATTR_UPGRADE, or an override is set and the count is under it. Because the
    /// tests are joined by or, the higher of cap and override is the real limit. With a cap of 5
    /// and an override of 8, a count of 6 passes; with an override of 3, a count of 4 still passes
    /// under the cap.
    /// </summary>
    public bool canArtifactBeOreUpgraded()
    {
        Artifact artifactByKey = ArtifactDataController.ADM.getArtifactByKey(this.ArtifactKey);
        List<ArtifactAttribute> artifactBaseAttributes = AttributesManager.ATRM.getArtifactBaseAttributes(artifactByKey, this, true, true);
        foreach (ArtifactAttribute artifactAttribute in artifactBaseAttributes)
        {
            if (this.getArtifactAttrUpgradeSaveInfoByTypeAndAddedType(artifactAttribute.addedType, artifactAttribute.attributeType) == null || this.getArtifactAttrUpgradeSaveInfoByTypeAndAddedType(artifactAttribute.addedType, artifactAttribute.attributeType).numUpgrade < OtherGameDataController.CRAFTING_MAX_BASE_ATTR_UPGRADE || (artifactByKey.maxAttributeUpgradeOverride != -1 && this.getArtifactAttrUpgradeSaveInfoByTypeAndAddedType(artifactAttribute.addedType, artifactAttribute.attributeType).numUpgrade < artifactByKey.maxAttributeUpgradeOverride))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Walks the base attributes in the order Shuffle leaves them, upgrades only the first one with
    /// room, and stops. When every attribute is at its limit, nothing changes.
    /// </summary>
    public void upgradeRandomBaseAttribute(Artifact baseArtifact)
    {
        Artifact artifactByKey = ArtifactDataController.ADM.getArtifactByKey(this.ArtifactKey);
        List<ArtifactAttribute> artifactBaseAttributes = AttributesManager.ATRM.getArtifactBaseAttributes(artifactByKey, this, true, true);
        artifactBaseAttributes.Shuffle<ArtifactAttribute>();
        foreach (ArtifactAttribute artifactAttribute in artifactBaseAttributes)
        {
            ArtifactAttrUpgradeSaveInfo artifactAttrUpgradeSaveInfoByTypeAndAddedType = this.getArtifactAttrUpgradeSaveInfoByTypeAndAddedType(artifactAttribute.addedType, artifactAttribute.attributeType);
            // A first upgrade creates the record with a count of 1, so the count equals the number
            // of upgrades taken.
            if (artifactAttrUpgradeSaveInfoByTypeAndAddedType == null)
            {
                ArtifactAttrUpgradeSaveInfo artifactAttrUpgradeSaveInfo = new ArtifactAttrUpgradeSaveInfo();
                artifactAttrUpgradeSaveInfo.addedType = artifactAttribute.addedType;
                artifactAttrUpgradeSaveInfo.attributeType = artifactAttribute.attributeType;
                artifactAttrUpgradeSaveInfo.numUpgrade = 1;
                this.AttributeUpgrade.Add(artifactAttrUpgradeSaveInfo);
                break;
            }
            // Same limit as canArtifactBeOreUpgraded, except that the override comes from the
            // baseArtifact argument, while the attribute list comes from the definition looked up
            // by ArtifactKey.
            if (artifactAttrUpgradeSaveInfoByTypeAndAddedType.numUpgrade < OtherGameDataController.CRAFTING_MAX_BASE_ATTR_UPGRADE || (baseArtifact.maxAttributeUpgradeOverride != -1 && artifactAttrUpgradeSaveInfoByTypeAndAddedType.numUpgrade < baseArtifact.maxAttributeUpgradeOverride))
            {
                artifactAttrUpgradeSaveInfoByTypeAndAddedType.numUpgrade++;
                break;
            }
        }
    }
}
