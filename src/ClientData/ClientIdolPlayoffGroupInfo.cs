using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// A group in the playoff bracket, with the furthest stage it reached.
    /// </summary>
    public class ClientIdolPlayoffGroupInfo
    {
        public uint groupId;
        public string groupName = "";
        public bool isCustomLogo;
        public EIdolBattleStage stage;
    }
}
