// Stand-in for Unity's UnityEngine.Coroutine: a running IEnumerator owned by a MonoBehaviour. It runs to its first
// yield at once, then resumes by what it yielded: null (next frame), WaitForSeconds (scaled game time),
// WaitForEndOfFrame, CustomYieldInstruction (WaitUntil/WaitWhile/WaitForSecondsRealtime), a nested IEnumerator,
// another Coroutine or an AsyncOperation (when done). It ends with its owner's destruction or deactivation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal bool stopped, done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        int waitFrame;
        float resumeAt;
        bool endOfFrame;

        Coroutine() { }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null || owner == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        bool Dead => stopped || done || owner == null || !owner.gameObject.activeInHierarchy;

        void Advance()
        {
            while (true)
            {
                if (stack.Count == 0) { done = true; return; }
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Lifecycle.LogException(e); done = true; return; }
                if (stopped) return;
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                Wait(y);
                return;
            }
        }

        void Wait(object y)
        {
            waitingOn = y;
            waitFrame = Engine.frameCount;
            endOfFrame = y is WaitForEndOfFrame;
            if (endOfFrame && Engine.inEndOfFrame) waitFrame++;   // yielded at the end of a frame: the next one's end
            if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
        }

        bool Ready()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _: return Engine.frameCount > waitFrame && Time.time + 1e-4f >= resumeAt;
                case CustomYieldInstruction cy:
                    if (Engine.frameCount <= waitFrame) return false;
                    try { return !cy.keepWaiting; }
                    catch (Exception e) { Lifecycle.LogException(e); stopped = true; return false; }
                case Coroutine other: return other.done || other.stopped || other.owner == null;
                case AsyncOperation op: return op.isDone;
                default: return Engine.frameCount > waitFrame;
            }
        }

        /// <summary>Resumes each coroutine whose wait is over: the pass after Update, or the end-of-frame pass.</summary>
        internal static void RunPass(bool atEndOfFrame)
        {
            foreach (var c in Engine.coroutines.ToArray())
            {
                if (c.Dead) continue;
                if (c.endOfFrame != atEndOfFrame) continue;
                if (atEndOfFrame ? Engine.frameCount >= c.waitFrame : c.Ready()) c.Advance();
            }
            Engine.coroutines.RemoveAll(c => c.Dead);
        }
    }
}
