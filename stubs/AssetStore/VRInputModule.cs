// Stand-in for UnityEngine.UI.Extensions.VRInputModule (UI Extensions): turns the VR cursor's enter/exit/submit into UI pointer events.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Unlike the UI Extensions module, which processes input each frame, this stub sends events
    /// only when these static methods are called.
    /// </summary>
    public class VRInputModule : UIBehaviour
    {
        public static Vector3 cursorPosition;

        public static void PointerEnter(GameObject obj) =>
            ExecuteEvents.Execute(obj, NewData(), ExecuteEvents.pointerEnterHandler);

        public static void PointerExit(GameObject obj) =>
            ExecuteEvents.Execute(obj, NewData(), ExecuteEvents.pointerExitHandler);

        public static void PointerSubmit(GameObject obj) =>
            ExecuteEvents.Execute(obj, NewData(), ExecuteEvents.pointerClickHandler);

        private static PointerEventData NewData() => new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
    }
}
