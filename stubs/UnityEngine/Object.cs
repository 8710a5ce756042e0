// Stand-in for the Unity engine: Object (identity, destroyed-is-null, Instantiate, Destroy, find).
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        string _name = "";
        /// <summary>Set once destroyed; the object then compares equal to null.</summary>
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => _id;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => _id;

        /// <summary>Clones a GameObject's whole hierarchy (a Component: its GameObject's, returning the clone's match).</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone.instantiate(original, position, rotation);

        /// <summary>At the end of the frame (at once in edit mode).</summary>
        public static void Destroy(Object obj) => Host.destroyLater(obj);
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DestroyImmediate(Object obj) => Host.destroyNow(obj);

        /// <summary>The first T on an active scene object, in hierarchy order.</summary>
        public static T FindObjectOfType<T>() where T : Object => Host.sceneComponents().OfType<T>().FirstOrDefault();
    }
}
