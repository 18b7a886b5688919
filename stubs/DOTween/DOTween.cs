// Stand-in for DG.Tweening.DOTween: runs every live tween once a frame (on Engine.FrameTick) over game time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            Engine.FrameTick -= Update;   // exactly one subscription, also after an Engine.Reset
            Engine.FrameTick += Update;
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Stops the tweens on target; with complete they first jump to their end. Returns how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                if (complete) t.Apply(1f);
                Remove(t);
                killed++;
            }
            return killed;
        }

        private static void Remove(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        private static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is Object o && o == null) { Remove(t); continue; }   // target destroyed
                t.elapsed += Time.deltaTime;
                float progress = t.duration <= 0f ? 1f : Mathf.Min(t.elapsed / t.duration, 1f);
                t.Apply(Tween.Evaluate(t.easeType, progress));
                if (progress >= 1f) Remove(t);
            }
        }
    }
}
