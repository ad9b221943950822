using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    public partial class ClientCourtyard
    {
        /// <summary>
        /// The planted fields that are not ripe yet, which a fertilizer can speed up.
        /// </summary>
        public uint GetCanFieldCount()
        {
            int now = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            uint count = 0;
            foreach (HomeFieldInfo field in m_Fields.m_listField)
            {
                if (field.m_nSeedID != 0 && field.m_nMatureTime > now)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
