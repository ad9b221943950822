namespace Baby
{
    /// <summary>
    /// 宝宝动作卡: the card clip a baby plays until it is stopped.
    /// </summary>
    public partial class Baby
    {
        public BabyAnimationCard PlayingBabyCard { get; private set; }

        /// <summary>Plays the card's clip until it is stopped.</summary>
        public void PlayCardAnimation(BabyAnimationCard card)
        {
            PlayingBabyCard = card;
            PlayLoopAnim(card.AnimName);
        }

        /// <summary>Stops the card, if it is the one playing.</summary>
        public void StopCardAnimation(BabyAnimationCard card)
        {
            if (PlayingBabyCard == card)
            {
                PlayingBabyCard = null;
                PlayIdleAnim();
            }
        }
    }
}
