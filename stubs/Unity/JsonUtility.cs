// Stand-in for UnityEngine.JsonUtility: public and [SerializeField] fields of serializable types, enums as numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// In Unity, `ToJson` accepts only an object of a serializable class or struct and gives an
        /// empty string for a plain value such as a number, string or array, while this stub writes
        /// those values as bare JSON.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false) =>
            Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        public static T FromJson<T>(string json)
        {
            object obj = New(typeof(T));
            FromJsonOverwrite(json, obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var document = JsonDocument.Parse(json);
            Fill(document.RootElement, objectToOverwrite);
        }

        /// <summary>
        /// Fields of nested classes and structs are read and written here whether or not their type
        /// is marked [Serializable], while Unity skips fields whose custom type lacks that
        /// attribute.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsNotSerialized && !field.IsInitOnly)
                        yield return field;
        }

        static object New(Type type) => type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);

        static void Fill(JsonElement element, object target)
        {
            if (element.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
            foreach (var field in Fields(target.GetType()))
                if (element.TryGetProperty(field.Name, out var value) && !typeof(Object).IsAssignableFrom(field.FieldType))
                    field.SetValue(target, Read(value, field.FieldType, field.GetValue(target)));
        }

        static object Read(JsonElement value, Type type, object current = null)
        {
            if (value.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : current;
            if (type == typeof(string)) return value.ValueKind == JsonValueKind.String ? value.GetString() : value.ToString();
            if (type == typeof(bool)) return value.ValueKind == JsonValueKind.Number ? value.GetInt32() != 0 : value.GetBoolean();
            if (type.IsEnum) return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt64());
            if (type.IsPrimitive) return Convert.ChangeType(value.GetDouble(), type);
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = value.EnumerateArray().Select(item => Read(item, itemType)).ToList();
                if (!type.IsArray)
                {
                    var list = (IList)Activator.CreateInstance(type);
                    items.ForEach(item => list.Add(item));
                    return list;
                }
                var array = Array.CreateInstance(itemType, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            object obj = current ?? New(type);
            Fill(value, obj);
            return obj;
        }

        static JsonNode Write(object value)
        {
            switch (value)
            {
                // A null reference is written as JSON null in this stub, while Unity does not keep
                // null for fields of custom serializable classes and writes a default instance
                // instead.
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case IConvertible c when value.GetType().IsPrimitive: return JsonValue.Create(Convert.ToInt64(c));
                case IEnumerable items: return new JsonArray(items.Cast<object>().Select(Write).ToArray());
            }
            var node = new JsonObject();
            foreach (var field in Fields(value.GetType()))
                if (!typeof(Object).IsAssignableFrom(field.FieldType))
                    node[field.Name] = Write(field.GetValue(value));
            return node;
        }
    }
}
