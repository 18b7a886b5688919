/*
 * Pairs a quest key string with its completion status in a serializable record.
 */
using UnityEngine;

[System.Serializable]
public class QuestSaveInfo {
    public string key;

    public Quest.CompletionStatus completionStatus;

    public QuestSaveInfo()
    {

    }
    public QuestSaveInfo(string _questKey)
    {
        key = _questKey;
    }
}
