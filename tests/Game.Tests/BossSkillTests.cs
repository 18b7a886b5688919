using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bosses' own skills, cast from their SkillLists.</summary>
    public class BossSkillTests : TestScene
    {
        /// <summary>
        /// Level 9 from the world's door with a strong party: Tolmon engages behind his barrier and takes no damage until
        /// his own Static Field goes off and lifts it; then the party beats him.
        /// </summary>
        [Fact]
        public void TolmonsStaticFieldLiftsHisBarrierAndHeIsBeaten()
        {
            Play(FirstVictoryHome.Concat(new[]
            {
                "call PlayerDataController.rewardExperience 30000",
                "call PlayerDataController.updateLevelSaveData 8 0 Normal 30",
                "call ScreenManager.goToWorldView",
                "wait 5",
                "click LevelDoor9",
                "call LevelDescriptionModalController.startLevel",
                "wait 5",
                "key Space",
                "wait 4",
            }).ToArray());
            BattleManager battle = Object.FindObjectOfType<BattleManager>();
            Character tolmon = battle.getEnemyContaineByBossKey("TOLMON").BossCharacterObj;
            Assert.True(tolmon.effectExist("BARRIER"));
            Assert.Equal(tolmon.maxHealth, tolmon.currentHealth);

            string output = Continue(null, "screen");
            Assert.Contains("EnemyUIPrefab(Clone)/CastBar/skillName: Static Field", output);

            Continue(null, "wait 5");
            Assert.False(tolmon.effectExist("BARRIER"));
            Assert.True(tolmon.currentHealth < tolmon.maxHealth);

            Assert.Contains("scene: 2_battle_success", Continue(null, "wait 60"));
        }

        /// <summary>
        /// Level 2: two of Gump's Lumps summoned two seconds apart each keep their own Corrupting Strike: the second's
        /// arrival does not set the first one's cooldown back.
        /// </summary>
        [Fact]
        public void TwoLumpsKeepTheirOwnCooldowns()
        {
            Play(FirstVictoryHome);
            LevelDataController.LDM.CurrentLevel = LevelDataController.LDM.getLevelbyId(2);
            Continue(() => Engine.LoadScene("1_battle"), "wait 3", "key Space", "wait 1", "call BattleManager.spawnMinion", "wait 2");
            BattleManager battle = Object.FindObjectOfType<BattleManager>();
            EnemyContainer first = battle.allEnemiesContainers.Single(enemy => enemy.BossObj?.Key == "LUMP");

            Continue(null, "call BattleManager.spawnMinion");
            EnemyContainer second = battle.allEnemiesContainers.Single(enemy => enemy.BossObj?.Key == "LUMP" && enemy != first);

            Skill firstStrike = first.BossSkillList.Single(skill => skill.Key == "CORRUPTING_STRIKE");
            Skill secondStrike = second.BossSkillList.Single(skill => skill.Key == "CORRUPTING_STRIKE");
            Assert.Equal(secondStrike.initalCooldown, secondStrike.cooldownRemaining);
            Assert.True(firstStrike.cooldownRemaining < firstStrike.initalCooldown);
        }

        /// <summary>
        /// A boss that casts Enrage again while its first Enrage is on holds one Enrage's bonus: the first one's end takes
        /// off what it added, though the boss's spell power has grown by it since.
        /// </summary>
        [Fact]
        public void ABossThatEnragesTwiceHoldsOneEnragesBonus()
        {
            BattleManager battle = null;
            Continue(() =>
            {
                Program.RegisterScenes();
                Engine.LoadScene(Program.FIRST_SCENE);
                Engine.Step();
                Engine.LoadScene("0_menu");
                Engine.Run(1f);
                battle = UtilsManager.getCurrentSceneBattleManager();
            });
            EnemyContainer container = battle.allEnemiesContainers.First(enemy => enemy.BossCharacterObj != null);
            Character boss = container.BossCharacterObj;
            Skill enrage = SkillDataController.SDM.getSkillByKey("ENRAGE");

            Continue(() => battle.skillCastFinished(enrage, boss, 0f, true, container));
            float damage = boss.baseDamage;
            int spellPower = boss.baseSpellPower;
            Assert.True(boss.effectExist("ENRAGE"));

            Continue(() => battle.skillCastFinished(enrage, boss, 0f, true, container));
            Assert.Equal(damage, boss.baseDamage);
            Assert.Equal(spellPower, boss.baseSpellPower);
        }
    }
}
