// Stand-in for NGUI's tweeners: Begin moves a transform's local value to a target over a duration.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    float duration, elapsed;

    protected abstract void Apply(float t);

    protected static T Prepare<T>(GameObject go) where T : UITweener
    {
        T tw = go.GetComponent<T>();
        if (tw == null) tw = go.AddComponent<T>();
        return tw;
    }

    protected void Play(float d)
    {
        duration = d;
        elapsed = 0;
        if (d <= 0) Apply(1);
        enabled = d > 0;
    }

    // Protected, so the engine finds it on each subclass.
    protected void Update()
    {
        // This uses scaled time. NGUI tweeners ignore the time scale by default, so at timeScale 0
        // these freeze while NGUI's keep running.
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / duration, 1f);
        Apply(t);
        if (t >= 1) enabled = false;
    }
}

public class TweenPosition : UITweener
{
    Vector3 from, to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tw = Prepare<TweenPosition>(go);
        tw.from = go.transform.localPosition;
        tw.to = pos;
        tw.Play(duration);
        return tw;
    }

    protected override void Apply(float t) => transform.localPosition = from + (to - from) * t;
}

public class TweenScale : UITweener
{
    Vector3 from, to;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tw = Prepare<TweenScale>(go);
        tw.from = go.transform.localScale;
        tw.to = scale;
        tw.Play(duration);
        return tw;
    }

    protected override void Apply(float t) => transform.localScale = from + (to - from) * t;
}

public class TweenRotation : UITweener
{
    Quaternion from, to;

    // BossTips passes the zero quaternion for no rotation.
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tw = Prepare<TweenRotation>(go);
        tw.from = go.transform.localRotation;
        tw.to = rot.Equals(new Quaternion()) ? Quaternion.identity : rot;
        tw.Play(duration);
        return tw;
    }

    // A normalized blend the shorter way round.
    protected override void Apply(float t)
    {
        // A normalized linear blend of the two rotations. Its end points match NGUI, but its
        // in-between rotations differ slightly from NGUI's slerp.
        float f = 1 - t, s = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w < 0 ? -t : t;
        float x = from.x * f + to.x * s, y = from.y * f + to.y * s, z = from.z * f + to.z * s, w = from.w * f + to.w * s;
        float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
        transform.localRotation = new Quaternion(x / n, y / n, z / n, w / n);
    }
}
