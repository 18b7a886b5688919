/*
 * Refreshes the linked portal after a quest is acquired here.
 */
using UnityEngine;

public class Edwin : NPC
{
    public TrioPortal mindlessPortal;
    public override void OnAcquireQuest(string questKey)
	{
		mindlessPortal.refresh();
	}
}
