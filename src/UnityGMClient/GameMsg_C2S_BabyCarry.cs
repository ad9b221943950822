namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyCarry : GameMsgBase
    {
        public uint m_nBabyID;
        public bool m_bCarry;

        public GameMsg_C2S_BabyCarry() : base(GameMsgType.MSG_C2S_BabyCarry)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutBool(m_bCarry);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            m_bCarry = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyCarry();
        }
    }
}
