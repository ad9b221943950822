// Stand-in for the Unity engine's Transform: the node of the scene tree, its parent and ordered
// children. Written from the game's calls; it is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        protected Transform() { }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            // A placeholder has the children that are asked of it, as Find makes them.
            while (index >= m_Children.Count && gameObject.m_Placeholder) EngineLoop.PlaceholderChild(this, m_Children.Count.ToString(), typeof(Transform));
            return m_Children[index];
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public virtual void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            for (var t = p; t != null; t = t.m_Parent)
                if (t == this) throw new InvalidOperationException("A transform cannot be parented to its own child.");
            bool wasActive = gameObject.activeInHierarchy;
            SetParentSpace(p, worldPositionStays);
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive) DeactivateTree();
            if (!wasActive && isActive) ActivateTree();
        }

        internal void SetParentRaw(Transform p)
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EngineLoop.RemoveRoot(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else EngineLoop.AddRoot(this);
        }

        /// <summary>Finds a descendant by a path of child names separated by '/'. Under a placeholder
        /// the children that are not there are made, blank.</summary>
        public Transform Find(string n)
        {
            if (n == null) return null;
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.m_Children)
                    if (c.name == part) { next = c; break; }
                if (next == null && t.gameObject.m_Placeholder) next = EngineLoop.PlaceholderChild(t, part, typeof(Transform)).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.m_Parent)
                if (t == p) return true;
            return false;
        }

        public int GetSiblingIndex()
        {
            return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : EngineLoop.RootIndex(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) return;
            var list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void DetachChildren()
        {
            foreach (var c in m_Children.ToArray()) c.SetParent(null);
        }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        /// <summary>Runs Awake and OnEnable down the part of the tree that is now active.</summary>
        internal void ActivateTree()
        {
            var go = gameObject;
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (!c.m_Destroyed && go.activeInHierarchy) c.Activate();
            foreach (var child in m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) child.ActivateTree();
        }

        /// <summary>Runs OnDisable down the part of the tree that was active, and stops its coroutines.</summary>
        internal void DeactivateTree()
        {
            foreach (var c in gameObject.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                c.Deactivate();
                EngineLoop.StopCoroutines(c);
            }
            foreach (var child in m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) child.DeactivateTree();
        }

        internal void DestroyTree()
        {
            if (gameObject.m_Destroyed) return;
            if (gameObject.activeInHierarchy) DeactivateTree();
            MarkDestroyed();
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EngineLoop.RemoveRoot(this);
        }

        void MarkDestroyed()
        {
            // every component's OnDestroy still finds the object whole (its transform among them)
            var components = gameObject.m_Components.ToArray();
            foreach (var c in components)
                if (c.m_Awoken) EngineLoop.Send(c, "OnDestroy");
            foreach (var c in components)
            {
                c.m_Destroyed = true;
                EngineLoop.Forget(c);
            }
            foreach (var child in m_Children.ToArray()) child.MarkDestroyed();
            gameObject.m_Destroyed = true;
        }
    }
}
