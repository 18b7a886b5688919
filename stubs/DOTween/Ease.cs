// Stand-in for DG.Tweening.Ease: the easing curves a tween can follow.
namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, InBack, OutBack }
}
