namespace ClientData
{
    /// <summary>
    /// A mount's seats (Item_t_equip.f_RidePosition): 1 carries a partner too.
    /// </summary>
    public enum RidePosition_Type : byte
    {
        One = 0,
        Two = 1,
    }
}
