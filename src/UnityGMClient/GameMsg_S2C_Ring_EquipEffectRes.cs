namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a ring effect worn (m_nMsgCode 0: done); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Ring_EquipEffectRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nEffectID;

        public GameMsg_S2C_Ring_EquipEffectRes() : base(GameMsgType.MSG_S2C_Ring_EquipEffectRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nEffectID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nEffectID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Ring_EquipEffectRes();
        }
    }
}
