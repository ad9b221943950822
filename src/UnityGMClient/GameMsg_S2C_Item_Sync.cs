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
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                Item item1 = new Item();
                item1.doDecode(DataIn);
                m_listItems.Add(item1);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Item_Sync();
        }
    }
}
