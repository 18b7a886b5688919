using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WealthAttribute {
    public AttriubteType attributeType;                                         //The type of WealthAttribute this is
    public string label = string.Empty;                                         //The string to show as the repsentative string of the WealthAttribute
    /// <summary>
    /// Relative weight: an attribute at 1.0 is twice as likely to be chosen as one at the 0.5
    /// default.
    /// </summary>
    public float spawnWeight = 0.5f;                                            //The odds this generates depends on this weight
    public float goldCostMulti = 0.1f;                                          //Amount of gold cost multiplied by this sum when a Wealth Depth generates

    /// <summary>
    /// With several subscribers, only the last handler's list is returned, as usual for multicast
    /// delegates with return values.
    /// </summary>
    public event OnAcquireMaterialHandler OnAcquireMaterial;      //Used to get specific attribute data related to Materials
    public delegate List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterialHandler(Depth depth);

    public event OnAcquireArtifactHandler OnAcquireArtifact;      //Used to get specific attribute data related to Artifacts
    public delegate List<Artifact> OnAcquireArtifactHandler(Depth depth);

    public enum AttriubteType {
        CHAOS_CRYSTAL,
        MUTATION_CRYSTAL,
        ANGELIC_CRYSTAL,
        TAROT_CARDS,
        ORES,
        ONE_OR_MORE_LEGENDARIES,
        WEAPONS,
        ARMORS,
        ACCESSSORIES
    }

    public WealthAttribute() { }
    /// <summary>
    /// Copies the handler delegates too, so the copy invokes the same subscribers as the source.
    /// </summary>
    public WealthAttribute(WealthAttribute _wealthAttribute) {
        attributeType = _wealthAttribute.attributeType;
        label = _wealthAttribute.label;
        spawnWeight = _wealthAttribute.spawnWeight;
        goldCostMulti = _wealthAttribute.goldCostMulti;
        OnAcquireMaterial = _wealthAttribute.OnAcquireMaterial;
        OnAcquireArtifact = _wealthAttribute.OnAcquireArtifact;
    }

    /// <summary>
    /// Returns an empty list rather than null when nothing is subscribed, so callers can iterate
    /// without checks.
    /// </summary>
    public List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterialEvent(Depth depth) {
        return OnAcquireMaterial == null ? new List<OtherGameDataController.MaterialAcquiredData>() : OnAcquireMaterial(depth);
    }
    public List<Artifact> OnAcquireArtifactEvent(Depth depth) {
        return OnAcquireArtifact == null ? new List<Artifact>() : OnAcquireArtifact(depth);
    }
}

[Serializable]
public class WealthAttributes {
    /// <summary>
    /// Serializable wrapper so the list can be loaded as a single object.
    /// </summary>
    public List<WealthAttribute> DepthWealthAttributes;
}
