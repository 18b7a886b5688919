using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The skill setup view: skills bound to the battle's keys by drag and drop.</summary>
    public class SkillSetupTests : TestScene
    {
        /// <summary>
        /// After the first victory the player drags the first two skills of the pool (lesser heal, renew) onto the
        /// fifth and sixth slots, swaps them by dragging one onto the other and drops lesser heal back on the pool;
        /// then drags it onto the sixth slot again. In the next battle keys 5 and 6 cast them, and keys 1 and 2 nothing.
        /// </summary>
        [Fact]
        public void SkillsBoundSwappedAndUnboundByDragAreCastOnTheirNewKeysInTheNextBattle()
        {
            Play(FirstVictoryHome.Concat(new[]
            {
                "call MenuUIManager.showSkillSetupView",
                "wait 1",
                "drag totalSkillListContainer/skillItemPrefab(Clone)#1 SkillSlot4",
                "drag totalSkillListContainer/skillItemPrefab(Clone)#2 SkillSlot5",
                "drag SkillSlot4/Container/SkillItem/skillItemPrefab(Clone) SkillSlot5",
            }).ToArray());
            Assert.Equal(new[] { "NONE", "NONE", "NONE", "NONE", "RENEW", "LESSER_HEAL", "NONE", "NONE" },
                PlayerDataController.PDM.currentPlayerData.skillBindingInfo);

            Continue(null, "drag SkillSlot5/Container/SkillItem/skillItemPrefab(Clone) totalSkillListContainer");
            Assert.Equal(-1, PlayerDataController.PDM.getSkillBindingIndexByKey("LESSER_HEAL"));

            string output = Continue(null, "drag totalSkillListContainer/skillItemPrefab(Clone)#1 SkillSlot5",
                "key Escape", "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1",
                "call LevelDescriptionModalController.startLevel", "wait 5", "key Space", "wait 3",
                "key Q", "key Alpha1", "key Alpha2", "screen");
            BattleManager battle = Object.FindObjectOfType<BattleManager>();
            Assert.Contains("SkillListUIManager/RENEW/Container/Hotkey: 5", output);
            Assert.Contains("SkillListUIManager/LESSER_HEAL/Container/Hotkey: 6", output);
            Assert.False(battle.Healer.isCasting);
            Assert.False(battle.Tank.effectExist("RENEW"));

            output = Continue(null, "key Alpha5", "key Alpha6", "screen");
            Assert.True(battle.Tank.effectExist("RENEW"));
            Assert.Contains("Healer/CastBar/skillName: Lesser Heal", output);
        }
    }
}
