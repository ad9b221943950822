namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the group's offering (god, stage, score), the member who gave the
    /// most (role id 0 when no one has yet) and how much, the player's offerings left and bought
    /// today, and whether they already offered at this stage; its fields travel in the order
    /// declared.
    /// </summary>
    public class GameMsg_S2C_God_GetSacrificeInfoRes : GameMsgBase
    {
        public GodSacrificeInfo info = new GodSacrificeInfo();
        public uint m_nFirstRoleId;
        public uint m_nFirstValue;
        public uint m_nCount;
        public uint m_nBuyCount;
        public bool m_bHadFetaCurrStage;

        public GameMsg_S2C_God_GetSacrificeInfoRes() : base(GameMsgType.MSG_S2C_God_GetSacrificeInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            info.doEncode(DataOut);
            DataOut.PutUInt(m_nFirstRoleId);
            DataOut.PutUInt(m_nFirstValue);
            DataOut.PutUInt(m_nCount);
            DataOut.PutUInt(m_nBuyCount);
            DataOut.PutBool(m_bHadFetaCurrStage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            info.doDecode(DataIn);
            m_nFirstRoleId = DataIn.GetUInt();
            m_nFirstValue = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            m_nBuyCount = DataIn.GetUInt();
            m_bHadFetaCurrStage = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_God_GetSacrificeInfoRes();
        }
    }
}
