using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world map after the first victory: a level's door, its modal's views and the escape key, a dungeon's door and
    /// its floors' battles, Orra's quest and her portal's fight, the Stone Golem's training fight; the trio's request
    /// modal at home.
    /// </summary>
    public class WorldTests : TestScene
    {
        static readonly string[] ToTheFirstDoor = FirstVictoryHome.Concat(new[] {
            "call ScreenManager.goToWorldView",
            "wait 5",
            "click LevelDoor1" }).ToArray();

        [Fact]
        public void EscapeClosesTheLevelModal()
        {
            Play(ToTheFirstDoor.Concat(new[] { "key Escape" }).ToArray());

            WorldUIManager world = UnityEngine.Object.FindObjectOfType<WorldUIManager>();
            Assert.False(world.LevelModal.gameObject.activeSelf);
            Assert.False(world.ModalDisabledOverlay.activeSelf);
        }

        [Fact]
        public void TheLevelModalShowsOneViewAtATime()
        {
            Play(ToTheFirstDoor.Concat(new[] {
                "call LevelDescriptionModalController.displayLootView",
                "call LevelDescriptionModalController.displayBossInfoView" }).ToArray());

            LevelDescriptionModalController modal = UnityEngine.Object.FindObjectOfType<LevelDescriptionModalController>();
            Assert.True(modal.BossSkillView.activeSelf);
            Assert.False(modal.LootView.activeSelf);
            Assert.False(modal.EmptyView.activeSelf);
        }

        [Fact]
        public void ADungeonOfTheDataHasADoorThatOpensItsModal()
        {
            Play(FirstVictoryHome);
            Continue(null, "call ScreenManager.goToWorldView", "wait 5", "click DungeonDoor1");

            Assert.Equal(1, LevelDataController.LDM.CurrentDungeon.Id);
            Assert.True(UnityEngine.Object.FindObjectOfType<WorldUIManager>().LevelModal.gameObject.activeSelf);
        }

        /// <summary>The Midnight zone's first floor is fought from its door (the engage key); each win moves on to the next floor, the last to the success screen.</summary>
        [Fact]
        public void ADungeonFloorsBattleStartsFromItsDoorAndItsWinMovesOn()
        {
            Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView", "wait 5", "click DungeonDoor1",
                "call LevelDescriptionModalController.startLevel", "wait 5", "key Space", "wait 3" }).ToArray());
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            string Boss() => battle.allEnemiesContainers.Single(container => container.BossObj != null).BossObj.Key;
            void Win() => Continue(() =>
            {
                foreach (EnemyContainer enemy in battle.allEnemiesContainers.Where(enemy => enemy.BossCharacterObj != null))
                    enemy.BossCharacterObj.damage(new DamageData { Amount = (int)enemy.BossCharacterObj.maxHealth * 10, isBlockable = false, isDodgeable = false });
            }, "wait 10");

            Assert.True(battle.isDungeon && battle.engaged);
            Assert.Equal(LevelDataController.LDM.getLevelbyId(1).Difficulties[2].Bosses.Single(), Boss());
            Win();
            Assert.Equal(1, battle.currentFloor);
            Assert.Equal(LevelDataController.LDM.getLevelbyId(2).Difficulties[2].Bosses.Single(), Boss());

            // the last floor's win goes to the success screen, which saves the dungeon as cleared
            Win();
            Win();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleSuccessUIManager>());
            Assert.True(PlayerDataController.PDM.getLevelSaveInfoByid(1, true).NormalDone);
        }

        /// <summary>Level 3's first-play tutorial is its own: a dungeon entered after level 3's window (the dungeon's level a blank one) doesn't show it.</summary>
        [Fact]
        public void ADungeonShowsNoLevelsTutorial()
        {
            Play(FirstVictoryHome.Concat(new[] {
                "call PlayerDataController.updateLevelSaveData 2 0 Normal 30", "call ScreenManager.goToWorldView", "wait 5",
                "click LevelDoor3", "key Escape", "click DungeonDoor1", "call LevelDescriptionModalController.startLevel", "wait 5" }).ToArray());

            Assert.Equal(0, LevelDataController.LDM.CurrentLevel.Id);
            Assert.False(UnityEngine.Object.FindObjectOfType<BattleScreenUIManager>().LevelTutEnvEffect.activeSelf);
        }

        /// <summary>Orra has a line until the player reaches her quest's level; then she gives it, and her portal opens its fight.</summary>
        [Fact]
        public void ATrioQuestTakenFromOrraOpensThePortalsFight()
        {
            string idle = Play(FirstVictoryHome.Concat(new[] { "call ScreenManager.goToWorldView", "wait 5", "click Orra", "screen" }).ToArray());
            Assert.Contains("DialogText: Orra: I have no request for you now, healer.", idle);

            Continue(null, "call DialogManager.nextDialog", "call WorldUIManager.backToHome", "wait 5",
                "call PlayerDataController.rewardExperience 150000", "call ScreenManager.goToWorldView", "wait 5", "click Orra", "call DialogManager.nextDialog",
                "click HeartlessnessPortal", "call LevelDescriptionModalController.startLevel", "wait 5");

            Assert.True(QuestDataManager.isQuestInProgress("QUEST_ORRA_1"));
            Assert.Equal("Anomalous Bone Knight", LevelDataController.LDM.CurrentLevel.Title);
            Assert.Contains(UnityEngine.Object.FindObjectOfType<BattleManager>().allEnemiesContainers, container => container.BossObj?.Key == "SKELETON_KING");
        }

        /// <summary>The training dummy's level has no door; the Stone Golem's dialog starts its fight.</summary>
        [Fact]
        public void TheStoneGolemStartsTheTrainingDummysFight()
        {
            Play(FirstVictoryHome.Concat(new[] { "call ScreenManager.goToWorldView", "wait 5" }).ToArray());
            Assert.Null(UnityEngine.GameObject.Find("LevelDoor99"));

            Continue(null, "click Golem", "call DialogManager.actionButton1", "wait 5");
            Assert.True(LevelDataController.LDM.CurrentLevel.isTrainingDummy);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleManager>());
        }

        /// <summary>Each show* hides the modal first, so the next one fills it for its own hero.</summary>
        [Fact]
        public void TheTrioModalShowsTheRequestOfTheHeroAsked()
        {
            string output = Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.showMevorModal",
                "call ScreenManager.showOrraModal",
                "screen" }).ToArray());

            Assert.Contains("TrioModalCanvas/Title: Orra Hammerstone's Request", output);
            Assert.DoesNotContain("TrioModalCanvas/Title: Mevor", output);
        }
    }
}
