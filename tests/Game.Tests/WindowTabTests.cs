using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The level and depth windows played by their clicks: the difficulty steps, the tabs, the chaos cleanse, the success screen's window.</summary>
    public class WindowTabTests : TestScene
    {
        /// <summary>A new game with level 5 won on Normal and Brutal, on the world map.</summary>
        static readonly string[] Level5WonOnBrutal = FirstVictoryHome.Concat(new[] {
            "call PlayerDataController.updateLevelSaveData 4 0 Normal 30",
            "call PlayerDataController.updateLevelSaveData 5 0 Normal 30",
            "call PlayerDataController.updateLevelSaveData 5 0 Brutal 30",
            "call ScreenManager.goToWorldView", "wait 5" }).ToArray();

        /// <summary>
        /// Insane's loot is locked before its win (the journal hidden), the journal's defensive tab shows the boss's health, and a step
        /// switched while the loot view is open redraws it with that difficulty's loot.
        /// </summary>
        [Fact]
        public void TheStepsAndTabsOpenTheirViews()
        {
            string insane = Play(Level5WonOnBrutal.Concat(new[] { "click LevelDoor5", "click InsaneBtn", "click LootBtn", "screen" }).ToArray());
            Assert.Contains("LootViewLockedText: Defeat the boss at this difficulty to unlock", insane);
            Assert.DoesNotContain("AtlasBoss", insane);   // the journal shows by its own tab only

            Assert.Contains("DefensiveStatsView/AtlasBossHealth: <color=#707070FF>Health: </color>32,000",
                Continue(null, "click BossInfoBtn", "click DefensiveStatsBtn", "screen"));

            string normal = Continue(null, "click LootBtn", "click NormalBtn", "screen");
            Assert.Contains("LootViewUnlocked/LootItemName: Simple Sword", normal);
            Assert.DoesNotContain("LootViewLockedText", normal);
        }

        /// <summary>A crystal fed to level 5 after its Insane win lists the level's mods; the cleanse button removes them.</summary>
        [Fact]
        public void TheChaosViewsCleanseRemovesTheFedMods()
        {
            string fed = Play(Level5WonOnBrutal.Concat(new[] {
                "call PlayerDataController.updateLevelSaveData 5 0 Insane 30", "call PlayerDataController.addChaosCrystal 1",
                "click LevelDoor5", "click InsaneBtn", "click ChaosBtn", "click ChaosViewFeedCrystalBtn", "wait 2", "screen" }).ToArray());
            Assert.Contains("ChaosCorruptedViewAttributePrefab(Clone)/Text: ", fed);

            Assert.DoesNotContain("ChaosCorruptedView", Continue(null, "click ChaosViewCleanseBtn", "screen"));
            Assert.False(MonsterModManager.MMC.levelHasChaosAttributes(5, false));
        }

        /// <summary>A guardian has one difficulty: its window shows no steps.</summary>
        [Fact]
        public void AOneDifficultyLevelsWindowHasNoSteps()
        {
            Play(FirstVictoryHome.Concat(new[] {
                "call PlayerDataController.updateLevelSaveData 28 0 Normal 30", "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor29" }).ToArray());

            LevelDescriptionModalController window = UnityEngine.Object.FindObjectOfType<WorldUIManager>().LevelModal;
            Assert.True(window.gameObject.activeSelf);
            Assert.False(window.LevelDifficultyStepControl.activeSelf);
        }

        /// <summary>The Lowmore's window, on its chaos tab, shows the crystals owned and goes back to the depth's items by its loot tab.</summary>
        [Fact]
        public void TheDepthWindowsTabsShowTheCrystalsOwnedAndItsItems()
        {
            string chaos = Play(FirstVictoryHome.Concat(new[] { "call PlayerDataController.addChaosCrystal 1",
                "call ScreenManager.goToWorldView", "wait 5", "call QuestDataManager.acquireQuest QUEST_FINISH_LOWMORE",
                "click ItemPrefab(Clone)#2", "click DepthModal/ChaosBtn", "screen" }).ToArray());
            Assert.Contains("DepthModal/ParentView/ChaosView/ChaosViewCurrentCrystal: 1", chaos);

            string loot = Continue(null, "click DepthModal/LootBtn", "screen");
            Assert.Contains("DepthModal/ParentView/LootView/LootViewExtra: As you discover new items", loot);
            Assert.Single(UnityEngine.Object.FindObjectOfType<DepthLevelDescriptionModal>().LootItemContainer.transform.Cast<UnityEngine.Transform>());
        }

        /// <summary>Leaving the success screen for the battle hides its level window's start button (no second start).</summary>
        [Fact]
        public void TheSuccessScreensReturnHidesItsWindowsStart()
        {
            Play(FirstVictoryHome.Take(FirstVictoryHome.Length - 2).Concat(new[] {
                "call BattleSuccessUIManager.showRestartModal", "call BattleSuccessUIManager.returntoBattle" }).ToArray());

            LevelDescriptionModalController window = UnityEngine.Object.FindObjectOfType<BattleSuccessUIManager>().LevelDescriptionModal;
            Assert.True(window.gameObject.activeSelf);
            Assert.False(window.LevelStartBtn.activeSelf);
        }
    }
}
