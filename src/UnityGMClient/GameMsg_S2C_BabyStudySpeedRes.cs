namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyStudySpeedRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public BabyAbility m_ability = new BabyAbility();

        public GameMsg_S2C_BabyStudySpeedRes() : base(GameMsgType.MSG_S2C_BabyStudySpeedRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_ability.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_ability = new BabyAbility();
            m_ability.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyStudySpeedRes();
        }
    }
}
