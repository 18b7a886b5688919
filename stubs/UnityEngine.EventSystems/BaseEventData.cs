// Stand-in for UnityEngine.EventSystems.BaseEventData: the data handed to UI event handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
}
