using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Link tokens in the game's texts.</summary>
    public class TooltipTests : TestScene
    {
        /// <summary>Nature Gift's description names its skill, linked under the skill's token.</summary>
        [Fact]
        public void ATalentDescriptionShowsTheNamedSkillLinked()
        {
            string output = Play(FirstVictoryHome.Concat(new[] {
                "call MenuUIManager.showSkillTreeView", "wait 1", "call SkillTreeViewUIManager.SelectTalent NATURE_GIFT false", "screen" }).ToArray());

            Assert.Contains("Increase the effect of <link=\"SKILL_NATURE_GIFT\">Nature Gift</link> by 7%", output);
        }

        /// <summary>Fortification Aura's description shows the damage reduction its aura applies, 2% a level.</summary>
        [Fact]
        public void FortificationAuraShowsItsOwnDamageReduction()
        {
            string output = Play(FirstVictoryHome.Concat(new[] {
                "call MenuUIManager.showSkillTreeView", "wait 1", "click PriestClassBtn", "call SkillTreeViewUIManager.SelectTalent FORTIFICATION_AURA false", "screen" }).ToArray());

            Assert.Contains("Reduces all damage taken by 2%", output);
        }
    }
}
