using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// A theme's albums in a row that scrolls sideways. An album is unlocked when it has no album
    /// before it (f_FrontAlbum), or when that album's stars reach its last reward's condition. The
    /// gift button shows the rewards of the album selected.
    /// </summary>
    public class UI_StarlightTheatreAlbumsWidget : UI_BaseWidget
    {
        [SerializeField]
        private UI_StarlightTheatreAlbumWidget m_albumTemplate;
        [SerializeField]
        private UIScrollView m_scroll;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UILabel m_labelTheme;
        [SerializeField]
        private GameObject m_buttonGift;

        private List<UI_StarlightTheatreAlbumWidget> m_albums = new List<UI_StarlightTheatreAlbumWidget>();
        private Item_t_perform_album m_selectedAlbum;

        private void Awake()
        {
            UIEventListener.Get(m_buttonGift).onClick = OnClickGift;
        }

        /// <summary>A claimed reward is told by the albums' info, asked anew.</summary>
        private void OnClickGift(GameObject go)
        {
            var content = new UI_StarlightTheatreRewardWnd.Content
            {
                Config = m_selectedAlbum,
                Data = CSingleton<ClientStarlightTheatre>.Singleton.GetAlbumInfo((short)m_selectedAlbum.f_AlbumID),
                OnReceiveReward = index => CSingleton<ClientStarlightTheatre>.Singleton.RequestAllAlbumsInfo(),
            };
            UIManager.ShowUISync(UIFlag.ui_starlight_theatre, UIFlag.ui_starlight_theatre_reward, UIFlag.ui_starlight_theatre, false, content);
        }

        public void Reset(Item_t_perform_theme theme)
        {
            m_labelTheme.text = theme.f_ThemeName;
            m_albumTemplate.Show = false;
            uint[] albumIds = theme.AlbumIds;
            for (int i = 0; i < albumIds.Length; i++)
            {
                UI_StarlightTheatreAlbumWidget widget;
                if (i < m_albums.Count)
                {
                    widget = m_albums[i];
                }
                else
                {
                    widget = m_albumTemplate.Instantiate<UI_StarlightTheatreAlbumWidget>(m_grid.transform);
                    widget.OnClickNotSelectedAlbum = CenterOn;
                    widget.OnSelected = (config, index) => m_selectedAlbum = config;
                    m_albums.Add(widget);
                }
                Item_t_perform_album config = Config_t_perform_album.Singleton.GetById((int)albumIds[i]);
                widget.Reset((short)albumIds[i], i, m_scroll, m_grid, IsUnlocked(config));
                widget.Show = true;
            }
            for (int i = albumIds.Length; i < m_albums.Count; i++)
            {
                m_albums[i].Show = false;
            }
            m_grid.Reposition();
            m_scroll.ResetPosition();
            CenterOn(0);
        }

        private static bool IsUnlocked(Item_t_perform_album config)
        {
            if (config.f_FrontAlbum == 0)
            {
                return true;
            }
            Item_t_perform_album front = Config_t_perform_album.Singleton.GetById((int)config.f_FrontAlbum);
            PerformAlbumInfo info = CSingleton<ClientStarlightTheatre>.Singleton.GetAlbumInfo((short)config.f_FrontAlbum);
            if (front == null || info == null)
            {
                return false;
            }
            int[] conditions = front.RewardConditions;
            return conditions.Length == 0 || info.m_nSCount >= conditions[conditions.Length - 1];
        }

        /// <summary>
        /// Brings the album to the selected place, one cell in from the view's origin (where an
        /// album's weight is full), so that it is the selected one.
        /// </summary>
        private void CenterOn(int index)
        {
            float x = (1 - index) * m_grid.cellWidth - m_scroll.transform.localPosition.x;
            m_scroll.MoveRelative(new Vector3(x, 0f, 0f));
        }
    }
}
