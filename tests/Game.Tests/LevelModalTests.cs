using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The level window's difficulty steps, after the first victory.</summary>
    public class LevelModalTests : TestScene
    {
        /// <summary>
        /// Level 1 switched to Brutal shows Brutal's rewards and boss damage; level 2, opened at Brutal (locked) and
        /// switched to Normal, no longer shows the lock's text.
        /// </summary>
        [Fact]
        public void ASwitchedDifficultyShowsItsRewardsBossStatsAndLock()
        {
            string brutal = Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1", "click BrutalBtn", "click BossInfoBtn", "screen" }).ToArray());
            Assert.Contains("LevelModal/LootEXPReward: 351", brutal);
            Assert.Contains("LevelModal/LootGoldReward: 131", brutal);
            Assert.Contains("Total damage: </color>64", brutal);

            string normal = Continue(null, "key Escape", "click LevelDoor2", "click NormalBtn", "screen");
            Assert.Contains("LevelModal/LootEXPReward: 176", normal);
            Assert.DoesNotContain("to unlock", normal);
        }

        /// <summary>A chaos crystal fed to level 1 (won on Insane) adds its gold bonus to the window's reward, as the win does.</summary>
        [Fact]
        public void AFedLevelsWindowShowsTheChaosGoldBonus()
        {
            string[] door = { "key Escape", "wait 1", "click LevelDoor1", "click InsaneBtn", "screen" };
            string unfed = Play(FirstVictoryHome.Concat(new[] {
                "call PlayerDataController.updateLevelSaveData 1 0 Insane 60", "call PlayerDataController.addChaosCrystal 1",
                "call ScreenManager.goToWorldView", "wait 5" }).Concat(door.Skip(2)).ToArray());
            string fed = Continue(null, new[] { "click ChaosBtn", "click ChaosViewFeedCrystalBtn", "wait 3" }.Concat(door).ToArray());
            long Gold(string screen) => long.Parse(screen.Split('\n').Last(line => line.Contains("LevelModal/LootGoldReward: ")).Split(": ")[1].Replace(",", ""));
            int bonus = MonsterModManager.MMC.getTotalGoldIncreaseBySaveAttributes(MonsterModManager.MMC.getChaosAttributesByLevelId(1, false));
            Assert.True(bonus > 0);
            Assert.Equal((long)(Gold(unfed) * (1 + bonus / 100f)), Gold(fed));
        }

        /// <summary>The window closed while the first crystal is being placed keeps the crystal, as no chaos was added.</summary>
        [Fact]
        public void AWindowClosedWhileTheFirstCrystalIsPlacedKeepsTheCrystal()
        {
            Play(FirstVictoryHome.Concat(new[] {
                "call PlayerDataController.updateLevelSaveData 1 0 Insane 60", "call PlayerDataController.addChaosCrystal 1",
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1", "click InsaneBtn",
                "click ChaosBtn", "click ChaosViewFeedCrystalBtn", "wait 0.5", "key Escape", "wait 3" }).ToArray());
            Assert.False(UnityEngine.Object.FindObjectOfType<WorldUIManager>().LevelModal.gameObject.activeSelf);
            Assert.Equal(0, PlayerDataController.PDM.getLevelSaveInfoByid(1).numOfChaosCrystalFed);
            Assert.Equal(1, MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL"));
        }
    }
}
