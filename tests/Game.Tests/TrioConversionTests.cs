using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Orra's trio craft row that turns a jewel socket into a rune socket.</summary>
    public class TrioConversionTests : TestScene
    {
        /// <summary>
        /// At Orra's floor 9 with the row's gold, crystals and stones, the jewel-to-rune row refuses a helm with no
        /// mutation (nothing spent, the socket stays a jewel one); once a mutation crystal has mutated it, the row
        /// turns the socket into a rune socket.
        /// </summary>
        [Fact]
        public void OnlyAMutatedItemsJewelSocketTurnsIntoARuneSocket()
        {
            Play(FirstVictoryHome);
            var helm = new ArtifactSaveInfo { ArtifactKey = "ROLLED_HELM" };
            helm.SaveAttributes.Add(new ArtifactSaveAttribute { attributeType = ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, addedType = ArtifactAttribute.AddedType.ROLL_BASE, quality = 5 });
            helm.sockets.Add(new Socket(StackableMaterial.MaterialType.JEWEL));
            int id = PlayerDataController.PDM.acquireAritfact(helm).savedArtifactId;
            PlayerDataController.PDM.currentPlayerData.highestOrraFloor = 9;
            MaterialDataController.MATDM.acquireMaterial("GOLD", 100000);
            MaterialDataController.MATDM.acquireMaterial("ANGELIC_CRYSTAL", 2);
            MaterialDataController.MATDM.acquireMaterial("THE_MAKER", 4);
            MaterialDataController.MATDM.acquireMaterial("MUTATION_CRYSTAL", 1);
            string jewelToRune = "click TrioCraftingAttributeRowPrefab(Clone)#" + (AttributesManager.ATRM.getRelatedTrioCraftingAttributeByType(OtherGameDataController.DarkAltarType.Orra, 9)
                .FindIndex(attribute => attribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_SOCKET_JEWEL_TO_RUNE) + 1);
            long gold = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");

            Continue(null, "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + id,
                "call Inventory.showCraftView", "click TrioBtn", jewelToRune);
            Assert.Equal(StackableMaterial.MaterialType.JEWEL, PlayerDataController.PDM.getArtifactSaveInfoById(id).sockets.Single().matType);
            Assert.Equal(gold, MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD"));

            Continue(null, "call CraftingManager.showMutateView", "click UpgradeRowPrefab(Clone)#1", "call Inventory.showCraftView", "click TrioBtn", jewelToRune);
            Assert.Equal(StackableMaterial.MaterialType.RUNE, PlayerDataController.PDM.getArtifactSaveInfoById(id).sockets.Single().matType);
            Assert.Equal(gold - 40000, MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD"));
        }
    }
}
