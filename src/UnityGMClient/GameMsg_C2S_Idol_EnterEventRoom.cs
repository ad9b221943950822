namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: starts an idol road event (a dance event opens its wait room); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_EnterEventRoom : GameMsgBase
    {
        public uint m_nEventID;

        public GameMsg_C2S_Idol_EnterEventRoom() : base(GameMsgType.MSG_C2S_Idol_EnterEventRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nEventID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nEventID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_EnterEventRoom();
        }
    }
}
