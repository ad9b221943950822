/// <summary>
/// One soap tier row keyed by f_Files; f_SoapName localizes the stored f_SoapName_old key on each
/// read.
/// </summary>
[System.Serializable]
public class Item_t_dance_company_soap
{
    public uint f_Files;
    public string f_SoapName_old; //男排行奖励
    public string f_SoapName => Localization.Get(f_SoapName_old);
    public uint f_SoapNum; //处理消耗
    public ushort f_SoapCurrency; //消耗道具ID
    public string f_SoapReward; //递交物品（肥皂）
    public uint f_SoapDropID;
}
