/*
 * Mirrors a cursed potion room's completion state onto two sets of scene objects every frame. One
 * set is shown when the linked card's room is completed, and the other set is shown otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class DepthCursedPotion : MonoBehaviour
{
    public DepthRoomCardUI DepthRoomCardUI;

    public List<GameObject> completedObjects = new List<GameObject>();
    public List<GameObject> inCompletedObjects = new List<GameObject>();

    void Update()
    {
        // Until the card has a room assigned, neither list is touched and both keep whatever
        // active state they already had.
        if (DepthRoomCardUI.room != null)
        {
            foreach (GameObject obj in completedObjects)
            {
                obj.SetActive(DepthRoomCardUI.room.completed);
            }
            
            foreach (GameObject obj in inCompletedObjects)
            {
                obj.SetActive(!DepthRoomCardUI.room.completed);
            }
        }
    }
}
