using System.IO;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The first screen's delete cancel, the talent reset, the armory's sell-alls and its tarot filter.</summary>
    public class HomeButtonTests : TestScene
    {
        /// <summary>A saved slot asked to be deleted and cancelled with No is kept; slot clicks wait while it asks.</summary>
        [Fact]
        public void NoKeepsTheSlotAskedToBeDeleted()
        {
            Play("click SaveSlot0/saveSlotButton", "click StartButton", "call DialogManager.nextDialog", "wait 5", "quit");
            Engine.Reset();
            string output = Play("click SaveSlot0/deleteButton", "click SaveSlot0/saveSlotButton", "click DeleteSaveSlotModel/NoButton", "wait 1");

            Assert.DoesNotContain("scene: 1_battle", output);
            Assert.True(File.Exists(PlayerDataController.PDM.getSaveFilePath(0) + ".txt"));
            Assert.Contains("scene: 1_battle", Continue(null, "click SaveSlot0/saveSlotButton", "wait 5"));
        }

        /// <summary>The talent reset's Yes takes back every point spent.</summary>
        [Fact]
        public void TheTalentResetGivesThePointsBack()
        {
            Play(FirstVictoryHome.Concat(new[] { "call MenuUIManager.showSkillTreeView", "wait 1",
                "call SkillTreeViewUIManager.SelectTalent NATURE_GIFT", "click UpgradeBtn" }).ToArray());
            Assert.Equal(0, PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint);

            Continue(null, "call ScreenManager.showTalentResetModal", "click TalentsResetModal/BtnYes", "wait 1");
            Assert.Equal(1, PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint);
            Assert.Empty(PlayerDataController.PDM.currentPlayerData.SkillTreeSaveData);
        }

        /// <summary>Selling all the artifacts not favourited keeps the one favourited with its button.</summary>
        [Fact]
        public void SellAllNoneFavoritedKeepsTheFavourite()
        {
            Play(FirstVictoryHome);
            int sword = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" }).savedArtifactId;
            int bow = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_BOW" }).savedArtifactId;
            Continue(null, "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + bow, "click FavoriteBtn",
                "click SellAllNoneFavoritedBtn", "click ItemDestoryConfirmModal/BtnYes", "wait 1");

            Assert.Null(PlayerDataController.PDM.getArtifactSaveInfoById(sword));
            Assert.True(PlayerDataController.PDM.getArtifactSaveInfoById(bow).isFavorited);
        }

        /// <summary>The tarot filter lists the cards owned; one selected there is exchanged.</summary>
        [Fact]
        public void TheTarotFilterListsTheCardsForTheirExchange()
        {
            Play(FirstVictoryHome);
            MaterialDataController.MATDM.acquireMaterial("T_CHARIOT", 5);
            string output = Continue(null, "call MenuUIManager.showArmoryView", "wait 1", "click Filter_TarotCardBtn", "wait 1", "screen",
                "click TarotCardsView/TarotCardsContent/TarotCardPrefab(Clone)", "click ExchangeButton");

            Assert.Contains("armoryView/TarotCardsView/TarotCardsContent/TarotCardPrefab(Clone)/text: x5", output);
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("T_CHARIOT"));
        }
    }
}
