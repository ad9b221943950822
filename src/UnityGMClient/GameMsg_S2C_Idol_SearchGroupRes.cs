namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: whether the group asked
    /// for was found, and the group with its members.
    /// </summary>
    public class GameMsg_S2C_Idol_SearchGroupRes : GameMsgBase
    {
        public bool m_bFind;
        public IdolGroupListInfo m_group = new IdolGroupListInfo();

        public GameMsg_S2C_Idol_SearchGroupRes() : base(GameMsgType.MSG_S2C_Idol_SearchGroupRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bFind);
            m_group.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bFind = DataIn.GetBool();
            m_group = new IdolGroupListInfo();
            m_group.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_SearchGroupRes();
        }
    }
}
