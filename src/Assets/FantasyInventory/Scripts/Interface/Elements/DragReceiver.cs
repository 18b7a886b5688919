using System.Collections.Generic;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    /// <summary>
    /// A place an inventory item can be dropped on: an equipment slot (with an ItemSlot), a socket
    /// (with a SocketSlot) or, with neither, the bag. The one under the pointer is kept in the
    /// static fields, which the drop handlers read.
    /// </summary>
    public class DragReceiver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public static DragReceiver hovered;
        public static bool isHoverBag;
        public static bool isHoverSocket;
        public static bool isHoverSocketDrop;
        public static ItemSlot.Position hoveredSlotPosition;
        public static int hoveredSocketIndex = -1;

        public List<ItemType> ItemTypes = new List<ItemType>();
        public List<ItemTag> ItemTags = new List<ItemTag>();
        /// <summary>
        /// The index of the socket this receiver stands for in the artifact's socket list.
        /// </summary>
        public int socketIndex = -1;

        public void OnPointerEnter(PointerEventData eventData)
        {
            hovered = this;
            ItemSlot slot;
            SocketSlot socket;
            bool isSlot = TryGetComponent(out slot);
            isHoverSocket = TryGetComponent(out socket);
            // A socket whose receiver is switched off is read-only: it shows its gem but takes no
            // drop.
            isHoverSocketDrop = isHoverSocket && enabled;
            isHoverBag = !isSlot && !isHoverSocket;
            if (isSlot)
                hoveredSlotPosition = slot.SlotPosiion;
            if (isHoverSocket)
                hoveredSocketIndex = socketIndex;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (hovered != this)
                return;
            hovered = null;
            isHoverBag = isHoverSocket = isHoverSocketDrop = false;
        }

        /// <summary>
        /// Whether a drop of this item here counts: the receiver must be on, list the item's type
        /// (an empty list takes every type), and an equipment slot only takes artifacts of its own
        /// slot type, or any artifact in a CHAOS slot once the bonus weapon slot is unlocked.
        /// </summary>
        public bool accepts(Item item)
        {
            if (!enabled || item.Params == null)
                return false;
            if (ItemTypes.Count > 0 && !ItemTypes.Contains(item.Params.Type))
                return false;

            ItemSlot slot;
            if (TryGetComponent(out slot))
            {
                return item.ArtifactObject.SlotType == slot.slotType
                    || (slot.slotType == Artifact.ArtifactSlotType.CHAOS && PlayerDataController.PDM.currentPlayerData.bonusWeaponSlot != 0);
            }
            return true;
        }
    }
}
