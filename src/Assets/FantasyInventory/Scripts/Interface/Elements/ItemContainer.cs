using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    /// <summary>
    /// A panel that holds a list of items (the bag, the equipment). Expanded containers keep one
    /// entry per item instead of stacking.
    /// </summary>
    public abstract class ItemContainer : MonoBehaviour
    {
        public List<Item> Items = new List<Item>();
        public bool Expanded;

        public bool containsArtifact(int savedArtifactId)
        {
            return Items.Any(i => i.isArtifact && i.ArtifactSaveInfo.savedArtifactId == savedArtifactId);
        }
    }
}
