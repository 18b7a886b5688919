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
    }
}
