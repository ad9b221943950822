// Stand-in for the Unity engine's AudioSource: it keeps the clip and settings and knows whether it
// would still be playing (for the clip's length, or until stopped when it loops); no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_Start;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool mute { get; set; }

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (clip == null || (!loop && time >= clip.length)) m_Playing = false;
                return m_Playing;
            }
        }

        /// <summary>The play position in seconds.</summary>
        public float time
        {
            get { return m_Playing ? Time.time - m_Start : 0f; }
            set { m_Start = Time.time - value; }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_Start = Time.time;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause() { m_Paused = true; }

        /// <summary>Plays a clip over the current one: nothing to keep, as no sound is made.</summary>
        public void PlayOneShot(AudioClip clip) { }

    }
}
