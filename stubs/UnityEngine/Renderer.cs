// Stand-in for the Unity engine's Renderer: the materials and flags set on a drawn object, kept;
// nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; }
        }

        /// <summary>The renderer's own copy of its first material, made on first use, as the engine does.</summary>
        public Material material
        {
            get
            {
                var m = materials;
                return m.Length > 0 ? m[0] : null;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    if (m_Materials[i] != null && !m_Materials[i].m_Instance)
                        m_Materials[i] = new Material(m_Materials[i]) { m_Instance = true, name = m_Materials[i].name + " (Instance)" };
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        internal override void CopyEngineState(Component source)
        {
            var r = (Renderer)source;
            m_Enabled = r.m_Enabled;
            sortingOrder = r.sortingOrder;
            m_Materials = (Material[])r.m_Materials.Clone();
        }
    }
}
