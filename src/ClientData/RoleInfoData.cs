using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The own role's state: who it is, its level and currencies, its looks and its profile.
    /// ClientPlayer fills it from the server's role info and keeps it current from the updates.
    /// </summary>
    public class RoleInfoData : CommonPlayerInfo
    {
        public string RoleName = "";
        public uint Exp;
        public CVIPUpdateInfo VIPInfo
        {
            get { return ClientVIP.Singleton.VIPInfo; }
        }

        public uint GoldCount;
        public uint PtCount;
        public uint GemCount;
        public uint HomeCoinCount;
        public uint Apt;

        public uint NameColorItemID;
        public string Birthday = "";
        public string City = "";
    }
}
