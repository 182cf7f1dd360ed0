// Stand-in for Unity's object model: identity (destroyed == null), GameObject, Component, Transform,
// Instantiate (copy of the hierarchy and its serialised fields, references remapped) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        internal int id = ++ids;
        internal bool destroyed;
        string nm;
        public virtual string name { get => nm; set => nm = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => id;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.doomed.Add((obj, Time.t + t)); }
        public static void DestroyImmediate(Object obj) => Engine.Kill(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            while (g.tr.p != null) g = g.tr.p.go;
            g.keep = true;
        }

        public static Object Instantiate(Object original)
        {
            var src = original as GameObject ?? (original as Component)?.go;
            if ((object)src == null)
            {
                var o = (Object)original.MemberwiseClone();
                o.id = ++ids;
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            root.tr.lp = src.tr.position;
            root.tr.lr = src.tr.rotation;
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, typeof(Component), map);
            Engine.Sync(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, false) { tag = s.tag, layer = s.layer, self = s.self };
            map[s] = g;
            map[s.tr] = g.tr;
            g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
            if (parent != null) { g.tr.p = parent; parent.kids.Add(g.tr); }
            foreach (var c in s.comps) if (!(c is Transform)) map[c] = g.Add(c.GetType());
            foreach (var k in s.tr.kids) CloneTree(k.go, g.tr, map);
            return g;
        }

        // Unity serialises public fields of game scripts; the stand-ins' own fields are all kept
        // unless [NonSerialized]. Other objects' fields are left to the copy's initialisers.
        static void CopyFields(object s, object d, Type stop, Dictionary<Object, Object> map)
        {
            for (var t = s.GetType(); t != stop && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Object).Assembly) && Copyable(f.FieldType))
                        f.SetValue(d, CopyValue(f.GetValue(s), map));
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool Serializable(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)
            && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);
        static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray || IsList(t) || Serializable(t);

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null field of a [Serializable] class type stays null in the copy; Unity's
                // serialiser cannot store null for such a field and gives the copy a new default
                // instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case Array a:
                    var r = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                    return r;
                case IList l when IsList(v.GetType()):
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) n.Add(CopyValue(e, map));
                    return n;
            }
            if (!Serializable(v.GetType())) return v;
            var d = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, d, typeof(object), map);
            return d;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, live, keep;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object", true) { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live)
        {
            this.name = name;
            tr = (Transform)Add(typeof(Transform));
            Engine.objects.Add(this);
            this.live = live;
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.p == null || tr.p.go.activeInHierarchy);

        public void SetActive(bool value) { self = value; Engine.Sync(this); }

        internal Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            else if (!(c is Transform)) Engine.builtins.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (!comps.Any(r.t.IsInstanceOfType)) AddComponent(r.t);
            var c = Add(t);
            if (live && c is MonoBehaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => comps.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var k in tr.kids.ToList())
                foreach (var g in k.go.Tree()) yield return g;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);

        // Active objects only; "a/b/c" is a path below any object named a ("/a/..." : a root).
        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/', 2);
            foreach (var g in Engine.objects.ToList())
            {
                if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (name.StartsWith("/") && g.tr.p != null)) continue;
                var t = parts.Length > 1 ? g.tr.FindChild(parts[1]) : g.tr;
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>(false);
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        internal virtual void Step(float realDt) { }
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled { get => en; set { en = value; if (this is MonoBehaviour b) Engine.SyncBehaviour(b); } }
    }

    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        public Transform parent
        {
            get => p;
            set
            {
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                p?.kids.Remove(this);
                p = value;
                p?.kids.Add(this);
                position = wp;
                rotation = wr;
                ls = p == null ? ws : Vector3.Div(ws, p.lossyScale);
                Engine.Sync(go);
            }
        }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        internal Vector3 lossyScale => p == null ? ls : Vector3.Scale(p.lossyScale, ls);
        public Vector3 position { get => p == null ? lp : p.TransformPoint(lp); set => lp = p == null ? value : p.InverseTransformPoint(value); }
        public Quaternion rotation { get => p == null ? lr : p.rotation * lr; set => lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        public Vector3 forward => rotation * Vector3.forward;

        internal Vector3 TransformPoint(Vector3 v)
        {
            v = lp + lr * Vector3.Scale(ls, v);
            return p == null ? v : p.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var v = p == null ? position : p.InverseTransformPoint(position);
            return Vector3.Div(Quaternion.Inverse(lr) * (v - lp), ls);
        }

        public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);
        public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
        }

        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (var n in name.Split('/'))
                if ((t = t.kids.FirstOrDefault(k => k.go.name == n)) == null) return null;
            return t;
        }
    }
}
