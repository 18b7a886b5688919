// Stand-in for UnityEngine.EventSystems.PointerEventData: which mouse button, how many clicks and where a pointer event happened.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public Vector2 position { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
