// Stand-in for the Unity engine's JsonUtility: writes and reads the fields that the engine
// serializes (public or [SerializeField], not static, readonly or [NonSerialized]; numbers,
// bools, strings, enums, arrays and lists, [Serializable] classes and structs, the engine's
// value types). Other members are left out, as the engine leaves them out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

// [Serializable] and [NonSerialized] are the engine's own marks of what it saves, whatever .NET
// thinks of formatter-based serialization.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            var type = obj.GetType();
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || type.IsArray || typeof(IList).IsAssignableFrom(type))
                throw new ArgumentException("JSON must represent an object type.");
            var sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint ? 0 : -1, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json) || type == null) return null;
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var obj = Activator.CreateInstance(type, true);
            using (var doc = Parse(json)) Fill(ref obj, doc.RootElement, 0);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (objectToOverwrite.GetType().IsValueType) throw new ArgumentException("Cannot overwrite a value type.");
            using (var doc = Parse(json)) Fill(ref objectToOverwrite, doc.RootElement, 0);
        }

        static JsonDocument Parse(string json)
        {
            var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
            {
                doc.Dispose();
                throw new ArgumentException("JSON must represent an object type.");
            }
            return doc;
        }

        /// <summary>The fields the engine serializes, base class first, down from the engine's
        /// base classes (Object, Component, Behaviour, MonoBehaviour, ScriptableObject).</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            lock (s_Fields)
                if (s_Fields.TryGetValue(type, out var cached)) return cached;
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)) break;
                chain.Insert(0, t);
            }
            var fields = new List<FieldInfo>();
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (Serializable(f.FieldType, true)) fields.Add(f);
                }
            lock (s_Fields) s_Fields[type] = fields;
            return fields;
        }

        static bool Serializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            var element = ElementType(t);
            if (element != null) return allowCollection && Serializable(element, false);
            if (t.IsGenericTypeDefinition || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            return t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static void WriteObject(StringBuilder sb, object obj, int indent, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (var f in SerializedFields(obj.GetType()))
            {
                var value = f.GetValue(obj);
                if (depth >= MaxDepth && !IsLeaf(f.FieldType)) continue;
                if (!first) sb.Append(',');
                first = false;
                NewLine(sb, indent, depth + 1);
                WriteString(sb, f.Name);
                sb.Append(indent >= 0 ? ": " : ":");
                WriteValue(sb, value, f.FieldType, indent, depth + 1);
            }
            if (!first) NewLine(sb, indent, depth);
            sb.Append('}');
        }

        static bool IsLeaf(Type t) { return t.IsPrimitive || t == typeof(string) || t.IsEnum; }

        static void NewLine(StringBuilder sb, int indent, int depth)
        {
            if (indent < 0) return;
            sb.Append('\n').Append(' ', depth * 4);
        }

        static void WriteValue(StringBuilder sb, object value, Type type, int indent, int depth)
        {
            if (type == typeof(string)) { WriteString(sb, (string)value ?? string.Empty); return; }
            if (type == typeof(bool)) { sb.Append((bool)value ? "true" : "false"); return; }
            if (type == typeof(float)) { sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type == typeof(double)) { sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type == typeof(char)) { sb.Append((int)(char)value); return; }
            if (type.IsPrimitive || type.IsEnum) { sb.Append(Convert.ToString(Convert.ChangeType(value, type.IsEnum ? Enum.GetUnderlyingType(type) : type), CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(type))
            {
                var o = value as Object;
                sb.Append("{\"instanceID\":").Append(o ? o.GetInstanceID() : 0).Append('}');
                return;
            }
            var element = ElementType(type);
            if (element != null)
            {
                sb.Append('[');
                int i = 0;
                if (value != null)
                    foreach (var item in (IEnumerable)value)
                    {
                        if (i++ > 0) sb.Append(',');
                        NewLine(sb, indent, depth + 1);
                        WriteValue(sb, item, element, indent, depth + 1);
                    }
                if (i > 0) NewLine(sb, indent, depth);
                sb.Append(']');
                return;
            }
            WriteObject(sb, value ?? Activator.CreateInstance(type, true), indent, depth);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        /// <summary>Sets the fields named in a JSON object; the others keep their values.</summary>
        static void Fill(ref object obj, JsonElement json, int depth)
        {
            if (json.ValueKind != JsonValueKind.Object || depth > MaxDepth) return;
            foreach (var f in SerializedFields(obj.GetType()))
            {
                if (!json.TryGetProperty(f.Name, out var value)) continue;
                if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(obj, Read(value, f.FieldType, f.GetValue(obj), depth + 1));
            }
        }

        static object Read(JsonElement json, Type type, object current, int depth)
        {
            if (type == typeof(string))
                return json.ValueKind == JsonValueKind.String ? json.GetString() : json.ValueKind == JsonValueKind.Null ? string.Empty : json.GetRawText();
            if (type == typeof(bool))
                return json.ValueKind == JsonValueKind.True || (json.ValueKind == JsonValueKind.Number && json.GetDouble() != 0);
            if (type.IsEnum) return Enum.ToObject(type, Read(json, Enum.GetUnderlyingType(type), null, depth));
            if (type.IsPrimitive) return Number(json, type);
            var element = ElementType(type);
            if (element != null)
            {
                var items = new List<object>();
                if (json.ValueKind == JsonValueKind.Array)
                    foreach (var item in json.EnumerateArray())
                        items.Add(Read(item, element, null, depth + 1));
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            var obj = current ?? Activator.CreateInstance(type, true);
            Fill(ref obj, json, depth);
            return obj;
        }

        static object Number(JsonElement json, Type type)
        {
            double d = 0;
            if (json.ValueKind == JsonValueKind.Number)
            {
                if (type == typeof(long) && json.TryGetInt64(out var l)) return l;
                if (type == typeof(ulong) && json.TryGetUInt64(out var u)) return u;
                d = json.GetDouble();
            }
            else if (json.ValueKind == JsonValueKind.String)
                double.TryParse(json.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            else if (json.ValueKind == JsonValueKind.True) d = 1;
            if (type == typeof(float)) return (float)d;
            if (type == typeof(double)) return d;
            if (type == typeof(char)) return (char)(long)d;
            return Convert.ChangeType(Math.Truncate(d), type, CultureInfo.InvariantCulture);
        }
    }
}
