using System.Collections.Generic;
using Modules.UI;

namespace Room
{
    /// <summary>
    /// 聚仙居: inside the home courtyard's house, which keeps how many of each furniture it holds.
    /// </summary>
    public class CourtyardInternalRoom : RoomBase
    {
        private Dictionary<uint, int> m_TotalFurniture = new Dictionary<uint, int>();

        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_waite_room, UIFlag.ui_world, UIFlag.ui_chat_bubble }; }
        }

        /// <summary>How many of each furniture the house holds, by item id.</summary>
        public Dictionary<uint, int> TotalFurniture
        {
            get { return m_TotalFurniture; }
        }

        public void SetTotalFurniture(uint itemId, int count)
        {
            m_TotalFurniture[itemId] = count;
        }
    }
}
