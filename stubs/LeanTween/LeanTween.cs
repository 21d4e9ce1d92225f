// Stand-in for LeanTween: LeanScale with ping-pong loops and a completion callback, run on the DOTween stand-in's frames.
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class LTDescr
{
    private readonly TweenerCore<Vector3, Vector3, VectorOptions> _tween;

    internal LTDescr(TweenerCore<Vector3, Vector3, VectorOptions> tween)
    {
        _tween = tween.SetEase(Ease.Linear);
    }

    public LTDescr setLoopPingPong(int loops)
    {
        _tween.SetLoops(loops > 0 ? loops * 2 : -1, LoopType.Yoyo);
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _tween.OnComplete(() => onComplete());
        return this;
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanScale(this Transform transform, Vector3 to, float time) =>
        new LTDescr(ShortcutExtensions.Vector(() => transform.localScale, v => transform.localScale = v, to, time, transform));
}
