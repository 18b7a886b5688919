/*
 * Keeps one quest manager alive across scene loads. It loads quest definitions from a JSON
 * resource and attaches availability, progress and reward callbacks to each known quest key.
 * Definitions live in questsData on the singleton QDM, and the player's progress lives in
 * PlayerDataController's QuestSaveInfos list. The static query and state methods join the two by
 * key. A quest is offered while it is available and has no save entry; acquireQuest saves it,
 * completeQuest sets AWAIT_TURN_IN, and finishQuest sets FINSIHED and runs its finish handler.
 * Each state change then refreshes whichever UI managers are assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class QuestDataManager : MonoBehaviour
{
	/// <summary>
	/// Parsed quest definitions. The static methods read this field through QDM, so only the
	/// singleton's copy is used.
	/// </summary>
	public QuestData questsData;
	/// <summary>
	/// The surviving instance. The first instance to wake sets it, and nothing here clears it.
	/// </summary>
	public static QuestDataManager QDM;
	/// <summary>
	/// Optional UI references. refreshUI reads them from QDM and skips any that are null, so
	/// references held on a destroyed duplicate are never used.
	/// </summary>
	public QuestUIManager QuestUIManager;
	public WaypointUIManager WaypointUIManager;
	// Use this for initialization
	void Awake ()

	{
		MakeThisTheOnlyGameManager ();
	}

	/// <summary>
	/// The first instance to wake keeps itself; any later instance hands the reload to the existing
	/// one and destroys its own GameObject.
	/// </summary>
	private void MakeThisTheOnlyGameManager ()
	
	{
		if (QDM == null)
		
		{
			// QDM must be assigned before LoadQuestData runs, because that method writes into
			// QDM.questsData rather than into this instance.
			DontDestroyOnLoad (gameObject);
			QDM = this;
			LoadQuestData ();
		} else 
		{
			if (QDM != null && QDM != this)
			{
				
				// Reloading replaces questsData with newly parsed Quest objects. Handlers are
				// therefore attached to fresh instances rather than stacked onto the old ones.
				QDM.LoadQuestData ();
				Destroy (gameObject);
			}
		}
	}

	public void LoadQuestData()
	{
		
		// The loaded asset's ToString gives its JSON text. If the resource is missing, Load
		// returns null and this line throws before any quest is set up.
		string _dataMaps = Resources.Load("GameData/Quest/QuestData").ToString();
		QDM.questsData = JsonUtility.FromJson<QuestData>(_dataMaps);
		Quest[] Quests = QDM.questsData.Quests;
		// Each recognised key gets a fixed set of handlers. Keys that match none of the branches
		// get nothing attached here.
		for(int i = 0; i < Quests.Length; i++)
        {
			// quest is declared inside the loop body, so each lambda below captures its own
			// element. The inline handlers call completeQuest(quest.key) on that captured element,
			// not on their Quest parameter.
			Quest quest = Quests[i];
			// Map fragment quests form a chain. Soul quarter unlocks midnight and dining hall,
			// midnight unlocks bio quarter, bio unlocks outer courtyard, and outer courtyard
			// unlocks both depth and the Lowmore quest.
			if(quest.key == "QUEST_MAP_FRAG_SOUL_QUARTER")
            {
				quest.OnGetIsAvilible += () => { return OnGetIsAva_QUEST_MAP_FRAG_SOUL_QUARTER(); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => { return OnAcquireMat_QUEST_MAP_FRAG_SOUL_QUARTER(Quest, Level, Dungeon, LevelDifficultyData, isDungeon); };
			} else if(quest.key == "QUEST_MAP_FRAG_MIDNIGHT")
            {
				quest.OnGetIsAvilible += () => { return OnGetIsAva_QUEST_MAP_FRAG_MIDNIGHT_ZONE(); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => { return OnAcquireMat_QUEST_MAP_FRAG_MIDNIGHT_ZONE(Quest, Level, Dungeon, LevelDifficultyData, isDungeon); };
			} else if(quest.key == "QUEST_MAP_FRAG_BIO_QUARTER")
            {
				quest.OnGetIsAvilible += () => { return OnGetIsAva_QUEST_MAP_FRAG_BIO_QUARTER(); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => { return OnAcquireMat_QUEST_MAP_FRAG_BIO_QUARTER(Quest, Level, Dungeon, LevelDifficultyData, isDungeon); };
			} else if(quest.key == "QUEST_MAP_FRAG_DINING_HALL")
            {
				quest.OnGetIsAvilible += () => { return OnGetIsAva_QUEST_MAP_FRAG_DINING_HALL(); };
				// Dining hall is completed by player level rather than by a drop. It therefore
				// checks the level both when the quest is acquired and on each level up.
				quest.OnAcquireQuest += (Quest Quest) => { OnAcquire_QUEST_MAP_FRAG_DINING_HALL(Quest); };
				quest.OnLevelUp += (Quest Quest, int level) => { OnLevelUp_QUEST_MAP_FRAG_DINING_HALL(Quest, level); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_QUEST_MAP_FRAG_DINING_HALL(Quest); };
			} else if(quest.key == "QUEST_MAP_FRAG_OUTER_COURTYARD")
            {
				quest.OnGetIsAvilible += () => { return OnGetIsAva_QUEST_MAP_FRAG_OUTER_COURTYARD(); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => { return OnAcquireMat_QUEST_MAP_FRAG_OUTER_COURTYARD(Quest, Level, Dungeon, LevelDifficultyData, isDungeon); };
			} else if (quest.key == "QUEST_MAP_FRAG_DEPTH")
            {
				quest.OnGetIsAvilible += () => { return OnGetIsAva_QUEST_MAP_FRAG_DEPTH(); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => { return OnAcquireMat_QUEST_MAP_FRAG_DEPTH(Quest, Level, Dungeon, LevelDifficultyData, isDungeon); };
			} else if (quest.key == "QUEST_FINISH_LOWMORE")
            {
				quest.OnGetIsAvilible += () => { return isQuestFinished("QUEST_MAP_FRAG_OUTER_COURTYARD"); };
				// Acquiring this quest grants one KEY_OF_LOWMORE immediately.
				quest.OnAcquireQuest += (Quest Quest) => { MaterialDataController.MATDM.acquireMaterial("KEY_OF_LOWMORE", 1); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => {
					List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();
					// Only a boss depth room of tier 1 awards the inner courtyard fragment and
					// marks the quest ready for turn-in. Every other run returns an empty list.
					if(Level != null && Level.isDepthRoom && Level.depthRoom != null && Level.depthRoom.isBoss && Level.depthRoom.depthTier == 1)
                    {
						matAq.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_INNER_COURTYARD", 1));
						completeQuest(quest.key);
					}
					return matAq;
				};
			} else if (quest.key == "QUEST_MAP_FINISH_MIDNIGHT_INNER")
            {
				quest.OnGetIsAvilible += () => { return isQuestFinished("QUEST_FINISH_LOWMORE"); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => {
					List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();
					// Only a run with isDungeon true in the dungeon with Id 5 qualifies. The Level
					// argument is ignored.
					if (Dungeon != null && Dungeon.Id == 5 && isDungeon)
					{
						matAq.Add(new OtherGameDataController.MaterialAcquiredData("KEY_OF_ABYSS", 1));
						completeQuest(quest.key);
					}
					return matAq;
				};
			} else if (quest.key == "QUEST_MAP_FRAG_GUARDIANS")
            {
				quest.OnGetIsAvilible += () => { return isQuestFinished("QUEST_MAP_FINISH_MIDNIGHT_INNER"); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => {
					List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();
					// Same rule as the Lowmore quest, but for a boss depth room of tier 2.
					if (Level != null && Level.isDepthRoom && Level.depthRoom != null && Level.depthRoom.isBoss && Level.depthRoom.depthTier == 2)
					{
						matAq.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_GUARDIAN_CAVE", 1));
						completeQuest(quest.key);
					}
					return matAq;
				};
			} else if (quest.key == "QUEST_DEFEAT_ALL_GUARDIANS")
            {
				quest.OnGetIsAvilible += () => { return OnGetIsAva_QUEST_DEFEAT_ALL_GUARDIANS(); };
				quest.OnAcquireMaterialEvent += (Quest Quest, Level Level, Dungeon Dungeon, Level.DifficultyData LevelDifficultyData, bool isDungeon) => { return OnAcquireMat_QUEST_DEFEAT_ALL_GUARDIANS(Quest, Level, Dungeon, LevelDifficultyData, isDungeon); };
				// On turn-in, this sets the tutorial flag and shows the modal. It then grants the
				// infinity key and removes one of each of the five items collected for this quest.
				quest.OnFinishQuest += (Quest Quest) =>
				{
					PlayerDataController.PDM.currentPlayerData.hasSeenInfiniteTut = true;
					MessageModalUIManager.MMUIM.showModal("INFINITE_CORRIDOR_MODAL");
					MaterialDataController.MATDM.acquireMaterial("KEY_OF_INFINITY", 1);
					MaterialDataController.MATDM.acquireMaterial("SIGIL_OF_ICE", -1);
					MaterialDataController.MATDM.acquireMaterial("SIGIL_OF_FLAME", -1); 
					MaterialDataController.MATDM.acquireMaterial("SIGIL_OF_NEMESIS", -1);
					MaterialDataController.MATDM.acquireMaterial("AURDON_BODY", -1);
					MaterialDataController.MATDM.acquireMaterial("SIGIL_OF_LIGHTNING", -1);
				};
			} else if (quest.key == "QUEST_ORRA_1")
            {
				// The three givers share one five-step ladder. Step 1 needs only
				// TRIO_QUEST_1_LEVEL; each later step needs its own level constant and that
				// giver's previous step finished. Steps 1 to 5 pass tiers 1, 3, 5, 7 and 9 to
				// OnFinish_TRIO_QUEST.
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_1_LEVEL; };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.ORRA, 1); };
			} else if (quest.key == "QUEST_MEVOR_1")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_1_LEVEL; };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.MEVOR, 1); };
			} else if (quest.key == "QUEST_EDWIN_1")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_1_LEVEL; };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.EDWIN, 1); };
			} else if (quest.key == "QUEST_ORRA_2")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_2_LEVEL && isQuestFinished("QUEST_ORRA_1"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.ORRA, 3); };
			} else if (quest.key == "QUEST_MEVOR_2")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_2_LEVEL && isQuestFinished("QUEST_MEVOR_1"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.MEVOR, 3); };
			} else if (quest.key == "QUEST_EDWIN_2")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_2_LEVEL && isQuestFinished("QUEST_EDWIN_1"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.EDWIN, 3); };
			} else if (quest.key == "QUEST_ORRA_3")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_3_LEVEL && isQuestFinished("QUEST_ORRA_2"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.ORRA, 5); };
			} else if (quest.key == "QUEST_MEVOR_3")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_3_LEVEL && isQuestFinished("QUEST_MEVOR_2"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.MEVOR, 5); };
			} else if (quest.key == "QUEST_EDWIN_3")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_3_LEVEL && isQuestFinished("QUEST_EDWIN_2"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.EDWIN, 5); };
			} else if (quest.key == "QUEST_ORRA_4")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_4_LEVEL && isQuestFinished("QUEST_ORRA_3"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.ORRA, 7); };
			} else if (quest.key == "QUEST_MEVOR_4")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_4_LEVEL && isQuestFinished("QUEST_MEVOR_3"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.MEVOR, 7); };
			} else if (quest.key == "QUEST_EDWIN_4")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_4_LEVEL && isQuestFinished("QUEST_EDWIN_3"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.EDWIN, 7); };
			} else if (quest.key == "QUEST_ORRA_5")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_5_LEVEL && isQuestFinished("QUEST_ORRA_4"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.ORRA, 9); };
			} else if (quest.key == "QUEST_MEVOR_5")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_5_LEVEL && isQuestFinished("QUEST_MEVOR_4"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.MEVOR, 9); };
			} else if (quest.key == "QUEST_EDWIN_5")
            {
				quest.OnGetIsAvilible += () => { return PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.TRIO_QUEST_5_LEVEL && isQuestFinished("QUEST_EDWIN_4"); };
				quest.OnFinishQuest += (Quest Quest) => { OnFinish_TRIO_QUEST(Quest, global::Quest.Giver.EDWIN, 9); };
			}
		}
	}

	private void refreshUI()
    {
		// Both managers are optional, and each is refreshed only if it is assigned on the
		// singleton.
		if(QDM.QuestUIManager != null)
        {
			QDM.QuestUIManager.refreshQuests();
        }
		if (QDM.WaypointUIManager != null)
		{
			QDM.WaypointUIManager.refreshWaypoints();
		}
	}

	// Quest Management

	public static List<QuestSaveInfo> getAllCurrentQuests()
    {
		// Current means saved but not finished, that is IN_PROGRESS or AWAIT_TURN_IN. ToList
		// builds a new list, so callers can change it without touching the save data.
		return PlayerDataController.PDM.currentPlayerData.QuestSaveInfos
			.Where(quest => (quest.completionStatus == Quest.CompletionStatus.IN_PROGRESS || quest.completionStatus == Quest.CompletionStatus.AWAIT_TURN_IN)).ToList();
    }

	/// <summary>
	/// Scans the loaded definitions in order and returns the first with this key, or null if none
	/// matches. It needs QDM and its questsData, which are set in Awake.
	/// </summary>
	public static Quest getQuestByKey(string questKey)
    {
		foreach(Quest quest in QDM.questsData.Quests)
        {
			if(quest.key == questKey)
            {
				return quest;
            }
        }
		return null;
    }

	public static QuestSaveInfo getQuestSaveInfoByKey(string questKey)
    {
		// List.Find returns the first match or null. A missing key gives null, and if a key were
		// saved twice, later entries would be hidden.
		return PlayerDataController.PDM.currentPlayerData.QuestSaveInfos.Find(saveInfo => saveInfo.key == questKey);
	}

	public static void acquireQuest(string questKey)
    {
		// The save entry is added before the acquire handler runs. That lets a handler call
		// completeQuest right away and find the entry, as dining hall does when the player is
		// already at the unlock level. No check for an existing entry is made here; the offer list
		// from getAllAvailiableQuestsByGiver already leaves out saved keys.
		QuestSaveInfo questSaveInfo = new QuestSaveInfo(questKey);
		PlayerDataController.PDM.currentPlayerData.QuestSaveInfos.Add(questSaveInfo);

		Quest quest = getQuestByKey(questKey);
		quest.AcquireQuestHandler(quest);
		QDM.refreshUI();
	}

	public static void completeQuest(string questKey)
    {
		// Changes only the first entry with the key to awaiting turn-in. A key with no entry
		// changes nothing, but the UI is still refreshed.
		foreach (QuestSaveInfo quest in PlayerDataController.PDM.currentPlayerData.QuestSaveInfos)
        {
			if(quest.key == questKey)
            {
				quest.completionStatus = Quest.CompletionStatus.AWAIT_TURN_IN;
				break;
            }
        }
		QDM.refreshUI();
	}

	public static void finishQuest(string questKey)
	{
		foreach (QuestSaveInfo quest in PlayerDataController.PDM.currentPlayerData.QuestSaveInfos)
		{
			if (quest.key == questKey)
			{
				// The status is set before the finish handler runs. Any isQuestFinished check made
				// during or after the handler therefore already sees this quest as finished.
				quest.completionStatus = Quest.CompletionStatus.FINSIHED;

				Quest q = getQuestByKey(questKey);
				// A save entry whose key has no loaded definition is still marked finished; only
				// the handler is skipped.
				if(q != null)
                {
					q.FinishQuestHandler(q);
                }

				break;
			}
		}
		QDM.refreshUI();
	}

	public static List<string> getAllAvailiableQuestsByGiver(Quest.Giver giver)
    {
		// A quest is offered when its giver matches, its availability handler returns true, and
		// the player has no save entry for it in any status. Example: QUEST_ORRA_2 is offered to
		// ORRA once the player reaches TRIO_QUEST_2_LEVEL, QUEST_ORRA_1 is FINSIHED, and
		// QUEST_ORRA_2 was never acquired.
		List<string> allAvailiableQuestsByGiver = new List<string>();

		foreach(Quest quest in QDM.questsData.Quests)
        {
			if(quest.questGiver == giver && quest.GetIsAvilibleHandler() && !isQuestInSaveInfo(quest.key))
            {
				allAvailiableQuestsByGiver.Add(quest.key);
			}
        }

		return allAvailiableQuestsByGiver;
    }

	public static List<string> getAllCompletedQuestsByGiver(Quest.Giver giver)
	{
		// Walks the save entries rather than the definitions and returns keys awaiting turn-in for
		// this giver. Entries with no loaded definition are skipped.
		List<string> allAvailiableQuestsByGiver = new List<string>();

		foreach (QuestSaveInfo quest in PlayerDataController.PDM.currentPlayerData.QuestSaveInfos)
		{
			Quest q = getQuestByKey(quest.key);
			if (q != null && q.questGiver == giver && quest.completionStatus == Quest.CompletionStatus.AWAIT_TURN_IN)
			{
				allAvailiableQuestsByGiver.Add(q.key);
			}
		}

		return allAvailiableQuestsByGiver;
	}

	public static List<string> getAllInProgressQuestsByGiver(Quest.Giver giver)
	{
		// Same walk as getAllCompletedQuestsByGiver, but it keeps IN_PROGRESS entries instead.
		List<string> allAvailiableQuestsByGiver = new List<string>();

		foreach (QuestSaveInfo quest in PlayerDataController.PDM.currentPlayerData.QuestSaveInfos)
		{
			Quest q = getQuestByKey(quest.key);
			if (q != null && q.questGiver == giver && quest.completionStatus == Quest.CompletionStatus.IN_PROGRESS)
			{
				allAvailiableQuestsByGiver.Add(q.key);
			}
		}

		return allAvailiableQuestsByGiver;
	}

	public static bool isQuestInSaveInfo(string questKey)
    {
		// True for a save entry in any status, including finished.
		QuestSaveInfo questSaveInfo = getQuestSaveInfoByKey(questKey);

		return questSaveInfo != null;
	}

	public static bool isQuestInProgress(string questKey)
    {
		QuestSaveInfo questSaveInfo = getQuestSaveInfoByKey(questKey);

		// A key with no save entry counts as not in progress.
		if (questSaveInfo != null)
        {
			return questSaveInfo.completionStatus == Quest.CompletionStatus.IN_PROGRESS;
        }

		return false;
    }

	public static bool isQuestCompleted(string questKey)
	{
		QuestSaveInfo questSaveInfo = getQuestSaveInfoByKey(questKey);

		// A key with no save entry counts as not awaiting turn-in.
		if (questSaveInfo != null)
		{
			return questSaveInfo.completionStatus == Quest.CompletionStatus.AWAIT_TURN_IN;
		}
		
		return false;
	}

	public static bool isQuestFinished(string questKey)
	{
		QuestSaveInfo questSaveInfo = getQuestSaveInfoByKey(questKey);

		// A key with no save entry counts as not finished. Every availability chain above depends
		// on this check.
		if (questSaveInfo != null)
		{
			return questSaveInfo.completionStatus == Quest.CompletionStatus.FINSIHED;
		}
		return false;
	}

	public static bool OnGetIsAva_QUEST_MAP_FRAG_MIDNIGHT_ZONE()
	{
		return isQuestFinished("QUEST_MAP_FRAG_SOUL_QUARTER");
	}

	public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMat_QUEST_MAP_FRAG_MIDNIGHT_ZONE(Quest quest, Level level, Dungeon dungeon, Level.DifficultyData levelDifficulty, bool isDungeon)
	{
		List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();

		// Drops the midnight fragment only on level Id 5, outside a dungeon, at Insane difficulty.
		// The same level at Brutal drops the soul quarter fragment instead, so the two quests
		// share a level but not a difficulty.
		if (level != null && level.Id == 5 && !isDungeon && levelDifficulty == Level.DifficultyData.Insane)
        {
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_MIDNIGHT_ZONE", 1));
			completeQuest(quest.key);
        }

		return matAq;
	}

	public static bool OnGetIsAva_QUEST_MAP_FRAG_SOUL_QUARTER()
	{
		// Available once the level save info with id 1 has NormalDone set. A null entry means no
		// completion has been recorded, so the quest stays unavailable.
		LevelCompleteionSaveInfo level5 = PlayerDataController.PDM.getLevelSaveInfoByid(1);

		return level5 != null && level5.NormalDone;
	}

	public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMat_QUEST_MAP_FRAG_SOUL_QUARTER(Quest quest, Level level, Dungeon dungeon, Level.DifficultyData levelDifficulty, bool isDungeon)
	{
		List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();

		// Level Id 5, outside a dungeon, at Brutal difficulty. When the conditions fail, the empty
		// list is returned and the quest state is unchanged.
		if (level != null && level.Id == 5 && !isDungeon && levelDifficulty == Level.DifficultyData.Brutal)
		{
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_SOUL_QUARTER", 1));
			completeQuest(quest.key);
		}

		return matAq;
	}

	public static bool OnGetIsAva_QUEST_MAP_FRAG_BIO_QUARTER()
	{
		return isQuestFinished("QUEST_MAP_FRAG_MIDNIGHT");
	}

	public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMat_QUEST_MAP_FRAG_BIO_QUARTER(Quest quest, Level level, Dungeon dungeon, Level.DifficultyData levelDifficulty, bool isDungeon)
	{
		List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();

		// Level Id 10, outside a dungeon, at Insane difficulty.
		if (level != null && level.Id == 10 && !isDungeon && levelDifficulty == Level.DifficultyData.Insane)
		{
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_BIO_QUARTER", 1));
			completeQuest(quest.key);
		}

		return matAq;
	}

	public static bool OnGetIsAva_QUEST_MAP_FRAG_DINING_HALL()
	{
		return isQuestFinished("QUEST_MAP_FRAG_SOUL_QUARTER");
	}

	public static void OnLevelUp_QUEST_MAP_FRAG_DINING_HALL(Quest quest, int level)
	{
		// Completes on any level-up call whose level is at or above DINING_HALL_UNLOCK_LEVEL.
		if(level >= GlobalConfigManager.DINING_HALL_UNLOCK_LEVEL)
        {
			completeQuest(quest.key);
		}
	}

	public static void OnAcquire_QUEST_MAP_FRAG_DINING_HALL(Quest quest)
	{
		// Handles players who are already at or above the unlock level when they take the quest,
		// since no later level-up would trigger the check above.
		if (PlayerDataController.PDM.currentPlayerData.currentLevel >= GlobalConfigManager.DINING_HALL_UNLOCK_LEVEL)
		{
			completeQuest(quest.key);
		}
	}

	public static void OnFinish_QUEST_MAP_FRAG_DINING_HALL(Quest quest)
	{
		// The fragment is granted at turn-in, not when the quest becomes ready for turn-in.
		MaterialDataController.MATDM.acquireMaterial("MAP_FRAGMENT_DINING_HALL", 1);
	}

	public static bool OnGetIsAva_QUEST_MAP_FRAG_OUTER_COURTYARD()
	{
		return isQuestFinished("QUEST_MAP_FRAG_BIO_QUARTER");
	}

	public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMat_QUEST_MAP_FRAG_OUTER_COURTYARD(Quest quest, Level level, Dungeon dungeon, Level.DifficultyData levelDifficulty, bool isDungeon)
	{
		List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();

		// Level Id 15, outside a dungeon, at Brutal difficulty.
		if (level != null && level.Id == 15 && !isDungeon && levelDifficulty == Level.DifficultyData.Brutal)
        {
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_OUTER_COURTYARD", 1));
			completeQuest(quest.key);
		}

		return matAq;
	}

	public static bool OnGetIsAva_QUEST_MAP_FRAG_DEPTH()
	{
		return isQuestFinished("QUEST_MAP_FRAG_OUTER_COURTYARD");
	}

	public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMat_QUEST_MAP_FRAG_DEPTH(Quest quest, Level level, Dungeon dungeon, Level.DifficultyData levelDifficulty, bool isDungeon)
	{
		List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();

		// Only a run in the dungeon with Id 4 qualifies; the level and difficulty are ignored.
		if (dungeon != null && dungeon.Id == 4 && isDungeon)
		{
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("MAP_FRAGMENT_DEPTH", 1));
			completeQuest(quest.key);
		}

		return matAq;
	}

	public static bool OnGetIsAva_QUEST_DEFEAT_ALL_GUARDIANS()
	{
		return isQuestFinished("QUEST_MAP_FRAG_GUARDIANS");
	}

	public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMat_QUEST_DEFEAT_ALL_GUARDIANS(Quest quest, Level level, Dungeon dungeon, Level.DifficultyData levelDifficulty, bool isDungeon)
	{
		List<OtherGameDataController.MaterialAcquiredData> matAq = new List<OtherGameDataController.MaterialAcquiredData>();
		// Ownership is read before this run's drop is counted. Each flag is then set locally for
		// the item this call awards, so the completion check below can pass on the same call that
		// returns the last missing item.
		bool ice = MaterialDataController.MATDM.getMaterialOwnedByKey("SIGIL_OF_ICE") > 0;
		bool fire = MaterialDataController.MATDM.getMaterialOwnedByKey("SIGIL_OF_FLAME") > 0;
		bool lightning = MaterialDataController.MATDM.getMaterialOwnedByKey("SIGIL_OF_LIGHTNING") > 0;
		bool nemesis = MaterialDataController.MATDM.getMaterialOwnedByKey("SIGIL_OF_NEMESIS") > 0;
		bool aurdon = MaterialDataController.MATDM.getMaterialOwnedByKey("AURDON_BODY") > 0;

		// A run with no level awards nothing and cannot complete the quest, even if all five items
		// are already owned.
		if (level == null)
        {
			return matAq;
        }

		// Levels 29 to 33 each award one specific item, and only if it is not already owned. The
		// else-if chain adds at most one item per call.
		if(level.Id == 29 && !ice)
        {
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("SIGIL_OF_ICE", 1));
			ice = true;
		} else if(level.Id == 30 && !lightning)
        {
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("SIGIL_OF_LIGHTNING", 1));
			lightning = true;
		} else if (level.Id == 31 && !aurdon)
		{
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("AURDON_BODY", 1));
			aurdon = true;
		}
		else if (level.Id == 32 && !nemesis)
		{
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("SIGIL_OF_NEMESIS", 1));
			nemesis = true;
		}
		else if (level.Id == 33 && !fire)
		{
			matAq.Add(new OtherGameDataController.MaterialAcquiredData("SIGIL_OF_FLAME", 1));
			fire = true;
		}

		// Example: with four items owned, finishing the level for the fifth sets its flag, and
		// this call marks the quest ready for turn-in.
		if(ice && fire && lightning && aurdon && nemesis)
        {
			completeQuest(quest.key);
		}

		return matAq;
	}

	public static void OnFinish_TRIO_QUEST(Quest quest, Quest.Giver giver, int tier)
	{
		// fragViews defaults to 3 and changes only at tier 7, the fourth step of a giver's ladder.
		int fragViews = 3;
		if (giver == Quest.Giver.ORRA)
        {
			// Records the highest tier finished for this giver and never lowers it.
			if(PlayerDataController.PDM.currentPlayerData.highestOrraFloor < tier)
            {
				PlayerDataController.PDM.currentPlayerData.highestOrraFloor = tier;
            }
			if(tier == 7)
            {
				MaterialDataController.MATDM.acquireMaterial("ASTRAL_FRAGMENT", 1);
				// The count is read after the grant. Example: owning 1 fragment before, the count
				// reads 2 and fragViews is 1. Owning 2 before, the count reads 3, fragViews is 0,
				// and the fragments are removed.
				float shardsCollected = MaterialDataController.MATDM.getMaterialOwnedByKey("ASTRAL_FRAGMENT");
				fragViews = 3 - Mathf.RoundToInt(shardsCollected);
				if (shardsCollected >= 3)
                {
					// Removes exactly the rounded amount that was read, by passing its negative.
					MaterialDataController.MATDM.acquireMaterial("ASTRAL_FRAGMENT", Mathf.RoundToInt(-shardsCollected));
				}
			}
        } else if (giver == Quest.Giver.MEVOR)
        {

			// Same steps as the ORRA branch, applied to MEVOR's highest floor.
			if (PlayerDataController.PDM.currentPlayerData.highestMevorFloor < tier)
			{
				PlayerDataController.PDM.currentPlayerData.highestMevorFloor = tier;
			}
			if (tier == 7)
			{
				MaterialDataController.MATDM.acquireMaterial("ASTRAL_FRAGMENT", 1);
				float shardsCollected = MaterialDataController.MATDM.getMaterialOwnedByKey("ASTRAL_FRAGMENT");
				fragViews = 3 - Mathf.RoundToInt(shardsCollected);
				if (shardsCollected >= 3)
				{
					MaterialDataController.MATDM.acquireMaterial("ASTRAL_FRAGMENT", Mathf.RoundToInt(-shardsCollected));
				}
			}
		} else if (giver == Quest.Giver.EDWIN)
        {

			// Same steps as the ORRA branch, applied to EDWIN's highest floor.
			if (PlayerDataController.PDM.currentPlayerData.highestEdwinFloor < tier)
			{
				PlayerDataController.PDM.currentPlayerData.highestEdwinFloor = tier;
			}
			if (tier == 7)
			{
				MaterialDataController.MATDM.acquireMaterial("ASTRAL_FRAGMENT", 1);
				float shardsCollected = MaterialDataController.MATDM.getMaterialOwnedByKey("ASTRAL_FRAGMENT");
				fragViews = 3 - Mathf.RoundToInt(shardsCollected);
				if (shardsCollected >= 3)
				{
					MaterialDataController.MATDM.acquireMaterial("ASTRAL_FRAGMENT", Mathf.RoundToInt(-shardsCollected));
				}
			}
		}
		// Runs for every giver and tier after the floor and fragment updates above. The modal
		// receives the computed fragViews, which is 3 unless this was tier 7.
		AchievementDataController.ACHIDM.checkDarkAltarAchievements();
		MessageModalUIManager.MMUIM.showTrioModel(giver, tier, fragViews);
	}
}
