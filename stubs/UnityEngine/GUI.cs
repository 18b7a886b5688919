// Stand-in for UnityEngine.GUI and GUIUtility (immediate-mode drawing): nothing is drawn; colour and depth keep the
// values set, and the clipboard is a file, clipboard.txt in the save folder, as a system clipboard outlives the game.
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
        public static string systemCopyBuffer
        {
            get => System.IO.File.Exists(ClipboardFile) ? System.IO.File.ReadAllText(ClipboardFile) : "";
            set => System.IO.File.WriteAllText(ClipboardFile, value ?? "");
        }

        static string ClipboardFile => System.IO.Path.Combine(Application.persistentDataPath, "clipboard.txt");
    }
}
