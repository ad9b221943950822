namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared. Puts star sand into a star.
    /// </summary>
    public class GameMsg_C2S_StarSign_InjectSand : GameMsgBase
    {
        public uint m_nStarID;
        public uint m_nCount;

        public GameMsg_C2S_StarSign_InjectSand() : base(GameMsgType.MSG_C2S_StarSign_InjectSand)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nStarID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nStarID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_StarSign_InjectSand();
        }
    }
}
