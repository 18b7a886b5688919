using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Waypoint marks over the quest givers of a map: a giver gets one while it has a quest to hand
/// out or one to take back. While enabled it registers itself with the quest manager, which calls
/// refreshWaypoints whenever the quests change.
/// </summary>
public class WaypointUIManager : MonoBehaviour
{
    public List<NPC> QuestGivers = new List<NPC>();
    public GameObject WaypointPrefab;
    public GameObject WaypointContainer;

    private void OnEnable()
    {
        // Nothing to mark before the quest manager has loaded the quests.
        if (QuestDataManager.QDM == null)
        {
            return;
        }
        QuestDataManager.QDM.WaypointUIManager = this;
        refreshWaypoints();
    }

    private void OnDisable()
    {
        if (QuestDataManager.QDM != null && QuestDataManager.QDM.WaypointUIManager == this)
        {
            QuestDataManager.QDM.WaypointUIManager = null;
        }
    }

    public void refreshWaypoints()
    {
        foreach (Transform child in WaypointContainer.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (NPC giver in QuestGivers)
        {
            if (giver == null || !giver.gameObject.activeInHierarchy)
            {
                continue;
            }

            bool hasQuestToGive = QuestDataManager.getAllAvailiableQuestsByGiver(giver.questGiver).Count > 0;
            bool hasQuestToTakeBack = QuestDataManager.getAllCompletedQuestsByGiver(giver.questGiver).Count > 0;
            if (!hasQuestToGive && !hasQuestToTakeBack)
            {
                continue;
            }

            GameObject waypoint = Instantiate(WaypointPrefab, WaypointContainer.transform);
            waypoint.name = giver.questGiver.ToString();
            waypoint.transform.position = giver.transform.position;
        }
    }
}
