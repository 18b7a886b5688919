using UnityEngine;

/// <summary>
/// One room of a generated dungeon map: its place on the map grid, the doors to its neighbours
/// and whether the party has been in it.
/// </summary>
public class Room
{
    public Vector2 gridPos;
    public bool isStart;
    public bool doorTop, doorBottom, doorLeft, doorRight;
    public bool isVisited;

    public Room(Vector2 _gridPos, bool _isStart)
    {
        gridPos = _gridPos;
        isStart = _isStart;
    }
}
