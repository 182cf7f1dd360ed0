// Stand-in for Unity's MonoBehaviour: coroutines (started at once, resumed by the engine loop) and invokes.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, on;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Inv { b = this, name = methodName, at = Time.t + time, rate = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.b, this));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.b, this) && i.name == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.RunNamed(this, methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => Engine.RunNamed(this, methodName, value, true);
        // As in Unity 4, only coroutines started by name can be stopped by name.
        public void StopCoroutine(string methodName) { foreach (var c in Engine.routines) if (ReferenceEquals(c.b, this) && c.name == methodName) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.routines) if (ReferenceEquals(c.b, this)) c.done = true; }
    }

    public class Coroutine
    {
        internal MonoBehaviour b;
        internal IEnumerator e;
        internal string name;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float s;
        public WaitForSeconds(float seconds) { s = seconds; }
    }

    public class AsyncOperation
    {
        internal bool done;
    }
}
