using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The settings' tabs, checkboxes and way back to the first screen; the altar, backfilled and speed-run achievements; the augments rolled.</summary>
    public class SettingsToggleTests : TestScene
    {
        static readonly string[] LevelTwoWithGameplaySettings = FirstVictoryHome.Concat(new[] { "click SETTINGS", "wait 1",
            "click GameplayBtn", "click AutoEngage", "click DetailedRestart", "key Escape", "call ScreenManager.goToWorldView", "wait 5",
            "click LevelDoor2", "click LevelStartBtn", "wait 8" }).ToArray();

        /// <summary>With auto engage checked, level 2's battle engages with no key.</summary>
        [Fact]
        public void AutoEngageEngagesLevelTwoWithNoKey()
        {
            Play(LevelTwoWithGameplaySettings);

            Assert.True(UnityEngine.Object.FindObjectOfType<BattleManager>().engaged);
        }

        /// <summary>With detailed restart checked, a win's restart button opens the level's window.</summary>
        [Fact]
        public void DetailedRestartOpensTheLevelWindowAfterAWin()
        {
            Play(LevelTwoWithGameplaySettings);
            Continue(null, "call BattleManager.allBossesDefeated", "wait 15", "click Restartbutton");

            Assert.True(UnityEngine.Object.FindObjectOfType<BattleSuccessUIManager>().LevelDescriptionModal.gameObject.activeSelf);
        }

        /// <summary>The hotkeys lie in the control tab: the gameplay tab doesn't show them.</summary>
        [Fact]
        public void TheHotkeysShowOnlyOnTheControlTab()
        {
            string control = Play(FirstVictoryHome.Concat(new[] { "click SETTINGS", "wait 1", "click ControlBtn", "screen" }).ToArray());
            string gameplay = Continue(null, "click GameplayBtn", "screen");

            Assert.Contains("ControlSettingView/HotKeyBtn_Engage/Text: Space", control);
            Assert.DoesNotContain("HotKeyBtn_Engage", gameplay);
        }

        /// <summary>The home's settings go back to the save slots.</summary>
        [Fact]
        public void TheHomesSettingsReturnToTheFirstScreen()
        {
            Play(FirstVictoryHome.Concat(new[] { "click SETTINGS", "wait 1", "click ReturnToMenuBtn", "wait 5" }).ToArray());

            Assert.Equal(Program.FIRST_SCENE, SceneManager.GetActiveScene().name);
        }

        /// <summary>Orra's first quest handed in raises her floor to 1, which unlocks ORRA_1.</summary>
        [Fact]
        public void OrrasFirstQuestHandedInUnlocksHerAltarAchievement()
        {
            Play(FirstVictoryHome.Concat(new[] { "call PlayerDataController.rewardExperience 150000", "call ScreenManager.goToWorldView", "wait 5",
                "click Orra", "call DialogManager.nextDialog", "call DialogManager.nextDialog", "call DialogManager.nextDialog",
                "click HeartlessnessPortal", "click LevelStartBtn", "wait 5", "key Space", "call BattleManager.allBossesDefeated", "wait 15",
                "click ContinueButton", "wait 5" }).ToArray());
            Assert.DoesNotContain("ORRA_1", PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys);

            Continue(null, "click Orra", "call DialogManager.nextDialog", "call DialogManager.nextDialog", "call DialogManager.nextDialog");
            Assert.Contains("ORRA_1", PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys);
        }

        /// <summary>The speed-run check run as the first win is saved leaves First Encounter, which names no timed level, unlocked;
        /// at level 91 the achievements view backfills Level 50, which the level-up checks don't reach; a fast Insane win of
        /// level 1 unlocks its timed achievement.</summary>
        [Fact]
        public void TheSpeedRunCheckKeepsFirstEncounterTheViewBackfillsAndAFastInsaneWinUnlocks()
        {
            Play(FirstVictoryHome);
            Assert.Contains("FIRST_ENCOUNTER", PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys);

            Continue(null, "call PlayerDataController.rewardExperience 900000000", "click ACHIEVEMENTS");
            Assert.Contains("LVL_50", PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys);

            Continue(null, "key Escape", "call PlayerDataController.updateLevelSaveData 1 0 Brutal 60", "call ScreenManager.goToWorldView", "wait 5",
                "click LevelDoor1", "click InsaneBtn", "click LevelStartBtn", "wait 5", "key Space", "wait 2", "call BattleManager.allBossesDefeated", "wait 15");
            Assert.Contains("SPEED_BONE_KNIGHT", PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys);
            Assert.Contains("FIRST_ENCOUNTER", PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys);
        }

        /// <summary>No augment can roll a talent or skill level, which would have no talent or skill to raise.</summary>
        [Fact]
        public void NoAugmentRollsATalentOrSkillLevel()
        {
            Play();

            Assert.DoesNotContain(AttributesManager.ATRM.getPossibleAugmentation(), attribute =>
                attribute.attributeType is ArtifactAttribute.AttriubteType.TALENT_LEVEL or ArtifactAttribute.AttriubteType.SKILL_LEVEL);
        }
    }
}
