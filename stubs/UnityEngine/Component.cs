// Stand-in for the Unity engine's Component: a part attached to a GameObject. Written from the
// game's calls; it is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }

        public bool TryGetComponent<T>(out T component) { return m_GameObject.TryGetComponent(out component); }

        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

        public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }

        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { m_GameObject.GetComponentsInChildren(includeInactive, result); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }

        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

        /// <summary>Called when the object becomes active in the hierarchy: Awake once, then the
        /// enable message where the component has one.</summary>
        internal virtual void Activate()
        {
            if (m_Awoken) return;
            m_Awoken = true;
            EngineLoop.Send(this, "Awake");
        }

        internal virtual void Deactivate() { }

        /// <summary>Copies the engine-held state of a component of the same type, for Instantiate.</summary>
        internal virtual void CopyEngineState(Component source) { }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (this is Transform) throw new InvalidOperationException("Destroying the transform component is not permitted.");
            if (m_GameObject.activeInHierarchy) Deactivate();
            if (m_Awoken) EngineLoop.Send(this, "OnDestroy");
            m_Destroyed = true;
            m_GameObject.m_Components.Remove(this);
            EngineLoop.Forget(this);
        }
    }
}
