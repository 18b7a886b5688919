// Stand-in for UnityEngine.Events.UnityAction: the listener delegates UnityEvents hold.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}
