/*
 * Plays one session across the world map from door 2 to door 33, checking that each door opens the
 * level it names. Each level is marked cleared only after its own door has been visited, so every
 * door is reached with just the levels before it cleared. Levels 10 and 29 are actually started so
 * their bosses can be compared with the data. The closing guardian check depends on all 33 levels
 * having been cleared in this loop.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world map's doors 2 to 33, each opened by clearing the level before it (cleared here by the public call a win makes).</summary>
    public class ClimbTests : TestScene
    {
        /// <summary>
        /// Builds the script line that records a level as cleared; for 5 it yields "call
        /// PlayerDataController.updateLevelSaveData 5 0 Normal 30".
        /// </summary>
        static string Cleared(int levelId) => "call PlayerDataController.updateLevelSaveData " + levelId + " 0 Normal 30";

        [Fact]
        public void APartyClimbsDoorByDoorToTheGuardiansAndMeetsTheMirrorsAndKeto()
        {
            Play(FirstVictoryHome.Concat(new[] { "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor3" }).ToArray());
            Assert.False(UnityEngine.Object.FindObjectOfType<WorldUIManager>().LevelModal.gameObject.activeSelf);   // level 2 not cleared yet

            for (int id = 2; id <= 33; id++)
            {
                Continue(null, "click LevelDoor" + id);
                Assert.Equal(id, LevelDataController.LDM.CurrentLevel.Id);
                // Only these two levels start a battle; every other door's modal is closed with
                // Escape before the level is cleared.
                if (id == 10 || id == 29)
                {
                    Continue(null, "call LevelDescriptionModalController.startLevel", "wait 5");
                    BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
                    // Both key lists are sorted, so the order of the containers doesn't matter,
                    // but a missing, extra or repeated boss fails.
                    Assert.Equal(LevelDataController.LDM.CurrentLevel.Difficulties[0].Bosses.OrderBy(key => key),
                        battle.allEnemiesContainers.Where(container => container.BossObj != null).Select(container => container.BossObj.Key).OrderBy(key => key));
                    // Returns to the world map so that the next door's click and the clear call
                    // run from the same screen as the other levels.
                    Continue(null, "call BattleScreenUIManager.endLevel 0_menu", "wait 5", "call ScreenManager.goToWorldView", "wait 5");
                }
                else
                {
                    Continue(null, "key Escape");
                }
                Continue(null, Cleared(id));
            }
            Assert.True(LevelDataController.LDM.hasDefeatedAllGuardians());
        }
    }
}
