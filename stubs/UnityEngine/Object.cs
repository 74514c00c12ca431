// A stand-in for the Unity engine, not the engine: objects, components and the scene graph.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as the scripts' Instance and DrawTool tests expect.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.pendingDestroy.Add(obj);
        }

        // Each scene load is a new game here, so nothing is kept across loads.
        public static void DontDestroyOnLoad(Object target) { }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(null, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values)
                if (c is Component component) component.Remap(map);
            copy.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.roots.Add(this);
            foreach (var type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only Awake follows; this stub never sends OnEnable or OnDisable, which Unity sends
            // when activation changes.
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) c.Awake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public IEnumerable<Component> Components => components;

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, where Unity throws.
            foreach (var go in Engine.AllObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        // Awake for every component of this active subtree that has not had it.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray()) c.Awake();
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Wake();
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            if (transform is RectTransform rt) ((RectTransform)copy.transform).rect = rt.rect;
            copy.transform.SetParent(parent);
            foreach (var c in components)
            {
                if (c is Transform) continue;
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Copy(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Awake()
        {
            if (awoken || !gameObject.activeInHierarchy) return;
            awoken = true;
            Engine.Send(this, "Awake");
        }

        internal Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }

        // Fields that point into the copied hierarchy, and listeners on its components, follow the copy.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(this);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(this, mapped);
                    else if (v is UnityEvent e) f.SetValue(this, e.Copy(map));
                }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, while in Unity setting enabled sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Used as the world rotation but never inherited, so turning a parent turns no child,
        /// unlike Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Parent rotation and scale are ignored, so the world position is the parents'
            // positions plus the local one; Unity applies both.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent == null ? Engine.roots.IndexOf(gameObject) : parent.children.IndexOf(this);

        /// <summary>
        /// Keeps localPosition, so the world position shifts with the new parent, whereas Unity's
        /// SetParent(p) keeps the world position.
        /// </summary>
        public void SetParent(Transform p)
        {
            Detach();
            parent = p;
            if (p == null) Engine.roots.Add(gameObject);
            else p.children.Add(this);
        }

        internal void Detach()
        {
            if (parent == null) Engine.roots.Remove(gameObject);
            else parent.children.Remove(this);
        }

        // A target at the object's own position leaves the rotation as it is.
        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.magnitude < 1e-5f) return;
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler((float)(Math.Atan2(-d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.World ? q * rotation : rotation * q;
        }
    }

    /// <summary>
    /// rect is a settable field here, whereas Unity computes RectTransform.rect and it cannot be
    /// set.
    /// </summary>
    public class RectTransform : Transform
    {
        // The local rect around the pivot.
        public Rect rect;
    }
}
