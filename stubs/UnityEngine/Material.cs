// Stand-in for the Unity engine's Material: a shader and the values set on it, kept; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        /// <summary>A renderer's own copy, made by Renderer.material.</summary>
        internal bool m_Instance;

        internal Material() { }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.m_Values) m_Values[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        public Texture mainTexture
        {
            get { return Get<Texture>("_MainTex"); }
            set { m_Values["_MainTex"] = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get<Vector2>("_MainTex_ST.offset"); }
            set { m_Values["_MainTex_ST.offset"] = value; }
        }

        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }

        T Get<T>(string name) { return m_Values.TryGetValue(name, out var v) && v is T t ? t : default(T); }
    }
}
