namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: worships a member of the champion group; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_Worship : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_C2S_Idol_Worship() : base(GameMsgType.MSG_C2S_Idol_Worship)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_Worship();
        }
    }
}
