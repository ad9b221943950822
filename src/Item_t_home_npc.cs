/// <summary>
/// Home NPC dialogue row; f_Chat and f_ChatScene localize their _old keys on every read.
/// </summary>
[System.Serializable]
public class Item_t_home_npc
{
    public uint f_ID; //npc编号
    public uint f_NpcID; //对AI编号
    public string f_ChatType; //表现形式
    public string f_Chat_old; //对话
    public string f_Chat => Localization.Get(f_Chat_old);
    public string f_ChatScene_old; //对话场景
    public string f_ChatScene => Localization.Get(f_ChatScene_old);
}
