using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start's own builders and commands, as a player types them.</summary>
    public class StartTests : TestScene
    {
        /// <summary>Plays the lines from the first scene; what the game printed, failing on any exception it logged.</summary>
        static string Play(params string[] lines)
        {
            TextWriter console = Console.Out, errors = Console.Error;
            var output = new StringWriter();
            var logged = new StringWriter();
            Console.SetOut(output);
            Console.SetError(logged);
            try
            {
                Program.RegisterScenes();
                Engine.LoadScene(Program.FIRST_SCENE);
                foreach (string line in lines) Commands.Execute(line);
            }
            finally
            {
                Console.SetOut(console);
                Console.SetError(errors);
            }
            Assert.DoesNotContain("Exception", logged.ToString());
            return output.ToString();
        }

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
    }
}
