/// <summary>
/// Idol level row. Experience is the amount needed to reach the next level.
/// </summary>
[System.Serializable]
public class Item_t_idollevel
{
    public uint f_IdolLevel; //偶像等级
    public uint f_IdolExp; //从该等级升级到下一等级所需经验
    public uint f_Attribute_Musicality; //音乐性
    public uint f_Attribute_Rhythm; //节奏感
    public uint f_Attribute_Skill; //技术
    public uint f_Attribute_Body; //身体素质
    /// <summary>
    /// The four Added fields are the raised values of the base stats.
    /// </summary>
    public uint f_AddedAttribute_Musicality; //基础属性提高至上值
    public uint f_AddedAttribute_Rhythm; //基础属性提高至上值
    public uint f_AddedAttribute_Skill; //基础属性提高至上值
    public uint f_AddedAttribute_Body; //基础属性提高至上值
    public uint f_IdolEnergy_BuyCount; //累计购买次数
    public string f_IdolEnergy_BuyPrice; //累计购买价格
}
