using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world map after the first victory: a level's door, its modal's views and the escape key, a dungeon's door;
    /// the trio's request modal at home.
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
