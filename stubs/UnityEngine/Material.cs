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

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            foreach (var p in source.m_Values) m_Values[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; } = 2000;

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get<Vector2>("_MainTex_ST.offset"); }
            set { m_Values["_MainTex_ST.offset"] = value; }
        }

        public bool HasProperty(string name) { return m_Values.ContainsKey(name); }

        public void SetTexture(string name, Texture value) { m_Values[name] = value; }

        public Texture GetTexture(string name) { return Get<Texture>(name); }

        public void SetFloat(string name, float value) { m_Values[name] = value; }

        public float GetFloat(string name) { return Get<float>(name); }

        public void SetInt(string name, int value) { m_Values[name] = value; }

        public int GetInt(string name) { return Get<int>(name); }

        T Get<T>(string name) { return m_Values.TryGetValue(name, out var v) && v is T t ? t : default(T); }
    }
}
