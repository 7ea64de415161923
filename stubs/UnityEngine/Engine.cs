// Plain stand-in for the Unity engine (no Unity engine runs on these machines): the lifecycle,
// the frame loop, Invoke, coroutines, Instantiate and Destroy. The host (example/) builds scenes
// through SceneManager and runs frames with Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening.Core;
using PathologicalGames;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Type, Messages> messages = new Dictionary<Type, Messages>();
        static bool loading;
        internal static double realTime;
        // Frames of a float step add up a little short of the seconds they stand for.
        const double Epsilon = 1e-6;

        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string name;
            public MethodInfo method;
            public double at;
            public float rate;
            public bool cancelled;
        }

        sealed class Messages
        {
            /// <summary>
            /// This engine looks up and sends only these eight messages. Unity also calls
            /// FixedUpdate, LateUpdate, OnCollisionEnter2D and others.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTriggerEnter2D, OnTriggerExit2D;
        }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            realTime += dt;
            // The step is used uncapped, so Step(1f) gives Time.deltaTime 1 at timeScale 1. Unity
            // would cap deltaTime at Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && !mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, MessagesOf(mb).Start);
                }
            }
            // Physics gets the whole scaled frame delta in a single call. Unity runs physics on
            // its fixed timestep instead, zero or more steps per frame, with FixedUpdate before
            // each step.
            if (Time.deltaTime > 0) Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, MessagesOf(mb).Update);
                }
            }
            RunInvokes();
            RunCoroutines();
            TweenManager.Update(Time.deltaTime);
            foreach (var pending in pendingDestroy.ToArray())
            {
                if (pending.Value <= Time.now)
                {
                    pendingDestroy.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
            Input.EndFrame();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Destroys every object and clears time, input and the engine's queues.</summary>
        public static void Reset()
        {
            UnloadScene();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Physics2D.Reset();
            TweenManager.Clear();
            Pools.Clear();
            Time.now = 0;
            realTime = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Reset();
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            }
        }

        internal static void BeginLoad() { loading = true; }

        /// <summary>Wakes every active object of the loaded scene: all Awakes, then all OnEnables.</summary>
        internal static void EndLoad()
        {
            loading = false;
            Activate(objects.Where(o => !o.destroyed && o.transform.parent == null).ToList());
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static Component AddComponent(GameObject go, Type type, bool callbacks)
        {
            // No [RequireComponent] attribute is read here, so required components are not added,
            // unlike Unity's AddComponent.
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(go);
            go.components.Add(c);
            InitSerialized(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (callbacks && !loading && go.activeInHierarchy)
                {
                    mb.awoken = true;
                    Send(mb, MessagesOf(mb).Awake);
                    if (mb.enabled && go.activeInHierarchy && !mb.onEnableCalled)
                    {
                        mb.onEnableCalled = true;
                        Send(mb, MessagesOf(mb).OnEnable);
                    }
                }
            }
            return c;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.destroyed || go.active == value) return;
            bool was = go.activeInHierarchy;
            go.active = value;
            HierarchyChanged(go, was);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (loading) return;
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(new List<GameObject> { go });
            else if (wasActive && !now) Deactivate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (loading || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                Send(mb, MessagesOf(mb).OnEnable);
            }
            else if (!mb.enabled && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Send(mb, MessagesOf(mb).OnDisable);
            }
        }

        static void CollectActive(GameObject go, List<GameObject> into)
        {
            if (go.destroyed || !go.active) return;
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) CollectActive(child.gameObject, into);
        }

        static IEnumerable<MonoBehaviour> BehavioursOf(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();

        static void Activate(List<GameObject> roots)
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots) CollectActive(root, list);
            foreach (GameObject go in list)
            {
                foreach (MonoBehaviour mb in BehavioursOf(go))
                {
                    if (!mb.awoken && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.awoken = true;
                        Send(mb, MessagesOf(mb).Awake);
                    }
                }
            }
            foreach (GameObject go in list)
            {
                foreach (MonoBehaviour mb in BehavioursOf(go))
                {
                    if (mb.awoken && mb.enabled && !mb.onEnableCalled && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.onEnableCalled = true;
                        Send(mb, MessagesOf(mb).OnEnable);
                    }
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            if (go.activeInHierarchy) return;
            Physics2D.Forget(go);
            foreach (MonoBehaviour mb in BehavioursOf(go))
            {
                StopCoroutines(mb);
                if (mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Send(mb, MessagesOf(mb).OnDisable);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyTree(go);
                    go.transform.parentInternal?.children.Remove(go.transform);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb) Retire(mb);
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (MonoBehaviour mb in BehavioursOf(go)) Retire(mb);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Send(mb, MessagesOf(mb).OnDisable);
            }
            if (mb.awoken) Send(mb, MessagesOf(mb).OnDestroy);
            StopCoroutines(mb);
            CancelInvoke(mb, null);
        }

        // ---- messages ----

        static Messages MessagesOf(MonoBehaviour mb)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = FindMethod(type, "Awake"),
                    OnEnable = FindMethod(type, "OnEnable"),
                    Start = FindMethod(type, "Start"),
                    Update = FindMethod(type, "Update"),
                    OnDisable = FindMethod(type, "OnDisable"),
                    OnDestroy = FindMethod(type, "OnDestroy"),
                    OnTriggerEnter2D = FindMethod(type, "OnTriggerEnter2D"),
                    OnTriggerExit2D = FindMethod(type, "OnTriggerExit2D"),
                };
                messages[type] = m;
            }
            return m;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a script's message; an exception is logged and the frame goes on.</summary>
        static object Send(MonoBehaviour mb, MethodInfo method, object arg = null)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>A trigger handler that returns IEnumerator runs as a coroutine.</summary>
        internal static void SendTrigger(GameObject go, bool enter, Collider2D other)
        {
            if (go.destroyed) return;
            foreach (MonoBehaviour mb in BehavioursOf(go))
            {
                Messages m = MessagesOf(mb);
                if (Send(mb, enter ? m.OnTriggerEnter2D : m.OnTriggerExit2D, other) is IEnumerator routine && go.activeInHierarchy)
                {
                    StartCoroutine(mb, routine);
                }
            }
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour mb, string name, float time, float rate)
        {
            MethodInfo method = FindMethod(mb.GetType(), name);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { target = mb, name = name, method = method, at = Time.now + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (ReferenceEquals(e.target, mb) && (name == null || e.name == name)) e.cancelled = true;
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                for (int guard = 0; !e.cancelled && e.at <= Time.now + Epsilon && guard < 1000; guard++)
                {
                    if (e.target.destroyed) e.cancelled = true;
                    else if (e.rate <= 0) e.cancelled = true;
                    else e.at += e.rate;
                    if (!e.target.destroyed) Send(e.target, e.method);
                }
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(mb, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, mb)) co.done = true;
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                co.done = true;
                return;
            }
            if (co.done) return;
            if (!more)
            {
                co.done = true;
                return;
            }
            co.waitingOn = co.routine.Current;
            co.frameStarted = Time.frameCount;
            if (co.waitingOn is WaitForSeconds wait) co.resumeAt = Time.now + wait.seconds;
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.frameStarted) return false;
            switch (co.waitingOn)
            {
                case WaitForSeconds _:
                    return Time.now >= co.resumeAt - Epsilon;
                case WaitUntil until:
                    try
                    {
                        return until.predicate();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        co.done = true;
                        return false;
                    }
                // Every other yielded value resumes on the next frame, including null. A yielded
                // Coroutine or IEnumerator is therefore not waited on, whereas Unity waits for it
                // to finish.
                default:
                    return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject src = original is Component comp ? comp.gameObject : original as GameObject;
            if (src == null) throw new ArgumentException("Instantiate needs a GameObject or a Component.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = src.transform.position;
            copy.transform.localRotation = src.transform.rotation;
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            if (!loading && copy.activeInHierarchy) Activate(new List<GameObject> { copy });
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.active = src.active;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.destroyed) map[c] = AddComponent(go, c.GetType(), false);
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentInternal = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

        /// <summary>
        /// Copies what the engine would serialize: every field of the engine's own components,
        /// the public fields of scripts.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A script's private fields are skipped even when marked [SerializeField], so
                    // the copy keeps its own initial values. Unity's Instantiate copies such
                    // fields.
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !IsEngineType(t))) continue;
                    if (TryCopy(f.GetValue(from), map, out object value)) f.SetValue(to, value);
                }
            }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null || value is string) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) result = mapped;
                return true;
            }
            if (value is Delegate) return false;
            Type type = value.GetType();
            if (type.IsValueType) return true;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (TryCopy(array.GetValue(i), map, out object item)) copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object element in list)
                {
                    if (TryCopy(element, map, out object item)) copy.Add(item);
                }
                result = copy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                result = copy;
                return true;
            }
            return false;
        }

        /// <summary>
        /// As the engine's serializer does, a script's public string, list, array and
        /// [Serializable] fields are never null.
        /// </summary>
        static void InitSerialized(Component c)
        {
            for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray && Serializable(ft.GetElementType())) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Serializable(ft.GetGenericArguments()[0]))
                        f.SetValue(c, Activator.CreateInstance(ft));
                    else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false))
                        f.SetValue(c, Activator.CreateInstance(ft, true));
                }
            }
        }

        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsValueType && !t.IsGenericType)
            || (t.IsClass && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false));
    }
}
