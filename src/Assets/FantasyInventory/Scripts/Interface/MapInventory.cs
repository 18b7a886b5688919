/*
 * Lists the player's saved map artifacts in a bag view and lets the user select, favorite or
 * unequip them. initInventory rebuilds the item list from player save data, passes it to Bag,
 * shows any kept selection again and binds the shared InventoryItem callbacks. Refresh narrows the
 * list to map-slot items before Bag shows it. SelectedItemObj, set by SelectItem, is the item that
 * Favorite and Remove act on, so a selection must exist before either is used.
 */
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.FantasyInventory.Scripts.Interface
{
    public class MapInventory : ItemWorkspace
    {
        public ScrollInventory Bag;
        public ScreenManager screenManager;

        public List<Item> currentInventory;
        /// <summary>
        /// Only Armory lets Remove unequip; every other type makes Remove return at once.
        /// </summary>
        public InventoryType inventoryType = InventoryType.Normal;

        public enum InventoryType
        {
            Normal,
            Armory,
            Augmentation,
            DarkAltarMap
        }

        public void OnEnable()
        {
            initInventory();
        }

        public void Update()
        {
            
        }

        public void initInventory()
        {
            // Items are rebuilt from save data on each call, so changes written through
            // PlayerDataController appear after a reload.
            currentInventory = LoadCurrentMapInventoryFromSave();
            Bag.Initialize(ref currentInventory);
            ItemInfo.Reset();
            Refresh();
            // The previous selection is shown again only when it still has an artifact, its save
            // info and a non-empty key.
            if (SelectedItemObj != null && SelectedItemObj.ArtifactObject != null && SelectedItemObj.ArtifactSaveInfo != null && SelectedItemObj.ArtifactObject.Key != string.Empty)
            {
                SelectItem(SelectedItemObj);
            }

            // select item using action onitemselected on item initialization.
            InventoryItem.OnItemSelected = SelectItem;
            // Selecting on drag start makes the dragged item the one that Remove later unequips.
            InventoryItem.OnDragStarted = SelectItem;
            // After a drag, an artifact whose save id Bag still holds is kept; otherwise the
            // selected one is unequipped.
            InventoryItem.OnDragCompleted = (item) =>
            {

                //check if overlapping slots if yes do not remove.
                if (Bag.containsArtifact(item.ArtifactSaveInfo.savedArtifactId))
                {
                    return;
                }

                Remove();
            };
            InventoryItem.OnDoubleClick = (item) =>
            {

                //check if overlapping slots if yes do not remove.
                if (Bag.containsArtifact(item.ArtifactSaveInfo.savedArtifactId))
                {
                    return;
                }

                Remove();
            };         
        }


        /// <summary>
        /// Walks every saved artifact, looks up its definition by key and wraps each MAP-type one
        /// in an Item with count 1; other types are skipped.
        /// </summary>
        public List<Item> LoadCurrentMapInventoryFromSave()
        {
            List<Item> returnMapInventory = new List<Item>();

            foreach (ArtifactSaveInfo artifactSaveInfo in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData)
            {
                Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactSaveInfo.ArtifactKey);             
                if(artifact.Type == Artifact.ArtifactType.MAP)
                {
                    Item item = new Item(artifact.ItemId, 1, artifact, artifactSaveInfo);                   
                    returnMapInventory.Add(item);
                }              
            }
            return returnMapInventory;
        }

        /// <summary>
        /// Linear search that returns the first item with the given id, or null when none matches.
        /// </summary>
        public Item getItemById(ItemId id)
        {
            foreach (Item item in currentInventory)
            {
                if (item.Id == id)
                    return item;
            }

            return null;
        }

     

        public void SelectItem(Item item)
        {
            SelectedItemObj = item;
            ItemInfo.Initialize(item, item.Params);
        }

        /// <summary>
        /// Every matching item is selected in turn, so with duplicate save ids the last match stays
        /// selected.
        /// </summary>
        public void SelectItemBySaveId(int saveId)
        {
            foreach(Item item in Bag.Items)
            {
                if (item.ArtifactSaveInfo.savedArtifactId == saveId)
                {
                    SelectItem(item);
                }
            }
        }

        public void Favorite()
        {

            if (SelectedItemObj == null)
                return;

            // The stored flag is read and its inverse is written back, so each call toggles it.
            bool isFavorited = !SelectedItemObj.ArtifactSaveInfo.isFavorited;

            //update db
            PlayerDataController.PDM.setFavoriteArtifactSaveInfoById(SelectedItemObj.ArtifactSaveInfo.savedArtifactId, isFavorited);
            // Resetting and then re-initializing ItemInfo redraws the panel for the same item
            // after the change.
            ItemInfo.Reset();
            ItemInfo.Initialize(SelectedItemObj, SelectedItemObj.Params);
        }

        public void Remove()
        {
            if (inventoryType != InventoryType.Armory)
                return;

            AudioManager.ADUM.playSFX("UNEQUIP");
            PlayerDataController.PDM.unequipArtifactSaveInfoById(SelectedItemObj.ArtifactSaveInfo.savedArtifactId);
            initInventory();
        }


        public override void Refresh()
        {
            List<Item> itemsToShow = currentInventory;

            // Filters on SlotType, which is a different field from the Type checked when loading.
            itemsToShow = (from x in currentInventory where x.ArtifactObject.SlotType == Artifact.ArtifactSlotType.MAP select x).ToList();

            Bag.Initialize(ref itemsToShow);

            if (SelectedItemObj == null)
                ItemInfo.Reset();            
        }

      
    }
}
