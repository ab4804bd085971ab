// Stand-in for the Unity engine's JsonUtility: public and [SerializeField] fields only, as the
// engine's serializer sees them (enums as numbers), handed on to System.Text.Json.
using System;
using System.Collections;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => Write(obj)?.ToJsonString() ?? "{}";

        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T));

        static bool Supported(Type t) =>
            t.IsPrimitive || t == typeof(string) || t.IsEnum || t.IsArray || Serialization.IsList(t) || Serialization.IsSerializableClass(t);

        static JsonNode Write(object value)
        {
            switch (value)
            {
                // A null is written as JSON null here, whereas Unity's JsonUtility writes a null
                // string field as an empty string and a null serializable class field as an object
                // with default values.
                case null: return null;
                case string s: return JsonValue.Create(s);
                case Enum e: return JsonValue.Create(Convert.ToInt32(e));
                case bool b: return JsonValue.Create(b);
                case IList list:
                    var array = new JsonArray();
                    foreach (var item in list) array.Add(Write(item));
                    return array;
            }
            var type = value.GetType();
            if (type.IsPrimitive) return JsonValue.Create(Convert.ToDouble(value));
            var obj = new JsonObject();
            foreach (var f in Serialization.Fields(type).Where(f => Supported(f.FieldType)))
                obj[f.Name] = Write(f.GetValue(value));
            return obj;
        }

        static object Read(JsonNode node, Type type)
        {
            if (node == null) return null;
            if (type == typeof(string)) return node.GetValue<string>();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<int>());
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type);
            if (type.IsArray)
            {
                var items = node.AsArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Read(items[i], type.GetElementType()), i);
                return array;
            }
            if (Serialization.IsList(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in node.AsArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            var result = Serialization.Create(type);
            var obj = node.AsObject();
            foreach (var f in Serialization.Fields(type).Where(f => Supported(f.FieldType)))
                if (obj.TryGetPropertyValue(f.Name, out var child)) f.SetValue(result, Read(child, f.FieldType));
            return result;
        }
    }
}
