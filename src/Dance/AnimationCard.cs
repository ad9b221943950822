namespace Dance
{
    /// <summary>
    /// 动作卡: an action card's row, the clip it plays, the item it holds while it plays and
    /// whether it plays once or stays.
    /// </summary>
    public class AnimationCard
    {
        public Item_t_animation_card Config { get; private set; }

        public AnimationCard(uint cardId)
        {
            Config = Config_t_animation_card.Singleton.GetConfig(cardId);
        }

        public uint CardId
        {
            get { return Config.f_id; }
        }

        public eAnimationCardType CardType
        {
            get { return (eAnimationCardType)Config.f_type; }
        }

        public eCardAnimType AnimType
        {
            get { return (eCardAnimType)Config.f_anim_type; }
        }

        public string AnimName
        {
            get { return Config.f_animation; }
        }

        /// <summary>The item model the player holds while the card plays; empty for none.</summary>
        public string LoadItem
        {
            get { return Config.f_load_item; }
        }
    }
}
