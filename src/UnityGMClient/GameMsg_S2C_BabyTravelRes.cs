namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyTravelRes : GameMsgBase
    {
        public uint code;
        public uint babyId;
        public uint energy;

        public GameMsg_S2C_BabyTravelRes() : base(GameMsgType.MSG_S2C_BabyTravelRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(code);
            DataOut.PutUInt(babyId);
            DataOut.PutUInt(energy);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            code = DataIn.GetUInt();
            babyId = DataIn.GetUInt();
            energy = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyTravelRes();
        }
    }
}
