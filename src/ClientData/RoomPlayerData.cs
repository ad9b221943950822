using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// A player in a room: who it is, how it looks and moves, where it stands and its state in
    /// the room.
    /// </summary>
    public class RoomPlayerData
    {
        public uint roleId;
        public string roleName = "";
        public Sex_Type sextype;
        public uint modelIndex;
        public List<uint> equipIdList = new List<uint>();
        public ushort FrameID;
        public ushort vipLevel;
        public bool isHideVip;
        public string danceGroupName = "";

        public int rolePos;
        public bool isHost;
        public bool isSitDown;
        public RoomRoleMoveType moveType;
        public RoomBabyInfo roomBaby;
        public bool IsBabyView;

        public object Clone()
        {
            RoomPlayerData data = (RoomPlayerData)MemberwiseClone();
            data.equipIdList = new List<uint>(equipIdList);
            return data;
        }
    }
}
