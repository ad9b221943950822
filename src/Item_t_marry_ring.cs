/// <summary>
/// Ring tier row with its enhancement cost, unlock rapport and weekly upkeep.
/// </summary>
[System.Serializable]
public class Item_t_marry_ring
{
    public ushort f_IndexID; //编号
    public uint f_RingID; //戒指编号
    public string f_RingName_old; //戒指名称
    public string f_RingName => Localization.Get(f_RingName_old);
    public uint f_RingStar; //戒指星级
    public string f_MaterialOfEnhance; //强化材料
    public uint f_GoldOfEnhance; //强化价格
    public uint f_RequirementsForActivation; //解锁效果所需默契值
    public string f_RingIcon; //戒指图标
    public string f_RingEffect; //戒指特效
    public uint f_GemOfMaintain; //每周维护钻石消耗
    public uint f_SpecialEffect; //独特的效果
}
