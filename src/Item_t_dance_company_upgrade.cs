/// <summary>
/// Per base level: build value needed, member cap and admin slots.
/// </summary>
[System.Serializable]
public class Item_t_dance_company_upgrade
{
    public uint f_BaseLevel; //基地等级
    public uint f_BuildValue; //升级所需建设值
    public uint f_UpperLimit; //成员上限
    public uint f_AddPosition; //可配置管理员职位数
}
