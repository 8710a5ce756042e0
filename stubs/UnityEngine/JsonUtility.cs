// Stand-in for the Unity engine: JsonUtility over System.Text.Json (public fields by name, not [NonSerialized] ones, no properties).
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Only public fields reach the JSON in this stub, so private fields marked
        /// [SerializeField], which Unity's JsonUtility writes and reads, are left out.
        /// </summary>
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { onlyFields } }
        };

        private static void onlyFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                var field = info.Properties[i].AttributeProvider as FieldInfo;
                if (field == null || field.IsDefined(typeof(NonSerializedAttribute)))
                    info.Properties.RemoveAt(i);
            }
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), _options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, _options);
        }
    }
}
