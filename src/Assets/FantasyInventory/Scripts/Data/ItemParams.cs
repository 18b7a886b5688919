using Assets.FantasyInventory.Scripts.Enums;

namespace Assets.FantasyInventory.Scripts.Data
{
    /// <summary>
    /// The properties of an item that decide where it may be placed.
    /// </summary>
    public class ItemParams
    {
        public ItemType Type;
    }
}
