/// <summary>
/// Pairs a number of seconds with a probability value.
/// </summary>
[System.Serializable]
public class Item_t_fishing
{
    public uint f_Second; //秒数
    public uint f_Probability; //概率
}
