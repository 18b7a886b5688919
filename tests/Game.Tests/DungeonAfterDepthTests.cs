using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>A dungeon entered after a depth run is a dungeon: the depth room the run left as the current level takes none of its branches.</summary>
    public class DungeonAfterDepthTests : TestScene
    {
        [Fact]
        public void ADungeonWonAfterADepthRoomPaysItsExperience()
        {
            Play(FirstVictoryHome.Concat(new[] {
                // the README's depth run: one room won, then out of the depth
                "call ScreenManager.goToWorldView", "wait 5", "call QuestDataManager.acquireQuest QUEST_FINISH_LOWMORE",
                "click ItemPrefab(Clone)#2", "click LevelStartBtn", "wait 3", "click depthRoomPrefab(Clone)", "wait 5", "key Space", "wait 3",
                "call BattleManager.allBossesDefeated", "wait 20", "click ContinueButton", "wait 5",
                "click depthExitPrefab(Clone)", "wait 5", "click ExitDepthBtn", "wait 5",
                "click DungeonDoor1", "call LevelDescriptionModalController.startLevel", "wait 5", "key Space", "wait 3" }).ToArray());
            // each floor's boss killed (allBossesDefeated on a middle floor leaves the live boss to the party's attacks)
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            string Win() => Continue(() =>
            {
                foreach (EnemyContainer enemy in battle.allEnemiesContainers.Where(enemy => enemy.BossCharacterObj != null))
                    enemy.BossCharacterObj.damage(new DamageData { Amount = (int)enemy.BossCharacterObj.maxHealth * 10, isBlockable = false, isDodgeable = false });
            }, "wait 10");
            Win();
            Win();
            string success = Win() + Continue(null, "wait 10", "screen");

            Assert.Contains("scene: 2_battle_success", success);
            Assert.Contains("BattleSuccessUIManager/ExpText: +", success);
        }
    }
}
