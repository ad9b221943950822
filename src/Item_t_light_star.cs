/// <summary>
/// Star node. Its front star is a single ID, while its next stars form a string list.
/// </summary>
[System.Serializable]
public class Item_t_light_star
{
    public uint f_StarID; //星星编号
    public uint f_StarType; //星星类型
    public uint f_FrontStarID; //前置星星
    public string f_PostStarID; //后置星星
    public string f_StarCoordinate; //星星坐标
    public string f_StarName_old; //星星名称
    public string f_StarName => Localization.Get(f_StarName_old);
    public uint f_StarSandNum; //点亮消耗星砂数
    public string f_LightRewardM; //点亮奖励（男）
    public string f_LightRewardF; //点亮奖励（女）
}
