using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Lowmore: entered from the world map with its key, its first floor's battle room.</summary>
    public class DepthTests : TestScene
    {
        static readonly string[] IntoTheDepth = FirstVictoryHome.Concat(new[] {
            "call ScreenManager.goToWorldView",
            "wait 5",
            "call QuestDataManager.acquireQuest QUEST_FINISH_LOWMORE",   // taking the quest gives the Lowmore's key
            "click ItemPrefab(Clone)#2",   // the key picked in the depth's bag, after the Haven's map fragment
            "click LevelStartBtn",
            "wait 3" }).ToArray();

        static readonly string[] ToTheFirstRoom = IntoTheDepth.Concat(new[] { "click depthRoomPrefab(Clone)", "wait 5" }).ToArray();

        [Fact]
        public void EnteringTheDepthFromTheWorldStartsItsFirstFloorsBattle()
        {
            string output = Play(ToTheFirstRoom);

            string world = output.Substring(output.IndexOf("scene: 1_0_world", StringComparison.Ordinal));
            Assert.Contains("scene: 1_battle", world);
            Assert.Equal(0, DepthDataManager.currentDepth.currentDepthFloor);
            Assert.Equal(DepthDataManager.currentDepth.currentRoom.level, LevelDataController.LDM.CurrentLevel);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleManager>());
        }

        /// <summary>The room won, back on the map the floor shows again, the room closed and the exit open to the next floor.</summary>
        [Fact]
        public void ARunSurvivesItsFirstBattleAndGoesDownAFloor()
        {
            Play(ToTheFirstRoom);
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            DepthRoom room = DepthDataManager.currentDepth.currentRoom;
            Continue(() =>
            {
                foreach (EnemyContainer enemy in battle.allEnemiesContainers.Where(enemy => enemy.BossCharacterObj != null))
                    enemy.BossCharacterObj.damage(new DamageData { Amount = (int)enemy.BossCharacterObj.maxHealth * 10, isBlockable = false, isDodgeable = false });
            }, "wait 20", "click ContinueButton", "wait 5");

            Assert.True(room.completed);
            DepthExitUI exit = UnityEngine.Object.FindObjectOfType<DepthExitUI>();
            Assert.False(exit.DepthRoomCardUI.room.locked);
            Continue("click depthExitPrefab(Clone)", "wait 5");
            Assert.Equal(1, DepthDataManager.currentDepth.currentDepthFloor);
        }

        /// <summary>A room of Solaria and Lunaria names the day and night cycle: its card tells of it, its battle starts by day.</summary>
        [Fact]
        public void TheDayAndNightRoomsBattleStartsByDay()
        {
            Play(IntoTheDepth);
            // each monster room of the floor gets the day and night rooms' effect, whichever the click finds first
            foreach (SpawnInfo spawn in DepthDataManager.getCurrentDepthFloor().spawnedObject.Where(spawn => spawn.depthRoom.level != null))
                foreach (LevelDifficultyData difficulty in spawn.depthRoom.level.Difficulties) difficulty.EnvironmentalEffects = new List<string> { "DAYNIGHT" };

            Continue(() => UnityEngine.Object.FindObjectOfType<DepthUIManager>().DisplayCurrentFloor(),
                "click depthRoomPrefab(Clone)", "wait 5", "call BattleScreenUIManager.hideLevelTutEnvEffectModal", "wait 5");

            Assert.True(UnityEngine.Object.FindObjectOfType<BattleManager>().isDay);
        }

        /// <summary>The room's monster mods add their percent to the experience and gold that clearing it gives.</summary>
        [Fact]
        public void TheRoomsMonsterModsRaiseItsExperienceAndGold()
        {
            Play(ToTheFirstRoom);
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            DepthRoom room = DepthDataManager.currentDepth.currentRoom;
            int expPercent = MonsterModManager.MMC.getTotalEXPIncreaseByAttributes(room.monsterModsAttributes);
            int goldPercent = MonsterModManager.MMC.getTotalGOLDIncreaseByAttributes(room.monsterModsAttributes);
            Assert.InRange(expPercent, 1, 99);
            Assert.InRange(goldPercent, 1, 99);
            float baseExp = room.level.Difficulties[0].BossesObj.SelectMany(boss => boss.Difficulties).Sum(difficulty => difficulty.BaseExperience) * OtherGameDataController.expMulti;
            float baseGold = OtherGameDataController.getBaseGoldRewardBySuggestedLevel(room.level.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].suggestedLevel) * room.level.bonusGoldGain * OtherGameDataController.goldMulti;

            Continue(() =>
            {
                foreach (EnemyContainer enemy in battle.allEnemiesContainers.Where(enemy => enemy.BossCharacterObj != null))
                    enemy.BossCharacterObj.damage(new DamageData { Amount = (int)enemy.BossCharacterObj.maxHealth * 10, isBlockable = false, isDodgeable = false });
            });
            // the room's rewards are counted a moment after the win, before the success screen takes them
            for (int i = 0; i < 20 && OtherGameDataController.expAcquired == 0; i++)
                Continue("wait 0.5");

            Assert.InRange(OtherGameDataController.expAcquired, (long)(baseExp * (1 + expPercent / 100f)) - 1, (long)(baseExp * (1 + expPercent / 100f)) + 1);
            Assert.InRange(OtherGameDataController.goldAcquired, (long)(baseGold * (1 + goldPercent / 100f)) - 1, (long)(baseGold * (1 + goldPercent / 100f)) + 1);
        }

        static string Continue(params string[] lines) => Continue(null, lines);

        /// <summary>The first chaos crystal fed, the modal closed before the feeding's pause ends: the depth is chaotic all the same, its start shown on reopening.</summary>
        [Fact]
        public void ACrystalFedAsTheModalClosesStillMakesTheDepthChaotic()
        {
            Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView",
                "wait 5",
                "call QuestDataManager.acquireQuest QUEST_FINISH_LOWMORE",
                "call MaterialDataController.acquireMaterial CHAOS_CRYSTAL 1",
                "click ItemPrefab(Clone)#2",
                "click ChaosBtn",
                "click ChaosViewFeedCrystalBtn",
                "call WorldUIManager.hideAllModal",
                "wait 3",
                "click ItemPrefab(Clone)#2" }).ToArray());

            DepthLevelDescriptionModal modal = UnityEngine.Object.FindObjectOfType<WorldUIManager>().DepthModal;
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL"));
            Assert.Equal(1, DepthDataManager.getDepthSaveInfoByTier(modal.depth.currentTier).currentChaosTier);
            Assert.True(modal.LevelStartBtn.activeSelf);
        }
    }
}
