// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;
        /// <summary>Lifecycle state kept by Host: Awake ran, Start ran, OnEnable sent (and no OnDisable since).</summary>
        internal bool awoken, started, live;

        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef.transform;
        public override string name { get => gameObjectRef.name; set => gameObjectRef.name = value; }
        public bool CompareTag(string tag) => gameObjectRef.CompareTag(tag);

        public T GetComponent<T>() => gameObjectRef.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectRef.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectRef.GetComponentsInChildren<T>(includeInactive);

        /// <summary>Behaviours can be disabled; other components always count as enabled.</summary>
        internal virtual bool isEnabled => true;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;

        /// <summary>In play mode, on an active object, turning it on or off sends OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.enabledChanged(this);
            }
        }

        internal override bool isEnabled => _enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield at once; the rest runs in later frames (see Host.Frame).</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.start(this, routine);

        public void StopAllCoroutines() => Coroutines.stop(this, false);

        /// <summary>Calls the named method (private too) after that much scaled time, even if the object goes inactive.</summary>
        public void Invoke(string methodName, float time) => Coroutines.invoke(this, methodName, time);
    }
}
