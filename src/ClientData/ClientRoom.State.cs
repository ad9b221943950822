using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// What the room windows read of the room beyond its players: the guide dance being played,
    /// whether the dance may be left halfway, the star boss's reward, flight, and the buttons of
    /// the quick menus.
    /// </summary>
    public partial class ClientRoom
    {
        /// <summary>
        /// Broadcast when a card, motion or track of a quick list is chosen, so that the others
        /// let their choice go.
        /// </summary>
        public const string TrackChooseHandle = "TrackChooseHandle";

        /// <summary>Whether the dance under way may be left before its end.</summary>
        public bool CanQuitHalfwayInDance = true;

        /// <summary>The times the star boss of the room multiplies the reward by.</summary>
        public uint CurBossRewardRatio = 1;

        /// <summary>The guide dance the novice plays; All when none is.</summary>
        public Dance.eDanceGameMode DanceGuideMode_New = Dance.eDanceGameMode.All;

        /// <summary>Whether the novice's first room is under way, when no task tip shows.</summary>
        public bool IsNewGuid;

        /// <summary>
        /// Whether the room lets its players fly together: the open scenes of the world tour,
        /// the dance group's room and the party rooms.
        /// </summary>
        public bool IsCanFlightInRoom
        {
            get
            {
                switch (m_CurrRoomInfo.roomType)
                {
                    case CreateRoomType.Japan:
                    case CreateRoomType.Hawaii:
                    case CreateRoomType.DanceGroupRoom:
                    case CreateRoomType.Birthday:
                    case CreateRoomType.WeddingDay:
                        return m_CurrRoomInfo.isInRoom;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The buttons of the menu around a player of the room, in their order; Track only while
        /// tracking is open.
        /// </summary>
        public List<QuickActionType> GetQuickOperationList()
        {
            List<QuickActionType> list = new List<QuickActionType>();
            for (QuickActionType i = QuickActionType.Personal; i < QuickActionType.Max; i++)
            {
                if (i == QuickActionType.Track && !GameDefine.IsTrackOpen)
                {
                    continue;
                }
                list.Add(i);
            }
            return list;
        }

        /// <summary>
        /// The systems the room's quick-enter menu leads to, in their order.
        /// </summary>
        public List<HandleType> GetRoomQuickEnterList()
        {
            List<HandleType> list = new List<HandleType>();
            for (HandleType type = HandleType.WishingWell; type < HandleType.Max; type++)
            {
                list.Add(type);
            }
            return list;
        }
    }
}
