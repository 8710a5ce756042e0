// Stand-in for the Unity engine: Instantiate's copy, done the way Unity's serializer does it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clones a whole hierarchy: each component is built by its constructor (field initializers run),
    /// then only serialized fields are copied (public or [SerializeField]; not static, readonly,
    /// [NonSerialized] or delegates). Arrays, List&lt;T&gt; and [Serializable] classes/structs are
    /// deep-copied; Object references into the cloned hierarchy point to the clone, others are kept;
    /// any other class is kept by reference.
    /// </summary>
    internal static class Clone
    {
        internal static Object instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("Instantiate: no object to copy.");
            var source = original is Component comp ? comp.gameObject : original as GameObject;
            if (source == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name + " is not supported by the stand-in.");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = shell(source, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    copyFields(from.GetType(), from, pair.Value, map);
            if (Host.isLive(root))
            {
                // Woken as SetActive(true) would: hierarchy order, objects turned off by an Awake skipped.
                root.setActiveSilently(false);
                root.SetActive(true);
            }
            return map[original];
        }

        /// <summary>The objects and components, built and linked without messages; fields not yet copied.</summary>
        static GameObject shell(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.setActiveSilently(source.activeSelf);
            go.transform.copyPose(source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed)
                    map[c] = go.attach((Component)Activator.CreateInstance(c.GetType(), true));
            for (int i = 0; i < source.transform.childCount; i++)
            {
                var child = source.transform.GetChild(i);
                if (!child.destroyed) go.transform.attachChild(shell(child.gameObject, map).transform);
            }
            return go;
        }

        static void copyFields(Type type, object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (serialized(f))
                        f.SetValue(to, copy(f.GetValue(from), map));
        }

        static bool serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly &&
            !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static object copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var clone) ? clone : o;
                case string:
                    return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(copy(array.GetValue(i), map), i);
                    return newArray;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(copy(item, map));
                return list;
            }
            if (type.IsPrimitive || type.IsEnum || !type.IsDefined(typeof(SerializableAttribute), false))
                return value;
            // [Serializable]: a struct copies by boxing, a class is built anew; then its serialized fields.
            var result = type.IsValueType ? value : Activator.CreateInstance(type, true);
            copyFields(type, value, result, map);
            return result;
        }
    }
}
