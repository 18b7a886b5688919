// Stand-in for DG.Tweening.Tweener: a tween from a value read when it starts to a fixed end value.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly Func<Action<float>> startup;
        private Action<float> setAt;

        /// <summary>startup reads the start value on the tween's first frame and returns the setter for a progress.</summary>
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        internal override void Apply(float easedProgress)
        {
            if (setAt == null) setAt = startup();
            setAt(easedProgress);
        }
    }
}
