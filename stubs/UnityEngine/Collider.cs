// Stand-in for the Unity engine's Collider: a shape that catches clicks and hits; it keeps its flags.
namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }

        internal override void CopyEngineState(Component source)
        {
            m_Enabled = ((Collider)source).m_Enabled;
            isTrigger = ((Collider)source).isTrigger;
        }
    }
}
