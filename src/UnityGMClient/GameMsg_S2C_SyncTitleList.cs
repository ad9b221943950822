namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's titles, sent at login and after each change (such
    /// as wearing one); its fields travel in the order declared, the list after its ushort count.
    /// </summary>
    public class GameMsg_S2C_SyncTitleList : GameMsgBase
    {
        public List<TitleData> m_listTitle = new List<TitleData>();

        public GameMsg_S2C_SyncTitleList() : base(GameMsgType.MSG_S2C_SyncTitleList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listTitle.Count);
            foreach (TitleData title in m_listTitle)
            {
                title.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listTitle.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                TitleData title = new TitleData();
                title.doDecode(DataIn);
                m_listTitle.Add(title);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncTitleList();
        }
    }
}
