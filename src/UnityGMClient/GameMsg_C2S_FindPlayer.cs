namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_FindPlayer : GameMsgBase
    {
        public FindPlayerCondition m_FindPlayerCondition = new FindPlayerCondition();

        public GameMsg_C2S_FindPlayer() : base(GameMsgType.MSG_C2S_FindPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_FindPlayerCondition.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FindPlayerCondition = new FindPlayerCondition();
            m_FindPlayerCondition.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_FindPlayer();
        }
    }
}
