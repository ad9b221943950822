using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The stars of the song chosen on the room settings window: one star shows for each star
    /// of the song at the chosen level.
    /// </summary>
    public class MusicStarCtrl : MonoBehaviour
    {
        public static MusicStarCtrl Instance { get; private set; }

        [SerializeField] GameObject[] m_Stars = new GameObject[0];

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void SetStarCount(int count)
        {
            for (int i = 0; i < m_Stars.Length; i++)
            {
                if (m_Stars[i] != null)
                {
                    m_Stars[i].SetActive(i < count);
                }
            }
        }
    }
}
