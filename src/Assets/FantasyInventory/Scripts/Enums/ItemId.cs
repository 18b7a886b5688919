namespace Assets.FantasyInventory.Scripts.Enums
{
    /// <summary>
    /// Identifies an item definition. Artifacts carry one in their data and items built from
    /// materials or rolled loot use Undefined; items are told apart by their save info instead.
    /// </summary>
    public enum ItemId
    {
        Undefined
    }
}
