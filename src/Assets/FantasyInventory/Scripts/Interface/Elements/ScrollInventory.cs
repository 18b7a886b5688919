using System.Collections;
using System.Collections.Generic;
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    /// <summary>
    /// A scrolling bag: one InventoryItem cell per item, laid out under Grid, the scroll view's
    /// content.
    /// </summary>
    public class ScrollInventory : ItemContainer
    {
        public GameObject ItemPrefab;
        public RectTransform Grid;

        /// <summary>
        /// Takes the caller's list itself, so later changes to it show on the next Refresh.
        /// </summary>
        public void Initialize(ref List<Item> items)
        {
            Items = items;
            Refresh();
        }

        /// <summary>
        /// Rebuilds every cell from Items, in list order.
        /// </summary>
        public void Refresh()
        {
            foreach (Transform child in Grid)
            {
                Destroy(child.gameObject);
            }

            foreach (Item item in Items)
            {
                GameObject cell = Instantiate(ItemPrefab, Grid);
                cell.GetComponent<InventoryItem>().Item = item;
            }
        }

        /// <summary>
        /// position is the target's offset from the top of the content (negative downwards); the
        /// content moves up by that much once the new cells have been laid out.
        /// </summary>
        public IEnumerator ScrollTo(float position)
        {
            yield return null;
            Grid.anchoredPosition = new Vector2(Grid.anchoredPosition.x, -position);
        }
    }
}
