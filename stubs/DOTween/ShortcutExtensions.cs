// Stand-in for DG.Tweening.ShortcutExtensions: the DO* tweens the scripts start on engine objects.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return p => target.localScale = Vector3.LerpUnclamped(start, endValue, p);
            }));
        }

        /// <summary>Stops the tweens started on target; with complete they jump to their end first.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
