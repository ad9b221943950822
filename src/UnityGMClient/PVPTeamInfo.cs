namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a casual battle team, its kind (single or double), whether this player
    /// leads it, where it stands (inviting, matching, ...) and its members; its fields travel in
    /// the order declared.
    /// </summary>
    public class PVPTeamInfo
    {
        public EPVPType pvpTpye;
        public bool selfIsLeader;
        public EPVPState state;
        public List<CasualBattlePlayerInfo> listPlayer = new List<CasualBattlePlayerInfo>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)pvpTpye);
            DataOut.PutBool(selfIsLeader);
            DataOut.PutByte((byte)state);
            DataOut.PutUShort((ushort)listPlayer.Count);
            foreach (CasualBattlePlayerInfo item in listPlayer)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            pvpTpye = (EPVPType)DataIn.GetByte();
            selfIsLeader = DataIn.GetBool();
            state = (EPVPState)DataIn.GetByte();
            listPlayer.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CasualBattlePlayerInfo info = new CasualBattlePlayerInfo();
                info.doDecode(DataIn);
                listPlayer.Add(info);
            }
            return true;
        }
    }
}
