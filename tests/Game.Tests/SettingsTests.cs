using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world map's settings, which hold no screen manager, return home through the world's manager and close; the
    /// home's rebind a hotkey by its click and end the game.
    /// </summary>
    public class SettingsTests : TestScene
    {
        [Fact]
        public void TheWorldMapsSettingsReturnHome()
        {
            Play(FirstVictoryHome.Concat(new[] { "call ScreenManager.goToWorldView", "wait 5", "key Escape", "click ReturnToMenuBtn", "wait 5" }).ToArray());

            Assert.Equal("0_menu", SceneManager.GetActiveScene().name);
            Assert.False(MessageModalUIManager.MMUIM.SETTING_MODAL.activeSelf);
        }

        /// <summary>The engage hotkey clicked, then F: the row shows F, and level 2's battle waits for F, not Space.</summary>
        [Fact]
        public void AClickedHotkeyTakesTheNextKey()
        {
            string settings = Play(FirstVictoryHome.Concat(new[] { "click SETTINGS", "wait 1", "click ControlBtn", "click HotKeyBtn_Engage",
                "key F", "wait 1", "screen", "key Escape", "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor2",
                "click LevelStartBtn", "wait 5", "key Space", "wait 1" }).ToArray());
            Assert.Contains("ControlSettingView/HotKeyBtn_Engage/Text: F", settings);
            Assert.False(UnityEngine.Object.FindObjectOfType<BattleManager>().engaged);

            Continue(null, "key F", "wait 1");
            Assert.True(UnityEngine.Object.FindObjectOfType<BattleManager>().engaged);
        }

        /// <summary>The home's settings end the game.</summary>
        [Fact]
        public void TheHomesExitGameBtnEndsTheGame()
        {
            Play(FirstVictoryHome.Concat(new[] { "click SETTINGS", "wait 1", "click ExitGameBtn" }).ToArray());

            Assert.True(UnityEngine.Application.quitRequested);
        }
    }
}
