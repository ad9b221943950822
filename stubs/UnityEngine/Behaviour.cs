// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled.
// Written from the game's calls; it is not the engine.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                bool live = m_Awoken && !m_Destroyed && gameObject.activeInHierarchy;
                if (!value && live) EngineLoop.Send(this, "OnDisable");
                m_Enabled = value;
                if (value && live) EngineLoop.Send(this, "OnEnable");
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && gameObject.activeInHierarchy; } }

        internal override void Activate()
        {
            base.Activate();
            if (m_Enabled && !m_Destroyed) EngineLoop.Send(this, "OnEnable");
        }

        internal override void Deactivate()
        {
            if (m_Enabled && m_Awoken) EngineLoop.Send(this, "OnDisable");
        }

        internal override void CopyEngineState(Component source) { m_Enabled = ((Behaviour)source).m_Enabled; }
    }
}
