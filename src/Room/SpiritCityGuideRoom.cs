namespace Room
{
    /// <summary>
    /// 精灵城新手引导: the spirit city as the novice guide shows it.
    /// </summary>
    public class SpiritCityGuideRoom : SpiritCityRoom
    {
    }
}
