/// <summary>
/// What a tooltip icon (Icon) describes.
/// </summary>
public enum IconType
{
    Skill,
    Item,
    GameObject,
}
