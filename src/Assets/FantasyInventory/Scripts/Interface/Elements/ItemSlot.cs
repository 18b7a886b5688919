/*
 * Configures a UI slot that accepts dragged items. On Start it passes the slot's single ItemType
 * and its ItemTags list to the required DragReceiver, so the receiver filters drops by the slot's
 * Inspector settings.
 */
using System.Collections.Generic;
using Assets.FantasyInventory.Scripts.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.FantasyInventory.Scripts.Interface.Elements
{
    [RequireComponent(typeof(DragReceiver))]
    public class ItemSlot : MonoBehaviour
    {
        public Image Icon;
        public Position SlotPosiion;
        // Artifact
        public Artifact.ArtifactSlotType slotType;
        public List<ItemTag> ItemTags;

        public ItemType ItemType = ItemType.Artifacts;

        public enum Position
        {
            WEA1, WEA2, ARM1, ARM2, ACC1, ACC2, CHAOS1
        }

        public void Start()
        {
            var dr = GetComponent<DragReceiver>();
            // The receiver takes a list, so the one type is wrapped in a one-element list.
            dr.ItemTypes = new List<ItemType> { ItemType };
            dr.ItemTags = ItemTags;
        }
    }
}
