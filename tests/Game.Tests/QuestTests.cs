using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>A quest from MUTZ, through the calls the MUTZ click makes (MenuButtonHoverOutline): offered, taken at its start dialog's end, completed by its level, handed in at its complete dialog's end.</summary>
    public class QuestTests : TestScene
    {
        static string Talk(string dialogKey, System.Action onEnd)
        {
            DialogManager.DDM.OnDialogEnd = onEnd;
            DialogManager.DDM.showDialog(dialogKey);
            string text = DialogManager.DDM.DialogText.text;
            DialogManager.DDM.nextDialog();
            return text;
        }

        [Fact]
        public void TheSoulQuarterQuestIsTakenCompletedBySepitusOnBrutalAndHandedIn()
        {
            Play(FirstVictoryHome);
            Assert.Equal(new[] { "QUEST_MAP_FRAG_SOUL_QUARTER" }, QuestDataManager.getAllAvailiableQuestsByGiver(Quest.Giver.MUTZ));
            Quest quest = QuestDataManager.getQuestByKey("QUEST_MAP_FRAG_SOUL_QUARTER");

            string start = Talk(quest.startDialogKey, () => QuestDataManager.acquireQuest(quest.key));
            Assert.StartsWith("Sepitus guards the road", start);
            Assert.True(QuestDataManager.isQuestInProgress(quest.key));
            Assert.StartsWith("Sepitus still holds", Talk(quest.inProgressDialogKey, null));

            // what the success screen asks each current quest after a win: Iqsior on Brutal is not it, Sepitus is
            Level.DifficultyData brutal = Level.DifficultyData.Brutal;
            Assert.Empty(quest.OnAcquireMaterial(quest, LevelDataController.LDM.getLevelbyId(3), null, brutal, false));
            var fragment = quest.OnAcquireMaterial(quest, LevelDataController.LDM.getLevelbyId(5), null, brutal, false).Single();
            Assert.Equal("MAP_FRAGMENT_SOUL_QUARTER", fragment.key);
            Assert.Equal(new[] { quest.key }, QuestDataManager.getAllCompletedQuestsByGiver(Quest.Giver.MUTZ));

            Assert.StartsWith("The Soul Quarter map fragment!", Talk(quest.completeDialogKey, () => QuestDataManager.finishQuest(quest.key)));
            Assert.True(QuestDataManager.isQuestFinished(quest.key));
            Assert.False(DialogManager.DDM.isInDialog);
            Assert.Equal(new[] { "QUEST_MAP_FRAG_MIDNIGHT", "QUEST_MAP_FRAG_DINING_HALL" }, QuestDataManager.getAllAvailiableQuestsByGiver(Quest.Giver.MUTZ));
        }
    }
}
