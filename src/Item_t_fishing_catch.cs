/// <summary>
/// Per scene, the normal and activity catch lists, stored as strings.
/// </summary>
[System.Serializable]
public class Item_t_fishing_catch
{
    public uint f_SceneID; //场景ID
    public string f_Catch_Normal; //常规抓捕
    public string f_Extra_Catch_Activity; //产线/活动/节假日抓捕
}
