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
        /// <summary>Where the player is in the dance's round: waiting, ready, dancing.</summary>
        public RoleRoomState roleState;
        /// <summary>The player's team in a team dance, such as the couple dance's red or blue side.</summary>
        public ERoomTeamColor TeamColor;
        /// <summary>Whether the player bathes in the dance group room's hot spring.</summary>
        public bool IsInHotSpring;
        /// <summary>The skills of the player's spirit in use, such as its form or its mount.</summary>
        public List<eSpiritSkillType> useSpriteSkills = new List<eSpiritSkillType>();

        public bool IsFlight
        {
            get { return moveType == RoomRoleMoveType.Flight || moveType == RoomRoleMoveType.DriveFlight || moveType == RoomRoleMoveType.SpriteFlight; }
        }

        public bool IsUseSpriteSkill(eSpiritSkillType type)
        {
            return useSpriteSkills.Contains(type);
        }

        public object Clone()
        {
            RoomPlayerData data = (RoomPlayerData)MemberwiseClone();
            data.equipIdList = new List<uint>(equipIdList);
            data.useSpriteSkills = new List<eSpiritSkillType>(useSpriteSkills);
            return data;
        }
    }
}
