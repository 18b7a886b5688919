/*
 * Acquiring a quest from this character refreshes its assigned portal.
 */
using UnityEngine;

public class Mevor : NPC
{
    public TrioPortal hopelessPortal;
    public override void OnAcquireQuest(string questKey)
	{
		hopelessPortal.refresh();
	}
}
