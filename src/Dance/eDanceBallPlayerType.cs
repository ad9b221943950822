/*
 * Who a dance ball player is: self, otherplayer or npc, with self as 0.
 */
namespace Dance
{
    public enum eDanceBallPlayerType
    {
        self,
        otherplayer,
        npc,
    }
}
