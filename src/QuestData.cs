/*
 * Holds serializable quest definitions: title, description, priority, giver and dialog keys. Each
 * Quest also has delegate hooks that other code assigns to decide whether the quest is available,
 * to react to it being acquired, finished or levelled up, and to supply artifact and material
 * rewards. Each wrapper method calls its hook only when one is set. With no hook, availability is
 * false, rewards are empty lists and the other calls do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestData
{
    public Quest[] Quests;
}

[System.Serializable]
public class Quest
{
    #region Enums
    /// <summary>
    /// FINSIHED is the finished state, kept under that spelling.
    /// </summary>
    public enum CompletionStatus { IN_PROGRESS, AWAIT_TURN_IN, FINSIHED }
    public enum Giver { MUTZ, ORRA, MEVOR, EDWIN, STONE_GOLEM, AURDON }
    #endregion

    public string key;
    public string title = string.Empty;
    public string desc = string.Empty;
    public int priority;
    public Giver questGiver;

    public string startDialogKey = string.Empty;
    public string inProgressDialogKey = string.Empty;
    public string completeDialogKey = string.Empty;

    #region Custom Functions
    public delegate bool OnGetIsAvilibleHandler();
    public OnGetIsAvilibleHandler OnGetIsAvilible;
    public bool GetIsAvilibleHandler()
    {
        if(OnGetIsAvilible != null)
        {
            // If several handlers are combined into this delegate, all of them run, but only the
            // last one's return value is returned.
            return OnGetIsAvilible.Invoke();
        }
        return false;
    }

    public delegate void OnAcquireQuestHandler(Quest quest);
    public OnAcquireQuestHandler OnAcquireQuest;
    public void AcquireQuestHandler(Quest quest)
    {
        if (OnAcquireQuest != null)
        {
            OnAcquireQuest.Invoke(quest);
        }
    }

    public delegate void OnFinishQuestHandler(Quest quest);
    public OnFinishQuestHandler OnFinishQuest;
    public void FinishQuestHandler(Quest quest)
    {
        if (OnFinishQuest != null)
        {
            OnFinishQuest.Invoke(quest);
        }
    }

    public delegate void OnLevelUpHandler(Quest quest, int level);
    public OnLevelUpHandler OnLevelUp;
    public void LevelUpHandler(Quest quest, int level)

    {
        if (OnLevelUp != null)
        {
            OnLevelUp.Invoke(quest, level);
        }
    }

    public delegate List<Artifact> OnAcquireArtifactHandler(Quest quest, Level level, Dungeon dungeon, Level.DifficultyData difficulty, bool isDungeon);
    /// <summary>
    /// Declared as an event, so outside code can only add or remove handlers with += and -=, and
    /// only Quest can invoke it through OnAcquireArtifact.
    /// </summary>
    public event OnAcquireArtifactHandler OnAcquireArtifactEvent;
    public List<Artifact> OnAcquireArtifact(Quest quest, Level level, Dungeon dungeon,Level.DifficultyData difficulty, bool isDungeon)
    {
        if(OnAcquireArtifactEvent != null)
        {
            // As with availability, when several handlers are subscribed, only the last handler's
            // list is returned.
            return OnAcquireArtifactEvent.Invoke(quest, level, dungeon, difficulty, isDungeon);
        }
        // A new list is made on each call, so callers can modify the result without sharing it.
        return new List<Artifact>();
    }

    public delegate List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterialHandler(Quest quest, Level level, Dungeon dungeon,Level.DifficultyData difficulty, bool isDungeon);
    public event OnAcquireMaterialHandler OnAcquireMaterialEvent;
    public List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterial(Quest quest, Level level, Dungeon dungeon,Level.DifficultyData difficulty, bool isDungeon)
    {
        if (OnAcquireMaterialEvent != null)
        {
            return OnAcquireMaterialEvent.Invoke(quest, level, dungeon, difficulty, isDungeon);
        }
        return new List<OtherGameDataController.MaterialAcquiredData>();
    }
    #endregion
}
