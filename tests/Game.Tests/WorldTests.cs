using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world map after the first victory: a level's door, its modal's views and the escape key.</summary>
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
    }
}
