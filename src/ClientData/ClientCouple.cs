using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's couple: the couple info the server keeps for the pair, and what follows
    /// from it (the partner's id and name, whether single or married).
    /// </summary>
    public partial class ClientCouple : CSingleton<ClientCouple>, IClentDataProcesser
    {
        public CCoupleInfo CoupleInfo { get; private set; }

        public uint RoleId
        {
            get { return ClientPlayer.Singleton.RoleInfo.RoleID; }
        }

        public uint CoupleId
        {
            get
            {
                uint partnerId;
                return CoupleInfo != null && CoupleInfo.TryGetCoupleId(RoleId, out partnerId) ? partnerId : 0;
            }
        }

        public string CoupleName
        {
            get
            {
                string name;
                return CoupleInfo != null && CoupleInfo.TryGetName(CoupleId, out name) ? name : "";
            }
        }

        public bool Single
        {
            get { return CoupleId == 0; }
        }

        public bool IsMarried
        {
            get { return !Single && CoupleInfo.m_nMarriageDate != 0; }
        }

        public void ClearCouple()
        {
            CoupleInfo = null;
        }

        public void RegisterMessage()
        {
            RegisterActionMessage();
        }

        public void RemoveMessage()
        {
            RemoveActionMessage();
        }

        public void ClearData()
        {
            ClearCouple();
            ClearActions();
        }

        // The couple's actions (ClientCouple.Actions.cs).
        partial void RegisterActionMessage();
        partial void RemoveActionMessage();
        partial void ClearActions();

        public void Update()
        {
        }
    }
}
