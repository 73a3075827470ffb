// Stand-in for LeanTween (tweening library): own code written for this project from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInSine, easeOutSine, easeInOutSine, easeInQuad, easeOutQuad, easeInOutQuad, easeInBack, easeOutBack, easeInOutBack, easeInOutBounce }

public class LTDescr
{
    internal enum Kind { Value, Scale, ScaleY, Move, MoveLocal, MoveLocalY, MoveX, RotateLocal, Call }
    internal Kind kind;
    internal GameObject go;
    internal bool bound, started, reverse, done;
    internal Vector3 from, to;
    internal float time, delay, clock, passed;
    internal int passes = 1;
    internal bool pingPong, estimated;
    internal LeanTweenType ease;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal Action<object> onCompleteObj;
    internal object param;
    public int uniqueId;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setOnComplete(Action<object> a) { onCompleteObj = a; return this; }
    public LTDescr setOnCompleteParam(object p) { param = p; return this; }
    public LTDescr setRepeat(int n) { passes = n; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { estimated = useEstimatedTime; return this; }

    const float Eps = 1e-4f;

    internal void Step()
    {
        if (bound && go == null) { done = true; return; }
        float dt = estimated ? EngineHost.FrameTime : Time.deltaTime;
        if (!started)
        {
            clock += dt;
            if (clock < delay - Eps) return;
            started = true;
            passed = Mathf.Max(0, clock - delay);
            Begin();
        }
        else passed += dt;
        if (passed < time - Eps) { Apply(Ease(passed / time)); return; }
        Apply(1);
        if (passes < 0 || --passes > 0)
        {
            passed = Mathf.Max(0, passed - time);
            if (pingPong) reverse = !reverse;
            return;
        }
        done = true;
        Call(() => { if (onCompleteObj != null) onCompleteObj(param); else if (onComplete != null) onComplete(); });
    }

    void Begin()
    {
        if (!bound) return;
        Transform t = go.transform;
        switch (kind)
        {
            case Kind.Scale: from = t.localScale; break;
            case Kind.ScaleY: from = new Vector3(t.localScale.y, 0, 0); break;
            case Kind.Move: from = t.position; break;
            case Kind.MoveLocal: from = t.localPosition; break;
            case Kind.MoveLocalY: from = new Vector3(t.localPosition.y, 0, 0); break;
            case Kind.MoveX: from = new Vector3(t.position.x, 0, 0); break;
            case Kind.RotateLocal:
                from = t.localRotation.eulerAngles;
                to = new Vector3(from.x + Turn(to.x - from.x), from.y + Turn(to.y - from.y), from.z + Turn(to.z - from.z));
                break;
        }
    }

    static float Turn(float d) { d %= 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }

    void Apply(float k)
    {
        if (kind == Kind.Call) return;
        Vector3 v = reverse ? to + (from - to) * k : from + (to - from) * k;
        if (kind == Kind.Value) { Call(() => onUpdate(v.x)); return; }
        Transform t = go.transform;
        switch (kind)
        {
            case Kind.Scale: t.localScale = v; break;
            case Kind.ScaleY: { Vector3 s = t.localScale; s.y = v.x; t.localScale = s; break; }
            case Kind.Move: t.position = v; break;
            case Kind.MoveLocal: t.localPosition = v; break;
            case Kind.MoveLocalY: { Vector3 p = t.localPosition; p.y = v.x; t.localPosition = p; break; }
            case Kind.MoveX: { Vector3 p = t.position; p.x = v.x; t.position = p; break; }
            case Kind.RotateLocal: t.localRotation = Quaternion.Euler(v); break;
        }
    }

    static void Call(Action a)
    {
        try { a(); } catch (Exception e) { EngineHost.Error(e); }
    }

    float Ease(float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f, pi = Mathf.PI;
        switch (ease)
        {
            case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * pi / 2);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * pi / 2);
            case LeanTweenType.easeInOutSine: return (1 - Mathf.Cos(pi * t)) / 2;
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2 - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case LeanTweenType.easeInOutBack:
                t *= 2;
                if (t < 1) return t * t * ((s2 + 1) * t - s2) / 2;
                t -= 2; return (t * t * ((s2 + 1) * t + s2) + 2) / 2;
            case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
            default: return t;
        }
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d; return n * t * t + 0.984375f;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int nextId = 1;

    static LTDescr Add(LTDescr.Kind kind, GameObject go, Vector3 to, float time)
    {
        var d = new LTDescr { kind = kind, go = go, bound = go != null, to = to, time = time, uniqueId = nextId++ };
        tweens.Add(d);
        return d;
    }

    public static LTDescr value(GameObject go, Action<float> onUpdate, float from, float to, float time)
    {
        LTDescr d = Add(LTDescr.Kind.Value, go, new Vector3(to, 0, 0), time);
        d.from = new Vector3(from, 0, 0);
        d.onUpdate = onUpdate;
        return d;
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time) { return Add(LTDescr.Kind.Scale, go, to, time); }
    public static LTDescr scaleY(GameObject go, float to, float time) { return Add(LTDescr.Kind.ScaleY, go, new Vector3(to, 0, 0), time); }
    public static LTDescr move(GameObject go, Vector3 to, float time) { return Add(LTDescr.Kind.Move, go, to, time); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Add(LTDescr.Kind.MoveLocal, go, to, time); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { return Add(LTDescr.Kind.MoveLocalY, go, new Vector3(to, 0, 0), time); }
    public static LTDescr moveX(GameObject go, float to, float time) { return Add(LTDescr.Kind.MoveX, go, new Vector3(to, 0, 0), time); }
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) { return Add(LTDescr.Kind.RotateLocal, go, to, time); }

    public static LTDescr delayedCall(float delay, Action onComplete)
    {
        LTDescr d = Add(LTDescr.Kind.Call, null, Vector3.zero, delay);
        d.onComplete = onComplete;
        return d;
    }

    public static void cancel(GameObject go)
    {
        if (go == null) return;
        foreach (LTDescr d in tweens) if (ReferenceEquals(d.go, go)) d.done = true;
        tweens.RemoveAll(d => d.done);
    }

    public static void cancel(GameObject go, int uniqueId)
    {
        foreach (LTDescr d in tweens) if (d.uniqueId == uniqueId && ReferenceEquals(d.go, go)) d.done = true;
        tweens.RemoveAll(d => d.done);
    }

    internal static void step()
    {
        foreach (LTDescr d in tweens.ToArray()) if (!d.done) d.Step();
        tweens.RemoveAll(d => d.done);
    }

    internal static void reset() { tweens.Clear(); }
}
