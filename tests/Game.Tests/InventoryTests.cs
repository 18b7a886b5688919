/*
 * Tests the armory's bag, equipping, and selling. Armory builds the view by hand on top of the
 * first scene's managers and a player that has already seen the armory tutorial. The view stays
 * inactive while it is set up, and artifacts acquired before Open are expected in the bag once
 * Open shows the view. The double-click test works on these objects directly. The sell test
 * instead plays through the real scenes from the first victory and drives them with clicks.
 */
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Interface;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests : TestScene
    {
        /// <summary>
        /// This array pairs by index with slotTypes, so the two must keep the same length and
        /// order. Armory indexes both arrays with the same loop counter.
        /// </summary>
        static readonly ItemSlot.Position[] positions =
        {
            ItemSlot.Position.WEA1, ItemSlot.Position.WEA2, ItemSlot.Position.ARM1, ItemSlot.Position.ARM2,
            ItemSlot.Position.ACC1, ItemSlot.Position.ACC2, ItemSlot.Position.CHAOS1
        };
        static readonly Artifact.ArtifactSlotType[] slotTypes =
        {
            Artifact.ArtifactSlotType.WEAPON, Artifact.ArtifactSlotType.WEAPON, Artifact.ArtifactSlotType.ARMOR,
            Artifact.ArtifactSlotType.ARMOR, Artifact.ArtifactSlotType.ACCESSORY, Artifact.ArtifactSlotType.ACCESSORY,
            Artifact.ArtifactSlotType.CHAOS
        };

        /// <summary>
        /// The lasting managers as the start builds them, a new player who has seen the armory tutorial, and the
        /// armory view as the menu scene lays it out (hidden): its sprites, the seven equipment slots and the crafting
        /// panel's own bag.
        /// </summary>
        Inventory Armory()
        {
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            Engine.Step();
            PlayerDataController.PDM.LoadPlayerData(new PlayerData { hasSeenArmoryTUT = true }, false);
            // Added for the armory's sprites, as the summary says.
            new GameObject("ImageCollection").AddComponent<ImageCollection>();

            GameObject view = new GameObject("armoryView");
            // Kept inactive so Inventory's Awake and OnEnable wait until Open activates it, after
            // the test has acquired its artifacts.
            view.SetActive(false);
            Inventory inventory = view.AddComponent<Inventory>();
            inventory.inventoryType = Inventory.InventoryType.Armory;
            inventory.currentFilter = -1;
            // The crafting panel gets its own ScrollInventory, separate from the armory's Bag.
            inventory.CraftingManager.Bag = new GameObject("CraftBag").AddComponent<ScrollInventory>();
            for (int i = 0; i < positions.Length; i++)
            {
                GameObject slotObject = new GameObject(positions[i].ToString());
                // Each slot goes under the Equipment object, and passing false keeps its local
                // transform unchanged.
                slotObject.transform.SetParent(inventory.Equipment.transform, false);
                ItemSlot slot = slotObject.AddComponent<ItemSlot>();
                slot.SlotPosiion = positions[i];
                slot.slotType = slotTypes[i];
                inventory.Equipment.Slots.Add(slot);
            }
            return inventory;
        }

        /// <summary>Shows the armory; its bag and equipment load over the next frames.</summary>
        static void Open(Inventory inventory)
        {
            inventory.gameObject.SetActive(true);
            // Two steps are taken because the bag and equipment load over the following frames.
            Engine.Step();
            Engine.Step();
        }

        static int Acquire(string key)
        {
            // Returns the saved id, which the tests use to find the artifact in save data and in
            // the bag.
            return PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = key }).savedArtifactId;
        }

        static void DoubleClick(GameObject cell)
        {
            // A left-button event with clickCount 2 is what the item reads as a double click; the
            // event data has no EventSystem.
            cell.GetComponent<InventoryItem>().OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left, clickCount = 2 });
        }

        [Fact]
        public void AcquiredItemsFillTheBagAndDoubleClickEquipsOne()
        {
            Inventory inventory = Armory();
            Acquire("SIMPLE_SWORD");
            Acquire("SIMPLE_BOW");
            Open(inventory);

            // Both acquired artifacts must appear as items and as grid cells.
            Assert.Equal(2, inventory.Bag.Items.Count);
            Assert.Equal(2, inventory.Bag.Grid.childCount);

            GameObject cell = inventory.Bag.Grid.GetChild(0).gameObject;
            // The id is read from the cell, so the test does not depend on which artifact the grid
            // sorts first.
            int id = cell.GetComponent<InventoryItem>().Item.ArtifactSaveInfo.savedArtifactId;
            DoubleClick(cell);
            // One step lets the equip take effect before the checks.
            Engine.Step();

            Assert.Contains(id, PlayerDataController.PDM.getCurrentlyEquippedArtifactSaveIds());
            // A weapon is expected in WEA1, the first weapon position.
            Item equipped = inventory.Equipment.FindItem(inventory.Equipment.getItemSlotByPosition(ItemSlot.Position.WEA1));
            Assert.Equal(id, equipped.ArtifactSaveInfo.savedArtifactId);
            Assert.False(inventory.Bag.containsArtifact(id));
            // Equipping removes the item's cell, so two cells become one.
            Assert.Equal(1, inventory.Bag.Grid.childCount);
        }

        /// <summary>The sell-all of the corrupted unselects the artifact it sold: its sell button can't sell it again for gold.</summary>
        [Fact]
        public void AnArtifactSoldByTheSellAllCannotBeSoldAgain()
        {
            // This test plays through the game's scenes instead of using the hand-built armory.
            Play(FirstVictoryHome);
            int sword = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD", hiddenQuality = 10 }).savedArtifactId;
            // The sword is selected in the bag before the sell-all, so the sell button below would
            // target it if the selection were kept.
            Continue(null, "call MenuUIManager.showArmoryView", "wait 1", "click InventoryView/Bag/Grid/ItemPrefab(Clone)", "click SellAllCorruptedBtn",
                "click ItemDestoryConfirmModal/BtnYes");
            Assert.Null(PlayerDataController.PDM.getArtifactSaveInfoById(sword));
            // Gold is recorded after the sale, so a second sale that paid anything would change
            // it.
            long gold = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");
            Continue(null, "click craftNSellContainer_ARTIFACT_SELL_BTN", "click ItemDestoryConfirmModal/BtnYes");
            Assert.Equal(gold, MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD"));
        }
    }
}
