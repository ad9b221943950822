/// <summary>
/// Handbook entry with its reward, display resource and real drop ID.
/// </summary>
[System.Serializable]
public class Item_t_fishing_handbook
{
    public uint f_FishID; //条目ID
    public string f_Reward;     //条目完成奖励
    public string f_Fish_Res; //条目外显资源
    public uint f_Can_Give;   //条目真是掉落ID
}
