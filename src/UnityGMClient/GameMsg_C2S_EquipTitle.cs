namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the player wears a title (0 takes the worn one off); the server answers with the
    /// title list.
    /// </summary>
    public class GameMsg_C2S_EquipTitle : GameMsgBase
    {
        public ushort m_nTitleID;

        public GameMsg_C2S_EquipTitle() : base(GameMsgType.MSG_C2S_EquipTitle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nTitleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTitleID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_EquipTitle();
        }
    }
}
