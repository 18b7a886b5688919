/*
 * Overrides the acquire hook so its portal refreshes after quest acceptance.
 */
using UnityEngine;

public class Orra : NPC
{
    public TrioPortal heartlessPortal;
    public override void OnAcquireQuest(string questKey)
	{
		heartlessPortal.refresh();
	}
}
