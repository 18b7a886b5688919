using System;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// A save code exported to the clipboard in one run is pasted and imported in the next: after the renew skill
        /// was unbound, the import brings back the exported player with renew bound.
        /// </summary>
        [Fact]
        public void ASaveCodeExportedInOneRunIsImportedInTheNext()
        {
            Play(FirstVictoryHome.Concat(new[]
            {
                "call MenuUIManager.showSettingView", "call SettingViewController.showSaveCodeModal",
                "call SettingViewController.copyToClipBoardCode", "quit"
            }).ToArray());

            NextRun("click SaveSlot0/saveSlotButton", "wait 5", "call MenuUIManager.showSkillSetupView", "wait 1",
                "drag SkillSlot1/Container/SkillItem/skillItemPrefab(Clone) totalSkillListContainer");
            Assert.Equal("NONE", PlayerDataController.PDM.getSkillBindingByIndex(1));
            string output = Continue(null, "key Escape", "call MenuUIManager.showSettingView", "call SettingViewController.showImportSaveCodeModal",
                "call SettingViewController.pastefromClipBoardCode", "call SettingViewController.LoadSave", "screen", "wait 5");

            // the clipboard outlives the run, as the system's does: the code is kept in the save folder
            Assert.Contains("settingView/SaveCodeInput: " + File.ReadAllText(Path.Combine(saveFolder, "clipboard.txt")), output);
            Assert.Contains("settingView/ErrorText: Load Successful!", output);
            Assert.Equal("RENEW", PlayerDataController.PDM.getSkillBindingByIndex(1));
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
