namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: claim a family head frame; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetFamilyHeadFrame : GameMsgBase
    {
        public uint m_nItemID;

        public GameMsg_C2S_GetFamilyHeadFrame() : base(GameMsgType.MSG_C2S_GetFamilyHeadFrame)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetFamilyHeadFrame();
        }
    }
}
