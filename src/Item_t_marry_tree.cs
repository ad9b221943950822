/// <summary>
/// Tree reward: its drop ID and preview.
/// </summary>
[System.Serializable]
public class Item_t_marry_tree
{
    public uint f_IndexID; //编号
    public uint f_DropID; //掉落编号
    public string f_RewardPreview; //奖励预览
}
