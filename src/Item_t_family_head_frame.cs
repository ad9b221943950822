/// <summary>
/// Pairs a total family activity value with a head frame ID.
/// </summary>
[System.Serializable]
public class Item_t_family_head_frame
{
    public uint f_Total_Kinship; //家族总活跃值
    public uint f_Head_Frame; //家族头像框
}
