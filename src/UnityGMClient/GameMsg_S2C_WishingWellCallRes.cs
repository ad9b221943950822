namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WishingWellCallRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nPoolID;
        public WishingWellRecord m_Record = new WishingWellRecord();
        public List<RewardItemElem> m_listItems = new List<RewardItemElem>();

        public GameMsg_S2C_WishingWellCallRes() : base(GameMsgType.MSG_S2C_WishingWellCallRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nPoolID);
            m_Record.doEncode(DataOut);
            DataOut.PutUShort((ushort)m_listItems.Count);
            foreach (RewardItemElem item in m_listItems)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nPoolID = DataIn.GetUInt();
            m_Record.doDecode(DataIn);
            m_listItems.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listItems.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WishingWellCallRes();
        }
    }
}
