using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the menu's buttons keep by being shown or interactable, played by clicking them.</summary>
    public class ButtonRuleTests : TestScene
    {
        /// <summary>
        /// With the 24 gold of the first victory, the Dice of Greed's purchase all buys nothing; once the gold covers the
        /// offer, a refresh rolls a new one and purchase all buys it.
        /// </summary>
        [Fact]
        public void TheDiceBuyAllOnlyWhatTheGoldCovers()
        {
            Play(FirstVictoryHome.Concat(new[] { "call MenuUIManager.showDiceOfGreedView", "wait 1", "click purchaseAllButton" }).ToArray());

            Assert.Equal(24, MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD"));
            Assert.Empty(PlayerDataController.PDM.currentPlayerData.ArtifactSaveData);

            Continue(null, "call MaterialDataController.acquireMaterial GOLD 100000", "click refreshButton", "click purchaseAllButton");
            Assert.NotEmpty(PlayerDataController.PDM.currentPlayerData.ArtifactSaveData);
            Assert.True(MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD") < 100024);
        }

        /// <summary>A tier-3 talent's upgrade button stays hidden until 8 points are in its tree; a tier-1 one takes the point.</summary>
        [Fact]
        public void ATalentPastItsTierGateIsNotLearned()
        {
            Play(FirstVictoryHome.Concat(new[] { "call MenuUIManager.showSkillTreeView", "wait 1",
                "call SkillTreeViewUIManager.SelectTalent STAR_CALL", "click UpgradeBtn" }).ToArray());

            Assert.Equal(0, PlayerDataController.PDM.getTalentCurrentLevel("STAR_CALL"));
            Assert.Equal(1, PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint);

            Continue(null, "call SkillTreeViewUIManager.SelectTalent NATURE_GIFT", "click UpgradeBtn");
            Assert.Equal(1, PlayerDataController.PDM.getTalentCurrentLevel("NATURE_GIFT"));
        }
    }
}
