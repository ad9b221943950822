/// <summary>
/// One consume row; f_Tips localizes the f_Tips_old key on each read.
/// </summary>
[System.Serializable]
public class Item_t_consume
{
    public uint f_ConsumeID;
    public uint f_ItemID; //道具ID
    public string f_Tips_old; //文字描述
    public string f_Tips => Localization.Get(f_Tips_old);
}
