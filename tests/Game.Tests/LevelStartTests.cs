using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The level window's start button, which its difficulty's lock hides.</summary>
    public class LevelStartTests : TestScene
    {
        /// <summary>Level 2 on Brutal before its Normal win shows its lock and no start button: the click starts nothing; on Normal it starts.</summary>
        [Fact]
        public void ALockedDifficultyHasNoStartButton()
        {
            string brutal = Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor2", "click BrutalBtn", "screen",
                "click LevelStartBtn", "wait 5" }).ToArray());
            Assert.Contains("LevelLockBtnText: Defeat Normal to unlock", brutal);
            Assert.Null(UnityEngine.Object.FindObjectOfType<BattleManager>());

            Continue(null, "click NormalBtn", "click LevelStartBtn", "wait 5");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleManager>());
            Assert.Equal(2, LevelDataController.LDM.CurrentLevel.Id);
            Assert.Equal(Level.DifficultyData.Normal, LevelDataController.LDM.getCurrentDifficulty());
        }
    }
}
