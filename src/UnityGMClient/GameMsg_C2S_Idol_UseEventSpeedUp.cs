namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: uses a speed-up item on the idol road event under way; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_UseEventSpeedUp : GameMsgBase
    {
        public uint m_nItemID;
        public uint m_nEventID;

        public GameMsg_C2S_Idol_UseEventSpeedUp() : base(GameMsgType.MSG_C2S_Idol_UseEventSpeedUp)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemID);
            DataOut.PutUInt(m_nEventID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            m_nEventID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_UseEventSpeedUp();
        }
    }
}
