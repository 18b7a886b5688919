using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Blessings saved before a battle, after the first victory.</summary>
    public class BlessingTests : TestScene
    {
        /// <summary>Fortitude (+5% EXP) and the curse Darkness (+15% EXP) saved: level 1's 117 EXP become 140.</summary>
        [Fact]
        public void SavedBlessingsAndCursesActInTheNextBattle()
        {
            string output = Play(FirstVictoryHome.Concat(new[] {
                "call BlessingManager.saveBlessing FORTITUDE",
                "call BlessingManager.saveBlessing DARKNESS",
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1",
                "call LevelDescriptionModalController.startLevel", "wait 5", "key Space", "wait 90", "screen" }).ToArray());

            Assert.Contains("BattleSuccessUIManager/ExpText: +140 EXP", output);
        }
    }
}
