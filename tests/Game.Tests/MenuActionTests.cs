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

        /// <summary>
        /// At home Mutz hands out the Soul Quarter quest once its dialog ends, which unlocks the waypoints' door: a
        /// click on it opens the waypoint view.
        /// </summary>
        [Fact]
        public void MutzGivesTheQuestThatOpensTheWaypoints()
        {
            Play(FirstVictoryHome);
            GameObject waypoints = Object.FindObjectOfType<MenuUIManager>().waypointView;
            Go("click WORLD", "click MUTZ", "key Escape");
            Assert.False(waypoints.activeSelf);
            Assert.True(QuestDataManager.isQuestInProgress("QUEST_MAP_FRAG_SOUL_QUARTER"));

            Go("click WORLD");
            Assert.True(waypoints.activeSelf);
        }

        /// <summary>
        /// In the armory a sword is sold through the confirmation, which then closes with its overlay; the ore is sold
        /// whole with the sell-all button, which goes with the material's selection.
        /// </summary>
        [Fact]
        public void TheArmorySellsTheSwordAndTheOre()
        {
            Play(FirstVictoryHome);
            int sword = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" }).savedArtifactId;
            Go("call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + sword,
                "call ScreenManager.showItemDestroyConfirmModal", "click BtnYes");
            ScreenManager screen = Object.FindObjectOfType<ScreenManager>();
            Assert.Null(PlayerDataController.PDM.getArtifactSaveInfoById(sword));
            Assert.False(screen.ItemDestoryConfirmModal.activeSelf || screen.ModalDisabledOverlay.activeSelf);

            Inventory armory = Object.FindObjectOfType<Inventory>();
            Go("call Inventory.filterBy 6");
            armory.SelectItem(armory.Bag.Items.Single(item => item.StackableMaterial.Key == "O_HOSTI"));
            Go("click craftNSellContainer_MATERIAL_SELL_ALL_BTN");
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("O_HOSTI"));
            Assert.False(armory.craftNSellContainer_MATERIAL_SELL_ALL_BTN.gameObject.activeInHierarchy);
        }

        /// <summary>A sword equipped by double click, then dragged from its slot onto the bag, is unequipped.</summary>
        [Fact]
        public void AnEquippedSwordDraggedOntoTheBagIsUnequipped()
        {
            Play(FirstVictoryHome);
            int sword = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" }).savedArtifactId;
            Go("call MenuUIManager.showArmoryView", "wait 1", "click armoryView/InventoryView/Bag/Grid/ItemPrefab(Clone) double");
            Assert.True(PlayerDataController.PDM.getCurrentlyEquippedArtifactSaveIds().Contains(sword));
            Go("drag Equipment/WEA1/ItemPrefab(Clone) armoryView/InventoryView/Bag");
            Assert.False(PlayerDataController.PDM.getCurrentlyEquippedArtifactSaveIds().Contains(sword));
        }

        /// <summary>
        /// Five Chariot cards, selected in the armory's bag, open the tarot panel: the card chosen there is exchanged
        /// for its reward.
        /// </summary>
        [Fact]
        public void FiveChariotCardsAreExchangedInTheTarotPanel()
        {
            Play(FirstVictoryHome);
            MaterialDataController.MATDM.acquireMaterial("T_CHARIOT", 5);
            long crystals = MaterialDataController.MATDM.getMaterialOwnedByKey("MUTATION_CRYSTAL");
            Go("call MenuUIManager.showArmoryView", "call Inventory.filterBy 6", "wait 1");
            Inventory armory = Object.FindObjectOfType<Inventory>();
            armory.SelectItem(armory.Bag.Items.Single(item => item.StackableMaterial.Key == "T_CHARIOT"));
            string output = Go("click TarotCardPrefab(Clone)", "screen", "click ExchangeButton");

            Assert.Contains("TarotCardInfoView/Name: The Chariot", output);
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("T_CHARIOT"));
            Assert.Equal(crystals + 10, MaterialDataController.MATDM.getMaterialOwnedByKey("MUTATION_CRYSTAL"));
        }

        /// <summary>The atlas sells an artifact for the material its purchase costs.</summary>
        [Fact]
        public void TheAtlasSellsASwordForAlchemyShards()
        {
            Play(FirstVictoryHome);
            MaterialDataController.MATDM.acquireMaterial("ALCHEMY_SHARD", 5);
            Go("call MenuUIManager.showAtlasView", "call ItemAtlasUIManager.purchaseCursedItem SIMPLE_SWORD ALCHEMY_SHARD 5");

            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("ALCHEMY_SHARD"));
            Assert.Contains(PlayerDataController.PDM.currentPlayerData.ArtifactSaveData, saved => saved.ArtifactKey == "SIMPLE_SWORD");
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
