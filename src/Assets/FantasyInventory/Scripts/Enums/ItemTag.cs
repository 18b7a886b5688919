namespace Assets.FantasyInventory.Scripts.Enums
{
    /// <summary>
    /// Tags an equipment slot can list to narrow what it takes; the slots in this game list none.
    /// </summary>
    public enum ItemTag
    {
    }
}
