namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: a furniture recipe made count times in the workshop.
    /// </summary>
    public class GameMsg_C2S_HomeSynthesize : GameMsgBase
    {
        public uint m_nFormulaID;
        public ushort m_nCount;

        public GameMsg_C2S_HomeSynthesize() : base(GameMsgType.MSG_C2S_HomeSynthesize)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFormulaID);
            DataOut.PutUShort(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFormulaID = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_HomeSynthesize();
        }
    }
}
