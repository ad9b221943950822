/*
 * An album button in a horizontally scrolling carousel. Reset binds it to an album config, lock
 * state and the scroll view and grid. Each Update turns the button's x offset in the scroll view
 * into a weight from 0 to 1. SetState maps that weight to a selected flag, a depth boost, the
 * frame's alpha and its scale. OnSelected fires when the button becomes selected; a click on the
 * selected album opens the song page, or a lock message if the album is locked, and a click on any
 * other album reports its index through OnClickNotSelectedAlbum.
 */
using System;
using System.Collections.Generic;

using Common;

using UnityEngine;

using UnityGMClient;

namespace Modules.UI
{
    /// <summary> 星光剧场专辑选择按钮Widget </summary>
    public class UI_StarlightTheatreAlbumWidget : UI_BaseWidget
    {
        /// <summary> 透明度低状态alpha</summary>
        private const float minAlpha = 0.6117647f;

        /// <summary> 缩放低状态缩放大小</summary>
        private const float minScale = 0.83243245f;

        /// <summary> 委托回调 选中专辑</summary>
        public Action<Item_t_perform_album, int> OnSelected;

        /// <summary> 委托回调 点击未选中专辑</summary>
        public Action<int> OnClickNotSelectedAlbum;

        [SerializeField] private GameObject m_button;                        //!< 按钮点击区域
        [SerializeField] private UITexture  m_textureFrame;                  //!< 专辑框 UITexture组件
        [SerializeField] private UITexture  m_textureIcon;                   //!< 专辑图片 UITexture组件
        [SerializeField] private GameObject m_objLock;                       //!< 专辑图片
        private                     UIScrollView m_scroll       = null;      //!< UIScrollView组件
        private                     UIGrid       m_grid         = null;      //!< UIGrid组件
        /// <summary>
        /// Reported through both callbacks so the owner can tell which carousel slot was hit.
        /// </summary>
        private                     int          m_index;                    //!< 按钮在父节点里的序号
        private                     Item_t_perform_album m_configAlbum = null;
        private                     UIWidget[]   m_widgets      = null;      //!< widget组
        /// <summary>
        /// Depths captured once in Awake, so the +100 boost in SetState is always applied to the
        /// original value and never piles up.
        /// </summary>
        private Dictionary<UIWidget, int> m_srcDepth = new Dictionary<UIWidget, int>(); //<! 原始Wdiget Depth
        /// <summary>
        /// Last selected state reported, so OnSelected fires only on the change from unselected to
        /// selected.
        /// </summary>
        private bool                 m_firstSelected = false;
        /// <summary>
        /// Starts true; Reset sets it false so the first Update decides it.
        /// </summary>
        private bool                 m_selected      = true;
        private bool                 m_unlocked      = true;
        private ImageAssetItem       m_imageAsset;

        /// <summary> 目前被选择的专辑ID</summary>
        [SerializeField] private short m_albumId = 0;

        private Item_t_perform_album ConfigAlbum
        {
            get { return m_configAlbum; }
        }

        /// <summary>
        /// Collects every child widget, including inactive ones, and records each depth before any
        /// boost is applied.
        /// </summary>
        private void Awake()
        {
            UIEventListener.Get(m_button).onClick = OnClickObj;
            // 记录物体原始depth
            m_widgets = gameObject.GetComponentsInChildren<UIWidget>(true);
            for(int i = 0; i < m_widgets.Length; i++)
            {
                var widget = m_widgets[i];
                m_srcDepth.Add(widget, widget.depth);
            }
        }

        private void OnDestroy()
        {
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
        }

        private void OnClickObj(GameObject go)
        {
            if (m_selected)
            {
                if (m_unlocked)
                {
                    // Opens the theatre window on its song page, passing this album's config.
                    UIManager.ShowUISync(UIFlag.ui_starlight_theatre, UIFlag.ui_starlight_theatre_song, UIFlag.ui_starlight_theatre, true, ConfigAlbum);
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("完成上一专辑才能解锁此专辑"), null, null);
                }
            }
            else
            {
                OnClickNotSelectedAlbum?.Invoke(m_index);
            }
        }

        /// <summary> 初始化</summary>
        /// <param name="albumId">专辑ID</param>
        /// <param name="index">专辑索引</param>
        /// <param name="scroll">UIScrollView组件</param>
        /// <param name="grid">UIGrid组件</param>
        /// <param name="unlocked">给附的专辑ID是否已解锁</param>
        public void Reset(short albumId, int index, UIScrollView scroll, UIGrid grid, bool unlocked)
        {
            m_albumId = albumId;
            m_configAlbum = Config_t_perform_album.Singleton.GetById(m_albumId);
            m_index = index;
            m_scroll = scroll;
            m_grid = grid;
            m_unlocked = unlocked;
            m_objLock.SetActive(!unlocked);
            m_imageAsset = new ImageAssetItem("StarlightTheatre/AlbumIcon/", ConfigAlbum.f_AlbumCover);
            m_imageAsset.Load(() =>
            {
                m_textureIcon.mainTexture = m_imageAsset.TexObject;
            });
            m_selected = false;
            m_firstSelected = false;
        }

        private void SetState(float weight)
        {
            // Above 0.5 counts as selected; for example a weight of 0.7 selects and 0.4 does not.
            m_selected = weight > 0.5f;

            if (m_firstSelected != m_selected)
            {
                m_firstSelected = m_selected;
                if(m_firstSelected)
                {
                    OnSelected?.Invoke(ConfigAlbum, m_index);
                }
            }

            // 滑动的过程中周期性改变Depth
            for(int i = 0; i < m_widgets.Length; i++)
            {
                // Selected buttons get +100 depth over their recorded value so they draw above
                // neighbouring buttons during scrolling.
                m_widgets[i].depth = m_srcDepth[m_widgets[i]] + (m_selected ? 100 : 0);
            }

            // 背景专辑框透明度
            m_textureFrame.color = new Color(1, 1, 1, m_selected ? 1 : minAlpha);

            // 背景专辑框大小
            float scale = Mathf.Lerp(minScale, 1.0f, weight);

            m_textureFrame.transform.localScale = Vector3.one * scale;
        }

        private void Update()
        {
            // Skips work until Reset has supplied a scroll view.
            if (!m_scroll)
            {
                return;
            }

            // Offset of the button along the scroll. With a cellWidth of 200, an offset of 100
            // gives w 0.5, 200 gives 1, 300 gives 0.5, and ≤ 0 or ≥ 400 gives 0, so the weight
            // peaks one cell in.
            float original = transform.localPosition.x + m_scroll.transform.localPosition.x;
            float w = 0;

            if (original > 0.0f && original < m_grid.cellWidth)
            {
                w = (original) / m_grid.cellWidth;
            }
            else if (original >= m_grid.cellWidth && original < m_grid.cellWidth * 2.0f)
            {
                w = (2 - original / m_grid.cellWidth);
            }
            else
            {
                w = 0;
            }

            SetState(w);
        }
    }
}
