namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: buys idol road energy, a number of times; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_BuyEnergy : GameMsgBase
    {
        public byte m_nCount;

        public GameMsg_C2S_Idol_BuyEnergy() : base(GameMsgType.MSG_C2S_Idol_BuyEnergy)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_BuyEnergy();
        }
    }
}
