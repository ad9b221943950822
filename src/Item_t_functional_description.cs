/// <summary>
/// Help text row; f_Name and f_Content localize their _old keys on every read.
/// </summary>
[System.Serializable]
public class Item_t_functional_description
{
    public ushort f_Index; //序号
    public string f_Name_old; //名称
    public string f_Content_old; //文字内容
    public string f_Name => Localization.Get(f_Name_old);
    public string f_Content => Localization.Get(f_Content_old);
}
