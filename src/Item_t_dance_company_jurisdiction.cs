/// <summary>
/// One position row; f_PositionName looks up the stored key f_PositionName_old through Localization
/// on every read.
/// </summary>
[System.Serializable]
public class Item_t_dance_company_jurisdiction
{
    public uint f_PositionType; //职位ID
    public string f_PositionName_old; //职位名称
    public string f_PositionName => Localization.Get(f_PositionName_old);
    public uint f_PositionLevel; //职位等级
    public uint f_PositionIcon; //职位段位图标
    public string f_PositionJurisdiction; //权限
}
