/*
 * Picks a damage element by weighted chance from a list of element and weight pairs.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ArtifactEleDamageLootTable
{
    public List<ArtifactEleDamageLootDrop> lootDrops = new List<ArtifactEleDamageLootDrop>();

    /// <summary>
    /// Weights are summed in list order, and the first drop whose running total passes Random.value
    /// wins: weights 0.5, 0.3, 0.2 and a roll of 0.6 give the second drop. An empty list, or a roll
    /// above the total, gives Fire.
    /// </summary>
    public DamageData.DamageElement getDrop()
    {
        float rng = Random.value;
        float total = 0f;
        foreach (var lootDrop in lootDrops)
        {
            total += lootDrop.weight;
            if (rng < total)
                return lootDrop.element;
        }
        return DamageData.DamageElement.Fire;

    }
}

[System.Serializable]
public class ArtifactEleDamageLootDrop
{
    public ArtifactEleDamageLootDrop(DamageData.DamageElement _element, float _weight)
    {
        element = _element;
        weight = _weight;
    }

    public DamageData.DamageElement element;
    public float weight;
}
