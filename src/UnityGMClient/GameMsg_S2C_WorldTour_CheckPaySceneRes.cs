namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 lets the
    /// player into the scene.
    /// </summary>
    public class GameMsg_S2C_WorldTour_CheckPaySceneRes : GameMsgBase
    {
        public uint m_nSceneID;
        public byte m_nResult;

        public GameMsg_S2C_WorldTour_CheckPaySceneRes() : base(GameMsgType.MSG_S2C_WorldTour_CheckPaySceneRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSceneID);
            DataOut.PutByte(m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSceneID = DataIn.GetUInt();
            m_nResult = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_CheckPaySceneRes();
        }
    }
}
