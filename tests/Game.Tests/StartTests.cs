using System;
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
            string output = Play(
                // the README's new game, through the first battle to its success screen
                "click SaveSlot0/saveSlotButton",
                "click StartButton",
                "call DialogManager.nextDialog",
                "wait 5",
                "call DialogManager.nextDialog",
                "call DialogManager.nextDialog",
                "call DialogManager.nextDialog",
                "wait 5",
                "call BattleManager.selectPlayer 0",
                "call BattleScreenUIManager.hideLevelTutHealModal",
                "wait 10",
                "call BattleScreenUIManager.hideLevelTutRenewModal",
                "wait 10",
                "call BattleScreenUIManager.hideLevelTutDebuffModal",
                "wait 60",
                // home, the world map, the second level's door, its start button
                "call BattleSuccessUIManager.returntoHome",
                "wait 5",
                "call ScreenManager.goToWorldView",
                "wait 5",
                "click LevelDoor2",
                "screen",
                "call LevelDescriptionModalController.startLevel",
                "wait 5");

            Assert.Contains("scene: 1_0_world", output);
            string world = output.Substring(output.IndexOf("scene: 1_0_world", StringComparison.Ordinal));
            Assert.Contains("LevelModal/LevelModalTitle: Gump", world);
            Assert.Contains("scene: 1_battle", world);
            Assert.Equal(2, LevelDataController.LDM.CurrentLevel.Id);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleManager>());
        }
    }
}
