// Stand-in for UnityEngine.UI.ColorBlock: the tints a Selectable shows in its states.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color highlightedColor { get; set; }
    }
}
