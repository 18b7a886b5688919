using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The pointer: hover puts it on an object, so the tooltip of what lies under it shows; what is faded out is not on screen.</summary>
    public class PointerTests : TestScene
    {
        /// <summary>The tooltip controller shows the card under the pointer: a monster room, then the exit and why it is locked.</summary>
        [Fact]
        public void HoveringADepthCardShowsItsTooltip()
        {
            string room = Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView", "wait 5",
                "call QuestDataManager.acquireQuest QUEST_FINISH_LOWMORE",
                "click ItemPrefab(Clone)#2", "click LevelStartBtn", "wait 3",
                "hover depthRoomPrefab(Clone)", "screen" }).ToArray());
            Assert.Contains("ToolTipController/TooltipPanel/TooltipTitle: Monster Room", room);

            string exit = Continue(null, "hover depthExitPrefab(Clone)", "screen");
            Assert.Contains("ToolTipController/TooltipPanel/TooltipTitle: Next Floor", exit);
            Assert.Contains("The exit to the next floor is locked", exit);
        }

        /// <summary>A socket holding a gem: its hover lands on the gem lying over it, which shows the gem, not the empty socket's text.</summary>
        [Fact]
        public void AFilledSocketsHoverShowsItsGem()
        {
            Play(FirstVictoryHome);
            var sword = new ArtifactSaveInfo { ArtifactKey = "ROLLED_SWORD" };
            sword.sockets.Add(new Socket(StackableMaterial.MaterialType.JEWEL));
            sword = PlayerDataController.PDM.acquireAritfact(sword);
            MaterialDataController.MATDM.acquireMaterial("FLAWED_RUBY", 1);
            SocketDataController.SocketArtifact(sword, "FLAWED_RUBY", 0);

            string output = Continue(null, "call MenuUIManager.showArmoryView", "wait 1",
                "call Inventory.SelectItemBySaveId " + sword.savedArtifactId, "hover socketPrefab(Clone)", "screen");

            Assert.Contains("TooltipUIManager/ItemTooltip/Name: Flawed Ruby", output);
            Assert.DoesNotContain("into this socket", output);
        }

        /// <summary>A cast cancelled with Escape fades the healer's cast bar out: its skill is no longer on screen.</summary>
        [Fact]
        public void ACancelledCastIsNoLongerOnScreen()
        {
            string casting = Play(FirstVictoryHome.Concat(new[] {
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1", "call LevelDescriptionModalController.startLevel",
                "wait 5", "key Space", "wait 3", "key Q", "key Alpha1", "wait 0.5", "screen" }).ToArray());
            Assert.Contains("Healer/CastBar/skillName: Lesser Heal", casting);

            string cancelled = Continue(null, "key Escape", "wait 1", "screen");
            Assert.DoesNotContain("Healer/CastBar/skillName", cancelled);
        }
    }
}
