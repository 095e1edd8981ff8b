// Stand-in for the LeanTween tweening add-on, written from what the game's scripts call: move(RectTransform,
// to, time) moves it there over that time with the ease set on it; a hidden object updates the tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    easeInOutBack
}

public class LTDescr
{
    internal RectTransform rect;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal LeanTweenType ease;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    // Penner's easeInOutBack: a little back, across, a little past, then settles.
    internal float Eased(float p)
    {
        const float s = 1.70158f * 1.525f;
        float u = p * 2;
        return u < 1 ? 0.5f * (u * u * ((s + 1) * u - s)) : 0.5f * ((u - 2) * (u - 2) * ((s + 1) * (u - 2) + s) + 2);
    }
}

public static class LeanTween
{
    static LeanTweenRunner runner;

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        if (!runner)
        {
            runner = new GameObject("~LeanTween").AddComponent<LeanTweenRunner>();
        }
        var tween = new LTDescr { rect = rectTrans, from = rectTrans.localPosition, to = to, time = time };
        runner.tweens.Add(tween);
        return tween;
    }
}

class LeanTweenRunner : MonoBehaviour
{
    internal readonly List<LTDescr> tweens = new List<LTDescr>();

    void Update()
    {
        foreach (LTDescr t in tweens.ToArray())
        {
            t.elapsed += Time.deltaTime;
            float p = Math.Min(1, t.elapsed / t.time);
            if (t.rect)
            {
                t.rect.localPosition = t.from + (t.to - t.from) * t.Eased(p);
            }
            if (p >= 1 || !t.rect)
            {
                tweens.Remove(t);
            }
        }
    }
}
