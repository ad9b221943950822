// The stand-in engine's views (host API, not an engine type): a prefab whose data file,
// assets/<path>.prefab, is JSON that names only the objects and values that the code reads; the
// rest of it is blank, as a placeholder is. An object is
//   {"name": ..., "layer": 11, "active": false, "position": {"x": 0, "y": 0, "z": 0},
//    "components": {"Class": {"field": value, ...}}, "children": [objects]}
// with every key but "name" left out where it holds the default (the root's name is the file's).
// A component's values are its serialized fields as JsonUtility reads them; a field of an object
// type, or an array or list of them (or such a field of a serializable class in a list), names
// objects by their path from the root, where "Tabs/m_Tag#2" is the second child named m_Tag of Tabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        static GameObject ReadView(string file)
        {
            using (var doc = JsonDocument.Parse(File.ReadAllBytes(file)))
            {
                var components = new List<KeyValuePair<Component, JsonElement>>();
                var root = ViewObject(doc.RootElement, null, NameOf(file), components);
                // the components first, then what they name, then blanks for the rest
                foreach (var pair in components)
                    foreach (var value in pair.Value.EnumerateObject())
                    {
                        var field = JsonUtility.SerializedFields(pair.Key.GetType()).Find(f => f.Name == value.Name);
                        var type = field.FieldType;
                        var element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
                        if (!typeof(Object).IsAssignableFrom(element))
                        {
                            // a list of serializable classes: their fields that hold objects name them too
                            if (value.Value.ValueKind == JsonValueKind.Array && field.GetValue(pair.Key) is IList items)
                                for (int i = 0; i < items.Count; i++)
                                    foreach (var inner in value.Value[i].EnumerateObject())
                                        if (element.GetField(inner.Name) is var f && f != null && typeof(Object).IsAssignableFrom(f.FieldType))
                                            f.SetValue(items[i], ViewReference(root.transform, inner.Value.GetString(), f.FieldType));
                            continue;
                        }
                        if (value.Value.ValueKind == JsonValueKind.String)
                        {
                            field.SetValue(pair.Key, ViewReference(root.transform, value.Value.GetString(), element));
                            continue;
                        }
                        var list = new List<Object>();
                        foreach (var path in value.Value.EnumerateArray()) list.Add(ViewReference(root.transform, path.GetString(), element));
                        var entries = type.IsArray ? Array.CreateInstance(element, list.Count) : (IList)Activator.CreateInstance(type);
                        for (int i = 0; i < list.Count; i++)
                            if (type.IsArray) entries[i] = list[i]; else entries.Add(list[i]);
                        field.SetValue(pair.Key, entries);
                    }
                foreach (var pair in components) FillPlaceholderFields(pair.Key);
                return root;
            }
        }

        static GameObject ViewObject(JsonElement json, Transform parent, string name, List<KeyValuePair<Component, JsonElement>> components)
        {
            var go = new GameObject(json.TryGetProperty("name", out var n) ? n.GetString() : name,
                !json.TryGetProperty("active", out var active) || active.GetBoolean(), typeof(Transform));
            go.m_Placeholder = true;
            if (parent == null)
            {
                RemoveRoot(go.transform);
                go.m_Asset = true;
            }
            else go.transform.SetParentRaw(parent);
            if (json.TryGetProperty("layer", out var layer)) go.layer = layer.GetInt32();
            if (json.TryGetProperty("position", out var position)) go.transform.localPosition = JsonUtility.FromJson<Vector3>(position.GetRawText());
            if (json.TryGetProperty("components", out var list))
                foreach (var c in list.EnumerateObject())
                {
                    var component = go.AddComponentInactive(FindType(c.Name) ?? throw new TypeLoadException("No class " + c.Name + " for the view " + name));
                    JsonUtility.FromJsonOverwrite(c.Value.GetRawText(), component);
                    components.Add(new KeyValuePair<Component, JsonElement>(component, c.Value.Clone()));
                }
            if (json.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) ViewObject(child, go.transform, name, components);
            return go;
        }

        /// <summary>The object at path from the view's root, as the type that a field holds.</summary>
        static Object ViewReference(Transform root, string path, Type type)
        {
            var t = root;
            foreach (var part in path.Split('/'))
            {
                int hash = part.LastIndexOf('#');
                int n = hash < 0 ? 1 : int.Parse(part.Substring(hash + 1));
                var name = hash < 0 ? part : part.Substring(0, hash);
                t = t.m_Children.FindAll(c => c.name == name) is var named && n <= named.Count ? named[n - 1]
                    : throw new FormatException("No " + path + " in the view " + root.name);
            }
            if (type == typeof(GameObject)) return t.gameObject;
            return typeof(Transform).IsAssignableFrom(type) ? t : t.gameObject.GetComponent(type);
        }
    }
}
