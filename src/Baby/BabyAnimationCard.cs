namespace Baby
{
    /// <summary>
    /// 宝宝动作: a clip a baby plays, from a baby action card's row or by its name.
    /// </summary>
    public class BabyAnimationCard
    {
        public string AnimName { get; private set; }

        public BabyAnimationCard(uint cardId)
        {
            AnimName = Config_t_animation_card.Singleton.GetConfig(cardId).f_animation;
        }

        public BabyAnimationCard(string animName)
        {
            AnimName = animName;
        }
    }
}
