using Xunit;

namespace Game.Tests
{
    public class LootTableTests : TestScene
    {
        [Fact]
        public void PickSkipsZeroWeightAndPercentsFollowWeights()
        {
            var table = new LootTableManager.MaterialLootDropTable();
            table.lootDropItems.Add(new LootTableManager.MaterialLootDropItem { item = "NEVER", probabilityWeight = 0 });
            table.lootDropItems.Add(new LootTableManager.MaterialLootDropItem { item = "COMMON", probabilityWeight = 3 });
            table.lootDropItems.Add(new LootTableManager.MaterialLootDropItem { item = "RARE", probabilityWeight = 1 });
            table.ValidateTable();

            Assert.Equal(75f, table.lootDropItems[1].probabilityPercent, 3);
            int common = 0;
            for (int i = 0; i < 400; i++)
            {
                string picked = table.PickLootDropItem().item;
                Assert.NotEqual("NEVER", picked);
                if (picked == "COMMON") common++;
            }
            Assert.InRange(common, 250, 350);
        }
    }
}
