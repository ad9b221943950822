// Stand-in for the Unity engine's ParticleSystem: it keeps whether it plays; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = true; }

        public void Stop() { m_Playing = false; }

        public void Clear() { }
    }
}
