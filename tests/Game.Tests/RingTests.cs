using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class RingTests : TestScene
    {
        /// <summary>
        /// Iqsior's ground (level 3): the healer, held walking left, stands in the Ring of Frost, and the whole party
        /// takes its effect (its icon's tooltip names it); walking back out of it takes the effect away.
        /// </summary>
        [Fact]
        public void TheHealerInARingGivesThePartyItsEffectUntilLeavingIt()
        {
            string inside = Play(FirstVictoryHome.Concat(new[] {
                "call PlayerDataController.updateLevelSaveData 2 0 Normal 30", "call ScreenManager.goToWorldView", "wait 5",
                "click LevelDoor3", "click LevelStartBtn", "wait 5", "call BattleScreenUIManager.hideLevelTutEnvEffectModal",
                "key Space", "wait 1", "key A 3", "hover Tank/StatusIconContainer/StatusIconPrefab(Clone)", "screen" }).ToArray());
            Assert.Contains("TooltipTitle: Ring of Frost Effect", inside);

            Continue(null, "key D 3");
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            Assert.DoesNotContain(battle.currentCharacters, member => member.effectExist("RING_OF_FROST"));
        }
    }
}
