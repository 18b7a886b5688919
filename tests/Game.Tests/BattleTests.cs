using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The first battle as the player plays it: the healer heals the party with its keys.</summary>
    public class BattleTests : TestScene
    {
        /// <summary>Each value the screen showed at that path, in order.</summary>
        static int[] Shown(string output, string path)
        {
            return Regex.Matches(output, Regex.Escape(path) + @": (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        }

        [Fact]
        public void TheHealerSelectsTheWoundedTankAndHealsItWithTheFirstKey()
        {
            string output = Play(ToTheFirstWound.Concat(new[] { "screen", "key Q", "key Alpha1", "wait 2", "screen" }).ToArray());

            BattleManager battle = Object.FindObjectOfType<BattleManager>();
            int[] tank = Shown(output, "BattleManager/tankHealthBarText");
            int[] mana = Shown(output, "BattleManager/ManaManager/healerCurrentManaText");
            Assert.True(tank[0] < battle.Tank.maxHealth);
            Assert.Same(battle.Tank, battle.currentSelectedCharacter);
            Assert.True(tank[1] > tank[0]);
            Assert.Equal(mana[0] - SkillDataController.SDM.getSkillByKey("LESSER_HEAL").getTotalManaCost(true, null), mana[1]);
            Assert.False(battle.Healer.isCasting);
        }

        /// <summary>
        /// A saved game (level 2 after the first victory), loaded in a new run: its first battle's party has the health
        /// the stats view shows for each member, not the numbers of a level-1 party.
        /// </summary>
        [Fact]
        public void ASavedGamesFirstBattleHasTheHealthTheStatsViewShows()
        {
            Play(FirstVictoryHome);
            string[] load = { "click SaveSlot0/saveSlotButton", "wait 5" };
            NewRun();
            string battle = Play(load.Concat(new[] { "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1",
                "call LevelDescriptionModalController.startLevel", "wait 5", "screen" }).ToArray());
            NewRun();
            string stats = Play(load.Concat(new[] { "call MenuUIManager.showStatsView", "call StatsViewUIManager.SelectInfoType 1", "screen" }).Concat(
                new[] { 1, 2, 3 }.SelectMany(member => new[] { "call StatsViewUIManager.SelectCharacterType " + member, "screen" })).ToArray());

            int[] party = new[] { "tank", "DPS1", "DPS2", "healer" }.Select(member => Shown(battle, "BattleManager/" + member + "HealthBarText")[0]).ToArray();
            int[] shown = Regex.Matches(stats, @"DefensiveStatsContainer/HPText: .*Health: </color>(\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(2, PlayerDataController.PDM.currentPlayerData.currentLevel);
            Assert.Equal(shown, party);
        }

        /// <summary>Tolmon's stress (level 9): the points the party gains show on the stress bar, its count and its fill.</summary>
        [Fact]
        public void TheStressGainedShowsOnTheStressBar()
        {
            string output = Play(FirstVictoryHome.Concat(Enumerable.Range(1, 8).Select(level => "call PlayerDataController.updateLevelSaveData " + level + " 0 Normal 30"))
                .Concat(new[] { "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor9", "click LevelStartBtn", "wait 5", "key Space",
                    "call BattleFieldItemManager.addStress 2", "screen" }).ToArray());

            Assert.Contains("Stressbar/Text: 2/10", output);
            Assert.Equal(0.2f, Object.FindObjectOfType<BattleFieldItemManager>().Stressbar.transform.Find("Slider").GetComponent<UnityEngine.UI.Slider>().value, 3);
        }

        /// <summary>The next run of the program over the same save folder: a fresh engine and the game's first statics.</summary>
        static void NewRun()
        {
            Engine.Reset();
            RestoreStatics();
        }
    }
}
