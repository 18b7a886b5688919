using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A weighted loot table. ValidateTable lays the entries' weights end to end and works out each
/// entry's percent; PickLootDropItem then rolls UnityEngine.Random over the total weight and returns
/// the entry whose slice the roll falls in. Entries with a weight of zero or less get no slice.
/// Call ValidateTable again after changing lootDropItems or a weight.
/// </summary>
[System.Serializable]
public abstract class GenericLootDropTable<TItem, T> where TItem : GenericLootDropItem<T>
{
    public List<TItem> lootDropItems = new List<TItem>();

    private float probabilityTotalWeight;

    public void ValidateTable()
    {
        probabilityTotalWeight = 0f;

        foreach (TItem lootDropItem in lootDropItems)
        {
            float weight = Mathf.Max(0f, lootDropItem.probabilityWeight);
            lootDropItem.probabilityRangeFrom = probabilityTotalWeight;
            probabilityTotalWeight += weight;
            lootDropItem.probabilityRangeTo = probabilityTotalWeight;
        }

        foreach (TItem lootDropItem in lootDropItems)
        {
            lootDropItem.probabilityPercent = probabilityTotalWeight > 0f
                ? Mathf.Max(0f, lootDropItem.probabilityWeight) / probabilityTotalWeight * 100f
                : 0f;
        }
    }

    public TItem PickLootDropItem()
    {
        float pickedNumber = Random.Range(0f, probabilityTotalWeight);

        TItem lastWeighted = null;
        foreach (TItem lootDropItem in lootDropItems)
        {
            if (lootDropItem.probabilityRangeTo <= lootDropItem.probabilityRangeFrom)
            {
                continue;
            }
            lastWeighted = lootDropItem;
            if (pickedNumber >= lootDropItem.probabilityRangeFrom && pickedNumber < lootDropItem.probabilityRangeTo)
            {
                return lootDropItem;
            }
        }

        // Random.Range(float, float) can return the total itself, which belongs to the last slice.
        if (lastWeighted == null)
        {
            Debug.LogError("PickLootDropItem: the loot table has no entry with a weight above zero");
        }
        return lastWeighted;
    }
}
