/// <summary>
/// Pairs each role level with the experience value for it.
/// </summary>
[System.Serializable]
public class Item_t_level
{
    public uint f_RoleLevel; //角色等级
    public uint f_RoleExp; //经验(角色升级所需经验)
}
