// Stand-in for UnityEngine.Events.UnityEvent / UnityEvent<T0>: keeps its listeners and calls them in order on Invoke.
// A UnityEvent also keeps the calls the scene set on it (the Inspector's persistent calls, which the editor's
// UnityEventTools.AddPersistentListener adds): RemoveAllListeners removes only the listeners added at run time, and
// Invoke calls the scene's first, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> persistentCalls = new List<UnityAction>();
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddPersistentListener(UnityAction call) => persistentCalls.Add(call);
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in persistentCalls.ToArray()) call();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}
