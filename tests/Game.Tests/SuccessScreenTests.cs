using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The success screen's ways on and its chaos panel, each pressed by its click.</summary>
    public class SuccessScreenTests : TestScene
    {
        /// <summary>From home after the first victory, level 2 (Gump) won at once, to its success screen's buttons.</summary>
        static readonly string[] LevelTwoWon = FirstVictoryHome.Concat(new[] { "call ScreenManager.goToWorldView", "wait 5",
            "click LevelDoor2", "click LevelStartBtn", "wait 5", "key Space", "wait 3", "call BattleManager.allBossesDefeated", "wait 20" }).ToArray();

        static string AfterTheWin(string output) => output.Split("scene: 2_battle_success").Last();

        /// <summary>Level 1's Normal win shows no home button; level 2's goes home.</summary>
        [Fact]
        public void TheHomeButtonGoesHomeButNotAfterLevelOne()
        {
            Assert.DoesNotContain("scene: ", AfterTheWin(Play(FirstVictoryHome.SkipLast(2).Concat(new[] { "click BackToHomeButton", "wait 5" }).ToArray())));
            string output = Continue(null, LevelTwoWon.Skip(FirstVictoryHome.Length - 2).Concat(new[] { "click BackToHomeButton", "wait 5" }).ToArray());
            Assert.Contains("scene: 0_menu", AfterTheWin(output));
        }

        /// <summary>A win's continue button goes to the world map.</summary>
        [Fact]
        public void TheContinueButtonGoesToTheWorldMap()
        {
            string output = Play(LevelTwoWon.Concat(new[] { "click ContinueButton", "wait 5" }).ToArray());
            Assert.Contains("scene: 1_0_world", AfterTheWin(output));
        }

        /// <summary>
        /// Level 5's first Insane win gives the first chaos crystal and shows the chaos panel: its feed button (kept through
        /// the panel's clearing of listeners each frame) feeds it to the level, lighting a crystal; its cleanse takes it off.
        /// </summary>
        [Fact]
        public void ThePanelFeedsACrystalAndCleansesTheChaos()
        {
            Play(FirstVictoryHome.Concat(new[] { "call PlayerDataController.updateLevelSaveData 4 0 Normal 60",
                "call PlayerDataController.updateLevelSaveData 5 0 Normal 60", "call PlayerDataController.updateLevelSaveData 5 0 Brutal 60",
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor5", "click InsaneBtn", "click LevelStartBtn", "wait 5",
                "key Space", "wait 3", "call BattleManager.allBossesDefeated", "wait 20", "click AddChaosBtn", "wait 2" }).ToArray());
            LevelCompleteionSaveInfo level = PlayerDataController.PDM.getLevelSaveInfoByid(5, false);
            Assert.Equal(1, level.numOfChaosCrystalFed);
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL"));
            Assert.False(UnityEngine.Object.FindObjectOfType<ChaosRestartUI>().ChaosCrystals[0].transform.Find("Gray").gameObject.activeSelf);

            Continue(null, "click CleanseBtn", "wait 1");
            Assert.Equal(0, level.numOfChaosCrystalFed);
        }
    }
}
