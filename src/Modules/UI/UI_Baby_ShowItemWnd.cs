/*
 * A popup that lists bag items of one travel-item category so the player can pick one. Create
 * stores the category in a static field, because only the item list goes in the window data.
 * OnShowWnd sets the title for the category, destroys tiles from the last show, and for a
 * non-empty list loads the tile prefab and builds one tile per item. Picking a tile or closing
 * broadcasts Baby_AddTravelTool with the item or with null. An empty list shows a hint; every
 * category except BabyNative also shows a button to the baby mall.
 */
using Common;
using Common.Messenger;
using ClientData;
using System.Collections.Generic;
using UnityGMClient.Network;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Baby_ShowItemWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private GameObject m_closeBtn;
        [SerializeField]
        private UILabel m_titleLabel;
        [SerializeField]
        private UITable m_tabel;
        [SerializeField]
        private UILabel m_nullHintLabel;
        [SerializeField]
        private UIScrollView m_scrollView;

        [SerializeField]
        private GameObject m_doBtn;

        /// <summary>
        /// Keeps the list from the last show when new window data has no extra data.
        /// </summary>
        private List<ClientItemData> m_dataList;

        private List<UI_Baby_Item> m_uiItemList = new List<UI_Baby_Item>();
        private NGUIAssetItem m_asset;
        /// <summary>
        /// Static, so one value is shared by all instances. Create must set it before the window's
        /// OnShowWnd reads it.
        /// </summary>
        public static ItemExpendable_2ndType type;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_baby_show_item;
            }
        }

        public static void Create(ItemExpendable_2ndType type, List<ClientItemData> list)
        {
            UI_Baby_ShowItemWnd.type = type;
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_show_item, UIFlag.none, false, list, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_closeBtn).onClick = Hide;
            // Closes with a null pick first, then opens the baby mall on the baby item filter.
            UIEventListener.Get(m_doBtn).onClick = delegate (GameObject go)
            {
                Hide(null);
                UI_BabyMallWnd.Create(MallFilter_Main.BABY_ITEM);
            };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData.ExData != null)
            {
                m_dataList = wndData.ExData as List<ClientItemData>;
            }

            // The title comes from the category. A category not listed here keeps the previous
            // title.
            if (type == ItemExpendable_2ndType.BabyFood)
            {
                m_titleLabel.text = Localization.Get("口粮列表");
            }
            else if (type == ItemExpendable_2ndType.BabyLucky)
            {
                m_titleLabel.text = Localization.Get("开运物列表");
            }
            else if (type == ItemExpendable_2ndType.BabyTool)
            {
                m_titleLabel.text = Localization.Get("工具列表");
            }
            else if (type == ItemExpendable_2ndType.BabyGod)
            {
                m_titleLabel.text = Localization.Get("神器列表");
            }
            else if (type == ItemExpendable_2ndType.BabyNative)
            {
                m_titleLabel.text = Localization.Get("特产列表");
            }

            // Tiles from the previous show are removed before the list is built again.
            foreach (var oldItem in m_uiItemList)
            {
                if (oldItem != null)
                {
                    NGUITools.Destroy(oldItem.gameObject);
                }
            }
            m_uiItemList.Clear();

            if (m_dataList != null && m_dataList.Count > 0)
            {
                m_nullHintLabel.cachedGameObject.SetActive(false);
                m_doBtn.SetActive(false);

                // The table object is captured here for the load callback, which adds the tiles
                // under it.
                var obj = m_tabel.gameObject;

                // Tiles are built only after the prefab finishes loading.
                UI_Baby_Item.LoadPrefab((asset, prefab) => {
                    // Kept so OnHideWnd can release the prefab asset.
                    m_asset = asset;

                    foreach (var item in m_dataList)
                    {
                        // Each tile is drawn at 0.8 scale and reports clicks to OnClickedItem.
                        var uiItem = UI_Baby_Item.Copy(obj, prefab, 0.8f);
                        uiItem.Show(item, OnClickedItem);
                        uiItem.AddScrollView(m_scrollView);

                        m_uiItemList.Add(uiItem);
                    }

                    // Lays out the table once all tiles have been added.
                    m_tabel.Reposition();
                });
            }
            else
            {
                // For BabyNative the hint shows without the mall button. Every other category also
                // shows the button.
                if (type == ItemExpendable_2ndType.BabyNative)
                {
                    m_nullHintLabel.text = Localization.Get("宝宝“旅行”有机会获得特产");
                    m_doBtn.SetActive(false);
                }
                else
                {
                    m_nullHintLabel.text = Localization.Get("空空如也，快去“杂货铺”采购吧！");
                    m_doBtn.SetActive(true);
                }
                
                m_nullHintLabel.cachedGameObject.SetActive(true);
            }
        }

        private void OnClickedItem(ClientItemData data)
        {
            // The opening cell's listener receives the picked item before the window closes.
            Messenger<ClientItemData>.Broadcast(MessengerEventDef.Baby_AddTravelTool, data);
            Close();
        }

        private void Hide(GameObject go)
        {
            // Broadcasting null lets the listener remove itself without changing its selection.
            Messenger<ClientItemData>.Broadcast(MessengerEventDef.Baby_AddTravelTool, null);
            Close();
        }

        /// <summary>
        /// Releases the prefab asset. The tiles are destroyed at the start of the next show.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
        }
    }
}
