/*
 * Swaps the chest sprite every frame to match its card's room: a completed room shows the locked
 * sprite, any other the unlocked one.
 */
using UnityEngine;

public class AbandonedWealthUI : MonoBehaviour {

    public DepthRoomCardUI DepthRoomCardUI;
    public SpriteRenderer chestSprite;
    public Sprite chestUnLockedSprite;
    public Sprite chestLockedSprite;

    private void Update() {
        // Before a room is assigned, the sprite is left as it is.
        if (DepthRoomCardUI.room != null) {
            chestSprite.sprite = DepthRoomCardUI.room.completed ? chestLockedSprite : chestUnLockedSprite;
        }
        
    }

}
