// Stand-in for the Unity engine: coroutines (Coroutine, WaitForSeconds, WaitForEndOfFrame) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Resumes the coroutine once that much scaled time has passed.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes the coroutine at the end of the frame, after every Update and coroutine.</summary>
    public sealed class WaitForEndOfFrame { }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        internal int resumeFrame;
        internal double resumeTime = -1;
        internal Coroutine waitingFor;
    }

    /// <summary>The scheduler behind StartCoroutine and Invoke, driven by Host.Frame().</summary>
    internal static class Coroutines
    {
        const double Epsilon = 1e-4;
        static readonly List<Coroutine> _running = new List<Coroutine>();
        static readonly List<Invocation> _invokes = new List<Invocation>();
        static bool _inEndOfFrame;

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public int frame;
        }

        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine on " + owner.name + ": the object is not active, nothing runs.");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            _running.Add(co);
            step(co);
            return co;
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        static void step(Coroutine co)
        {
            while (true)
            {
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { Debug.logException(e); more = false; }
                if (!more) { finish(co); return; }
                co.resumeTime = -1;
                co.endOfFrame = false;
                co.waitingFor = null;
                co.resumeFrame = Time.frameCount + 1;
                switch (co.routine.Current)
                {
                    case WaitForSeconds w:
                        co.resumeTime = Time.exact + w.seconds;
                        break;
                    case WaitForEndOfFrame:
                        co.endOfFrame = true;
                        co.resumeFrame = _inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                        break;
                    case Coroutine inner when inner.done:
                        continue;
                    case Coroutine inner:
                        co.waitingFor = inner;
                        break;
                }
                return;
            }
        }

        /// <summary>Coroutines waiting on this one resume at once.</summary>
        static void finish(Coroutine co)
        {
            co.done = true;
            _running.Remove(co);
            foreach (var waiter in _running.Where(r => r.waitingFor == co).ToList())
            {
                waiter.waitingFor = null;
                if (waiter.owner) step(waiter);
            }
        }

        /// <summary>After Update: coroutines whose null or WaitForSeconds is over, then due Invokes.</summary>
        internal static void runDue()
        {
            foreach (var co in _running.ToArray())
            {
                if (co.done || !_running.Contains(co)) continue;
                if (!co.owner) { _running.Remove(co); continue; }
                if (co.waitingFor != null || co.endOfFrame || Time.frameCount < co.resumeFrame) continue;
                if (co.resumeTime >= 0 && Time.exact + Epsilon < co.resumeTime) continue;
                step(co);
            }
            foreach (var inv in _invokes.ToArray())
            {
                if (inv.frame >= Time.frameCount || Time.exact + Epsilon < inv.due) continue;
                _invokes.Remove(inv);
                if (!inv.owner) continue;
                var m = Messages.find(inv.owner.GetType(), inv.method, Array.Empty<object>());
                if (m == null) Debug.LogError("Invoke: " + inv.owner.GetType().Name + " has no method " + inv.method + ".");
                else Messages.call(inv.owner, m, Array.Empty<object>());
            }
        }

        internal static void runEndOfFrame()
        {
            _inEndOfFrame = true;
            foreach (var co in _running.ToArray())
                if (co.endOfFrame && !co.done && co.resumeFrame <= Time.frameCount && _running.Contains(co))
                {
                    if (co.owner) step(co);
                    else _running.Remove(co);
                }
            _inEndOfFrame = false;
        }

        /// <summary>Invokes keep going while the object is inactive, as in Unity; Destroy cancels them.</summary>
        internal static void invoke(MonoBehaviour owner, string method, float seconds) =>
            _invokes.Add(new Invocation { owner = owner, method = method, due = Time.exact + seconds, frame = Time.frameCount });

        /// <summary>Stops the component's coroutines (deactivation, StopAllCoroutines); destroyed also cancels its Invokes.</summary>
        internal static void stop(Component c, bool destroyed)
        {
            _running.RemoveAll(co => co.owner == (object)c);
            if (destroyed) _invokes.RemoveAll(i => i.owner == (object)c);
        }

        internal static void clear()
        {
            _running.Clear();
            _invokes.Clear();
            _inEndOfFrame = false;
        }
    }
}
