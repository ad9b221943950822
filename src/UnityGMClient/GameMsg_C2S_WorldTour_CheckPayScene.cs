namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: may the player enter this paid scene now; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_CheckPayScene : GameMsgBase
    {
        public uint m_nSceneID;

        public GameMsg_C2S_WorldTour_CheckPayScene() : base(GameMsgType.MSG_C2S_WorldTour_CheckPayScene)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSceneID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSceneID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_CheckPayScene();
        }
    }
}
