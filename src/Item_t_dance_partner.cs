/// <summary>
/// NPC dance partner outfit for each sex.
/// </summary>
[System.Serializable]
public class Item_t_dance_partner
{
    public uint f_Index; //编号(ID)
    public string f_Fashion; //使用的时装
    public uint f_Sex; //性别
}
