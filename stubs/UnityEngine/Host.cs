// Stand-in for the game engine (not the engine): the host's side. It runs the frame loop
// (Awake, Start, taps, Update, coroutines, Invoke timers, destroys, scene loads), clones and
// destroys objects, and lets the host set the build list and the input of the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float DefaultDeltaTime = 1f / 30f;
        const double Epsilon = 1e-5;

        /// <summary>Scene names by build index.</summary>
        public static readonly List<string> BuildList = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static double now;
        static int frame;
        static bool cloning;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double due; public bool dead; }
        class Timer { public MonoBehaviour owner; public string method; public double due; public float rate; public bool dead; }

        /// <summary>Destroys every object and clears time, input, timers, scenes and listeners.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            routines.Clear();
            timers.Clear();
            destroys.Clear();
            BuildList.Clear();
            SceneManager.Reset();
            Application.Reset();
            Input.Clear();
            Input.mousePosition = Vector3.zero;
            // Reset fixes the screen at 1920 by 1080, whatever the display.
            Screen.width = 1920;
            Screen.height = 1080;
            now = 0;
            frame = 0;
            Time.deltaTime = 0;
        }

        /// <summary>Runs one frame of deltaTime seconds with the input set for it.</summary>
        public static void Frame(float deltaTime = DefaultDeltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            frame++;
            // This loop sends only Start and Update, not the LateUpdate or FixedUpdate that Unity
            // also calls. A Start written as IEnumerator is invoked, but the enumerator it returns
            // is never run, whereas Unity runs it as a coroutine.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && Runs(b)) { b.started = true; Message(b, "Start"); }
            Safe(() => EventSystem.current?.Process());
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Runs(b)) Message(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (!r.dead && frame >= r.frame && now + Epsilon >= r.due) Step(r);
            routines.RemoveAll(r => r.dead);
            foreach (Timer t in timers.ToArray())
                while (!t.dead && now + Epsilon >= t.due)
                {
                    if (t.rate > 0) t.due += t.rate; else t.dead = true;
                    Call(t.owner, t.method);
                }
            timers.RemoveAll(t => t.dead);
            foreach (var d in destroys.ToArray())
                if (now + Epsilon >= d.due) { destroys.Remove(d); DestroyNow(d.obj); }
            SceneManager.Advance();
            Input.Clear();
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds, float deltaTime = DefaultDeltaTime)
        {
            for (double end = now + seconds - Epsilon; now < end;) Frame(deltaTime);
        }

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        /// <summary>Pointer down then up at a screen point in the next frame.</summary>
        public static void Tap(Vector2 point, int button = 0)
        {
            Input.mousePosition = point;
            Input.down.Add(button);
            Input.up.Add(button);
        }

        public static void MoveMouse(Vector2 point) => Input.mousePosition = point;

        public static void Touch(Touch touch) => Input.touches.Add(touch);

        static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Every live object, roots in creation order, each followed by its children.</summary>
        public static IEnumerable<GameObject> Objects() => Walk();

        internal static IEnumerable<GameObject> Walk()
        {
            foreach (GameObject root in objects.Where(go => go.transform.parent == null).ToArray())
                foreach (GameObject go in Walk(root.transform)) yield return go;
        }

        static IEnumerable<GameObject> Walk(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform child in t.children.ToArray())
                foreach (GameObject go in Walk(child)) yield return go;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if ((typeof(Graphic).IsAssignableFrom(type) || typeof(Selectable).IsAssignableFrom(type)) && !(go.transform is RectTransform))
                ToRectTransform(go);
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (!cloning && go.activeInHierarchy) Awake(b);
            }
            return c;
        }

        // A UI component turns the object's Transform into a RectTransform, keeping its place.
        static void ToRectTransform(GameObject go)
        {
            Transform old = go.transform;
            var rect = new RectTransform { owner = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, parentTransform = old.parentTransform };
            rect.children.AddRange(old.children);
            foreach (Transform child in rect.children) child.parentTransform = rect;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
            go.components[go.components.IndexOf(old)] = rect;
            go.transform = rect;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken) Awake(b);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Message(b, "Awake");
        }

        internal static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            cloning = true;
            try { copy = CopyTree(source, map); }
            finally { cloning = false; }
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (place)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = AddComponent(go, c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Public and [SerializeField] fields; references into the original point into the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values are copied by reference, so a clone shares plain class objects and
            // dictionaries with the original. Unity deep-copies serializable class fields and does
            // not copy dictionaries at all.
            return value;
        }

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, now + delay));

        /// <summary>
        /// No OnDisable or OnDestroy message is sent on the way, as Unity would send.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) Remove(c);
                go.transform.parentTransform?.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) Remove(c);
            else obj.destroyed = true;
        }

        static void Remove(Component c)
        {
            c.destroyed = true;
            c.owner.components.Remove(c);
            if (!(c is MonoBehaviour b)) return;
            behaviours.Remove(b);
            foreach (Routine r in routines) if (r.owner == b) r.dead = true;
            foreach (Timer t in timers) if (t.owner == b) t.dead = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            // The returned Coroutine holds no link to the routine it started, unlike Unity's,
            // which StopCoroutine can use.
            return new Coroutine();
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds that much game time.
        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { r.dead = true; return; }
            r.frame = frame + 1;
            // Any yield other than WaitForSeconds, including a yielded Coroutine, resumes after
            // one frame, whereas Unity waits for a yielded Coroutine to finish.
            r.due = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        internal static void StopRoutinesUnder(Transform root)
        {
            foreach (Routine r in routines)
                if (r.owner.transform.IsUnder(root)) r.dead = true;
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float rate) =>
            timers.Add(new Timer { owner = owner, method = method, due = now + delay, rate = rate });

        internal static void CancelTimers(MonoBehaviour owner, string method)
        {
            foreach (Timer t in timers)
                if (t.owner == owner && t.method == method) t.dead = true;
        }

        static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        static void Message(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name, 0);
            if (m != null) Invoke(b, m, null);
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name, 0);
            if (m != null) return Invoke(b, m, null);
            Debug.LogError(b.GetType().Name + " has no method " + name);
            return null;
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo one = Method(c.GetType(), name, 1), none = one == null ? Method(c.GetType(), name, 0) : null;
                if (one == null && none == null) continue;
                received = true;
                Invoke(c, one ?? none, one != null ? new[] { value } : null);
            }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // Errors in scripts are logged and the frame goes on.
        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e); }
        }
    }
}
