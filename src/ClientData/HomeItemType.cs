namespace ClientData
{
    /// <summary>
    /// The kinds of courtyard warehouse items (t_home_warehouse's f_type) that the code tells
    /// apart: a plant house keeps one of its kind out of the warehouse.
    /// </summary>
    public enum HomeItemType : uint
    {
        HomePlantHouse = 6,
    }
}
