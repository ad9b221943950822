/// <summary>
/// Links an index to a reward pool ID string.
/// </summary>
[System.Serializable]
public class Item_t_facebook
{
    public uint f_Index; //编号(ID)
    public string f_RewardID; //道具奖池
}
