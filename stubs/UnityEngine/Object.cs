// Stand-in for the Unity engine's UnityEngine.Object: the base of every engine object. Written
// from the game's calls; it is not the engine. A destroyed object compares equal to null, as in
// the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal bool m_Destroyed;
        readonly int m_InstanceId = ++s_NextId;
        string m_Name = string.Empty;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? string.Empty; }
        }

        public int GetInstanceID() { return m_InstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return this == other as Object; }

        public override int GetHashCode() { return m_InstanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target) { EngineLoop.KeepOnLoad(target); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var o in EngineLoop.FindObjects(typeof(T), false)) return (T)o;
            return null;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in EngineLoop.FindObjects(type, false)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in EngineLoop.FindObjects(typeof(T), false)) list.Add((T)o);
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays);
        }

        public static Object Instantiate(Object original) { return Clone(original, null, false); }

        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false); }

        /// <summary>A copy placed at position and rotation (in world space), before its Awake.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, false, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        /// <summary>A copy under parent, placed at position and rotation (in world space).</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place = null)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
            {
                if (!(pair.Key is Component c)) continue;
                ((Component)pair.Value).CopyEngineState(c);
                CopyFields(c, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            place?.Invoke(copy.transform);
            copy.transform.ActivateTree();
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.activeSelf, source.transform.GetType());
            copy.layer = source.layer;
            copy.m_Placeholder = source.m_Placeholder;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.m_Components)
            {
                if (c is Transform) continue;
                var cc = copy.AddComponentInactive(c.GetType());
                map[c] = cc;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                var child = CopyTree(source.transform.GetChild(i).gameObject, map);
                child.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        /// <summary>An asset (not a scene object) is copied field by field.</summary>
        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Copies the fields that the engine serializes (JsonUtility.SerializedFields);
        /// references into the copied tree point into the copy, and serialized lists, arrays and
        /// classes are copies, not shared.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (var f in JsonUtility.SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map, 0));
            to.name = from.name;
        }

        static object Remap(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return !IsNull(o) && map.TryGetValue(o, out var m) ? m : value;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 10) return value;
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly) return value;
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, map, depth + 1));
                return copy;
            }
            var clone = Activator.CreateInstance(type, true);
            foreach (var f in JsonUtility.SerializedFields(type))
                f.SetValue(clone, Remap(f.GetValue(value), map, depth + 1));
            return clone;
        }
    }
}
