/*
 * Contract for entering a room, either by id with password, role and home flag or as a yacht room,
 * plus the room kinds.
 */
using UnityGMClient;
using Common;
using Device;

namespace Modules.UI
{
    public interface IRoomFun
    {
        void EnterRoom(uint roomId, string pwd, uint roleId, bool isHome);
        void EnterYachtRoom(uint roomid);
    }

    public enum ESelectRoomType
    {
        None,
        Heart,
        Star,
        Yacht,
        DanceBall
    }
}
