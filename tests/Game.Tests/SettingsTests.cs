using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world map's settings, which hold no screen manager, return home through the world's manager and close.</summary>
    public class SettingsTests : TestScene
    {
        [Fact]
        public void TheWorldMapsSettingsReturnHome()
        {
            Play(FirstVictoryHome.Concat(new[] { "call ScreenManager.goToWorldView", "wait 5", "key Escape", "click ReturnToMenuBtn", "wait 5" }).ToArray());

            Assert.Equal("0_menu", SceneManager.GetActiveScene().name);
            Assert.False(MessageModalUIManager.MMUIM.SETTING_MODAL.activeSelf);
        }
    }
}
