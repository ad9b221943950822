/// <summary>
/// Room row with background resource and unlock level; f_DefaultRoomName localizes its _old key on
/// each read.
/// </summary>
[System.Serializable]
public class Item_t_home_room
{
    public uint f_RoomID; //房间编号
    public string f_DefaultRoomName_old; //房间默认名称
    public string f_DefaultRoomName => Localization.Get(f_DefaultRoomName_old);
    public string f_Resource; //背景资源
    public uint f_HomeLevelOfUnlock; //解锁所需主人等级
}
