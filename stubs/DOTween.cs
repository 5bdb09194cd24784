// Small working replacement of DOTween (DG.Tweening): the three shortcut tweens the scripts call,
// linear, with yoyo loops; the stand-in's player loop advances them by the scaled frame time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public enum Ease { Linear }

public enum LoopType { Yoyo }

public class Tween
{
    internal static readonly List<Tween> active = new List<Tween>();
    private readonly float duration;
    private readonly Action<float> apply;
    private float elapsed;
    private int loops = 1;
    private bool yoyo, autoKill = true, complete;

    /// <param name="apply">Sets the target at a progress from 0 (start) to 1 (end).</param>
    internal Tween(float duration, Action<float> apply)
    {
        this.duration = duration;
        this.apply = apply;
        active.Add(this);
    }

    // Linear is the only ease here.
    public Tween SetEase(Ease ease) => this;

    public Tween SetLoops(int loops, LoopType loopType)
    {
        this.loops = loops;
        yoyo = loopType == LoopType.Yoyo;
        return this;
    }

    public Tween SetAutoKill(bool autoKillOnCompletion)
    {
        autoKill = autoKillOnCompletion;
        return this;
    }

    internal static void Advance(float deltaTime)
    {
        foreach (var tween in active.ToArray())
            tween.Update(deltaTime);
    }

    // Each loop is one leg of the duration; a yoyo runs its odd legs backwards.
    private void Update(float deltaTime)
    {
        if (complete)
            return;
        elapsed += deltaTime;
        int leg = (int)(elapsed / duration);
        complete = leg >= loops;
        if (complete)
            leg = loops - 1;
        float progress = complete ? 1 : elapsed / duration - leg;
        apply(yoyo && leg % 2 == 1 ? 1 - progress : progress);
        if (complete && autoKill)
            active.Remove(this);
    }
}

public static class ShortcutExtensions
{
    public static Tween DOScale(this Transform target, float endValue, float duration)
    {
        Vector3 from = target.localScale;
        return new Tween(duration, p => target.localScale = Vector3.Lerp(from, Vector3.one * endValue, p));
    }

    public static Tween DOFade(this Image target, float endValue, float duration)
    {
        float from = target.color.a;
        return new Tween(duration, p => target.color = target.color with { a = Mathf.Lerp(from, endValue, p) });
    }

    /// <summary>Shakes less and less, and ends where it began.</summary>
    public static Tween DOShakePosition(this Transform target, float duration, float strength)
    {
        Vector3 from = target.localPosition;
        var random = new Random();
        float Next() => (float)(random.NextDouble() * 2 - 1) * strength;
        return new Tween(duration, p => target.localPosition = p >= 1 ? from : from + new Vector3(Next(), Next(), Next()) * (1 - p));
    }
}
