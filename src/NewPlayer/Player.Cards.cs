using System;
using Common;
using Dance;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 角色模型的动作卡: the card a player plays, the item it holds meanwhile, and the partner
    /// of a card two play.
    /// </summary>
    public partial class Player
    {
        /// <summary>The card playing, null when none is.</summary>
        public AnimationCard PlayingCard { get; protected set; }
        /// <summary>The item the playing card holds, once it has loaded.</summary>
        public GameObject CardItemObj { get; protected set; }
        protected Player m_CardPartner;
        protected ModelAssetItem m_CardItemAsset;
        protected Action m_OnCardFinished;

        public bool IsPlayingAnimCard
        {
            get { return PlayingCard != null; }
        }

        public bool HasCardPartner
        {
            get { return m_CardPartner != null; }
        }

        /// <summary>
        /// Plays a card: its clip, holding its item. A card played once ends after its clip, a
        /// second here, and calls back; the others stay until stopped.
        /// </summary>
        public void PlayCardAnimation(AnimationCard card, Action onFinished)
        {
            StopCardAnimation();
            PlayingCard = card;
            m_OnCardFinished = onFinished;
            if (!string.IsNullOrEmpty(card.LoadItem))
            {
                m_CardItemAsset = new ModelAssetItem(ModelAssetHelp.SubFolder_Item, card.LoadItem);
                m_CardItemAsset.Load(() =>
                {
                    if (PlayingCard != card || gameObject == null)
                    {
                        return;
                    }
                    CardItemObj = UnityEngine.Object.Instantiate(m_CardItemAsset.Prefab) as GameObject;
                    CardItemObj.transform.parent = transform;
                    CardItemObj.transform.localPosition = Vector3.zero;
                });
            }
            if (card.AnimType == eCardAnimType.Once)
            {
                PlayOnceAnim(card.AnimName);
            }
            else
            {
                PlayLoopAnim(card.AnimName);
            }
        }

        /// <summary>A card two play together: each plays it, this one's partner the other.</summary>
        public void PlayDoubleCardAnim(AnimationCard card, Player partner, Action onFinished)
        {
            PlayCardAnimation(card, onFinished);
            partner.PlayCardAnimation(card, null);
            m_CardPartner = partner;
            partner.m_CardPartner = this;
        }

        /// <summary>A couple's card, played together as a double card is.</summary>
        public void PlayCoupleCardAnim(AnimationCard card, Player partner, Action onFinished)
        {
            PlayDoubleCardAnim(card, partner, onFinished);
        }

        public void StopCardAnimation()
        {
            if (PlayingCard == null)
            {
                return;
            }
            PlayingCard = null;
            if (CardItemObj != null)
            {
                UnityEngine.Object.Destroy(CardItemObj);
                CardItemObj = null;
            }
            if (m_CardItemAsset != null)
            {
                m_CardItemAsset.Destroy();
                m_CardItemAsset = null;
            }
            Player partner = m_CardPartner;
            m_CardPartner = null;
            if (partner != null)
            {
                partner.m_CardPartner = null;
                partner.StopCardAnimation();
            }
            PlayIdleAnim();
            Action onFinished = m_OnCardFinished;
            m_OnCardFinished = null;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}
