// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform),
// written from what the game's scripts call. Stubs.Host runs the lifecycle messages, coroutines and timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized]
        internal bool destroyed;

        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Gives the bare name, or null when none was set, unlike Unity, which adds the type in
        /// parentheses after the name.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Clone(original, parent, null, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Clone(original, null, position, rotation);

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            this.components.Add(t);
            Host.Register(this);
            foreach (Type type in components.Where(c => c != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Host.ActiveChanged(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive objects are searched too, unlike Unity, whose GetComponentInParent skips
        /// components on inactive objects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => AddComponent(type, true);

        internal Component AddComponent(Type type, bool addRequired)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (addRequired && !components.Any(r.required.IsInstanceOfType))
                {
                    AddComponent(r.required);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Host.Added(component);
            return component;
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        GameObject owner;

        public GameObject gameObject { get => owner; internal set => owner = value; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [NonSerialized]
        internal bool awoken, live, started;

        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Host.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);

        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);

        /// <summary>
        /// These StartCoroutine overloads return nothing, unlike Unity, which returns a Coroutine
        /// object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);

        public void StartCoroutine(string methodName) => Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName), methodName);

        public void StartCoroutine(string methodName, object value) => Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, value), methodName);

        // Stops that very iterator, not another one made by a second call of the same method.
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(r => r.owner == this && r.routine == routine);

        // As in Unity, stops only what StartCoroutine(methodName) started.
        public void StopCoroutine(string methodName) => Host.StopCoroutines(r => r.owner == this && r.name == methodName);
    }

    public class Transform : Component
    {
        [NonSerialized]
        Transform parentTransform;
        [NonSerialized]
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// With worldPositionStays, the stub restores the world position and rotation but leaves
        /// localScale as it was, unlike Unity, which also keeps the world scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
            if (was != gameObject.activeInHierarchy)
            {
                Host.ActiveChanged(gameObject);
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 local = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Transform
    {
    }
}
