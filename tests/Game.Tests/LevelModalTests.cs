using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The level window's difficulty steps, after the first victory.</summary>
    public class LevelModalTests : TestScene
    {
        /// <summary>
        /// Level 1 switched to Brutal shows Brutal's rewards and boss damage; level 2, opened at Brutal (locked) and
        /// switched to Normal, no longer shows the lock's text.
        /// </summary>
        [Fact]
        public void ASwitchedDifficultyShowsItsRewardsBossStatsAndLock()
        {
            string brutal = Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1", "call StepControl.Brutal", "screen" }).ToArray());
            Assert.Contains("LevelModal/LootEXPReward: 351", brutal);
            Assert.Contains("LevelModal/LootGoldReward: 131", brutal);
            Assert.Contains("Total damage: </color>64", brutal);

            string normal = Continue(null, "key Escape", "click LevelDoor2", "call StepControl.Normal", "screen");
            Assert.Contains("LevelModal/LootEXPReward: 176", normal);
            Assert.DoesNotContain("to unlock", normal);
        }
    }
}
