// Stand-in for the Unity engine (a host program, not rebuilt): the host's part, with which the
// example and the tests drive the scripts as Unity would. It registers prefabs, wakes a scene built by
// hand, steps frames, sets input and resets everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly List<Pending> pending = new List<Pending>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now;
        static int frame;

        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

        // Wakes every object built by hand since the last wake, as a scene load does.
        public static void WakeScene() { Wake(objects.Where(go => !go.live).ToList()); }

        // One frame: Start before a component's first update, FixedUpdate, Update, due Invokes and
        // coroutines, LateUpdate, then the destroys.
        public static void Step(float deltaTime = 1f / 60)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)now;
            foreach (Component c in Running(false))
                if (!c.started && Runs(c)) { c.started = true; Call(c, "Start"); }
            // FixedUpdate runs exactly once per Step whatever deltaTime is, whereas Unity's fixed
            // timestep can run it zero or several times in one frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (Component c in Running(true)) if (Runs(c)) Call(c, message);
            foreach (Pending p in pending.Where(p => p.due <= now + 1e-6 && p.frame < frame).ToList())
            {
                pending.Remove(p);
                if (p.owner == null || !p.owner.gameObject.activeInHierarchy && p.routine != null) continue;
                if (p.routine == null) Call(p.owner, p.method);
                else Resume(p.owner, p.routine);
            }
            foreach (Component c in Running(true)) if (Runs(c)) Call(c, "LateUpdate");
            while (toDestroy.Count > 0)
            {
                List<Object> batch = toDestroy.ToList();
                toDestroy.Clear();
                batch.ForEach(DestroyNow);
            }
            Input.keysUp.Clear();
            Input.buttonsUp.Clear();
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.keysHeld.Add(key);
            else if (Input.keysHeld.Remove(key)) Input.keysUp.Add(key);
        }

        // A button released this frame.
        public static void ReleaseButton(string buttonName) { Input.buttonsUp.Add(buttonName); }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void Reset()
        {
            objects.ForEach(go => go.destroyed = true);
            objects.Clear();
            prefabs.Clear();
            pending.Clear();
            toDestroy.Clear();
            PlayerPrefs.values.Clear();
            Input.keysHeld.Clear();
            Input.keysUp.Clear();
            Input.buttonsUp.Clear();
            Input.axes.Clear();
            Analytics.Analytics.events.Clear();
            Application.loadedLevelName = "";
            now = 0;
            Time.time = 0;
            Time.deltaTime = 0;
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(go => go.activeInHierarchy).ToList(); }

        static List<Component> Running(bool started)
        {
            return Live().Where(go => go.live).SelectMany(go => go.components).Where(c => c.awake && c.started == started).ToList();
        }

        static bool Runs(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && c is Behaviour b && b.enabled; }

        internal static void Wake(List<GameObject> tree)
        {
            tree.ForEach(go => go.live = true);
            Enable(tree.Where(go => go.activeInHierarchy));
        }

        internal static void Enable(IEnumerable<GameObject> active)
        {
            foreach (GameObject go in active.ToList())
                foreach (Component c in go.components.ToList())
                {
                    if (!c.awake) Awaken(c);
                    else if (Runs(c)) Call(c, "OnEnable");
                }
        }

        internal static void Awaken(Component c)
        {
            c.awake = true;
            Call(c, "Awake");
            if (Runs(c)) Call(c, "OnEnable");
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            pending.Add(new Pending { owner = owner, method = method, due = now + time });
        }

        // Runs to the first yield at once; resumes after a WaitForSeconds, else on the next frame.
        internal static void RunCoroutine(MonoBehaviour owner, IEnumerator routine) { Resume(owner, routine); }

        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // Any yielded value other than WaitForSeconds, including null, WaitForEndOfFrame or
            // another IEnumerator, resumes on the next frame after Update; Unity would wait for
            // end of frame or for a nested routine to finish.
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            pending.Add(new Pending { owner = owner, routine = routine, due = now + wait, frame = frame });
        }

        internal static void QueueDestroy(Object obj) { if (obj != null) toDestroy.Add(obj); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.children.ToList().ForEach(child => DestroyNow(child.gameObject));
                go.components.ToList().ForEach(DestroyNow);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // No OnDisable is sent before OnDestroy here, unlike Unity when an enabled
                // component on an active object is destroyed.
                if (c.awake) Call(c, "OnDestroy");
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // Calls a script's method by name, as Unity sends its messages; false when it has none.
        internal static bool Call(object target, string name, object value = null)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null) return false;
            Result(target, method, value);
            return true;
        }

        internal static object Result(object target, string name, object value)
        {
            return Result(target, Find(target.GetType(), name), value);
        }

        static object Result(object target, MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }
    }
}
