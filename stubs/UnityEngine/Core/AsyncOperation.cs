// Stand-in for Unity's UnityEngine.AsyncOperation: a scene load in the background. It reaches progress 0.9 at the end of
// the frame it was asked in, and the scene is swapped in (isDone, progress 1) at the end of a frame once
// allowSceneActivation is true.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal bool additive;
        Action<AsyncOperation> completedHandlers;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }

        internal void Complete()
        {
            isDone = true;
            progress = 1f;
            completedHandlers?.Invoke(this);
        }
    }
}
