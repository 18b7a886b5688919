/*
 * Builds the quest list panel. While the panel is enabled, it registers itself on
 * QuestDataManager.QDM and unregisters when disabled. refreshQuests clears the old rows and copies
 * the current quests. If there are none, it hides the title. Otherwise it sorts the quests by
 * descending priority and instantiates one row per quest, spaced 80 units apart. It then resizes
 * the scroll content to the height those rows used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class QuestUIManager : MonoBehaviour
{
    public GameObject Title;
    public GameObject QuestUIRowPrefab;
    public GameObject QuestUIScrollViewContent;

    private void OnEnable()
    {
        QuestDataManager.QDM.QuestUIManager = this;
        // Registering before the refresh lets QuestDataManager trigger later refreshes through
        // this instance while it is shown.
        refreshQuests();
    }

    private void OnDisable()
    {
        QuestDataManager.QDM.QuestUIManager = null;
    }

    public void refreshQuests()
    {
        // clear it firstly
        foreach (Transform child in QuestUIScrollViewContent.transform)
        {
            Destroy(child.gameObject);
        }

        // great, we have QuestUIRowPrefab now.
        // let's prepare all quests' data first.

        List<QuestSaveInfo> QuestSaveInfoOrderedList = new List<QuestSaveInfo>(QuestDataManager.getAllCurrentQuests());

        // if no quests, just hide the title and return
        if (QuestSaveInfoOrderedList.Count == 0)
        {
            Title.SetActive(false);
            return;
        }

        Title.SetActive(true);

        // sorting by priority
        QuestSaveInfoOrderedList.Sort((x, y) => {
            var xQuest = QuestDataManager.getQuestByKey(x.key);
            var yQuest = QuestDataManager.getQuestByKey(y.key);

            // if xQuest equals null, move to last
            if (xQuest == null)
            {
                return 1;
            }

            if (yQuest == null)
            {
                return -1;
            }

            return yQuest.priority.CompareTo(xQuest.priority);

        });

        // then create ui up to pref specs
        var pos = Vector3.zero;
        // Rows start 10 units below the top. Each one then moves the cursor down a further 80.
        pos.y -= 10;
        foreach(QuestSaveInfo qs in QuestSaveInfoOrderedList)
        {
            GameObject QuestUIRow = Instantiate(QuestUIRowPrefab, pos, Quaternion.identity);
            QuestUIRow.transform.position = pos;
            // Passing false keeps the row's local values instead of preserving its world position
            // under the new parent.
            QuestUIRow.transform.SetParent(QuestUIScrollViewContent.transform, false);

            Quest q = QuestDataManager.getQuestByKey(qs.key);

            // A row is still created for an unresolved quest and still takes up its 80 units. Its
            // texts are just not filled in.
            if (q != null)
            {
                // title
                LocalizedText titleLoct = QuestUIRow.transform.Find("Title").GetComponent<LocalizedText>();
                titleLoct.localizedKeys = new List<string>() {
                
                    q.title
                };

                // desc
                LocalizedText descLoct = QuestUIRow.transform.Find("Description").GetComponent<LocalizedText>();
                // The description's keys start with "-", followed by the quest's own description
                // key.
                descLoct.localizedKeys = new List<string>() {
                    "-",
                    q.desc
                };

                // Quests awaiting turn-in have their description recoloured with the uncommon
                // colour.
                if (qs.completionStatus == Quest.CompletionStatus.AWAIT_TURN_IN)
                {
                    QuestUIRow.transform.Find("Description").GetComponent<Text>().color = OtherGameDataController.UncommonColor;
                }
            }

            // move pos down by 80
            pos.y -= 80;
        }

        // For example, three quests end with pos.y at -10 - 3 × 80 = -250, so the content becomes
        // 250 units tall.
        int heightUsedUp = Mathf.Abs(Mathf.RoundToInt(pos.y));

        RectTransform canvasTextRect = QuestUIScrollViewContent.GetComponent(typeof(RectTransform)) as RectTransform;

        canvasTextRect.sizeDelta = new Vector2(canvasTextRect.sizeDelta.x, heightUsedUp);
    }

}
