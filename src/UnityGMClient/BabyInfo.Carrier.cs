namespace UnityGMClient
{
    using ClientData;
    using UnityGMClient.Network.Utility;

    public partial class BabyInfo
    {
        /// <summary>
        /// Whether the player carries this baby.
        /// </summary>
        public bool CarriedBySelf
        {
            get { return m_nCarrierID != 0 && m_nCarrierID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID; }
        }
    }
}
