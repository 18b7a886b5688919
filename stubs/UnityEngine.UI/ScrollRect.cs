// Stand-in for UnityEngine.UI.ScrollRect: a scroll view (its object is shown and hidden by the scripts).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
