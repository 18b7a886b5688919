using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The armory's mutate tab: a mutation crystal mutates an artifact, feathers cleanse it.</summary>
    public class MutationTests : TestScene
    {
        /// <summary>
        /// A sword whose one attribute is physical: the crystal weakens the physical attributes, and since a
        /// weakening drops its own enhancement from the pool, the other half is the quality mod. Cleansing removes both.
        /// </summary>
        [Fact]
        public void AMutationCrystalMutatesByTheAttributesTagsAndFeathersCleanseIt()
        {
            Play(FirstVictoryHome);
            var sword = new ArtifactSaveInfo { ArtifactKey = "ROLLED_SWORD" };
            sword.SaveAttributes.Add(new ArtifactSaveAttribute { attributeType = ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, addedType = ArtifactAttribute.AddedType.ROLL, quality = 5 });
            int id = PlayerDataController.PDM.acquireAritfact(sword).savedArtifactId;
            MaterialDataController.MATDM.acquireMaterial("MUTATION_CRYSTAL", 1);
            MaterialDataController.MATDM.acquireMaterial("FEATHER", 1);
            PlayerDataController.PDM.SavePlayerData();
            Engine.Reset();

            Play("click SaveSlot0/saveSlotButton", "wait 5", "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + id,
                "call Inventory.showCraftView", "call CraftingManager.showMutateView", "click UpgradeRowPrefab(Clone)#1");
            List<ArtifactSaveAttribute> mutations = PlayerDataController.PDM.getArtifactSaveInfoById(id).enhancementAttr;
            Assert.Equal(new[] { ArtifactAttribute.AttriubteType.QUALITY_MOD, ArtifactAttribute.AttriubteType.WEAKEN_ATTR_PHYSICAL },
                mutations.Where(attr => attr.addedType == ArtifactAttribute.AddedType.MUTATION).Select(attr => attr.attributeType));
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("MUTATION_CRYSTAL"));

            Continue(null, "click UpgradeRowPrefab(Clone)#2");
            Assert.Empty(PlayerDataController.PDM.getArtifactSaveInfoById(id).enhancementAttr);
        }
    }
}
