// Stand-in for the Unity engine's ParticleSystem: it keeps whether it plays; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public float startSpeed { get; set; } = 5f;

        public float startSize { get; set; } = 1f;

        public float startLifetime { get; set; } = 5f;

        public float gravityModifier { get; set; }

        public void Play() { m_Playing = true; }

        public void Stop() { m_Playing = false; }

        public void Clear() { }
    }
}
