// Stand-in for the LeanTween library: tweens advanced each frame by a hidden ticking object, and events.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    /// <summary>
    /// Neither limit is read in this stub, so any event id and any number of listeners are
    /// accepted. LeanTween sizes its event listener table by these two.
    /// </summary>
    public static int EVENTS_MAX = 10, LISTENERS_MAX = 10;
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static readonly List<(GameObject caller, int id, Action<LTEvent> callback)> listeners = new List<(GameObject, int, Action<LTEvent>)>();
    static LeanTween ticker;

    static LTDescr add(GameObject go, Action<Vector3> onUpdate, Vector3 from, Vector3 to, float time)
    {
        if (ticker == null)
        {
            GameObject t = new GameObject("~LeanTween");
            DontDestroyOnLoad(t);
            ticker = t.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr { go = go, onUpdate = onUpdate, from = from, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => add(gameObject, null, gameObject.transform.position, to, time);

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time) => add(gameObject, callOnUpdate, from, to, time);

    public static bool isTweening(GameObject gameObject) => tweens.Exists(d => d.go == gameObject);

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(d => d.go == gameObject);

    // Tweens of destroyed objects (also those left over from an Engine.Reset) are dropped.
    void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
            if (d.go == null || d.Step(Time.deltaTime)) tweens.Remove(d);
    }

    public static void addListener(GameObject caller, int eventId, Action<LTEvent> callback)
    {
        listeners.RemoveAll(l => l.caller == null);
        listeners.Add((caller, eventId, callback));
    }

    public static void dispatchEvent(int eventId) => dispatchEvent(eventId, null);

    public static void dispatchEvent(int eventId, object data)
    {
        listeners.RemoveAll(l => l.caller == null);
        LTEvent e = new LTEvent { data = data };
        foreach (var l in listeners.ToArray())
            if (l.id == eventId && l.caller != null) l.callback(e);
    }
}

public class LTEvent
{
    public object data;
}

public class LTDescr
{
    internal GameObject go;
    internal Action<Vector3> onUpdate;
    internal Vector3 from, to;
    internal float time;
    float delay, passed;
    int repeat, leg;
    bool pingPong;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setRepeat(int repeat) { this.repeat = repeat; return this; }

    // One frame; true when done. A leg runs from -> to (back on odd legs when ping-ponging);
    // setRepeat(n) runs n legs (n < 0: forever); unset, one leg, or forever when ping-ponging.
    internal bool Step(float dt)
    {
        if (delay > 0) { delay -= dt; return false; }
        passed += dt;
        float t = time > 0 ? Math.Min(passed / time, 1f) : 1f;
        Vector3 v = pingPong && leg % 2 == 1 ? to + (from - to) * t : from + (to - from) * t;
        if (onUpdate != null) onUpdate(v);
        else go.transform.position = v;
        if (t < 1) return false;
        passed = 0;
        leg++;
        return repeat == 0 ? !pingPong : repeat > 0 && leg >= repeat;
    }
}
