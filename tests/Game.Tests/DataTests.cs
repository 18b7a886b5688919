using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game data in src/Resources, loaded by each controller as the start's first scene wakes it.</summary>
    public partial class DataTests : TestScene
    {
        [Fact]
        public void EveryControllerLoadsItsFileAtTheStart()
        {
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            Engine.Step();

            Assert.Equal(10, SkillDataController.SDM.getSkillByKey("LESSER_HEAL").manaCost);
            Assert.Equal(Talent.ClassType.Priest, TalentDataController.TDM.FindTalentByKey("SMITE").Type);
            Assert.Equal(Artifact.ArtifactType.SWORD, ArtifactDataController.ADM.getArtifactByKey("SIMPLE_SWORD").Type);
            Assert.Equal(" level", AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.TALENT_LEVEL).text);
            Assert.Equal("Bone Knight", BossDataController.BDM.getBossByKey("SKELETON_KING").BossName);
            Assert.Equal("SKELETON_KING", LevelDataController.LDM.getLevelbyId(1).Difficulties[0].BossesObj[0].Key);
            Assert.Equal(5, MaterialDataController.MATDM.getMaterialByKey("ALCHEMY_SHARD").monsterLevelMIN);
            Assert.Equal("Cruel", MonsterModManager.MMC.getBaseAttributeByType(MonsterModAttribute.ModType.CRUEL).nameText);
            Assert.Equal("First Encounter", AchievementDataController.ACHIDM.getAchievementByKey("FIRST_ENCOUNTER").AchievementName);
            Assert.NotNull(QuestDataManager.getQuestByKey("QUEST_MAP_FRAG_SOUL_QUARTER"));
            Assert.Equal("Fortitude", BlessingManager.BLESSING_M.getBlessingByKey("FORTITUDE").Name);
            Assert.Equal("Weapons", DepthAbadonwealthDataManager.DAWM.WealthAttributesData.DepthWealthAttributes[1].label);
            Assert.Equal("T_CHARIOT", TaroCardDataController.TARO_DM.taroCardsData.TaroCards[0].Key);
            Assert.NotNull(AudioManager.getSFXByKey("UI_MENU_BTN_CLICK"));
            Assert.Equal("The vault opens. Your party steps inside.", LocalizationManager.LOCM.enUSText["DIALOG_ENTER_VAULT"]);

            new GameObject("FAQ").AddComponent<FAQUIManager>();
            Assert.Contains(Object.FindObjectsOfType<Text>().Select(t => t.text), text => text.Contains("How do I heal?"));
        }
    }
}
