using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class RingTests : TestScene
    {
        /// <summary>
        /// Iqsior's ground (level 3): the healer, held walking left, stands in the Ring of Frost, and the whole party
        /// takes its effect (its icon's tooltip names it); walking back out of it takes the effect away.
        /// </summary>
        [Fact]
        public void TheHealerInARingGivesThePartyItsEffectUntilLeavingIt()
        {
            string inside = Play(FirstVictoryHome.Concat(new[] {
                "call PlayerDataController.updateLevelSaveData 2 0 Normal 30", "call ScreenManager.goToWorldView", "wait 5",
                "click LevelDoor3", "click LevelStartBtn", "wait 5", "call BattleScreenUIManager.hideLevelTutEnvEffectModal",
                "key Space", "wait 1", "key A 1", "hover Tank/StatusIconContainer/StatusIconPrefab(Clone)", "screen" }).ToArray());
            Assert.Contains("TooltipTitle: Ring of Frost Effect", inside);

            Continue(null, "key D 1");
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            Assert.DoesNotContain(battle.currentCharacters, member => member.effectExist("RING_OF_FROST"));
        }

        /// <summary>
        /// The Occultist's Void Zone (8 points in its tree, bound to key 5) cast on level 3: the members standing in the
        /// zone at the healer's feet take VOID_ZONE, the tank, standing away from it, does not.
        /// </summary>
        [Fact]
        public void VoidZoneGivesItsEffectToTheMembersInsideIt()
        {
            Play(FirstVictoryHome.Concat(new[] {
                "call PlayerDataController.rewardExperience 4000", "call MenuUIManager.showSkillTreeView", "call SkillTreeViewUIManager.SelectClass 2",
                "call SkillTreeViewUIManager.SelectTalent BLOOD_RITUAL", "click UpgradeBtn", "click UpgradeBtn", "click UpgradeBtn",
                "call SkillTreeViewUIManager.SelectTalent SURGE", "click UpgradeBtn", "click UpgradeBtn", "click UpgradeBtn",
                "call SkillTreeViewUIManager.SelectTalent DARK_MAGIC", "click UpgradeBtn", "click UpgradeBtn", "key Escape",
                "call MenuUIManager.showSkillSetupView", "wait 1", "drag totalSkillListContainer/skillItemPrefab(Clone)#26 SkillSlot4", "key Escape",
                "call PlayerDataController.updateLevelSaveData 2 0 Normal 30", "call ScreenManager.goToWorldView", "wait 5",
                "click LevelDoor3", "click LevelStartBtn", "wait 5", "call BattleScreenUIManager.hideLevelTutEnvEffectModal",
                "key Space", "wait 1", "key Alpha5", "wait 2" }).ToArray());
            BattleManager battle = UnityEngine.Object.FindObjectOfType<BattleManager>();
            Assert.True(battle.Healer.effectExist("VOID_ZONE"));
            Assert.True(battle.DPS2.effectExist("VOID_ZONE"));
            Assert.False(battle.Tank.effectExist("VOID_ZONE"));
        }
    }
}
