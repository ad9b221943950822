namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: an item's new colours.
    /// </summary>
    public class GameMsg_C2S_UpdateItemDiscolor : GameMsgBase
    {
        public long m_nSingleID;
        public ItemDiscolor m_Discolor = new ItemDiscolor();

        public GameMsg_C2S_UpdateItemDiscolor() : base(GameMsgType.MSG_C2S_UpdateItemDiscolor)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nSingleID);
            m_Discolor.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSingleID = DataIn.GetLong();
            m_Discolor = new ItemDiscolor();
            m_Discolor.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UpdateItemDiscolor();
        }
    }
}
