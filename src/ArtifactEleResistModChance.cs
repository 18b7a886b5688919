/*
 * Per-element chances whose defaults sum to 1, with fire, ice and lightning set highest.
 */
using System;

[Serializable]
public class ArtifactEleResistModChance
{
    public float PhysicalChance = 0.08f;
    public float FireChance = 0.28f;
    public float IceChance = 0.28f;
    public float LightningChance = 0.28f;
    public float NemesisChance = 0.08f;

}
