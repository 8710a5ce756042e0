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
        private class PersistentCall
        {
            public Object target;
            public string methodName;
        }

        /// <summary>Serialized, so Instantiate copies the calls and remaps their targets to the clone.</summary>
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>
        /// Scene wiring: on Invoke, calls methodName (private allowed; no parameters or the event's)
        /// on the target component, or on the first component of the target GameObject that has it.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        internal void invokePersistent(Type[] types, object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                object receiver = call.target;
                MethodInfo method = null;
                if (call.target is GameObject go)
                {
                    foreach (Component c in go.GetComponentsInChildren<Component>(true))
                    {
                        if (c.gameObject != go) continue;
                        method = findMethod(c.GetType(), call.methodName, types);
                        if (method != null) { receiver = c; break; }
                    }
                }
                else
                {
                    method = findMethod(receiver.GetType(), call.methodName, types);
                }
                if (method == null) continue;
                try
                {
                    method.Invoke(receiver, method.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        private static MethodInfo findMethod(Type type, string name, Type[] types)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) return m;
                    if (ps.Length != types.Length) continue;
                    bool match = true;
                    for (int i = 0; i < ps.Length; i++)
                        if (!ps[i].ParameterType.IsAssignableFrom(types[i])) match = false;
                    if (match) return m;
                }
            }
            return null;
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
            invokePersistent(Type.EmptyTypes, null);
            foreach (UnityAction call in _listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        internal void Invoke(T0 arg0)
        {
            invokePersistent(new[] { typeof(T0) }, new object[] { arg0 });
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            invokePersistent(new[] { typeof(T0), typeof(T1) }, new object[] { arg0, arg1 });
        }
    }
}
