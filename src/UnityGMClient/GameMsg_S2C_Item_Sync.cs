namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Item_Sync : GameMsgBase
    {
        public List<Item> m_listItems = new List<Item>();

        public GameMsg_S2C_Item_Sync() : base(GameMsgType.MSG_S2C_Item_Sync)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listItems.Count);
            foreach (Item item in m_listItems)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listItems.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                Item info = new Item();
                info.doDecode(DataIn);
                m_listItems.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Item_Sync();
        }
    }
}
