// Stand-in for the Unity engine's GameObject: a named node of the scene tree that holds
// components. Written from the game's calls; it is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>Stands for art that is not there (EngineLoop.Placeholder).</summary>
        internal bool m_Placeholder;
        /// <summary>A loaded asset, as a prefab is: outside the scene, never active in it.</summary>
        internal bool m_Asset;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true, typeof(Transform)) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool active, Type transformType)
        {
            this.name = name;
            m_ActiveSelf = active;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.AddRoot(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string t) { return tag == t; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        /// <summary>The engine's old name for activeInHierarchy and SetActive.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (var t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_ActiveSelf || t.gameObject.m_Asset) return false;
                return true;
            }
        }

        /// <summary>Active in its own tree: a loaded asset's objects count as active for lookups.</summary>
        internal bool activeInTree
        {
            get
            {
                if (m_Destroyed) return false;
                for (var t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool parentActive = m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy;
            if (!value && parentActive) m_Transform.DeactivateTree();
            m_ActiveSelf = value;
            if (value && parentActive) m_Transform.ActivateTree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the components the type requires first; on a placeholder, fills the new
        /// component's serialized fields before its Awake.</summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var required in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (required != null && FindComponent(required) == null && !required.IsAbstract) AddComponent(required);
            var c = AddComponentInactive(componentType);
            if (m_Placeholder) EngineLoop.FillPlaceholderFields(c);
            if (activeInHierarchy) c.Activate();
            return c;
        }

        internal Component AddComponentInactive(Type componentType)
        {
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
                throw new ArgumentException("AddComponent of a type that is not a concrete component: " + componentType);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>On a placeholder, a concrete component type that it lacks is added (not the
        /// engine's own base classes).</summary>
        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            if (c == null && m_Placeholder && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour)) c = AddComponent(type);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)FindComponent(typeof(T));
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            CollectOwn(typeof(T), list);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            CollectOwn(type, list);
            return list.ToArray();
        }

        internal void CollectOwn<T>(Type type, List<T> into)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        /// <summary>On a placeholder, a concrete component type that none of the tree has is added to it.</summary>
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectChildren(type, includeInactive, list);
            if (list.Count == 0 && m_Placeholder && (includeInactive || activeInTree)) return GetComponent(type);
            return list.Count > 0 ? list[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(typeof(T), includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            CollectInChildren(typeof(T), includeInactive, result);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        /// <summary>On a placeholder, where none of the tree has the type, the one that
        /// GetComponentInChildren adds.</summary>
        void CollectInChildren<T>(Type type, bool includeInactive, List<T> into)
        {
            CollectChildren(type, includeInactive, into);
            if (into.Count == 0 && m_Placeholder && (includeInactive || activeInTree) && GetComponent(type) is T c) into.Add(c);
        }

        internal void CollectChildren<T>(Type type, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !activeInTree) return;
            CollectOwn(type, into);
            for (int i = 0; i < m_Transform.childCount; i++)
                m_Transform.GetChild(i).gameObject.CollectChildren(type, includeInactive, into);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInTree) continue;
                var c = t.gameObject.FindComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            // On a placeholder, a component that its parents lack is its placeholder parent's, or
            // its own (see GetComponent).
            var holder = m_Transform.parent != null && m_Transform.parent.gameObject.m_Placeholder ? m_Transform.parent.gameObject : this;
            return holder.m_Placeholder ? (T)(object)holder.GetComponent(typeof(T)) : default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = m_Transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInTree) t.gameObject.CollectOwn(typeof(T), list);
            return list.ToArray();
        }

        /// <summary>Finds an active object by name, or by a path from a root when the name has '/'.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (var root in EngineLoop.Roots())
            {
                GameObject found = null;
                if (slash < 0) found = FindByName(root, path);
                else if (root.name == path.Substring(0, slash)) found = root.Find(path.Substring(slash + 1))?.gameObject;
                if (found != null && found.activeInHierarchy) return found;
            }
            // A name that a script on a placeholder looks for and the scene lacks is the blank
            // object that its prefab would hold.
            if (slash < 0 && EngineLoop.Running is Component running && running.gameObject.m_Placeholder)
            {
                var top = running.transform;
                while (top.parent != null && top.parent.gameObject.m_Placeholder) top = top.parent;
                return EngineLoop.PlaceholderChild(top, path, typeof(Transform));
            }
            return null;
        }

        static GameObject FindByName(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name) return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
            {
                var found = FindByName(t.GetChild(i), name);
                if (found != null) return found;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var o in EngineLoop.FindObjects(typeof(Transform), false))
            {
                var go = ((Transform)o).gameObject;
                if (go.tag == tag) list.Add(go);
            }
            return list.ToArray();
        }

        /// <summary>Calls the method of that name, with the value or with no argument, on every
        /// script of the object; a message that no script takes is an error, as in the engine.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                if (EngineLoop.Method(c.GetType(), methodName, 1) != null) EngineLoop.Call(c, methodName, value);
                else if (EngineLoop.Method(c.GetType(), methodName, 0) != null) EngineLoop.Call(c, methodName);
                else continue;
                received = true;
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            m_Transform.DestroyTree();
        }
    }
}
