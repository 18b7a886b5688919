using System.IO;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Interface;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The home menu's actions a returning player plays inside its views, after the first victory.</summary>
    public class MenuActionTests : TestScene
    {
        /// <summary>
        /// The player drags the renew skill from its slot onto the skill pool: it is unbound, and the slot is left
        /// empty.
        /// </summary>
        [Fact]
        public void ABoundSkillDroppedOnThePoolIsUnbound()
        {
            Play(FirstVictoryHome);
            Engine.Reset();
            Play("click SaveSlot0/saveSlotButton", "wait 5", "call MenuUIManager.showSkillSetupView", "wait 1");
            Assert.Equal("RENEW", PlayerDataController.PDM.getSkillBindingByIndex(1));

            SkillSetUpItem renew = Object.FindObjectsOfType<SkillSetUpItem>().First(item => item.skill.Key == "RENEW" && item.transform.IsChildOf(Object.FindObjectsOfType<SkillSetupReceiver>().First(slot => slot.index == 1).transform));
            SkillSetupReceiver pool = Object.FindObjectsOfType<SkillSetupReceiver>().First(receiver => receiver.type == SkillSetupReceiver.Type.POOL);
            var pointer = new PointerEventData(EventSystem.current);
            renew.OnBeginDrag(pointer);
            pool.OnPointerEnter(pointer);
            renew.OnEndDrag(pointer);

            Assert.Equal(-1, PlayerDataController.PDM.getSkillBindingIndexByKey("RENEW"));
            Assert.Equal("LESSER_HEAL", PlayerDataController.PDM.getSkillBindingByIndex(0));
        }

        /// <summary>
        /// In the armory's crafting panel the player upgrades the sword with the ore the first victory dropped, then
        /// opens the mutate tab and the list of possible augmentations.
        /// </summary>
        [Fact]
        public void TheSwordIsCraftedWithTheOreOfTheFirstVictory()
        {
            Play(FirstVictoryHome);
            int sword = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" }).savedArtifactId;
            PlayerDataController.PDM.SavePlayerData();
            Engine.Reset();
            Play("click SaveSlot0/saveSlotButton", "wait 5", "call MenuUIManager.showArmoryView", "wait 1",
                "call Inventory.SelectItemBySaveId " + sword, "call Inventory.showCraftView", "call CraftingManager.showUpgradeView", "wait 1");
            Assert.Equal(1, MaterialDataController.MATDM.getMaterialOwnedByKey("O_HOSTI"));

            Object.FindObjectsOfType<CraftingUpgradeRow>().First(row => row.titleText == "Upgrade Random Attribute").Click();

            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("O_HOSTI"));
            Assert.Equal(1, PlayerDataController.PDM.getArtifactSaveInfoById(sword).AttributeUpgrade.Single().numUpgrade);
            string output = Go("call CraftingManager.showMutateView", "call CraftingManager.showAllPossibleAugmentionModal", "wait 1", "screen");
            Assert.Contains("MutateView/Viewport/Content/UpgradeRowPrefab(Clone)/TitleText: Cleanse Mutations", output);
            Assert.Contains("ModalCanvas/AtlasPossibleAugmentationsModal/Scroll View/Viewport/Desc: + ", output);
        }

        /// <summary>Plays more lines in the running scene; what the game printed, failing on any exception it logged.</summary>
        static string Go(params string[] lines)
        {
            TextWriter console = System.Console.Out, errors = System.Console.Error;
            var output = new StringWriter();
            var logged = new StringWriter();
            System.Console.SetOut(output);
            System.Console.SetError(logged);
            try
            {
                foreach (string line in lines) Commands.Execute(line);
            }
            finally
            {
                System.Console.SetOut(console);
                System.Console.SetError(errors);
            }
            Assert.DoesNotContain("Exception", logged.ToString());
            return output.ToString();
        }
    }
}
