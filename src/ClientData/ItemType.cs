namespace ClientData
{
    /// <summary>
    /// The shops' names for the first types (f_Type1) of the goods that a player owns once: the
    /// player's clothes and the baby's.
    /// </summary>
    public enum ItemType : byte
    {
        EquipPart = Item_1stType.Equip,
        Promote = Item_1stType.BabyEquip,
    }
}
