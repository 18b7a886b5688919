/*
 * Per-element chances whose defaults sum to 0.9, with nemesis set lowest.
 */
using System;

[Serializable]
public class ArtifactEleResistChance
{
    public float PhysicalChance = 0.21f;
    public float FireChance = 0.21f;
    public float IceChance = 0.21f;
    public float LightningChance = 0.21f;
    public float NemesisChance = 0.06f;
}
