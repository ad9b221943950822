namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared. Makes the sign the current one.
    /// </summary>
    public class GameMsg_C2S_StarSign_Switch : GameMsgBase
    {
        public uint m_nStarSignID;

        public GameMsg_C2S_StarSign_Switch() : base(GameMsgType.MSG_C2S_StarSign_Switch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nStarSignID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nStarSignID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_StarSign_Switch();
        }
    }
}
