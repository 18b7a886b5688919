using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Blessings saved before a battle, after the first victory.</summary>
    public class BlessingTests : TestScene
    {
        /// <summary>Fortitude (+5% EXP) and the curse Darkness (+15% EXP) saved: level 1's 152 EXP become 182.</summary>
        [Fact]
        public void SavedBlessingsAndCursesActInTheNextBattle()
        {
            string output = Play(FirstVictoryHome.Concat(new[] {
                "call BlessingManager.saveBlessing FORTITUDE",
                "call BlessingManager.saveBlessing DARKNESS",
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1",
                "call LevelDescriptionModalController.startLevel", "wait 5", "key Space", "key Q" })
                // the healer keeps the tank up until the win
                .Concat(Enumerable.Repeat(new[] { "key Alpha1", "wait 10" }, 9).SelectMany(heal => heal)).Append("screen").ToArray());

            Assert.Contains("BattleSuccessUIManager/ExpText: +182 EXP", output);
        }
    }
}
