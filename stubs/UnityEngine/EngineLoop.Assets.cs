// The stand-in engine's asset loading (host API, not an engine type): the data files under
// assets/ (Application.dataPath) become ScriptableObjects or TextAssets; missing art becomes a
// blank placeholder, which gives the code that uses it the children and components it asks for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        [ThreadStatic] static List<Type> s_Filling;
        /// <summary>How deep the blank components made for fields get fields of their own filled.</summary>
        const int MaxFillDepth = 6;

        /// <summary>Loads assets/&lt;path&gt; (or the one file assets/&lt;path&gt;.&lt;extension&gt;) as the
        /// asked type: a prefab from a view's data file (.prefab, EngineLoop.Views), a ScriptableObject
        /// from a JSON file whose "m_Script" names its class, else a TextAsset; a missing file gives
        /// Placeholder. A second load gives the same object.</summary>
        public static Object LoadAsset(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (type == null) type = typeof(Object);
            path = path.Replace('\\', '/').TrimStart('/');
            var key = path + "|" + type.FullName;
            if (s_Assets.TryGetValue(key, out var cached) && cached) return cached;
            var file = AssetFile(path);
            var asset = file != null ? Read(file, type) : null;
            if (asset == null || !type.IsInstanceOfType(asset)) asset = Placeholder(NameOf(path), PlaceholderType(path, type));
            if (asset != null) s_Assets[key] = asset;
            return asset;
        }

        /// <summary>A blank object of the asked type, named name, standing for art that is not there:
        /// a placeholder GameObject (outside the scene, as a prefab is) for GameObject, a blank
        /// texture, sprite, material, sound... for those; the component on a placeholder object for
        /// a component type; null for TextAsset and ScriptableObject types.</summary>
        public static Object Placeholder(string name, Type type)
        {
            if (type == null || typeof(TextAsset).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name);
                RemoveRoot(go.transform);
                go.m_Asset = true;
                go.m_Placeholder = true;
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (type.IsAbstract || type == typeof(Object)) return null;
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            if (blank is AudioClip clip) clip.length = ClipLength(name);
            return blank;
        }

        /// <summary>A placeholder sound's length in seconds: a song's, as its row in the song table
        /// gives it (f_Time, in the row whose f_Resources names the sound), else a plain second.</summary>
        static float ClipLength(string name)
        {
            var table = AssetFile("data/t_music.u");
            if (table != null)
                foreach (var row in JsonDocument.Parse(File.ReadAllBytes(table)).RootElement.GetProperty("Array").EnumerateArray())
                    if (row.TryGetProperty("f_Resources", out var sound) && sound.GetString() == name && row.TryGetProperty("f_Time", out var time)
                        && float.TryParse(time.GetString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds))
                        return seconds;
            return 1f;
        }

        static Type PlaceholderType(string path, Type type)
        {
            if (type != typeof(Object)) return type;
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case "":
                    // the game's asset folders say what an asset without extension is
                    if (path.StartsWith("Audio/")) return typeof(AudioClip);
                    if (path.StartsWith("Image/")) return typeof(Texture2D);
                    return typeof(GameObject);
                case ".prefab": return typeof(GameObject);
                case ".png":
                case ".jpg":
                case ".tga":
                case ".psd": return typeof(Texture2D);
                case ".mat": return typeof(Material);
                case ".wav":
                case ".mp3":
                case ".ogg": return typeof(AudioClip);
                case ".shader": return typeof(Shader);
                default: return null;
            }
        }

        static string NameOf(string path) { return Path.GetFileNameWithoutExtension(path); }

        static string AssetFile(string path)
        {
            var full = Path.Combine(Application.dataPath, path);
            if (File.Exists(full)) return full;
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var found = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            return found.Length == 1 ? found[0] : null;
        }

        static Object Read(string file, Type type)
        {
            if (file.EndsWith(".prefab"))
            {
                var view = ReadView(file);
                return typeof(Component).IsAssignableFrom(type) ? view.GetComponent(type) : view;
            }
            var bytes = File.ReadAllBytes(file);
            var script = typeof(TextAsset).IsAssignableFrom(type) ? null : ScriptName(bytes);
            if (script == null) return new TextAsset(NameOf(file), bytes);
            var soType = type != typeof(Object) && type != typeof(ScriptableObject) && !type.IsAbstract ? type : FindType(script);
            var so = ScriptableObject.Create(soType);
            if (so == null) return null;
            so.name = NameOf(file);
            JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(bytes), so);
            so.Enable();
            return so;
        }

        /// <summary>The class a JSON asset file names in its "m_Script" key, or null.</summary>
        static string ScriptName(byte[] bytes)
        {
            int start = bytes.Length >= 3 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF ? 3 : 0;
            if (bytes.Length <= start || bytes[start] != '{') return null;
            try
            {
                var reader = new Utf8JsonReader(new ReadOnlySpan<byte>(bytes, start, bytes.Length - start));
                if (!reader.Read() || reader.TokenType != JsonTokenType.StartObject) return null;
                while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName)
                {
                    bool isScript = reader.ValueTextEquals("m_Script");
                    if (!reader.Read()) return null;
                    if (isScript) return reader.TokenType == JsonTokenType.String ? reader.GetString() : null;
                    reader.Skip();
                }
            }
            catch (JsonException)
            {
            }
            return null;
        }

        /// <summary>A class by its name as the code names it (with its namespace), in any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_Types.TryGetValue(name, out var found)) return found;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = assembly.GetType(name);
                if (found != null) break;
            }
            s_Types[name] = found;
            return found;
        }

        /// <summary>Gives a component added to a placeholder object what its prefab would have held:
        /// its null serialized fields of a concrete component or GameObject type get blank placeholder
        /// children named after the field; strings are empty, not null; an array or a list of
        /// components, GameObjects or serializable classes holds a blank entry for each slot that the
        /// code reads by a fixed index (FixedSlots; at least one), as a prefab's array or list holds
        /// its entries (of other types, none), and a serializable class's own fields
        /// are filled the same way. A type that is being filled already, or a chain deeper than
        /// MaxFillDepth, is not filled again: a field of a component type that is being filled gets
        /// the nearest such owner.</summary>
        internal static void FillPlaceholderFields(Component c)
        {
            FillFields(c, c.transform);
        }

        static void FillFields(object target, Transform parent)
        {
            var filling = s_Filling ?? (s_Filling = new List<Type>());
            if (filling.Contains(target.GetType()) || filling.Count >= MaxFillDepth) return;
            filling.Add(target.GetType());
            try
            {
                foreach (var f in JsonUtility.SerializedFields(target.GetType()))
                {
                    var current = f.GetValue(target);
                    if (current != null && !(current is System.Collections.IList l && l.Count == 0 && !f.FieldType.IsArray)) continue;
                    var t = f.FieldType;
                    object value;
                    if (t == typeof(string)) value = string.Empty;
                    else if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                        var entries = new List<object>();
                        int count = typeof(Object).IsAssignableFrom(e) || (e.IsSerializable && e.IsClass && e != typeof(string)) ? FixedSlots(f) : 0;
                        for (object entry; entries.Count < count && (entry = Blank(e, parent, f.Name, filling)) != null;)
                            entries.Add(entry);
                        var list = t.IsArray ? Array.CreateInstance(e, entries.Count) : (System.Collections.IList)Activator.CreateInstance(t);
                        for (int i = 0; i < entries.Count; i++)
                            if (t.IsArray) list[i] = entries[i]; else list.Add(entries[i]);
                        value = list;
                    }
                    else value = Blank(t, parent, f.Name, filling);
                    if (value != null) f.SetValue(target, value);
                }
            }
            finally
            {
                filling.Remove(target.GetType());
            }
        }

        /// <summary>A blank value of type t for a serialized field named name, or null for a type
        /// that gets none (values, strings, abstract types, a component type being filled).</summary>
        static object Blank(Type t, Transform parent, string name, List<Type> filling)
        {
            if (t == typeof(GameObject)) return PlaceholderChild(parent, name, typeof(Transform));
            if (typeof(Transform).IsAssignableFrom(t) && !t.IsAbstract) return PlaceholderChild(parent, name, t).transform;
            if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !filling.Contains(t))
                return PlaceholderChild(parent, name, typeof(Transform)).AddComponent(t);
            // a part's field of the type being filled above it is that owner, as a part of a prefab
            // holds its window
            if (typeof(Component).IsAssignableFrom(t) && filling.Exists(t.IsAssignableFrom))
                return Array.Find(parent.gameObject.GetComponentsInParent<Component>(true), t.IsInstanceOfType);
            if (typeof(Object).IsAssignableFrom(t) || t.IsValueType || t.IsAbstract || t == typeof(string) || t.IsArray || t.IsInterface) return null;
            var value = Activator.CreateInstance(t, true);
            if (t.IsSerializable && !t.IsGenericType) FillFields(value, parent);
            return value;
        }

        /// <summary>A blank placeholder child of parent, as Transform.Find makes on a placeholder.</summary>
        internal static GameObject PlaceholderChild(Transform parent, string name, Type transformType)
        {
            var go = new GameObject(name, true, transformType);
            go.m_Placeholder = true;
            go.transform.SetParentRaw(parent);
            return go;
        }
    }
}
