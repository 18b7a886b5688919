using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    /// <summary>
    /// The equipped artifacts of the selected loadout, each shown in the slot the save puts it in.
    /// </summary>
    public class Equipment : ItemContainer
    {
        public GameObject ItemPrefab;
        public List<ItemSlot> Slots = new List<ItemSlot>();

        /// <summary>
        /// Takes the caller's list itself and rebuilds the cell of every slot from it.
        /// </summary>
        public void Initialize(ref List<Item> items)
        {
            Items = items;

            foreach (ItemSlot slot in Slots)
            {
                foreach (InventoryItem cell in slot.GetComponentsInChildren<InventoryItem>(true))
                {
                    Destroy(cell.gameObject);
                }

                Item item = FindItem(slot);
                slot.Icon.gameObject.SetActive(item == null);
                if (item == null)
                    continue;

                GameObject newCell = Instantiate(ItemPrefab, slot.transform);
                newCell.GetComponent<InventoryItem>().Item = item;
            }
        }

        /// <summary>
        /// The equipped item whose saved slot position in the selected loadout is this slot's, or
        /// null when the slot is empty.
        /// </summary>
        public Item FindItem(ItemSlot slot)
        {
            if (slot == null)
                return null;
            return Items.FirstOrDefault(i => PlayerDataController.PDM.getSlotPositionBySaveId(i.ArtifactSaveInfo.savedArtifactId) == (int)slot.SlotPosiion);
        }

        public ItemSlot getItemSlotByPosition(ItemSlot.Position position)
        {
            return Slots.FirstOrDefault(s => s.SlotPosiion == position);
        }

        /// <summary>
        /// True when no slot can take another artifact of this type: every slot of the type is
        /// taken, and so is every CHAOS slot once the bonus weapon slot is unlocked.
        /// </summary>
        public bool slotTypeisFull(Artifact.ArtifactSlotType slotType)
        {
            bool chaosOpen = PlayerDataController.PDM.currentPlayerData.bonusWeaponSlot != 0;
            return !Slots.Any(s => FindItem(s) == null
                && (s.slotType == slotType || (s.slotType == Artifact.ArtifactSlotType.CHAOS && chaosOpen)));
        }
    }
}
