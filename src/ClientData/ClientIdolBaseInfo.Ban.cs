using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// Whether the role is banned from the idol compete.
    /// </summary>
    public partial class ClientIdolBaseInfo
    {
        /// <summary>The server time a compete ban ends; 0 for none.</summary>
        public int banEndTime;

        /// <summary>Whether the role is banned from competing, and for how many seconds more.</summary>
        public bool IsBan(out int banTime)
        {
            banTime = banEndTime - CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            if (banTime <= 0)
            {
                banTime = 0;
                return false;
            }
            return true;
        }
    }
}
