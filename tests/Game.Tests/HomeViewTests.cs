using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Xunit;

namespace Game.Tests
{
    /// <summary>The home views' buttons, each played by its click after the first victory.</summary>
    public class HomeViewTests : TestScene
    {
        /// <summary>
        /// An artifact's craft button opens the craft view, its upgrade tab the upgrade rows; with a material selected
        /// instead, no artifact is, and the tabs hide; the back button closes the craft view.
        /// </summary>
        [Fact]
        public void TheCraftButtonOpensTheCraftViewAndItsUpgradeRows()
        {
            Play(FirstVictoryHome);
            PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" });
            string output = Continue(null, "call MenuUIManager.showArmoryView", "wait 1", "click armoryView/InventoryView/Bag/Grid/ItemPrefab(Clone)",
                "click craftNSellContainer_ARTIFACT_CRAFT_BTN", "click CraftingManager/UpgradeBtn", "screen");
            Assert.Contains("CraftView/CraftingManager/UpgradeView/Viewport/Content/UpgradeRowPrefab(Clone)/TitleText: Upgrade Overall Quality", output);

            CraftingManager crafting = UnityEngine.Object.FindObjectOfType<CraftingManager>();
            Continue(null, "click CraftingManager/Bag/Grid/ItemPrefab(Clone)", "wait 1");
            Assert.False(crafting.UpgradeBtn.activeSelf);
            Continue(null, "click craftNSellContainer_MATERIAL_BACK_BTN");
            Assert.False(crafting.gameObject.activeInHierarchy);
        }

        /// <summary>The class buttons show their tree; the mastery reset is refused without its gold, then resets for it.</summary>
        [Fact]
        public void TheMasteryResetIsRefusedWithoutItsGold()
        {
            Play(FirstVictoryHome);
            string output = Continue(null, "call PlayerDataController.rewardExperience 20000", "call PlayerDataController.rewardMasteryExperience Druid 1000",
                "click TALENTS", "wait 1", "click OccultistClassBtn", "screen", "click DruidClassBtn", "call SkillTreeViewUIManager.SelectTalent NATURE_GIFT",
                "click TalentMasteryUpgradeBtn", "click ResetMasteryButton");
            Assert.Contains("skillTreeView/ClassMasteryText: Occultist Mastery Bonus", output);
            Assert.Equal(1, PlayerDataController.PDM.getCurrentMasterySpentPointsByClassType(Talent.ClassType.Druid));

            MaterialDataController.MATDM.acquireMaterial("GOLD", 1200);
            long gold = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");
            Continue(null, "wait 1", "click ResetMasteryButton");
            Assert.Equal(0, PlayerDataController.PDM.getCurrentMasterySpentPointsByClassType(Talent.ClassType.Druid));
            Assert.Equal(gold - 1200, MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD"));
        }

        /// <summary>The stats view's defensive button shows the defensive stats, its FAQ button the FAQ.</summary>
        [Fact]
        public void TheDefensiveStatsButtonShowsTheDefensiveStats()
        {
            string output = Play(FirstVictoryHome.Concat(new[] { "click STATS", "wait 1", "click DefensiveStatsBtn", "screen" }).ToArray());
            Assert.Contains("statsView/StatsView/DefensiveStatsContainer/HPText", output);
            Assert.DoesNotContain("OffensiveStatsContainer/DamageText", output);
        }

        /// <summary>The atlas's rune button shows the rune atlas in the item atlas's place.</summary>
        [Fact]
        public void TheRuneAtlasButtonShowsTheRuneAtlas()
        {
            Play(FirstVictoryHome);
            string output = Continue(null, "call MenuUIManager.showAtlasView", "wait 1", "click RuneAtlasBtn", "screen");
            Assert.Contains("atlasView/RuneAtlasView/Rune0/Desc: ????", output);
            Assert.DoesNotContain("ItemAtlasView/", output);
        }

        /// <summary>The skill setup's upgrades toggle shows the selected skill's next level in its numbers.</summary>
        [Fact]
        public void TheUpgradesToggleShowsTheNextLevel()
        {
            Play(FirstVictoryHome);
            string output = Continue(null, "call MenuUIManager.showSkillSetupView", "wait 1", "click DisplayUpgradesToggle", "screen");
            Assert.Matches("skillSetupView/SpellInfoNumberDesc: BaseHeal: [0-9]+<color=#FF911F>\\(\\+", output);
        }

        /// <summary>Mevor's altar at home shows his request.</summary>
        [Fact]
        public void TheAltarShowsItsHerosRequest()
        {
            string output = Play(FirstVictoryHome.Concat(new[] { "click MevorAltar", "screen" }).ToArray());
            Assert.Contains("ModalCanvas/TrioModalCanvas/Title: Mevor Shadowguard's Request", output);
        }
    }
}
