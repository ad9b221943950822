namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CreateHomeDanceRoom : GameMsgBase
    {
        public CreateRoomInfo createRoomInfo = new CreateRoomInfo();

        public GameMsg_C2S_CreateHomeDanceRoom() : base(GameMsgType.MSG_C2S_CreateHomeDanceRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            createRoomInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            createRoomInfo = new CreateRoomInfo();
            createRoomInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CreateHomeDanceRoom();
        }
    }
}
