namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PVPTeamInfo
    {
        public byte pvpTpye;
        public bool selfIsLeader;
        public List<uint> listPlayer = new List<uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(pvpTpye);
            DataOut.PutBool(selfIsLeader);
            DataOut.PutUShort((ushort)listPlayer.Count);
            foreach (uint item in listPlayer)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            pvpTpye = DataIn.GetByte();
            selfIsLeader = DataIn.GetBool();
            listPlayer.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                uint item3 = DataIn.GetUInt();
                listPlayer.Add(item3);
            }
            return true;
        }
    }
}
