// Stand-in for UnityEngine.GUI and GUIUtility (immediate-mode drawing): nothing is drawn; colour and depth keep the
// values set, and the clipboard is a string kept in memory (no system clipboard here).
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
