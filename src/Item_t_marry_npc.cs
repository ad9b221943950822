/// <summary>
/// Wedding NPC row; f_Name and f_Desc localize their stored _old keys on every read.
/// </summary>
[System.Serializable]
public class Item_t_marry_npc
{
    public uint f_IndexID; //编号
    public uint f_Model; //模型
    public string f_Fashion; //装扮
    public string f_Name_old; //名称
    public string f_Name => Localization.Get(f_Name_old);
    public string f_Desc_old; //描述
    public string f_Desc => Localization.Get(f_Desc_old);
}
