namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the throne, this week's
    /// champion group (if any) and its members.
    /// </summary>
    public class GameMsg_S2C_Idol_GetThroneChampionInfoRes : GameMsgBase
    {
        public IdolThroneInfo m_info = new IdolThroneInfo();

        public GameMsg_S2C_Idol_GetThroneChampionInfoRes() : base(GameMsgType.MSG_S2C_Idol_GetThroneChampionInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_info.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_info = new IdolThroneInfo();
            m_info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_GetThroneChampionInfoRes();
        }
    }
}
