using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Lowmore: entered from the world map with its key, its first floor's battle room.</summary>
    public class DepthTests : TestScene
    {
        [Fact]
        public void EnteringTheDepthFromTheWorldStartsItsFirstFloorsBattle()
        {
            string output = Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView",
                "wait 5",
                "call DepthUIManager.SelectDepthTier 1",   // the Lowmore's key picked in the bag
                "click LevelStartBtn",
                "wait 3",
                "click depthRoomPrefab(Clone)",
                "wait 5" }).ToArray());

            string world = output.Substring(output.IndexOf("scene: 1_0_world", StringComparison.Ordinal));
            Assert.Contains("scene: 1_battle", world);
            Assert.Equal(0, DepthDataManager.currentDepth.currentDepthFloor);
            Assert.Equal(DepthDataManager.currentDepth.currentRoom.level, LevelDataController.LDM.CurrentLevel);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleManager>());
        }
    }
}
