using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// What the master apply window shows: an application to the player's house (for its master)
    /// or an invitation to the player; one of the two is set.
    /// </summary>
    public class MasterApplyInfo
    {
        public MasterApply apply;
        public MasterInvite invite;
    }
}
