namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the battle histories of these groups at a compete stage; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_SearchBattleGroup : GameMsgBase
    {
        public List<uint> m_listGroupID = new List<uint>();
        public byte m_nStage;

        public GameMsg_C2S_Idol_SearchBattleGroup() : base(GameMsgType.MSG_C2S_Idol_SearchBattleGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listGroupID.Count);
            for (int i = 0; i < m_listGroupID.Count; ++i)
            {
                DataOut.PutUInt(m_listGroupID[i]);
            }
            DataOut.PutByte(m_nStage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listGroupID.Clear();
            ushort groupidCount = DataIn.GetUShort();
            for (int i = 0; i < groupidCount; ++i)
            {
                m_listGroupID.Add(DataIn.GetUInt());
            }
            m_nStage = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_SearchBattleGroup();
        }
    }
}
