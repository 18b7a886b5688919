/*
 * Keeps one persistent instance reachable through the static DCPM field and builds cursed potion
 * rooms. RollDepthCursedPotionRoom is static, so it works without any instance having woken.
 */
using UnityEngine;

public class DepthCursedPotionDataManager : MonoBehaviour
{
    public static DepthCursedPotionDataManager DCPM;

    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    private void MakeThisTheOnlyGameManager()
    {
        if (DCPM == null)
        {
            DontDestroyOnLoad(gameObject);
            DCPM = this;
        }
        else if (DCPM != this)
        {
            // Any later copy removes its own GameObject, so the instance already stored in DCPM
            // stays the only one.
            Destroy(gameObject);
        }
    }

    public static DepthRoom RollDepthCursedPotionRoom()
    {
        DepthRoom room = new DepthRoom();
        room.roomType = DepthRoom.RoomType.CursedPotion;
        return room;
    }
}
