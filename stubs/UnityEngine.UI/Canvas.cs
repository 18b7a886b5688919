// Stand-in for UnityEngine.Canvas (and its RenderMode): keeps its render mode and sorting values.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }

        /// <summary>Layout is not computed here, so there is nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases() { }
    }
}
