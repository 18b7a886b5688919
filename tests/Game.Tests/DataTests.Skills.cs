/*
 * Checks the skill and talent keys named in the source against the loaded data, then plays talents
 * into battles. Every talent is set at level 1 at once and the stats are recomputed, six
 * skill-tuning talents are bought through the tree view before a level-2 fight, Blossom is shown
 * acting in battle, and Deception's resist swing on the tank is measured. KeysNamed and Start come
 * from the other parts of DataTests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The skills and talents: every key the code names has its entry, and learned talents reach the battle.</summary>
    public partial class DataTests
    {
        [Fact]
        public void EverySkillAndTalentTheCodeNamesLoadsAndEachTalentLearns()
        {
            Start();

            string[] skills = KeysNamed("getSkillByKey").ToArray();
            // Talent keys are taken only from key == comparisons in SkillTreeViewUIManager.cs.
            string[] talents = KeysNamed("key ==", "SkillTreeViewUIManager.cs").ToArray();
            // These two known keys show that each scan found something; with empty arrays, the
            // DoesNotContain checks below would pass without checking anything.
            Assert.Contains("AMPLE_HEAL", skills);
            Assert.Contains("NEMESIS_INFUSION", talents);
            Assert.DoesNotContain(skills, key => SkillDataController.SDM.getSkillByKey(key) == null);
            Assert.DoesNotContain(talents, key => TalentDataController.TDM.FindTalentByKey(key) == null);

            // every talent at its first level: each one's learn finds the skills it tunes
            PlayerDataController.PDM.currentPlayerData.SkillTreeSaveData = talents
                .Select(key => new SkillTreeSaveInfo { skillTreeNodekey = key, currentLevel = 1 }).ToList();
            // No assertion follows: the check is that recomputing the stats with every talent
            // learned completes inside Continue.
            Continue(() => PlayerDataController.PDM.ResetCharacterStats(false));
        }

        [Fact]
        public void TheSixTalentsThatTuneSkillsAreLearnedAndTheNextBattleRuns()
        {
            string[] six = { "NATURE_GIFT", "SPIRIT_RITUAL", "HOLY_SHIELD", "HOLY_HALO", "HOLY_FURY", "PATH_OF_LIGHT" };
            // Each talent becomes two lines, a select followed by an upgrade.
            string[] Learn(params string[] keys) => keys.SelectMany(key => new[] {
                "call SkillTreeViewUIManager.SelectTalent " + key, "call SkillTreeViewUIManager.UpgradeTalent" }).ToArray();
            Play(FirstVictoryHome.Concat(new[] { "call MenuUIManager.showSkillTreeView", "wait 1" }).ToArray());

            // the two Druid talents in the tree the view opens on, then the Priest tree's four
            string output = Continue(() => PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint = six.Length,
                Learn(six.Take(2).ToArray()).Append("call SkillTreeViewUIManager.SelectClass 1").Concat(Learn(six.Skip(2).ToArray()))
                .Concat(new[] { "key Escape", "wait 1", "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor2",
                    "call LevelDescriptionModalController.startLevel", "wait 3", "key Space", "wait 20" }).ToArray());

            // Each of the six must have been learned at level 1, so no upgrade was refused.
            Assert.All(six, key => Assert.Equal(1, PlayerDataController.PDM.getTalentCurrentLevel(key)));
            Assert.Contains("scene: 1_battle", output);
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            // A Healer present and Gump below full health show that the battle ran its 20 seconds
            // with the talents in place.
            Assert.NotNull(battle.Healer);
            Character gump = battle.getEnemyContaineByBossKey("GUMP").BossCharacterObj;
            Assert.True(gump.currentHealth < gump.maxHealth);
        }

        [Fact]
        public void ATalentThatActsInBattleDoesSoOnItsOwnCooldown()
        {
            Play(FirstVictoryHome.Concat(new[] { "call MenuUIManager.showSkillTreeView", "wait 1" }).ToArray());

            // a point on Blossom, then the next battle until its first bloom
            Continue(() => PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint = 1,
                "call SkillTreeViewUIManager.SelectTalent BLOSSOM", "call SkillTreeViewUIManager.UpgradeTalent", "key Escape", "wait 1",
                "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor2", "call LevelDescriptionModalController.startLevel",
                "wait 3", "key Space", "wait 8");

            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            // After 8 seconds of battle, some party member carries the Blossom effect.
            Assert.Contains(battle.currentCharacters, member => member.effectExist("BLOSSOM"));
        }

        [Fact]
        public void DeceptionBelowItsThresholdTakesItsBaseAndGrowthFromAllResists()
        {
            // Deception at level 1: +10 all resists above 60% health, -30 below it; then level 3, the tank unhealed
            Play(FirstVictoryHome);
            // Deception is written straight into the save data rather than bought in the tree.
            PlayerDataController.PDM.currentPlayerData.SkillTreeSaveData.Add(new SkillTreeSaveInfo { skillTreeNodekey = "DECEPTION", currentLevel = 1 });
            // Level 2 is marked cleared so that door 3 opens.
            Continue(null, "call PlayerDataController.updateLevelSaveData 2 0 Normal 30", "call ScreenManager.goToWorldView", "wait 5",
                "click LevelDoor3", "click LevelStartBtn", "wait 5", "call BattleScreenUIManager.hideLevelTutEnvEffectModal", "key Space", "wait 1");
            Character tank = UnityEngine.Object.FindObjectOfType<BattleManager>().Tank;
            Assert.True(tank.effectExist("DECEPTION_INCREASE"));
            // The resist while the increase is on is the baseline for the drop.
            float above = tank.PhysicalResist;

            // Negate's unlock pauses the battle 13 seconds in; 10 seconds later the tank is under 60%
            Continue(null, "wait 15", "call BattleScreenUIManager.hideLevelNegateUnlockModal", "wait 10");
            Assert.True(tank.effectExist("DECEPTION_DECREASE"));
            // Losing +10 and taking -30 moves PhysicalResist down by 40, compared to 3 decimal
            // places.
            Assert.Equal(above - 40, tank.PhysicalResist, 3);
        }
    }
}
