/// <summary>
/// One blind box style row; f_StyleName looks up the stored key f_StyleName_old through
/// Localization on every read.
/// </summary>
[System.Serializable]
public class Item_t_blindbox
{
    public uint f_BlindBoxStyleID; //盲盒款式编号
    public string f_StyleName_old; //盲盒款式名字
    public string f_StyleName => Localization.Get(f_StyleName_old);
    public string f_ContainItemID; //盲盒包含道具ID
    public string f_StylePictureID; //盲盒款式图片ID
    public uint f_SeriesID; //盲盒款式所属系列ID
    public uint f_HideProbability; //隐藏概率
}
