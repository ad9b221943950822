/// <summary>
/// Pairs a planting field ID with the host level it needs.
/// </summary>
[System.Serializable]
public class Item_t_home_field
{
    public uint f_FieldID; //种植地编号
    public uint f_HomeLevelOfUnlock; //解锁所需主人等级
}
