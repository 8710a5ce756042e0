// Stand-in for the Unity engine: Transform and RectTransform (hierarchy and pose).
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        readonly List<Transform> _children = new List<Transform>();
        Vector3 _localPosition = Vector3.zero;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        internal Transform() { }

        internal Transform parent => _parent;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];
        /// <summary>Over a copy of the children, so the loop may destroy or move them.</summary>
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>worldPositionStays keeps the world pose (else the local one). In play mode a change of activity wakes or disables the object.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            bool wasLive = Host.isLive(gameObject);
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (_parent != null) _parent._children.Remove(this); else Host.roots.Remove(gameObject);
            _parent = p;
            if (p != null) p._children.Add(this); else Host.roots.Add(gameObject);
            if (worldPositionStays)
            {
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                _localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
                position = pos;
                rotation = rot;
            }
            Host.liveChanged(gameObject, wasLive);
        }

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 position
        {
            get => Vector3.from(world.Translation);
            set
            {
                if (_parent == null) { _localPosition = value; return; }
                N.Matrix4x4.Invert(_parent.world, out var inv);
                _localPosition = Vector3.from(N.Vector3.Transform(value.num, inv));
            }
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : Quaternion.from(_parent.rotation.num * _localRotation.num);
            set => _localRotation = _parent == null ? value : Quaternion.from(N.Quaternion.Inverse(_parent.rotation.num) * value.num);
        }

        /// <summary>The object's x axis in world space; setting it turns the object so x points that way.</summary>
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.fromTo(Vector3.right, value); }
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Turns the object so its z axis points at the target, y as close to world up as can be.</summary>
        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.lookRotation(dir, Vector3.up);
        }

        /// <summary>A descendant by name path ("a/b"), inactive ones included; null when missing.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t._children)
                    if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>Scale, rotation, translation, then the parent's.</summary>
        internal N.Matrix4x4 world
        {
            get
            {
                var m = N.Matrix4x4.CreateScale(_localScale.num) * N.Matrix4x4.CreateFromQuaternion(_localRotation.num)
                        * N.Matrix4x4.CreateTranslation(_localPosition.num);
                return _parent == null ? m : m * _parent.world;
            }
        }

        internal Vector3 lossyScale
        {
            get
            {
                var s = _localScale;
                for (var p = _parent; p != null; p = p._parent)
                    s = new Vector3(s.x * p._localScale.x, s.y * p._localScale.y, s.z * p._localScale.z);
                return s;
            }
        }

        /// <summary>This object and its descendants depth-first; inactive ones (and what is under them) only when asked.</summary>
        internal IEnumerable<GameObject> subtree(bool includeInactive)
        {
            if (destroyed || (!includeInactive && !gameObject.activeInHierarchy)) yield break;
            yield return gameObject;
            foreach (var c in _children.ToArray())
                foreach (var go in c.subtree(includeInactive))
                    yield return go;
        }

        /// <summary>Copies the local pose (Instantiate).</summary>
        internal void copyPose(Transform from)
        {
            _localPosition = from._localPosition;
            _localRotation = from._localRotation;
            _localScale = from._localScale;
        }

        /// <summary>Adds a child without moving it or sending messages (Instantiate).</summary>
        internal void attachChild(Transform child)
        {
            Host.roots.Remove(child.gameObject);
            child._parent = this;
            _children.Add(child);
        }

        internal void detach()
        {
            if (_parent != null) _parent._children.Remove(this);
            else Host.roots.Remove(gameObject);
            _parent = null;
        }

        static float div(float a, float b) => b == 0 ? a : a / b;
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }
    }
}
