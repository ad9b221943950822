using UnityEngine;

namespace ClientData
{
    /// <summary>
    /// The picture quality that the player picks in the settings window (0 to 3), kept on this
    /// device in PlayerPrefs. Initial, at the start, reads the saved choice.
    /// </summary>
    public class ClientQuality
    {
        private const string Key_Quality = "Setting_Quality";
        private const int DefaultQuality = 2;

        private static ClientQuality m_Instance = new ClientQuality();
        private int m_nQuality = DefaultQuality;

        public static ClientQuality instance
        {
            get { return m_Instance; }
        }

        public void Initial()
        {
            m_nQuality = PlayerPrefs.GetInt(Key_Quality, DefaultQuality);
        }

        public int GetQuality()
        {
            return m_nQuality;
        }

        public void SetQuality(int quality)
        {
            m_nQuality = quality;
            PlayerPrefs.SetInt(Key_Quality, quality);
            PlayerPrefs.Save();
        }
    }
}
