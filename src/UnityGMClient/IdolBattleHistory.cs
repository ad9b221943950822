namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared: one side of a match, its group's
    /// scores and whether it won.
    /// </summary>
    public class IdolBattleHistory
    {
        public IdolBattleGroupInfo groupInfo = new IdolBattleGroupInfo();
        public bool isWin;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            groupInfo.doEncode(DataOut);
            DataOut.PutBool(isWin);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            groupInfo = new IdolBattleGroupInfo();
            groupInfo.doDecode(DataIn);
            isWin = DataIn.GetBool();
            return true;
        }
    }
}
