namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the role's spirit trainer info (its power and the trainer team it
    /// plays with); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateSpriteRoleInfo : GameMsgBase
    {
        public uint m_nPower;
        public byte m_nTeamID;

        public GameMsg_S2C_UpdateSpriteRoleInfo() : base(GameMsgType.MSG_S2C_UpdateSpriteRoleInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPower);
            DataOut.PutByte(m_nTeamID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPower = DataIn.GetUInt();
            m_nTeamID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateSpriteRoleInfo();
        }
    }
}
