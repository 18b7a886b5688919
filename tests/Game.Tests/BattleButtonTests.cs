using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The battle's buttons, each played by its click: the pause, the defeat's, the tank swap; and the stress bar.</summary>
    public class BattleButtonTests : TestScene
    {
        /// <summary>The README's first victory, the level before recorded won, then the level's door, engaged.</summary>
        static string[] ToLevel(int levelId, params string[] lines) => FirstVictoryHome.Concat(new[] {
            "call PlayerDataController.updateLevelSaveData " + (levelId - 1) + " 0 Normal 30", "call ScreenManager.goToWorldView",
            "wait 5", "click LevelDoor" + levelId, "click LevelStartBtn", "wait 5", "key Space", "wait 3" }).Concat(lines).ToArray();

        static BattleManager Battle() => Object.FindObjectOfType<BattleManager>();

        /// <summary>Level 2: Escape pauses and Restart restarts it; the settings button pauses it again, and Home goes home.</summary>
        [Fact]
        public void ThePausesButtonsRestartTheLevelAndGoHome()
        {
            Play(ToLevel(2, "key Escape", "wait 2"));
            Assert.True(Battle().BattleTimeManager.pausePanel.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            Assert.Contains("scene: 1_battle", Continue(null, "click RestartBtn", "wait 5"));
            Assert.False(Battle().engaged);

            Continue(null, "key Space", "wait 3", "click SettingBtn", "wait 2");
            Assert.True(Battle().BattleTimeManager.isPaused);
            Assert.Contains("scene: 0_menu", Continue(null, "click HomeBtn", "wait 5"));
        }

        /// <summary>Hardcore lost nowhere (Orra's trial): the defeat offers only the menu button, back to the first screen.</summary>
        [Fact]
        public void HardcoresDefeatOffersOnlyTheMenu()
        {
            // the Hardcore party wins level 1 later: the success screen is left once it shows
            Play(FirstVictoryHome.Take(1).Append("click HardcoreModeButton/Btn").Concat(FirstVictoryHome.Skip(1)).Concat(new[] {
                "wait 10", "call BattleSuccessUIManager.returntoHome", "wait 5", "call PlayerDataController.rewardExperience 900000000",
                "call ScreenManager.goToWorldView", "wait 5", "click Orra",
                "call DialogManager.nextDialog", "call DialogManager.nextDialog", "call DialogManager.nextDialog",
                "click HeartlessnessPortal", "click LevelStartBtn", "wait 5", "key Space", "wait 90" }).ToArray());
            BattleScreenUIManager screen = Object.FindObjectOfType<BattleScreenUIManager>();
            Assert.Equal(PlayerData.GameMode.Hardcore, PlayerDataController.PDM.currentPlayerData.gameMode);
            Assert.True(screen.LevelFailCanvas.activeSelf);
            Assert.Equal(new[] { "DefeatBacktoMenuBtn" },
                screen.LevelFailCanvas.GetComponentsInChildren<UnityEngine.UI.Button>().Select(button => button.name));

            Assert.Contains("scene: 0_0_welcome", Continue(null, "click DefeatBacktoMenuBtn", "wait 5"));
        }

        /// <summary>Level 20 lost: the defeat's retry restarts the level, and after the next loss its world button goes to the map.</summary>
        [Fact]
        public void TheDefeatsButtonsRetryAndGoToTheWorld()
        {
            Play(ToLevel(20, "wait 60"));
            Assert.True(Battle().playerDefeated);

            Assert.Contains("scene: 1_battle", Continue(null, "click DefeatRetryBtn", "wait 5"));
            Assert.False(Battle().playerDefeated);

            Assert.Contains("scene: 1_0_world", Continue(null, "key Space", "wait 60", "click DefeatBacktoWorldBtn", "wait 5"));
        }

        /// <summary>Level 13 (Atiel's Swap): the tank swap button moves the Tank Effect from the tank to the berserker.</summary>
        [Fact]
        public void TheTankSwapMovesTheTankEffectToTheBerserker()
        {
            Play(ToLevel(13, "click tankSwapBtn", "wait 1"));
            Assert.False(Battle().Tank.effectExist("TANK"));
            Assert.True(Battle().DPS1.effectExist("TANK"));
        }

        /// <summary>Level 9: the stress bar's tooltip shows over its own icon, not over a member.</summary>
        [Fact]
        public void TheStressBarsTooltipIsOverItsIconOnly()
        {
            Assert.DoesNotContain("Stress Effect", Play(ToLevel(9, "hover Healer", "wait 0.1", "screen")));
            Assert.Contains("TooltipTitle: Stress Effect", Continue(null, "hover Stressbar/IconBkg/Icon", "wait 0.1", "screen"));
        }
    }
}
