/// <summary>
/// Per host level: upgrade requirement string, prerequisite room and prerequisite item.
/// </summary>
[System.Serializable]
public class Item_t_home_level
{
    public uint f_HomeLevel; //主人等级
    public string f_LevelUp1; //升级所需
    public uint f_UnlockRoomPre; //解锁续订房间前置房间
    public string f_UnlockItemPre; //解锁续订道具前置道具
}
