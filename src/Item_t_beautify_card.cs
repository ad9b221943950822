/// <summary>
/// One row of the beautify card table. Name and description are stored as localization keys and
/// translated each time they are read.
/// </summary>
[System.Serializable]
public class Item_t_beautify_card
{
    public uint f_Index; //编号(ID)
    public uint f_Type; //类型
    public string f_Name_old; //显示名称
    /// <summary>
    /// Looked up again on every access, so the text follows the current language.
    /// </summary>
    public string f_Name => Localization.Get(f_Name_old);
    public string f_Icon; // 图标
    public string f_Resource; // 资源
    public uint f_Order; // 排序[升序]
    public string f_Desc_old; //描述
    public string f_Desc => Localization.Get(f_Desc_old);
    public string f_Price; //售价
    public string f_Effect; // 效果值
    public uint f_Exchange; // 兑换类型
    public string f_ExchangeName; // 兑换名称
    public string f_ExchangeIcon; // 兑换图标
}
