/*
 * Starts from the first victory at home, then writes level clears straight into the player data,
 * with no battle played, and reads the atlas unlock state of two artifacts after each write.
 */
using Xunit;

namespace Game.Tests
{
    public class ArtifactDataTests : TestScene
    {
        /// <summary>A level's unique opens in the atlas with the clear of the difficulty whose loot lists it, not another's.</summary>
        [Fact]
        public void AUniqueUnlocksInTheAtlasWithTheClearOfTheDifficultyThatListsIt()
        {
            Play(FirstVictoryHome);
            Artifact worship = ArtifactDataController.ADM.getArtifactByKey("WORSHIP");
            Artifact honor = ArtifactDataController.ADM.getArtifactByKey("HONOR");
            Assert.False(ArtifactDataController.isArtifactUnlocked(worship));

            // Levels 12 and 6 are recorded cleared on Normal, which unlocks WORSHIP; HONOR stays
            // locked, so the Normal clear of level 6 does not unlock it.
            PlayerDataController.PDM.updateLevelSaveData(12, 0, Level.DifficultyData.Normal, 30);
            PlayerDataController.PDM.updateLevelSaveData(6, 0, Level.DifficultyData.Normal, 30);
            Assert.True(ArtifactDataController.isArtifactUnlocked(worship));
            Assert.False(ArtifactDataController.isArtifactUnlocked(honor));

            // The only new record is level 6 on Insane, so HONOR unlocks from that difficulty's
            // clear of the same level.
            PlayerDataController.PDM.updateLevelSaveData(6, 0, Level.DifficultyData.Insane, 30);
            Assert.True(ArtifactDataController.isArtifactUnlocked(honor));
        }
    }
}
