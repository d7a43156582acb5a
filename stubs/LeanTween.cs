// Stand-in for LeanTween, the tweening plug-in: a small working replacement for the moves that the
// scripts make. Each frame a tween moves its object toward the target, reaches it after the given
// seconds of game time, then calls its completion action.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject gameObject;
    internal Vector3 from, to;
    internal Transform toTransform;
    internal float time, passed;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    internal static List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr tween = new LTDescr { gameObject = gameObject, from = gameObject.transform.position, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        LTDescr tween = move(gameObject, to.position, time);
        tween.toTransform = to;
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => t.gameObject == gameObject);
    }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            tween.passed += deltaTime;
            Vector3 to = tween.toTransform != null ? tween.toTransform.position : tween.to;
            bool done = tween.passed >= tween.time - 1e-4f;
            tween.gameObject.transform.position = done ? to : tween.from + (to - tween.from) * (tween.passed / tween.time);
            if (done && tweens.Remove(tween) && tween.onComplete != null)
                tween.onComplete();
        }
    }
}
