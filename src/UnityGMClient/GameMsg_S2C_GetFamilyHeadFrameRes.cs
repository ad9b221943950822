namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a family head frame claimed (m_nMsgCode 0: claimed); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetFamilyHeadFrameRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nItemID;

        public GameMsg_S2C_GetFamilyHeadFrameRes() : base(GameMsgType.MSG_S2C_GetFamilyHeadFrameRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nItemID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nItemID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFamilyHeadFrameRes();
        }
    }
}
