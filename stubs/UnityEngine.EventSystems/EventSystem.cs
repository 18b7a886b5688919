// Stand-in for UnityEngine.EventSystems.EventSystem: the scene's UI event hub.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }
}
