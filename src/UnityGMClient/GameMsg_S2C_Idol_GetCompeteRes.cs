namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: 0 or the refusal's code,
    /// the compete's step (IdolCompeteType), whether the role's group takes part and may dance
    /// (else why not), the playoff matches danced, the compete's ranking and the playoff bracket's
    /// groups with the stage each reached.
    /// </summary>
    public class GameMsg_S2C_Idol_GetCompeteRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public byte m_nCompeteType;
        public bool m_bJoin;
        public bool m_bCanCompete;
        public string m_strCantCompeteHint = "";
        public uint m_nPlayoffCount;
        public List<IdolBattleGroupInfo> m_listRank = new List<IdolBattleGroupInfo>();
        public List<IdolBattleGroupInfo> m_listPlayoffGroup = new List<IdolBattleGroupInfo>();
        public List<byte> m_listPlayoffStage = new List<byte>();

        public GameMsg_S2C_Idol_GetCompeteRes() : base(GameMsgType.MSG_S2C_Idol_GetCompeteRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutByte(m_nCompeteType);
            DataOut.PutBool(m_bJoin);
            DataOut.PutBool(m_bCanCompete);
            DataOut.PutString(m_strCantCompeteHint);
            DataOut.PutUInt(m_nPlayoffCount);
            DataOut.PutUShort((ushort)m_listRank.Count);
            for (int i = 0; i < m_listRank.Count; ++i)
            {
                m_listRank[i].doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_listPlayoffGroup.Count);
            for (int i = 0; i < m_listPlayoffGroup.Count; ++i)
            {
                m_listPlayoffGroup[i].doEncode(DataOut);
                DataOut.PutByte(m_listPlayoffStage[i]);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nCompeteType = DataIn.GetByte();
            m_bJoin = DataIn.GetBool();
            m_bCanCompete = DataIn.GetBool();
            m_strCantCompeteHint = DataIn.GetPerfixString();
            m_nPlayoffCount = DataIn.GetUInt();
            m_listRank.Clear();
            ushort rankCount = DataIn.GetUShort();
            for (int i = 0; i < rankCount; ++i)
            {
                IdolBattleGroupInfo info = new IdolBattleGroupInfo();
                info.doDecode(DataIn);
                m_listRank.Add(info);
            }
            m_listPlayoffGroup.Clear();
            m_listPlayoffStage.Clear();
            ushort playoffCount = DataIn.GetUShort();
            for (int i = 0; i < playoffCount; ++i)
            {
                IdolBattleGroupInfo info = new IdolBattleGroupInfo();
                info.doDecode(DataIn);
                m_listPlayoffGroup.Add(info);
                m_listPlayoffStage.Add(DataIn.GetByte());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_GetCompeteRes();
        }
    }
}
