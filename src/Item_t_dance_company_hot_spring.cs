/// <summary>
/// One hot spring level row with its clean value and experience.
/// </summary>
[System.Serializable]
public class Item_t_dance_company_hot_spring
{
    public uint f_HotSpringLevel; //舞团温泉等级
    public uint f_CleanValue;
    public uint f_HotSpringExp;
}
