/*
 * Tests loot tables at two levels. It first checks the generic weighted pick on a table built by
 * hand. It then checks the material table built for the current level and difficulty. Using the
 * real data, it checks that every level's loot keys name artifacts and that discoverable artifacts
 * drop somewhere. Finally it checks that rolled drops from a high level and a dungeon can get
 * sockets. Every test except the first loads the first scene's managers and sets the current level
 * or dungeon before it reads or rolls.
 */
using System.Linq;
using UnityEngine;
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
            // The weights 0, 3 and 1 add up to 4, so after ValidateTable COMMON's percent is 3/4 =
            // 75. This is checked to three decimal places.
            table.ValidateTable();

            Assert.Equal(75f, table.lootDropItems[1].probabilityPercent, 3);
            int common = 0;
            // No seed is set here: 400 picks should give about 300 commons, and 250 to 350 are
            // accepted.
            for (int i = 0; i < 400; i++)
            {
                string picked = table.PickLootDropItem().item;
                Assert.NotEqual("NEVER", picked);
                if (picked == "COMMON") common++;
            }
            Assert.InRange(common, 250, 350);
        }

        [Fact]
        public void MaterialRollFromALevelTableOnlyGivesDroppableMaterialsOfThatLevel()
        {
            // the first scene's managers, then level 2 on Normal chosen as the map would
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            Engine.Step();
            LevelDataController.LDM.CurrentLevel = LevelDataController.LDM.getLevelbyId(2);
            LevelDataController.LDM.setDifficultyOnCurrentLevel(Level.DifficultyData.Normal);
            // Casting the difficulty to an int gives its index in Difficulties.
            int suggested = LevelDataController.LDM.CurrentLevel.Difficulties[(int)Level.DifficultyData.Normal].suggestedLevel;

            var table = LootTableManager.LTM.buildMaterialLootDropTableByLevel(false);
            table.ValidateTable();
            // A fixed seed makes the 50 picks repeat the same way on every run.
            Random.InitState(7);
            for (int i = 0; i < 50; i++)
            {
                string key = table.PickLootDropItem().item;
                // Single requires each picked key to match exactly one material in the data.
                StackableMaterial material = MaterialDataController.MATDM.materialData.Materials.Single(m => m.Key == key);
                Assert.True(material.isDroppable, key);
                // The level's suggested level must lie between the material's minimum and maximum
                // monster level.
                Assert.InRange(suggested, material.monsterLevelMIN, material.monsterLevelMAX);
            }
            // a material whose level range starts above the level stays out of its table
            Assert.Contains(MaterialDataController.MATDM.materialData.Materials, m => m.isDroppable && m.monsterLevelMIN > suggested);
            Assert.DoesNotContain(table.lootDropItems, d => MaterialDataController.MATDM.getMaterialByKey(d.item).monsterLevelMIN > suggested);
        }

        /// <summary>The first scene's managers, as a new game has them loaded.</summary>
        static void Start()
        {
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            Engine.Step();
        }

        /// <summary>Each key a level drops is an artifact of the data, and each unique artifact drops from a level.</summary>
        [Fact]
        public void EveryLootKeyLoadsAndEveryUniqueArtifactDropsFromALevel()
        {
            Start();
            // Every loot key of every difficulty of every level must resolve to an artifact. Each
            // failure message names the level id and the key.
            foreach (Level level in LevelDataController.LDM.levelData.Levels)
                foreach (LevelDifficultyData difficulty in level.Difficulties)
                    foreach (string key in difficulty.Loot)
                        Assert.True(ArtifactDataController.ADM.getArtifactByKey(key) != null, level.Id + ": " + key);
            // In the other direction, each discoverable artifact that is not a depth artifact must
            // appear in some level's loot.
            foreach (Artifact artifact in ArtifactDataController.ADM.artifactData.Artifacts.Where(a => a.isDiscoverable && !a.isDepth))
                Assert.True(LevelDataController.LDM.getLevelContainingArtifact(artifact.Key) != null, artifact.Key);
        }

        /// <summary>The last guardian's and the Inner Courtyard's rolled drops reach item level 20, so sockets roll.</summary>
        [Fact]
        public void AGuardiansAndAHighDungeonsRolledDropsCanCarryASocket()
        {
            Start();
            // Level 33 is made current before rolling its drops.
            LevelDataController.LDM.CurrentLevel = LevelDataController.LDM.getLevelbyId(33);
            Random.InitState(3);
            // Socketed rolls ten batches for the given id and wraps each drop in an Artifact. It
            // returns true once any drop gets at least one rolled socket.
            bool Socketed(int id, bool isDungeon) => Enumerable.Range(0, 10)
                .SelectMany(i => LootTableManager.LTM.rollArtifactByLevelId(id, Level.DifficultyData.Normal, 1, 10, isDungeon))
                .Any(drop => SocketDataController.addSocketToArtifact(new Artifact(drop)).tempRolledSockets.Count > 0);
            Assert.True(Socketed(33, false));
            // The dungeon is made current before the dungeon roll.
            LevelDataController.LDM.CurrentDungeon = LevelDataController.LDM.getDungeonbyId(5);
            Assert.True(Socketed(5, true));
        }
    }
}
