/// <summary>
/// The areas of the world. Levels and dungeons carry their area as a plain int (Level.Zone,
/// Dungeon.Zone: 1 to 4 for the world's level areas), which is cast to ZoneType; HOME is the home
/// screen and DEPTH the Pandemonic Depth, which no level data names.
/// </summary>
public class Zone
{
    public enum ZoneType
    {
        HOME = 0,
        DEPTH = 5
    }
}
