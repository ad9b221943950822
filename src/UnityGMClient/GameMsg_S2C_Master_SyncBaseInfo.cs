namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's own master data outside a house: the city they set, the invitations waiting on them and the gift mails not yet taken; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Master_SyncBaseInfo : GameMsgBase
    {
        public uint m_nCity;
        public List<MasterInvite> m_listInvite = new List<MasterInvite>();
        public ushort m_nGiftMailCount;

        public GameMsg_S2C_Master_SyncBaseInfo() : base(GameMsgType.MSG_S2C_Master_SyncBaseInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCity);
            DataOut.PutUShort((ushort)m_listInvite.Count);
            foreach (MasterInvite item in m_listInvite)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort(m_nGiftMailCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCity = DataIn.GetUInt();
            m_listInvite.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                MasterInvite item = new MasterInvite();
                item.doDecode(DataIn);
                m_listInvite.Add(item);
            }
            m_nGiftMailCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Master_SyncBaseInfo();
        }
    }
}
