using System.Collections.Generic;

namespace Modules.UI
{
    /// <summary>
    /// 动作卡列表: the shown cards of the animation card table (f_Show 0) of a kind, for one
    /// player or for two (f_player_count 2).
    /// </summary>
    public static class ActionCardData
    {
        public static List<Item_t_animation_card> GetActionCardListByType(eActionCardType type, eSingleDouble singleDouble)
        {
            return GetCards(type, singleDouble, 0);
        }

        /// <summary>The exclusive mounts of a birthday party (room type 1) or a wedding (2).</summary>
        public static List<Item_t_animation_card> GetActionCardListByExclusiveMount(bool isBirthday, eSingleDouble singleDouble)
        {
            return GetCards(eActionCardType.ExclusiveMount, singleDouble, isBirthday ? (byte)1 : (byte)2);
        }

        private static List<Item_t_animation_card> GetCards(eActionCardType type, eSingleDouble singleDouble, byte roomType)
        {
            List<Item_t_animation_card> list = new List<Item_t_animation_card>();
            bool isDouble = singleDouble == eSingleDouble.eSingleDouble_Double;
            foreach (Item_t_animation_card card in Config_t_animation_card.Singleton.Array)
            {
                if (card.f_type == (byte)type && card.f_Show == 0 && (card.f_player_count == 2) == isDouble
                    && (roomType == 0 || card.f_room_type == roomType))
                {
                    list.Add(card);
                }
            }
            return list;
        }
    }
}
