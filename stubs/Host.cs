// Stand-in for the Unity player loop: the objects of the loaded scene, the lifecycle messages as Unity sends
// them (Awake on first activation, OnEnable/OnDisable on each change, Start once before the first Update,
// then FixedUpdate and physics at a fixed step as often as the frame's time holds, Update, Invoke timers,
// coroutines and LateUpdate each frame).
// The example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

namespace Stubs
{
    public static class Host
    {
        public const float Step = 0.02f;

        /// <summary>The time each frame takes; physics keeps to Step whatever the frame rate.</summary>
        public static float FrameStep = Step;

        static float fixedTime;

        /// <summary>Where PlayerPrefs are kept between starts; null keeps them in memory only.</summary>
        public static string PrefsFile;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string name;
            public float resumeAt;
            public int frame;
            public bool stopped;
        }

        class Timer
        {
            public Object target;
            public string method;
            public float due;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool loading;
        static int frame;

        public static IEnumerable<GameObject> Objects => objects.ToArray();

        /// <summary>Clears the scene and the clock, as loading a new scene would.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToArray())
            {
                DestroyNow(o);
            }
            routines.Clear();
            timers.Clear();
            keysDown.Clear();
            CrossPlatformInputManager.Clear();
            // Time.time goes back to zero here, whereas in Unity it counts from the start of the
            // player and does not restart when a scene loads.
            Time.time = 0;
            fixedTime = 0;
            FrameStep = Step;
        }

        /// <summary>Builds a scene: Awake and OnEnable come once every object and field is in place.</summary>
        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                Wake(b);
            }
        }

        public static void Frame()
        {
            frame++;
            Time.time += FrameStep;
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            while (fixedTime + Step <= Time.time + 0.0001f)
            {
                fixedTime += Step;
                Each("FixedUpdate");
                Physics.Simulate(Step);
            }
            Each("Update");
            foreach (Timer t in timers.ToArray())
            {
                if (t.due <= Time.time && timers.Remove(t))
                {
                    if (t.method == null)
                    {
                        DestroyNow(t.target);
                    }
                    else if (t.target)
                    {
                        Call(t.target, t.method);
                    }
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.stopped && r.frame < frame && Time.time >= r.resumeAt)
                {
                    Advance(r);
                }
            }
            Each("LateUpdate");
            keysDown.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameStep); i++)
            {
                Frame();
            }
        }

        /// <summary>A key pressed for the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        static void Each(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.live && b.started)
                {
                    Send(b, message);
                }
            }
        }

        internal static void Register(GameObject o) => objects.Add(o);

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Added(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Add(b);
                Wake(b);
            }
        }

        internal static void ActiveChanged(GameObject o)
        {
            foreach (Behaviour b in Subtree(o).SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Wake(b);
                }
                else
                {
                    Sleep(b);
                    StopCoroutines(r => ReferenceEquals(r.owner, b));
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Sleep(b);
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject o) =>
            new[] { o }.Concat(Enumerable.Range(0, o.transform.childCount).SelectMany(i => Subtree(o.transform.GetChild(i).gameObject)));

        static void Wake(Behaviour b)
        {
            if (loading || b.destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        static void Sleep(Behaviour b)
        {
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        internal static void SendAll(GameObject o, string message, object argument)
        {
            foreach (Behaviour b in o.components.OfType<Behaviour>().Where(b => b.live).ToArray())
            {
                Send(b, message, argument);
            }
        }

        static void Send(Component c, string message, params object[] arguments)
        {
            MethodInfo method = Method(c.GetType(), message, arguments.Length);
            if (method != null)
            {
                Execute(c, method, arguments);
            }
        }

        internal static object Call(Object target, string methodName, params object[] arguments)
        {
            MethodInfo method = Method(target.GetType(), methodName, arguments.Length);
            if (method == null)
            {
                Debug.Log($"Trying to Invoke method: {target.GetType().Name}.{methodName} couldn't be called.");
                return null;
            }
            return Execute(target, method, arguments);
        }

        static object Execute(Object target, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log($"{e.InnerException} (in {target.GetType().Name}.{method.Name})");
                return null;
            }
        }

        // Unity finds a message by name, public or not, in the class or the classes it derives from.
        static MethodInfo Method(Type type, string name, int parameterCount)
        {
            if (!methods.TryGetValue((type, name, parameterCount), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
                }
                methods[(type, name, parameterCount)] = found;
            }
            return found;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            timers.Add(new Timer { target = owner, method = method, due = Time.time + delay });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            timers.RemoveAll(t => ReferenceEquals(t.target, owner) && t.method == method);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return;
            }
            var r = new Routine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            Advance(r);
        }

        // Runs the routine to its next yield: null waits a frame, WaitForSeconds until that time has passed.
        static void Advance(Routine r)
        {
            r.frame = frame;
            bool more = false;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log($"{e} (in coroutine of {r.owner.GetType().Name})");
            }
            if (!more)
            {
                r.stopped = true;
                routines.Remove(r);
            }
            else
            {
                // A yielded IEnumerator is not run here, and the routine simply resumes on the
                // next frame; Unity runs a yielded enumerator or coroutine to its end before
                // resuming the one that yielded it.
                r.resumeAt = r.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            }
        }

        internal static void StopCoroutines(Predicate<Routine> match)
        {
            foreach (Routine r in routines.Where(r => match(r)).ToArray())
            {
                r.stopped = true;
                routines.Remove(r);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (delay > 0)
            {
                timers.Add(new Timer { target = obj, due = Time.time + delay });
            }
            else
            {
                // With no delay the object is removed at once, so it is already gone for the rest
                // of the current frame's calls; Unity defers every Destroy until after the current
                // Update loop.
                DestroyNow(obj);
            }
        }

        /// <summary>
        /// Destroyed behaviours get OnDisable, through Sleep or through SetActive(false) on their
        /// object, but never OnDestroy, which Unity sends to each destroyed behaviour that has been
        /// awoken.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject o)
            {
                o.SetActive(false);
                o.transform.SetParent(null);
                foreach (GameObject g in Subtree(o).ToList())
                {
                    objects.Remove(g);
                    g.components.ForEach(Forget);
                    g.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Sleep(b);
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b)
            {
                behaviours.Remove(b);
                b.live = false;
                StopCoroutines(r => ReferenceEquals(r.owner, b));
                timers.RemoveAll(t => ReferenceEquals(t.target, b));
            }
        }

        /// <summary>
        /// Instantiate of a GameObject: copies it with its children and components; fields that hold
        /// objects of the copied tree, and button calls on them, point into the copy.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            // Only a GameObject can be copied here, since the cast fails for a component; Unity
            // also accepts a component, copying its whole GameObject and returning the matching
            // component of the copy.
            GameObject copy = Copy((GameObject)(Object)original, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field not marked NonSerialized is copied, private ones
                    // included; Unity copies only serialized fields (public or SerializeField), so
                    // a plain private field of a Unity clone keeps its initial value.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
                    {
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            ActiveChanged(copy);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.layer = source.layer;
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = copy.AddComponent(c.GetType(), false);
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Copy(source.transform.GetChild(i).gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is UnityEngine.Events.UnityEventBase e)
            {
                var copy = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(e.GetType());
                copy.calls.AddRange(e.calls.Select(d => d.Target != null && map.TryGetValue(d.Target, out object target)
                    ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d));
                return copy;
            }
            return value;
        }
    }
}
