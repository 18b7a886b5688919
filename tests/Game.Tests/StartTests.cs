using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start's own builders and commands, as a player types them.</summary>
    public class StartTests : TestScene
    {
        [Fact]
        public void NewGameInAnEmptySlotReachesTheFirstBattle()
        {
            string output = Play(
                "screen",
                "click SaveSlot0/saveSlotButton",
                "click StartButton",
                "call DialogManager.nextDialog",
                "wait 5");

            Assert.Contains("SaveSlot0/newContainer/Text: New Game", output);
            Assert.Contains("scene: 1_battle", output);
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            Assert.NotNull(battle);
            Assert.True(battle.Tank.currentHealth > 0);
            Assert.NotEmpty(battle.allEnemiesContainers);
            Assert.Equal(0, PlayerDataController.PDM.currentPlayerData.saveSlot);
        }

        /// <summary>The world map as the start builds it: after a victory the player goes on to the next level.</summary>
        [Fact]
        public void AfterTheFirstVictoryTheNextLevelsDoorStartsItsBattle()
        {
            string output = Play(FirstVictoryHome.Concat(new[] {
                // the world map, the second level's door, its start button
                "call ScreenManager.goToWorldView",
                "wait 5",
                "click LevelDoor2",
                "screen",
                "call LevelDescriptionModalController.startLevel",
                "wait 5" }).ToArray());

            Assert.Contains("scene: 1_0_world", output);
            string world = output.Substring(output.IndexOf("scene: 1_0_world", StringComparison.Ordinal));
            Assert.Contains("LevelModal/LevelModalTitle: Gump", world);
            Assert.Contains("scene: 1_battle", world);
            Assert.Equal(2, LevelDataController.LDM.CurrentLevel.Id);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleManager>());
        }
    }
}
