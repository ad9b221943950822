using UnityGMClient;
using ClientData;
using Device;

namespace Modules.UI
{
    /// <summary>
    /// The fish house actions; the first two take a reward item, FishSend takes a fish id.
    /// </summary>
    public interface IFishHourse
    {
        /// <summary>
        /// 下水
        /// </summary>
        /// <param name="item"></param>
        void FishEnwater(RewardItemElem item);

        /// <summary>
        /// 快速惊喜
        /// </summary>
        void FishReUse(RewardItemElem item);

        /// <summary>
        /// 赠送好友
        /// </summary>
        /// <param name="fishID"></param>
        void FishSend(uint fishID);
    }
}
