// Stand-in for the Unity player loop: the host calls Engine.Frame; it drives the MonoBehaviour lifecycle,
// coroutines, invokes, physics, destruction and level loads, catching and counting exceptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Inv { public MonoBehaviour b; public string name; public double at; public float rate; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> builtins = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static readonly List<(Object o, double t)> doomed = new List<(Object, double)>();
        internal static int frame;
        static Action load;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static List<string> GuiLabels = new List<string>();
        public static int ExceptionCount;
        public static Action<int> LoadLevelByIndex;
        public static Action<string> LoadLevelByName;
        public static bool QuitRequested;
        public static void Quit() => QuitRequested = true;
        public static IEnumerable<GameObject> Roots => objects.Where(g => !g.destroyed && g.tr.p == null).ToList();

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; g.live = false; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); builtins.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); GuiLabels.Clear();
            load = null; frame = 0; ExceptionCount = 0; QuitRequested = false;
            Time.Reset(); Input.Reset(); Physics.Reset();
        }

        public static void Frame(float dt)
        {
            frame++;
            Time.Advance(dt);
            Input.NextFrame();
            objects.RemoveAll(g => g.destroyed); behaviours.RemoveAll(b => b.destroyed); builtins.RemoveAll(c => c.destroyed);
            StartPending();
            Each("Update");
            foreach (var c in routines.ToList()) if (!c.done) { if (c.b.destroyed || !c.b.go.live) c.done = true; else if (Ready(c)) Step(c); }
            routines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToList())
                for (int n = 0; n < 100 && i.at <= Time.t && invokes.Contains(i) && !i.b.destroyed; n++)
                {
                    if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                    Call(i.b, i.name);
                }
            invokes.RemoveAll(i => i.b.destroyed);
            StartPending(); // as in Unity, a behaviour made this frame starts before its first physics step
            // FixedUpdate runs exactly once per frame with that frame's scaled step, and not at
            // all when the step is zero; Unity runs it on a fixed timestep, which can mean zero or
            // several calls in one frame.
            if (Time.deltaTime > 0) Each("FixedUpdate");
            foreach (var c in builtins.ToList()) if (!c.destroyed && c.go.live && (!(c is Behaviour b) || b.en)) c.Step(dt);
            if (Time.deltaTime > 0) Physics.Contacts();
            Each("LateUpdate");
            GuiLabels.Clear();
            // OnGUI runs once per frame here; Unity calls it for several GUI events each frame, at
            // least layout and repaint.
            Each("OnGUI");
            var due = doomed.Where(d => d.t <= Time.t).ToList();
            doomed.RemoveAll(d => d.t <= Time.t);
            foreach (var d in due) Kill(d.o);
            var l = load; load = null;
            l?.Invoke();
        }

        static void StartPending()
        {
            for (var pending = Starting(); pending.Count > 0; pending = Starting())
                foreach (var b in pending) if (b.on && !b.started) { b.started = true; if (Call(b, "Start") is IEnumerator e) Run(b, e, null); }
        }

        static List<MonoBehaviour> Starting() => behaviours.Where(b => b.on && !b.started).ToList();
        static void Each(string name) { foreach (var b in behaviours.ToList()) if (b.on && b.started) Call(b, name); }

        // Runs Awake/OnEnable or OnDisable through the subtree wherever activeInHierarchy changed.
        internal static void Sync(GameObject root)
        {
            foreach (var g in root.Tree().ToList())
            {
                bool active = !g.destroyed && g.activeInHierarchy;
                if (active && !g.live)
                {
                    g.live = true;
                    foreach (var c in g.comps.ToList()) if (c is MonoBehaviour b && g.live && !b.destroyed) Wake(b);
                }
                else if (!active && g.live)
                {
                    g.live = false;
                    foreach (var c in g.comps.ToList())
                        if (c is MonoBehaviour b)
                        {
                            SyncBehaviour(b);
                            foreach (var r in routines) if (ReferenceEquals(r.b, b)) r.done = true;
                        }
                }
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            SyncBehaviour(b);
        }

        internal static void SyncBehaviour(MonoBehaviour b)
        {
            bool on = b.awoken && b.en && b.go.live && !b.destroyed;
            if (on == b.on) return;
            b.on = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void Kill(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                var tree = g.Tree().ToList();
                var all = tree.SelectMany(x => x.comps).ToList();
                foreach (var x in tree) x.live = false;
                foreach (var b in all.OfType<MonoBehaviour>()) SyncBehaviour(b);
                foreach (var b in all.OfType<MonoBehaviour>()) if (b.awoken) Call(b, "OnDestroy");
                foreach (var x in tree) x.destroyed = true;
                foreach (var c in all) c.destroyed = true;
                g.tr.p?.kids.Remove(g.tr);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) { SyncBehaviour(b); if (b.awoken) Call(b, "OnDestroy"); }
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static void Load(Action hook, AsyncOperation op) => load = () =>
        {
            foreach (var r in Roots) if (!r.keep) Kill(r);
            try { hook(); } catch (Exception e) { Report(e); }
            if (op != null) op.done = true;
        };

        internal static MethodInfo Find(Type t, string name, int args)
        {
            if (methods.TryGetValue((t, name, args), out var m)) return m;
            for (var s = t; m == null && s != typeof(MonoBehaviour) && s != null; s = s.BaseType)
                m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(t, name, args)] = m;
        }

        static object Call(MonoBehaviour b, string name)
        {
            var m = Find(b.GetType(), name, 0);
            return m == null ? null : Invoke(b, m, null);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
            return null;
        }

        internal static void Report(Exception e)
        {
            ExceptionCount++;
            Console.Error.WriteLine(e);
        }

        internal static void Send(GameObject g, string name, object arg, bool hasArg)
        {
            if (g == null || !g.activeInHierarchy) return;
            // A message that no behaviour accepts is dropped silently; Unity's SendMessage
            // requires a receiver by default and logs an error when no script has the method.
            foreach (var c in g.comps.ToList())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                var t = c.GetType();
                var m = hasArg ? Find(t, name, 1) ?? Find(t, name, 0) : Find(t, name, 0) ?? Find(t, name, 1);
                if (m != null) Invoke(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
        }

        internal static Coroutine RunNamed(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            var m = Find(b.GetType(), name, hasArg ? 1 : 0);
            if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            return Invoke(b, m, hasArg ? new[] { arg } : null) is IEnumerator e ? Run(b, e, name) : null;
        }

        internal static Coroutine Run(MonoBehaviour b, IEnumerator e, string name)
        {
            if (!b.go.live) { Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!"); return null; }
            var c = new Coroutine { b = b, e = e, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try { if (!c.e.MoveNext()) { c.done = true; return; } }
            catch (Exception ex) { Report(ex); c.done = true; return; }
            c.wait = c.e.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds w) c.until = Time.t + w.s;
        }

        static bool Ready(Coroutine c) => c.frame < frame && (c.wait switch
        {
            WaitForSeconds _ => Time.t >= c.until,
            Coroutine n => n.done,
            AsyncOperation a => a.done,
            _ => true
        });
    }

    public class Time
    {
        internal static double t, real;
        public static float time => (float)t;
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)real;
        public static float timeScale { get; set; } = 1;
        internal static void Advance(float dt) { deltaTime = dt * timeScale; t += deltaTime; real += dt; }
        internal static void Reset() { t = real = 0; deltaTime = 0; timeScale = 1; }
    }

    public enum KeyCode { Escape = 27, J = 106, F1 = 282 }

    public class Input
    {
        static HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static void Press(KeyCode key) => next.Add(key);
        internal static void NextFrame() { up = down; down = next; next = new HashSet<KeyCode>(); }
        internal static void Reset() { next.Clear(); down.Clear(); up.Clear(); }
        public static bool GetKey(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Press holds a key for exactly the next frame, so GetKey and GetKeyDown always agree
        /// here; in Unity GetKey stays true on every frame the key is held, and GetKeyDown only on
        /// the first.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public enum ScreenOrientation { LandscapeLeft = 3 }

    public class Screen
    {
        /// <summary>
        /// The screen size is fixed whatever the window, and orientation and sleepTimeout below are
        /// only stored; in Unity they reflect and change the device's real state.
        /// </summary>
        public static int width => 1024;
        public static int height => 614;
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }
    }

    public class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public class GUI
    {
        /// <summary>
        /// Nothing is drawn and the position is ignored; the text is only appended to
        /// Engine.GuiLabels, which Frame empties just before OnGUI.
        /// </summary>
        public static void Label(Rect position, string text) => Engine.GuiLabels.Add(text);
    }

    public class Application
    {
        public static int targetFrameRate { get; set; }
        public static void LoadLevel(string name) => Engine.Load(() => Engine.LoadLevelByName?.Invoke(name), null);
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation();
            Engine.Load(() => Engine.LoadLevelByIndex?.Invoke(index), op);
            return op;
        }
    }

    public class RenderSettings : Object
    {
        public static Color ambientLight { get; set; }
        public static Color fogColor { get; set; }
    }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class ExecuteInEditMode : Attribute { }
    public class RequireComponent : Attribute
    {
        internal Type t;
        public RequireComponent(Type requiredComponent) { t = requiredComponent; }
    }
}
