/*
 * Usage record for one material key: summed amount and number of logged uses.
 */
using System;

[Serializable]
public class ArtifactMaterialUsed
{
    public string key = string.Empty;
    public long amountUsed;
    public int timeUsed;
}
