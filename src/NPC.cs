/*
 * Gives a world character quest behaviour. On enable it loads its available, in-progress and
 * completed quest keys for its giver and shows one emote bubble; hovering adds sprite outlines and
 * a dialog cursor unless a modal overlay is up. A click opens the dialog for the first quest of
 * the highest-priority list (available, completed, then in progress) or a random idle line, and
 * the dialog-end callback advances the quest, calls the overridable OnAcquireQuest hook and
 * refreshes lists and emote.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPC : MonoBehaviour
{
	/// <summary>
	/// The giver value is the only key used to look up this character's quests.
	/// </summary>
	[Header("Meta data")]
	[Header("Quests")]
	public Quest.Giver questGiver;

	[Header("Requried Fields")]
	public GameObject dialogBubbleContainer;
	public WorldUIManager WorldUIManager;
	public MessageModalUIManager MessageModalUIManager;

	/// <summary>
	/// These start empty so the Count checks work before the first refresh; refreshQuests replaces
	/// each list rather than editing it.
	/// </summary>
	public List<string> allAvailiableQuests = new List<string>();
	public List<string> allInProgressQuests = new List<string>();
	public List<string> allCompletedQuests = new List<string>();

	[Header("Dialogs")]
	public List<string> idleDialogs = new List<string>();
	public float outlineSpread = 0.002f;

	/// <summary>
	/// Returns false while either overlay is showing; the second check runs only when the inspector
	/// field is set, but it reads the shared MMUIM instance.
	/// </summary>
	private bool isClickable()
	{
		if (WorldUIManager != null && WorldUIManager.ModalDisabledOverlay.activeInHierarchy == true)
		{
			return false;
		}

		if (MessageModalUIManager != null && global::MessageModalUIManager.MMUIM.ModalDisabledCanvas.activeInHierarchy == true)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Quests must load before the emote, since refreshEmote chooses its bubble from the lists.
	/// </summary>
	void OnEnable()
    {
		refreshQuests();
		refreshEmote();
    }

	void OnDisable()
    {
	    removeHoverOutlineEffect();
		    CursorUIManager.clearCursor();
    }

	void OnMouseEnter()
	{
		if (!isClickable())
		{
			return;
		}

		addHoverOutlineEffect();
		CursorUIManager.setCursor(CursorUIManager.CursorType.Dialog);
	}

	void OnMouseExit()
	{
		removeHoverOutlineEffect();
		CursorUIManager.clearCursor();
	}

	/// <summary>
	/// The search includes this object and inactive children; skipping sprites that already carry
	/// an outline stops repeated hovers from stacking components.
	/// </summary>
	private void addHoverOutlineEffect()
	{
		Transform[] spriteTransforms = gameObject.GetComponentsInChildren<Transform>(includeInactive: true);
		foreach (Transform spriteTransform in spriteTransforms)
		{
			if (spriteTransform.GetComponent<SpriteRenderer>() != null && spriteTransform.GetComponent<_2dxFX_Outline>() == null)
			{
				_2dxFX_Outline outline = spriteTransform.gameObject.AddComponent<_2dxFX_Outline>();
				outline._OutLineSpread = outlineSpread;
			}
		}
	}

	private void removeHoverOutlineEffect()
	{
		Transform[] spriteTransforms = gameObject.GetComponentsInChildren<Transform>(includeInactive: true);
		foreach (Transform spriteTransform in spriteTransforms)
		{
			if (spriteTransform.GetComponent<_2dxFX_Outline>() != null)
			{
				Destroy(spriteTransform.GetComponent<_2dxFX_Outline>());
			}
		}
	}

	private void refreshQuests()
	{
		allAvailiableQuests = QuestDataManager.getAllAvailiableQuestsByGiver(questGiver);
        allInProgressQuests = QuestDataManager.getAllInProgressQuestsByGiver(questGiver);
        allCompletedQuests = QuestDataManager.getAllCompletedQuestsByGiver(questGiver);
	}

	/// <summary>
	/// Destroys old bubble children, then shows one emote by priority: with one available and one
	/// completed quest, QUEST_START wins. Destroy is deferred, so old children remain until the
	/// frame ends.
	/// </summary>
	private void refreshEmote()
    {


        if (dialogBubbleContainer == null)
        {
            return;
        }

        dialogBubbleContainer.SetActive(false);
        foreach (Transform child in dialogBubbleContainer.transform)
        {
            Destroy(child.gameObject);
        }

        if (allAvailiableQuests.Count > 0)
        {
            dialogBubbleContainer.SetActive(true);
            GameObject emotePrefab = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_START);
            GameObject emoteObj = Instantiate(emotePrefab);
            emoteObj.transform.SetParent(dialogBubbleContainer.transform, false);
        }
        else if (allCompletedQuests.Count > 0)
        {
            dialogBubbleContainer.SetActive(true);
            GameObject emotePrefab = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_COMPLETE);
            GameObject emoteObj = Instantiate(emotePrefab);
            emoteObj.transform.SetParent(dialogBubbleContainer.transform, false);
        }
        else if (allInProgressQuests.Count > 0)
        {
            dialogBubbleContainer.SetActive(true);
            GameObject emotePrefab = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_PENDING);
            GameObject emoteObj = Instantiate(emotePrefab);
            emoteObj.transform.SetParent(dialogBubbleContainer.transform, false);
        }        
        else
        {
			dialogBubbleContainer.SetActive(true);
			GameObject emotePrefab = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_PENDING);
			GameObject emoteObj = Instantiate(emotePrefab);
			emoteObj.transform.SetParent(dialogBubbleContainer.transform, false);
		}
    }

	/// <summary>
	/// Uses the same priority as refreshEmote and acts only on the first key of the chosen list; an
	/// unknown key shows nothing.
	/// </summary>
	public virtual void OnMouseUp()
	{
		if (!isClickable())
		{
			return;
		}

		if (allAvailiableQuests.Count > 0)
		{
			Quest foundQuest = QuestDataManager.getQuestByKey(allAvailiableQuests[0]);
			if (foundQuest != null)
			{

				// Cleared then reassigned so a handler left by an earlier dialog cannot run when
				// this one ends.
				DialogManager.DDM.OnDialogEnd = null;
				DialogManager.DDM.OnDialogEnd = () =>
				{
					// The quest is acquired before the hook runs, and the lists refresh only after
					// both.
					QuestDataManager.acquireQuest(foundQuest.key);
					OnAcquireQuest(foundQuest.key);
					refreshQuests();
					refreshEmote();
				};
				DialogManager.DDM.showDialog(foundQuest.startDialogKey);
			}
		}
		else if (allCompletedQuests.Count > 0)
		{
			Quest foundQuest = QuestDataManager.getQuestByKey(allCompletedQuests[0]);
			if (foundQuest != null)
			{
				DialogManager.DDM.OnDialogEnd = null;
				DialogManager.DDM.OnDialogEnd = () =>
				{
					QuestDataManager.finishQuest(foundQuest.key);
					refreshQuests();
					refreshEmote();
				};
				DialogManager.DDM.showDialog(foundQuest.completeDialogKey);
			}
		}
		else if (allInProgressQuests.Count > 0)
		{
			Quest foundQuest = QuestDataManager.getQuestByKey(allInProgressQuests[0]);
			if (foundQuest != null)
			{
				DialogManager.DDM.OnDialogEnd = null;
				DialogManager.DDM.OnDialogEnd = () =>
				{
					refreshQuests();
					refreshEmote();
				};
				DialogManager.DDM.showDialog(foundQuest.inProgressDialogKey);
			}
		}
		else
		{
			// idleDialogs must hold at least one key; the exclusive upper bound picks an index
			// from 0 to Count - 1.
			string idleDialogKey = idleDialogs[UnityEngine.Random.Range(0, idleDialogs.Count)];
			DialogManager.DDM.showDialog(idleDialogKey);
		}
		
	}

	/// <summary>
	/// The default hook only logs; the click handler calls it after acquireQuest and before the
	/// refresh.
	/// </summary>
	public virtual void OnAcquireQuest(string questKey)
    {
        Debug.Log("OnAcquireQuest" + questKey);
    }
}
