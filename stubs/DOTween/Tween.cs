// Stand-in for DG.Tweening.Tween: one running animation of a value over game time.
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal Ease easeType = Ease.OutQuad;   // DOTween's default ease
        internal bool active = true;

        /// <summary>Moves the tween to progress t (0..1 of its duration, already eased).</summary>
        internal abstract void Apply(float easedProgress);

        internal static float Evaluate(Ease ease, float t)
        {
            const float overshoot = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((overshoot + 1f) * t - overshoot);
                case Ease.OutBack: t -= 1f; return t * t * ((overshoot + 1f) * t + overshoot) + 1f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
