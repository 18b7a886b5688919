/*
 * Two tests play to the first victory, grant an item and materials straight through the data
 * controllers, and then continue with commands that open the armory's craft view and click trio
 * rows. Each Continue resumes the scene the previous call left, so the order of calls matters.
 * Results are read back from the player and material controllers rather than from the screen
 * alone.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>Orra's trio craft row that swaps one augmentation of an item for another.</summary>
    public class TrioReAugTests : TestScene
    {
        /// <summary>
        /// Once Orra's quest V is handed in, the re-augment row of an augmented helm shows its 3 augmentations and one row
        /// for each other possible one, the same rows after an old and a new one are picked; Replace swaps them and pays.
        /// </summary>
        [Fact]
        public void TheReAugmentModalShowsEachAugmentationOnceAfterEachPick()
        {
            Play(FirstVictoryHome);
            int id = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "ROLLED_HELM" }).savedArtifactId;
            MaterialDataController.MATDM.acquireMaterial("GOLD", 101000);
            MaterialDataController.MATDM.acquireMaterial("CHAOS_CRYSTAL", 3);
            MaterialDataController.MATDM.acquireMaterial("THE_MAKER", 8);
            // FindIndex gives the row's 0-based position among Orra's floor 0 rows, and the click
            // suffix counts from 1, so index 2 becomes "#3".
            int reAugRow = AttributesManager.ATRM.getRelatedTrioCraftingAttributeByType(OtherGameDataController.DarkAltarType.Orra, 0)
                .FindIndex(attribute => attribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_RE_AUG) + 1;
            // The helm should hold 3 augmentations, so every other possible augmentation gets one
            // new row; with 10 possible, 7 rows are expected.
            int others = AttributesManager.ATRM.getPossibleAugmentation().Count - 3;
            Continue(null, "call QuestDataManager.acquireQuest QUEST_ORRA_5", "call QuestDataManager.finishQuest QUEST_ORRA_5",
                "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + id, "call Inventory.Augment true",
                "call Inventory.showCraftView", "click TrioBtn", "click TrioCraftingAttributeRowPrefab(Clone)#" + reAugRow);
            // The second augmentation is read before any pick because the old row's Button#2
            // selects it, and the check after Replace expects it gone.
            var old = PlayerDataController.PDM.getArtifactSaveInfoById(id).getAugs()[1].attributeType;

            // "wait 0" checks the modal as opened, before any pick; the next two steps then pick
            // an old augmentation and a new one, checking the row counts after each.
            foreach (string pick in new[] { "wait 0", "click oldAttributesContainer/AugReplaceRow(Clone)/Button#2", "click AugmentNewAttributesContent/AugReplaceRow(Clone)/Button#1" })
            {
                string screen = Continue(null, pick, "screen");
                // The parentheses in "(Clone)" are escaped because Regex would otherwise read them
                // as a group.
                Assert.Equal(3, Regex.Matches(screen, @"oldAttributesContainer/AugReplaceRow\(Clone\)/Text:").Count);
                Assert.Equal(others, Regex.Matches(screen, @"AugmentNewAttributesContent/AugReplaceRow\(Clone\)/Text:").Count);
            }
            // Gold is read just before Replace, so the 100000 drop checked below is only the
            // swap's cost.
            long gold = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");
            Continue(null, "click ReplaceBtn");
            Assert.DoesNotContain(old, PlayerDataController.PDM.getArtifactSaveInfoById(id).getAugs().Select(attribute => attribute.attributeType));
            Assert.Equal(3, PlayerDataController.PDM.getArtifactSaveInfoById(id).getAugs().Count);
            Assert.Equal(gold - 100000, MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD"));
            // The sum is zero only when both the crystals and the makers are used up entirely.
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL") + MaterialDataController.MATDM.getMaterialOwnedByKey("THE_MAKER"));
        }

        /// <summary>A sword trio-crafted twice by Mevor: the overview shows the gold and ore of both crafts, and neither counts as a use.</summary>
        [Fact]
        public void TheOverviewShowsWhatEachTrioCraftSpent()
        {
            Play(FirstVictoryHome);
            int id = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" }).savedArtifactId;
            MaterialDataController.MATDM.acquireMaterial("GOLD", 20000);
            MaterialDataController.MATDM.acquireMaterial("O_HOSTI", 10);
            // Both amounts are read after the grants, so the differences below cover exactly the
            // two crafts.
            long gold = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD"), ore = MaterialDataController.MATDM.getMaterialOwnedByKey("O_HOSTI");
            string screen = Continue(null, "call QuestDataManager.acquireQuest QUEST_MEVOR_1", "call QuestDataManager.finishQuest QUEST_MEVOR_1",
                "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + id, "call Inventory.showCraftView", "click TrioBtn",
                "click TrioCraftingAttributeRowPrefab(Clone)#1", "click TrioCraftingAttributeRowPrefab(Clone)#1", "click CraftingManager/OverviewBtn", "screen");

            // The "n0" format adds thousands separators, matching how the overview shows gold,
            // while the ore amount is compared unformatted.
            Assert.Contains("MatsUsedContainer/GOLD/text: " + (gold - MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD")).ToString("n0"), screen);
            Assert.Contains("MatsUsedContainer/O_HOSTI/text: " + (ore - MaterialDataController.MATDM.getMaterialOwnedByKey("O_HOSTI")), screen);
            // Zero means the crafts' gold is not recorded as a use on the sword.
            Assert.Equal(0, PlayerDataController.PDM.getArtifactSaveInfoById(id).getMatTimeUsedByKey("GOLD"));
        }
    }
}
