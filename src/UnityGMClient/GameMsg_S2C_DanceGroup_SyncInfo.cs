namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's dance group (id 0 and an empty name when in none),
    /// whether they were put out of it while away, and the group with its members and posts; its
    /// fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceGroup_SyncInfo : GameMsgBase
    {
        public uint m_nGroupID;
        public string m_strGroupName = "";
        public bool m_bKickedOut;
        public DanceGroupInfo m_DanceGroupInfo = new DanceGroupInfo();

        public GameMsg_S2C_DanceGroup_SyncInfo() : base(GameMsgType.MSG_S2C_DanceGroup_SyncInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);
            DataOut.PutString(m_strGroupName);
            DataOut.PutBool(m_bKickedOut);
            m_DanceGroupInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetUInt();
            m_strGroupName = DataIn.GetPerfixString();
            m_bKickedOut = DataIn.GetBool();
            m_DanceGroupInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_SyncInfo();
        }
    }
}
