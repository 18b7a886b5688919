using Assets.FantasyInventory.Scripts.Interface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class InventoryScratchW4 : TestScene
    {
        [Fact]
        public void Path()
        {
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            Engine.Step();
            System.Console.WriteLine("=== welcome built");
            Object.FindObjectOfType<WelcomeUIManager>().loadFromSaveSlot(new PlayerData { hasSeenArmoryTUT = true });
            Engine.Run(4f);
            System.Console.WriteLine("=== scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            MenuUIManager menu = Object.FindObjectOfType<MenuUIManager>();
            System.Console.WriteLine("=== menu " + (menu != null));
            Inventory inv = menu.armoryView.GetComponent<Inventory>();
            inv.inventoryType = Inventory.InventoryType.Armory;
            menu.showArmoryView();
            Engine.Step(); Engine.Step();
            System.Console.WriteLine("=== bag " + inv.Bag.Items.Count);
        }
    }
}
