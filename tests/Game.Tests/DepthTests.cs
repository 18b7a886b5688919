using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Lowmore: entered from the world map with its key, its first floor's battle room.</summary>
    public class DepthTests : TestScene
    {
        static readonly string[] ToTheFirstRoom = FirstVictoryHome.Concat(new[] {
            "call ScreenManager.goToWorldView",
            "wait 5",
            "call DepthUIManager.SelectDepthTier 1",   // the Lowmore's key picked in the bag
            "click LevelStartBtn",
            "wait 3",
            "click depthRoomPrefab(Clone)",
            "wait 5" }).ToArray();

        [Fact]
        public void EnteringTheDepthFromTheWorldStartsItsFirstFloorsBattle()
        {
            string output = Play(ToTheFirstRoom);

            string world = output.Substring(output.IndexOf("scene: 1_0_world", StringComparison.Ordinal));
            Assert.Contains("scene: 1_battle", world);
            Assert.Equal(0, DepthDataManager.currentDepth.currentDepthFloor);
            Assert.Equal(DepthDataManager.currentDepth.currentRoom.level, LevelDataController.LDM.CurrentLevel);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleManager>());
        }

        /// <summary>The room won, back on the map the floor shows again, the room closed and the exit open to the next floor.</summary>
        [Fact]
        public void ARunSurvivesItsFirstBattleAndGoesDownAFloor()
        {
            Play(ToTheFirstRoom);
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            DepthRoom room = DepthDataManager.currentDepth.currentRoom;
            Continue(() =>
            {
                foreach (EnemyContainer enemy in battle.allEnemiesContainers.Where(enemy => enemy.BossCharacterObj != null))
                    enemy.BossCharacterObj.damage(new DamageData { Amount = (int)enemy.BossCharacterObj.maxHealth * 10, isBlockable = false, isDodgeable = false });
            }, "wait 20", "call BattleSuccessUIManager.returntoWorld", "wait 5");

            Assert.True(room.completed);
            DepthExitUI exit = UnityEngine.Object.FindObjectOfType<DepthExitUI>();
            Assert.False(exit.DepthRoomCardUI.room.locked);
            Continue("click depthExitPrefab(Clone)", "wait 5");
            Assert.Equal(1, DepthDataManager.currentDepth.currentDepthFloor);
        }

        static string Continue(params string[] lines) => Continue(null, lines);
    }
}
