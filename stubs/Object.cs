// Stand-in for UnityEngine.Object, ScriptableObject and GameObject: Unity's null rule, Instantiate with
// references inside the copy pointing at the copies, Destroy, DontDestroyOnLoad and the Find calls.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        private static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object x, Object y) => IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original, Transform parent) => Clone(original, parent, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, t => { t.position = position; t.rotation = rotation; });
        }

        // The copy gets Awake and OnEnable only after its fields are copied and it is placed.
        private static GameObject Clone(GameObject original, Transform parent, Action<Transform> place)
        {
            GameObject copy = null;
            Host.Defer(() =>
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                copy = Copy(original, parent, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform).ToList())
                {
                    Inspector.CopyFields(pair.Key, pair.Value, map);
                }
                place?.Invoke(copy.transform);
            });
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                map[component] = copy.Attach(component.GetType());
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Scene().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool persistent;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsPrefab => transform.parent == null ? prefab : transform.parent.gameObject.IsPrefab;

        public bool CompareTag(string other) => tag == other;

        public void SetActive(bool value)
        {
            if (activeSelf == value) { return; }
            activeSelf = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent is added, unlike Unity, which adds
                // all three.
                if (!components.Any(required.m_Type0.IsInstanceOfType)) { AddComponent(required.m_Type0); }
            }
            return Attach(type);
        }

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Inspector.Fill(component);
            components.Add(component);
            Host.Refresh(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // Depth first over active objects, this one first.
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) { return new T[0]; }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// A name with slashes is not taken as a path, unlike Unity.
        /// </summary>
        public static GameObject Find(string name) => Host.Scene().FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindWithTag(string tag) => Host.Scene().FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }
}
