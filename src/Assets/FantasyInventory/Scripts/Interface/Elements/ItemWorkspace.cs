/*
 * Base for item panels. Subclasses define Refresh, Reset clears the selection and the info panel,
 * and MoveItem shifts one unit between containers.
 */
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    public abstract class ItemWorkspace : MonoBehaviour
    {
        public ItemInfo ItemInfo;
        public Item SelectedItemObj;
        protected ItemParams SelectedItemParams;

        public abstract void Refresh();

        protected void Reset()
        {
            SelectedItemObj = null;
            ItemInfo.Reset();
        }

        protected void MoveItem(Item item, ItemContainer from, ItemContainer to)
        {
            // Only expanded containers list single entries. The target gets a new count-1 copy,
            // and the source drops its last entry whose saved artifact id matches the selected
            // item's.
            if (to.Expanded)
            {
                to.Items.Add(new Item(item.Id, 1, item.ArtifactObject, item.ArtifactSaveInfo));
            }
            if (from.Expanded && from.Items.Count > 0)
            {
                from.Items.Remove(from.Items.Last(i=>i.ArtifactSaveInfo.savedArtifactId == SelectedItemObj.ArtifactSaveInfo.savedArtifactId));
            }
        }
    }
}
