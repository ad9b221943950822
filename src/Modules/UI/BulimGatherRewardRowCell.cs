using ClientData;
using System.Collections.Generic;

namespace Modules.UI
{
    /// <summary>
    /// One row of the challenge gather window's reward preview: the ranking it is for and the
    /// items it gives.
    /// </summary>
    public class BulimGatherRewardRowCell
    {
        public string Ranking;
        public List<ClientItemData> Rewards;
    }
}
