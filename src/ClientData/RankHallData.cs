using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The rank hall's players, by rank type.
    /// </summary>
    public class RankHallData
    {
        public Dictionary<ERankType, List<GeneralItemData>> generalItemDataDic = new Dictionary<ERankType, List<GeneralItemData>>();
    }
}
