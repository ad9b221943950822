namespace Room
{
    /// <summary>
    /// 精灵城新手引导: the spirit city as the novice guide shows it, where the new player clicks
    /// the guide's spirit.
    /// </summary>
    public class SpiritCityGuideRoom : SpiritCityRoom
    {
        public bool IsSpiritClicked { get; private set; }

        /// <summary>The guide's spirit is clicked: the local player turns to it and greets it.</summary>
        public void ClickSpirit()
        {
            IsSpiritClicked = true;
            if (LocalPlayer != null && LocalPlayer.IsLoaded)
            {
                LocalPlayer.player.PlayOnceAnim("zhaohu");
            }
        }
    }
}
