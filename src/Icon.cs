using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tooltip area the GUIController shows: the screen rect that is hovered, the title, and the
/// description lines. icon_descOverride replaces the described object's own text and
/// icon_addtionalDescription is added below it.
/// </summary>
public class Icon
{
    public IconType icon_type;
    public Texture2D icon_image;
    public Texture2D icon_frame;
    public Rect icon_rect;
    public string icon_name;
    public Texture2D icon_secondaryImage;
    public float icon_value;

    public List<string> icon_descOverride = new List<string>();
    public List<string> icon_addtionalDescription = new List<string>();
    public int icon_idOverride;

    public Icon(IconType type, Texture2D image, Texture2D frame, Rect rect, string name, Texture2D secondaryImage = null, float value = 0f)
    {
        this.icon_type = type;
        this.icon_image = image;
        this.icon_frame = frame;
        this.icon_rect = rect;
        this.icon_name = name;
        this.icon_secondaryImage = secondaryImage;
        this.icon_value = value;
    }
}
