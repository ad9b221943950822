/// <summary>
/// Ring effect row with unlock value, icon and resource; f_EffectName localizes f_EffectName_old on
/// each read.
/// </summary>
[System.Serializable]
public class Item_t_marry_ring_effect
{
    public uint f_EffectID; //编号
    public string f_EffectName_old; //效果名称
    public string f_EffectName => Localization.Get(f_EffectName_old);
    public uint f_RequirementsForActivation; //解锁所需默契值
    public string f_EffectIcon; //效果图标
    public string f_EffectResource; //资源
}
