using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The save slots of the first scene: progress kept on disk between runs over the same save folder.</summary>
    public class SaveTests : TestScene
    {
        /// <summary>The next run: a fresh engine and the start's first scene over the same save folder.</summary>
        static string NextRun(params string[] lines)
        {
            Engine.Reset();
            return Play(lines);
        }

        [Fact]
        public void AGameEnteredInOneRunIsListedInItsSlotAndLoadsInTheNext()
        {
            Play("click SaveSlot0/saveSlotButton",
                "call WelcomeUIManager.SelectGameMode Hardcore",
                "click StartButton",
                "call DialogManager.nextDialog",
                "wait 5",
                "quit");

            string output = NextRun("screen", "click SaveSlot0/saveSlotButton", "wait 5");

            Assert.Contains("SaveSlot0/existingContainer/saveTitle: Default Save", output);
            Assert.Contains("SaveSlot0/existingContainer/saveLevel: Level 1", output);
            Assert.Contains("SaveSlot1/newContainer/Text: New Game", output);
            // the click loads the saved player (its hardcore mode kept) and enters the game, no new game asked for
            Assert.Contains("scene: 0_menu", output);
            Assert.Equal(PlayerData.GameMode.Hardcore, PlayerDataController.PDM.currentPlayerData.gameMode);
            Assert.Equal(0, PlayerDataController.PDM.currentPlayerData.saveSlot);
        }

        [Fact]
        public void DeletingASlotOrQuittingFromTheSlotsKeepsNoSave()
        {
            // quitting from the slot screen, no game entered: slot 0 stays empty in the next run
            Play("quit");
            Assert.Contains("SaveSlot0/newContainer/Text: New Game", NextRun("screen", "quit"));

            // a game entered, then deleted from the slot screen: the slot shows a new game at once and in the next run
            Engine.Reset();
            Play("click SaveSlot0/saveSlotButton", "click StartButton", "call DialogManager.nextDialog", "wait 5", "quit");
            string output = NextRun(
                "call WelcomeUIManager.showDeleteConfirmation 0",
                "click DeleteSaveSlotModel/YesButton",
                "screen",
                "quit");
            Assert.Contains("SaveSlot0/newContainer/Text: New Game", output);
            Assert.DoesNotContain("SaveSlot0/existingContainer", output);
            Assert.Contains("SaveSlot0/newContainer/Text: New Game", NextRun("screen", "quit"));
        }
    }
}
