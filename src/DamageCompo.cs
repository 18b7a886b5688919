/// <summary>
/// Serializable damage weights per element. Physical defaults to 1, the others to 0.
/// </summary>
[System.Serializable]
public class DamageCompo {
    public float FireDmgCompo;
    public float IceDmgCompo;
    public float LightningDmgCompo;
    public float NemesisDmgCompo;
    public float PhysicalDmgCompo = 1f;
}
