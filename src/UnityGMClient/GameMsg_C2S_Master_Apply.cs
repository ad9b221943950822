namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: apply to join the master's house m_nMasterID; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Master_Apply : GameMsgBase
    {
        public uint m_nMasterID;

        public GameMsg_C2S_Master_Apply() : base(GameMsgType.MSG_C2S_Master_Apply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMasterID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMasterID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Master_Apply();
        }
    }
}
