namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class IdolBattleGroupInfo
    {
        public uint groupId;
        public string groupName = "";
        public bool isCustomLogo;
        public uint totalCharm;
        public uint totalScore;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(groupId);
            DataOut.PutString(groupName);
            DataOut.PutBool(isCustomLogo);
            DataOut.PutUInt(totalCharm);
            DataOut.PutUInt(totalScore);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            groupId = DataIn.GetUInt();
            groupName = DataIn.GetPerfixString();
            isCustomLogo = DataIn.GetBool();
            totalCharm = DataIn.GetUInt();
            totalScore = DataIn.GetUInt();
            return true;
        }
    }
}
