// Stand-in for Unity's UnityEngine.MonoBehaviour: coroutines and Invoke/InvokeRepeating on game time.
// Awake/OnEnable/Start/Update/... are found by reflection (see Lifecycle) on every component.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Lifecycle.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
            var routine = m.Invoke(this, value == null ? null : new[] { value }) as IEnumerator;
            return Coroutine.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (var c in Engine.coroutines) if (c.owner == this && c.root == routine) c.stopped = true;
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.stopped = true;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines) if (c.owner == this && c.methodName == methodName) c.stopped = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines) if (c.owner == this) c.stopped = true;
        }

        public void Invoke(string methodName, float time) => Schedule(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A repeat rate at or below 0.00001 only writes this message to the error stream and
            // returns without scheduling anything; Unity throws a UnityException with this message
            // instead.
            if (!(repeatRate > 0.00001f)) { Console.Error.WriteLine("Invoke repeat rate has to be larger than 0.00001F"); return; }
            Schedule(methodName, time, repeatRate);
        }
        void Schedule(string methodName, float time, float repeat)
            => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeat });

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking() => Engine.invokes.Exists(i => i.owner == this);
        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
