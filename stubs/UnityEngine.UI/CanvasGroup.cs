// Stand-in for UnityEngine.CanvasGroup: keeps the alpha and raycast flag set on a UI group.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
    }
}
