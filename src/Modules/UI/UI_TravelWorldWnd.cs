/*
 * Travel world scene list. Create opens the window only when the travel world function is open.
 * Each show loads the background, takes an optional scroll offset index from the window data and
 * requests scene pay data. The Str_GetScenePayRes reply then rebuilds one entry per
 * Config_t_scene_pay row. Using a ticket raises Str_UseTicketRes, which requests the data again,
 * so the entries are rebuilt with the new state. Hiding releases the background and every entry's
 * icon assets, while the entry objects themselves are destroyed only on the next rebuild.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_TravelWorldWnd : UIWndBase
    {
        [SerializeField]
        private UITexture m_textureBackground = null;
        [SerializeField]
        private GameObject m_btnClose = null;
        [SerializeField]
        private UI_Cell_WorldEntry m_entry = null;
        [SerializeField]
        private UIScrollView m_scroll = null;
        [SerializeField]
        private UIGrid m_grid = null;
        [SerializeField]
        private GameObject BtnHelp;

        private List<UI_Cell_WorldEntry> entryList = new List<UI_Cell_WorldEntry>();
        private ImageAssetItem m_imageAsset = null;
        /// <summary>
        /// Index of the entry to scroll to after a rebuild. Values below 2 leave the scroll
        /// position as it is.
        /// </summary>
        private int offsetIndex = 0;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_travel_world;
        }

        #region life
        public static void Create()
        {
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_TravelWorld))
            {
                UIManager.ShowUISync(UIFlag.ui_travel_world, 0);
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById("All_SystemUnopened");
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener("Str_GetScenePayRes", GetScenePayRes);
            Messenger.AddListener("Str_UseTicketRes", UseTicketCallBack);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("Str_GetScenePayRes", GetScenePayRes);
            Messenger.RemoveListener("Str_UseTicketRes", UseTicketCallBack);
        }
        public void GetScenePayRes()
        {
            //数据返回后，重新刷新场景
            UIMessageMgr.ShowMsgWait(true, "");
            // The wait indicator is shown and hidden around a rebuild that runs synchronously.
            InitEntries();
            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Does not rebuild directly. The rebuild happens when the Str_GetScenePayRes reply to this
        /// request arrives.
        /// </summary>
        public void UseTicketCallBack()
        {
            // 重新获取数据，重新刷新界面
            CSingleton<ClientWorld>.Singleton.SendMsg_GetScenePay();
        }
        protected override void Awake()
        {
            base.Awake();
            UIEventListener.Get(m_btnClose).onClick = go =>
            {
                Close();
            };
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>()
            {
                "CurrencyRoot/Sprite_TopCurrencyBG"
            });
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The background is loaded on each show. OnHideWnd destroys it and sets the field to
            // null.
            if (m_imageAsset == null)
            {
                var asset = new ImageAssetItem("UI_BG/", "bg_travel_world");
                m_imageAsset = asset;
                // The closure uses the local asset rather than the field, so it sets the texture
                // from the asset it loaded.
                asset.Load(() =>
                {
                    m_textureBackground.mainTexture = asset.TexObject;
                });
            }
            if (wndData.ExData != null)
            {
                // When present, ExData must be a boxed int. When it is null, the offset from the
                // previous show is kept.
                offsetIndex = (int)wndData.ExData;
            }

            //发送访问数据
            CSingleton<ClientWorld>.Singleton.SendMsg_GetScenePay();
        }

        void InitEntries()
        {
            // Entries from an earlier rebuild are destroyed and the list is cleared before new
            // entries are created.
            if (entryList.Count > 0)
            {
                m_grid.repositionNow = true;
                foreach (var entry in entryList)
                {
                    GameObject.Destroy(entry.gameObject);
                    m_grid.Reposition();
                }

                entryList.Clear();
                m_grid.repositionNow = false;
            }

            // The template stays hidden. Each clone is shown and named after its scene ID.
            m_entry.Show = false;
            var confDict = Config_t_scene_pay.Singleton.ConfigDict;
            foreach (var item in Config_t_scene_pay.Singleton.ConfigDict)
            {
                var entry = m_entry.Instantiate<UI_Cell_WorldEntry>(m_grid.transform);
                entry.Show = true;
                entry.name = item.Value.f_SceneID.ToString();
                entry.Reset(item.Value, m_scroll, m_grid);
                entryList.Add(entry);
            }

            m_grid.Reposition();
            // Scrolls 420 units for each index beyond the first. For example, offsetIndex 3 moves
            // the panel to x = -840 and the clip offset to 840. This shifts both by the same
            // amount in opposite directions, so the clipped content stays aligned.
            if (offsetIndex >= 2)
            {
                m_scroll.transform.localPosition = new Vector3(-420 * (offsetIndex - 1), 0, 0);
                m_scroll.GetComponent<UIPanel>().clipOffset = new Vector2(420 * (offsetIndex - 1), 0);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
            m_textureBackground.mainTexture = null;
            // Each entry keeps its object; only its icon texture and both icon assets are released
            // here.
            foreach (var item in entryList)
            {
                item.Icon.mainTexture = null;
                item.iconAsset.Destroy();
                item.iconAssetDark.Destroy();
            }

        }

        #endregion
        #region ui callback

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.TravelWorld, UIFlag.none);
        }
        #endregion
    }
}
