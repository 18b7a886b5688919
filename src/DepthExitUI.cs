/*
 * Shows the locked or unlocked visuals of an exit room card every frame, toggling the two object
 * lists from the linked room's locked flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class DepthExitUI : MonoBehaviour
{
    public DepthRoomCardUI DepthRoomCardUI;
    public List<GameObject> lockedObjects = new List<GameObject>();
    public List<GameObject> unLockedObjects = new List<GameObject>();

    void Update()
    {
        // While the card has no room, neither list is changed and both keep their previous state.
        if (DepthRoomCardUI.room != null)
        {
            foreach (GameObject obj in lockedObjects)
            {
                obj.SetActive(DepthRoomCardUI.room.locked);
            }
            
            foreach (GameObject obj in unLockedObjects)
            {
                obj.SetActive(!DepthRoomCardUI.room.locked);
            }
        }
    }
}
