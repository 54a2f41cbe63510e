// Stand-in for DOTween (DG.Tweening): DOScale tweens, advanced each frame by the player loop.
using System;
using UnityEngine;

namespace DG.Tweening;

public enum Ease { Linear, OutBounce }

public class Tween
{
    Transform target;
    Vector3 from, to;
    float duration, elapsed;
    bool unscaled;
    /// <summary>
    /// With no SetEase the tween runs linearly, unlike DOTween, whose default ease is OutQuad.
    /// </summary>
    Ease ease;
    Action onComplete;

    internal Tween(Transform target, float endValue, float duration)
    {
        this.target = target;
        this.duration = duration;
        from = target.localScale;
        to = Vector3.one * endValue;
        Engine.Ticks.Add(Tick);
    }

    public Tween SetUpdate(bool isIndependentUpdate)
    {
        unscaled = isIndependentUpdate;
        return this;
    }

    public Tween SetEase(Ease ease)
    {
        this.ease = ease;
        return this;
    }

    public Tween OnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    bool Tick()
    {
        elapsed = Math.Min(duration, elapsed + (unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
        float t = elapsed / duration;
        target.localScale = from + (to - from) * (ease == Ease.OutBounce ? OutBounce(t) : t);
        if (elapsed < duration)
            return true;
        onComplete?.Invoke();
        return false;
    }

    static float OutBounce(float t)
    {
        if (t < 1 / 2.75f)
            return 7.5625f * t * t;
        if (t < 2 / 2.75f)
            return 7.5625f * (t -= 1.5f / 2.75f) * t + .75f;
        if (t < 2.5f / 2.75f)
            return 7.5625f * (t -= 2.25f / 2.75f) * t + .9375f;
        return 7.5625f * (t -= 2.625f / 2.75f) * t + .984375f;
    }
}

public static class ShortcutExtensions
{
    public static Tween DOScale(this Transform target, float endValue, float duration) => new Tween(target, endValue, duration);
}
