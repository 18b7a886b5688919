using UnityEngine;

/// <summary>
/// One weighted entry of a GenericLootDropTable: the dropped item, its weight, and the share of
/// the table's total weight that the last ValidateTable gave it, in percent.
/// </summary>
[System.Serializable]
public abstract class GenericLootDropItem<T>
{
    public T item;

    public float probabilityWeight;

    [HideInInspector]
    public float probabilityPercent;

    // Where this entry's slice of the table's total weight starts and ends; set by ValidateTable.
    [HideInInspector]
    public float probabilityRangeFrom;
    [HideInInspector]
    public float probabilityRangeTo;
}
