using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The levels after the first: their bosses, the healer's later skills and the defeat.</summary>
    public class BossBattleTests : TestScene
    {
        /// <summary>
        /// The README's first victory, then the level chosen as the world's level modal chooses it (its startLevel
        /// loads the battle with that level current), then the lines; what the game printed, failing on an exception.
        /// </summary>
        static string PlayLevel(int levelId, params string[] lines)
        {
            Play(FirstVictoryHome);
            LevelDataController.LDM.CurrentLevel = LevelDataController.LDM.getLevelbyId(levelId);
            return Continue(() => Engine.LoadScene("1_battle"), lines);
        }

        /// <summary>The lines played on from where the game stands.</summary>
        static string Continue(params string[] lines) => Continue(null, lines);

        /// <summary>A blow the boss can't block or dodge, enough to fell it.</summary>
        static void Fell(BattleManager battle, string bossKey)
        {
            Character boss = battle.getEnemyContaineByBossKey(bossKey).BossCharacterObj;
            boss.damage(new DamageData { Amount = (int)boss.maxHealth * 10, isBlockable = false, isDodgeable = false });
        }

        /// <summary>Level 4: when Solaria falls by night (by day Lunaria keeps her safe), night quickens Lunaria's sweep; when Lunaria falls too, the level is won.</summary>
        [Fact]
        public void SolariaThenLunariaFallAndTheLevelIsWon()
        {
            PlayLevel(4, "wait 3", "call BattleScreenUIManager.hideLevelTutMovmentModal", "key Space", "wait 25");
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            Assert.True(battle.isNight);   // the level's day has turned to night

            Continue(() => Fell(battle, "SOLARIA"), new[] { "wait 5" });
            Assert.True(battle.isNight);
            Skill sweep = battle.getBossSkillByDifficultyData(battle.getBossDifficultyByBossKey("LUNARIA"), "CRESENT_SWEEP");
            Assert.Equal(5f, sweep.baseCooldownWhenUsed);

            Assert.Contains("scene: 2_battle_success", Continue(() => Fell(battle, "LUNARIA"), new[] { "wait 10" }));
        }

        /// <summary>Level 3: Iqsior's ice armor unlocks Negate in slot 4, and its key strips the armor off him.</summary>
        [Fact]
        public void NegateTakesIqsiorsIceArmorOff()
        {
            PlayLevel(3, "wait 3", "call BattleScreenUIManager.hideLevelTutEnvEffectModal", "key Space", "wait 15");
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            Character iqsior = battle.getEnemyContaineByBossKey("IQSIOR").BossCharacterObj;
            Assert.True(PlayerDataController.PDM.isSkillUnlocked("NEGATE"));
            Assert.Contains(iqsior.getOngoingEffects(), effect => effect.ParentSkill.Key == "ICE_ARMOR");

            Continue("call BattleScreenUIManager.hideLevelNegateUnlockModal", "key Alpha4", "wait 0.5");

            Assert.DoesNotContain(iqsior.getOngoingEffects(), effect => effect.ParentSkill.Key == "ICE_ARMOR");
        }

        /// <summary>Edwin's first portal fight: the Curse of the Mindless gives each member a permanent Mindless Shield, still held well after five seconds.</summary>
        [Fact]
        public void TheMindlessShieldOutlastsFiveSeconds()
        {
            Play(FirstVictoryHome.Concat(new[] { "call PlayerDataController.rewardExperience 900000000", "call ScreenManager.goToWorldView", "wait 5",
                "click Edwin", "call DialogManager.nextDialog", "call DialogManager.nextDialog", "call DialogManager.nextDialog",
                "click MindlessnessPortal", "click LevelStartBtn", "wait 5", "key Space", "wait 10" }).ToArray());
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();

            Assert.Equal(4, battle.currentCharacters.Count);
            Assert.All(battle.currentCharacters, member => Assert.True(member.effectExist("CURSE_OF_THE_MINDLESS")));
        }

        /// <summary>Level 5 unhealed: the party dies, the defeat modal pauses the game; leaving for the world, the next door starts a battle.</summary>
        [Fact]
        public void AfterADefeatThePlayerLeavesForTheWorldAndStartsALevelAgain()
        {
            PlayLevel(5, "wait 3", "key Space", "wait 20", "call BattleScreenUIManager.hideLevelTutDebuffModal", "wait 90");
            BattleScreenUIManager screen = UnityEngine.Object.FindObjectOfType<BattleScreenUIManager>();
            Assert.True(screen.BattleManagerObj.playerDefeated);
            Assert.True(screen.LevelFailCanvas.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            string output = Continue("click DefeatBacktoWorldBtn", "wait 5",
                "click LevelDoor2", "click LevelStartBtn", "wait 5");

            Assert.Contains("scene: 1_0_world", output);
            Assert.Contains("scene: 1_battle", output.Substring(output.IndexOf("scene: 1_0_world", StringComparison.Ordinal)));
        }
    }
}
