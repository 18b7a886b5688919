/*
 * Every frame, shows or hides two lists of objects according to the completed flag of the room
 * held by the linked card. One list shows when the room is completed, the other when it is not.
 * While the room is null, nothing changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DepthAltarUI : MonoBehaviour
{
    public DepthRoomCardUI DepthRoomCardUI;

    public List<GameObject> completedObjects = new List<GameObject>();
    public List<GameObject> inCompletedObjects = new List<GameObject>();

    private void Update()
    {
        if (DepthRoomCardUI.room != null)
        {
            foreach (GameObject go in completedObjects)
            {
                go.SetActive(DepthRoomCardUI.room.completed);
            }

            foreach (GameObject go in inCompletedObjects)
            {
                go.SetActive(!DepthRoomCardUI.room.completed);
            }
        }
    }
}
