/// <summary>
/// Classification row that pairs an ID with left and right label strings.
/// </summary>
[System.Serializable]
public class Item_t_dance_classification
{
    public ushort f_ClassificationID; //款式ID
    public string f_Leftname; //左标签
    public string f_Rightname; //舞团任务右侧栏
}
