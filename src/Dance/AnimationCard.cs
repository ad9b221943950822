using System;
using Common;

namespace Dance
{
    /// <summary>
    /// 动作卡: an action card's row, the clip it plays, the item it holds while it plays and
    /// whether it plays once or stays.
    /// </summary>
    public class AnimationCard
    {
        private ModelAssetItem m_ItemAsset;

        /// <summary>
        /// The card on which two fly together: the flight card (Wings) played by two.
        /// </summary>
        public static uint DoubleFlightCardID
        {
            get
            {
                Item_t_animation_card card = Array.Find(Config_t_animation_card.Singleton.Array, c => c.f_type == (byte)eAnimationCardType.Wings && c.f_player_count == 2);
                return card != null ? card.f_id : 0;
            }
        }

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

        /// <summary>
        /// Loads what the card needs before it plays: the item it holds, where it has one.
        /// </summary>
        public void LoadAnimation(Action onLoaded)
        {
            if (string.IsNullOrEmpty(LoadItem))
            {
                onLoaded();
                return;
            }
            Destroy();
            m_ItemAsset = new ModelAssetItem(ModelAssetHelp.SubFolder_Item, LoadItem);
            m_ItemAsset.Load(onLoaded);
        }

        public void Destroy()
        {
            if (m_ItemAsset != null)
            {
                m_ItemAsset.Destroy();
                m_ItemAsset = null;
            }
        }
    }
}
