// Stand-in for the Unity engine's DownloadHandler: the body a web request received.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data = new byte[0];

        public byte[] data { get { return m_Data; } }

        public string text { get { return Encoding.UTF8.GetString(m_Data); } }
    }
}
