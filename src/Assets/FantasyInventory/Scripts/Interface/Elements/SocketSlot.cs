/*
 * A UI socket slot that shows either a placeholder icon or the gem or rune item stored under a
 * material key. Start limits the required DragReceiver to this slot's single ItemType. Refresh
 * looks the key up in MaterialDataController.MATDM and sets the placeholder sprite and tooltip for
 * the slot type. When the lookup finds nothing, it shows the placeholder. Otherwise it hides the
 * placeholder and builds a resized, recoloured item from ItemPrefab under the slot, tagged with
 * the slot's index.
 */
using System.Collections.Generic;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    /// <summary>
    /// RequireComponent guarantees a DragReceiver exists, which both Start and Refresh fetch with
    /// GetComponent.
    /// </summary>
    [RequireComponent(typeof(DragReceiver))]
    public class SocketSlot : MonoBehaviour
    {

        public HoverTooltip tooltip;

        public int index;

        public Image PlaceholderIcon;

        public Sprite placeholderJewelIcon;
        public Sprite placeholderRuneIcon;
        public GameObject ItemPrefab;

        public ItemType ItemType = ItemType.Jewel;

        public Color32 equipslotColor = new Color32(130, 139, 104, 255);
        public bool showTooltip = true;

        public void Start() {
            DragReceiver dragReceiver = GetComponent<DragReceiver>();
            // The receiver's accepted types are replaced by a one-element list, so only items of
            // this slot's ItemType can be dropped here; the list is built once, when Start runs.
            dragReceiver.ItemTypes = new List<ItemType> {
                this.ItemType,
            };
        }

        public void Refresh(string gemKey)
        {
            StackableMaterial stackable = MaterialDataController.MATDM.getMaterialByKey(gemKey);

            // For an ItemType other than Jewel or Rune, the sprite and tooltip are left as they
            // were.
            if (this.ItemType == ItemType.Jewel) {
                PlaceholderIcon.sprite = this.placeholderJewelIcon;
                tooltip.tooltipText = "Drag a <color=#FF911F>Gem</color> into this socket to gain its power";
            } else if (this.ItemType == ItemType.Rune) {
                PlaceholderIcon.sprite = this.placeholderRuneIcon;
                tooltip.tooltipText = "Drag a <color=#FF911F>Rune</color> into this socket to gain its power";
            }

            if (stackable == null) {
                this.PlaceholderIcon.gameObject.SetActive(true);
            } else {
                this.PlaceholderIcon.gameObject.SetActive(false);

                Item newItem = new Item(ItemId.Undefined, 1, stackable);

                GameObject inventoryItem = Instantiate(this.ItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                // Passing false for worldPositionStays makes the new item lay out relative to the
                // slot rather than keep the world origin it was spawned at.
                inventoryItem.transform.SetParent(gameObject.transform, false);

                InventoryItem newInventoryItem = inventoryItem.GetComponent<InventoryItem>();

                newInventoryItem.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 140);

                if (newInventoryItem.GetComponent<BoxCollider2D>() != null) {
                    newInventoryItem.GetComponent<BoxCollider2D>().size = new Vector2(140, 140);
                }

                // With showTooltip off, the item's hover info, its collider and this slot's drag
                // receiver are all disabled, so the slot can neither show details nor accept
                // drops.
                if (newInventoryItem.GetComponent<HoverTooltip>() != null && !this.showTooltip) {
                    newInventoryItem.GetComponent<HoverTooltip>().disableHoverInfo = true;
                    newInventoryItem.GetComponent<BoxCollider2D>().enabled = false;
                    GetComponent<DragReceiver>().enabled = false;
                }

                // The prefab must contain children named "Frame" and "Icon"; Transform.Find
                // returns null otherwise and this line throws.
                newInventoryItem.gameObject.transform.Find("Frame").gameObject.GetComponent<Image>().color = equipslotColor;
                newInventoryItem.gameObject.transform.Find("Icon").localScale = new Vector3(0.7f,0.7f,0.7f);

                newInventoryItem.Item = newItem;
                newInventoryItem.disableSelect = true;
                // The item records which socket it sits in, through this slot's index.
                newInventoryItem.Item.socketIndex = this.index;
                newInventoryItem.Item.perfectParticleVisibleInsideMask = false;

                // Clearing the count text hides the stack number, since a socket holds a single
                // item.
                newInventoryItem.Count.text = null;
            }
        }
    }
}
