namespace ClientData
{
    /// <summary>
    /// What the item and mall screens share: the mall filters' key comparers, a head frame's
    /// icon and an item's gain path text.
    /// </summary>
    public static class ItemCommonDef
    {
        public static readonly MallFilterRecommendEnumComparer MallFilterRecommendEnumComparer = new MallFilterRecommendEnumComparer();
        public static readonly MallFilterClothEnumComparer MallFilterClothEnumComparer = new MallFilterClothEnumComparer();
        public static readonly MallFilterJewelryEnumComparer MallFilterJewelryEnumComparer = new MallFilterJewelryEnumComparer();
        public static readonly MallFilterPropsEnumComparer MallFilterPropsEnumComparer = new MallFilterPropsEnumComparer();
        public static readonly MallFilterEquipEnumComparer MallFilterEquipEnumComparer = new MallFilterEquipEnumComparer();
        public static readonly MallFilterNotForMaleEnumComparer MallFilterNotForMaleEnumComparer = new MallFilterNotForMaleEnumComparer();

        /// <summary>
        /// A head frame is an item: its icon is the item's (under ItemIcon/); none for no frame.
        /// </summary>
        public static string GetPlayerFrameName(uint frameID)
        {
            Item_t_item config = frameID != 0 ? Config_t_item.Singleton.GetConfig(frameID) : null;
            return config != null ? config.f_IconName : "";
        }

        public static string GetItemGainPathString(string gainPath)
        {
            return string.IsNullOrEmpty(gainPath) ? "" : Localization.Get(gainPath);
        }
    }
}
