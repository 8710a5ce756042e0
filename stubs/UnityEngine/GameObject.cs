// Stand-in for the Unity engine: GameObject (components, activation, tag, find, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Components in the order added; the Transform is first.</summary>
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool _activeSelf = true;
        Transform _transform;

        public GameObject() : this("") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        /// <summary>A RectTransform among the types makes the transform a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.roots.Add(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public Transform transform => _transform;
        public string tag { internal get; set; } = "";
        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);

        /// <summary>In play mode an object that becomes active wakes (Awake once, OnEnable); one that becomes inactive gets OnDisable and loses its coroutines.</summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool wasLive = Host.isLive(this);
            _activeSelf = value;
            Host.liveChanged(this, wasLive);
        }

        internal void setActiveSilently(bool value) => _activeSelf = value;

        /// <summary>Adds without messages (used by the ctor and by Instantiate).</summary>
        internal Component attach(Component c)
        {
            c.gameObjectRef = this;
            if (c is Transform t) _transform = t;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            var c = attach((Component)Activator.CreateInstance(type, true));
            if (Host.isLive(this)) Host.wake(c);
            return c;
        }

        /// <summary>Also interfaces; null when missing.</summary>
        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        /// <summary>Self first (always searched, as in Unity), then children depth-first; inactive children only when asked.</summary>
        internal T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            foreach (var c in go.components)
                if (!c.destroyed && c is T t) list.Add(t);
            for (int i = 0; i < go._transform.childCount; i++)
            {
                var child = go._transform.GetChild(i).gameObject;
                if (!child.destroyed && (includeInactive || child._activeSelf)) collect(child, includeInactive, list);
            }
        }

        /// <summary>An active scene object by name, or by path from a root ("Canvas/Menu").</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/', 2);
            foreach (var root in Host.roots.ToArray())
            {
                if (parts.Length == 2)
                {
                    if (root.name != parts[0]) continue;
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else
                {
                    foreach (var go in root.transform.subtree(false))
                        if (go.name == name) return go;
                }
            }
            return null;
        }

        /// <summary>Calls the method on every component that has it (private ones too); no receiver is fine.</summary>
        public void SendMessage(string methodName, object value) => sendMessage(methodName, new[] { value });

        void sendMessage(string methodName, object[] args)
        {
            foreach (var c in components.ToArray())
            {
                if (c.destroyed) continue;
                var m = Messages.find(c.GetType(), methodName, args);
                if (m != null) Messages.call(c, m, m.GetParameters().Length == 0 ? Array.Empty<object>() : args);
            }
        }
    }
}
