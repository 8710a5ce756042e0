// Stand-in for the Unity engine: UnityAction delegates and UnityEvent with persistent (scene-wired) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        private class SceneCall
        {
            public Object target;
            public string methodName;
        }

        /// <summary>Serialized, so Instantiate copies the calls and remaps their targets to the clone.</summary>
        [SerializeField] private List<SceneCall> _sceneCalls = new List<SceneCall>();

        /// <summary>
        /// Scene wiring: on Invoke, calls methodName (private allowed; no parameters or the event's)
        /// on the target component.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            _sceneCalls.Add(new SceneCall { target = target, methodName = methodName });
        }

        internal void invokePersistent(object[] args)
        {
            foreach (SceneCall call in _sceneCalls.ToArray())
            {
                if (call.target == null) continue;
                MethodInfo method = Messages.find(call.target.GetType(), call.methodName, args);
                if (method == null) continue;
                try
                {
                    method.Invoke(call.target, method.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            invokePersistent(Array.Empty<object>());
            foreach (UnityAction call in _listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        internal void Invoke(T0 arg0)
        {
            invokePersistent(new object[] { arg0 });
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            invokePersistent(new object[] { arg0, arg1 });
        }
    }
}
