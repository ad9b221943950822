/// <summary>
/// Bait item row with its applicable scenes and its normal and activity drop lists.
/// </summary>
[System.Serializable]
public class Item_t_fishing_bait
{
    public uint f_BaitID; //道具ID
    public string f_SceneList; //适用场景
    public string f_DropList_Normal; //常规掉落道具
    public string f_DropList_Activity; //产线/节日/活动掉落道具
}
