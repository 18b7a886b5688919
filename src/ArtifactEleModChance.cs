/*
 * Per-element chances; by default only fire, ice and lightning, summing to 1.
 */
using System;

[Serializable]
public class ArtifactEleModChance
{
    public float PhysicalChance;
    public float FireChance = 0.34f;
    public float IceChance = 0.33f;
    public float LightningChance = 0.33f;
    public float NemesisChance;
}
