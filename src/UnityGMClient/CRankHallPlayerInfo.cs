namespace UnityGMClient
{
    using System.Collections.Generic;

    /// <summary>
    /// A player that the rank hall shows on its platforms: who it is and what it wears, each item
    /// with its colour.
    /// </summary>
    public class CRankHallPlayerInfo
    {
        public BasePlayerInfo m_Info = new BasePlayerInfo();
        public Dictionary<uint, byte> m_ListEquip = new Dictionary<uint, byte>();
    }
}
