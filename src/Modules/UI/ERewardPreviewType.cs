/*
 * Two reward preview kinds: ActivityID, which is 0, and Reward.
 */
using ClientData;

namespace Modules.UI
{
    public enum ERewardPreviewType
    {
        ActivityID,
        Reward
    }
}
