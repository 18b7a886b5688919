namespace Assets.FantasyInventory.Scripts.Enums
{
    /// <summary>
    /// What kind of slot an item fits: artifacts go into equipment slots, jewels and runes into
    /// the matching sockets of an artifact.
    /// </summary>
    public enum ItemType
    {
        Artifacts,
        Jewel,
        Rune
    }
}
