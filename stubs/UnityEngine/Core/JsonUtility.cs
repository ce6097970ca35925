// Stand-in for UnityEngine.JsonUtility (Unity engine): public and [SerializeField] fields,
// arrays and nested [Serializable] types, handed on to System.Text.Json.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UseSerializedFields } },
        };

        private static readonly JsonSerializerOptions pretty = new JsonSerializerOptions(options) { WriteIndented = true };

        /// <summary>The engine serializes fields, not properties: public ones and those marked [SerializeField].</summary>
        private static void UseSerializedFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object || info.Type.IsPrimitive) return;
            info.Properties.Clear();
            Type type = info.Type;
            info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Any nested type is written whether or not it carries [Serializable], and
                    // dictionaries pass through to System.Text.Json; Unity's JsonUtility writes
                    // neither.
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField)))) continue;
                    JsonPropertyInfo property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                    property.Get = field.GetValue;
                    property.Set = field.SetValue;
                    info.Properties.Add(property);
                }
            }
        }

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
        }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
