using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Generates the room map of a dungeon run and keeps track of the room the party is in. The map
/// is a set of connected rooms on a grid, grown room by room from the start room at (0,0); a
/// dungeon gets one room per floor. DrawMap draws it into roomMap: the current room, the visited
/// rooms and the rest, where a click on a room beside the current one enters it through the battle
/// manager. Kept across scenes, so the map lasts from one room's battle to the next.
/// </summary>
public class LevelGeneration : MonoBehaviour
{
    public static LevelGeneration PROCGENM;

    public GameObject roomMap;
    public BattleManager battleManager;

    [SerializeField] private int numberOfRooms = 10;
    [SerializeField] private float roomSpacing = 40f;
    [SerializeField] private Color currentRoomColor = Color.white;
    [SerializeField] private Color visitedRoomColor = Color.gray;
    [SerializeField] private Color unvisitedRoomColor = new Color(0.3f, 0.3f, 0.3f, 1f);

    private static readonly Vector2[] directions = new Vector2[] { Vector2.up, Vector2.down, Vector2.left, Vector2.right };
    private Dictionary<Vector2, Room> rooms = new Dictionary<Vector2, Room>();
    private Room currentRoom;

    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (PROCGENM == null)
        {
            DontDestroyOnLoad(gameObject);
            PROCGENM = this;
        }
        else if (PROCGENM != this)
        {
            Destroy(gameObject);
        }
    }

    public void generateRooms()
    {
        int roomCount = numberOfRooms;
        if (LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.getMaxFloor() > 0)
        {
            roomCount = LevelDataController.LDM.CurrentDungeon.getMaxFloor();
        }

        rooms.Clear();
        Room startRoom = new Room(Vector2.zero, true);
        rooms.Add(startRoom.gridPos, startRoom);

        // Each new room is put on a free cell beside a random room already placed, so every room
        // can be reached from the start.
        List<Vector2> takenPositions = new List<Vector2>() { startRoom.gridPos };
        while (rooms.Count < roomCount)
        {
            Vector2 from = takenPositions[Random.Range(0, takenPositions.Count)];
            Vector2 next = from + directions[Random.Range(0, directions.Length)];
            if (rooms.ContainsKey(next))
            {
                continue;
            }
            rooms.Add(next, new Room(next, false));
            takenPositions.Add(next);
        }

        foreach (Room room in rooms.Values)
        {
            room.doorTop = rooms.ContainsKey(room.gridPos + Vector2.up);
            room.doorBottom = rooms.ContainsKey(room.gridPos + Vector2.down);
            room.doorLeft = rooms.ContainsKey(room.gridPos + Vector2.left);
            room.doorRight = rooms.ContainsKey(room.gridPos + Vector2.right);
        }

        currentRoom = startRoom;
    }

    public Room getCurrentRoom()
    {
        return currentRoom;
    }

    public void setCurrentRoomByPos(float x, float y)
    {
        Room room;
        if (rooms.TryGetValue(new Vector2(x, y), out room))
        {
            currentRoom = room;
        }
    }

    public void DrawMap()
    {
        if (roomMap == null)
        {
            return;
        }
        foreach (Transform child in roomMap.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Room room in rooms.Values)
        {
            GameObject roomIcon = new GameObject(string.Format("Room_{0}_{1}", room.gridPos.x, room.gridPos.y));
            roomIcon.transform.SetParent(roomMap.transform, false);
            roomIcon.transform.localPosition = new Vector3(room.gridPos.x * roomSpacing, room.gridPos.y * roomSpacing, 0f);

            Image image = roomIcon.AddComponent<Image>();
            image.color = room == currentRoom ? currentRoomColor : (room.isVisited ? visitedRoomColor : unvisitedRoomColor);

            if (currentRoom != null && Vector2.Distance(room.gridPos, currentRoom.gridPos) == 1f)
            {
                Button button = roomIcon.AddComponent<Button>();
                float x = room.gridPos.x;
                float y = room.gridPos.y;
                button.onClick.AddListener(() => battleManager.enterRoomByPos(x, y));
            }
        }
    }
}
