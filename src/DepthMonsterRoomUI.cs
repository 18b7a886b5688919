/*
 * Updates a monster room card's head sprite and door animation each frame from the linked room.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;
public class DepthMonsterRoomUI : MonoBehaviour
{
    public DepthRoomCardUI DepthRoomCardUI;
    public Animator animator;
    public SpriteRenderer headSprite;
    public Sprite BOSS_ROOM_HEAD_SPRITE;
    public Sprite CRUSED_ROOM_HEAD_SPRITE;

    void Update()
    {
        if (DepthRoomCardUI.room != null)
        {
            // Cursed rooms take priority over boss rooms; for any other room the sprite is left as
            // it is.
            if (DepthRoomCardUI.room.battleRoomType.Contains(DepthRoom.BattleRoomType.Cursed))
            {
                headSprite.sprite = CRUSED_ROOM_HEAD_SPRITE;
            }
            else if (DepthRoomCardUI.room.isBoss)
            {
                headSprite.sprite = BOSS_ROOM_HEAD_SPRITE;
            }
        }

        // Once the room is completed, isClosed is set true every frame and is never cleared here.
        if (DepthRoomCardUI.room != null && DepthRoomCardUI.room.completed)
        {
            animator.SetBool("isClosed", true);
        }
    }
}
