namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: 0 or the refusal's
    /// code, and the group made.
    /// </summary>
    public class GameMsg_S2C_Idol_CreateGroupRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public IdolGroupListInfo m_group = new IdolGroupListInfo();

        public GameMsg_S2C_Idol_CreateGroupRes() : base(GameMsgType.MSG_S2C_Idol_CreateGroupRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_group.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_group = new IdolGroupListInfo();
            m_group.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_CreateGroupRes();
        }
    }
}
