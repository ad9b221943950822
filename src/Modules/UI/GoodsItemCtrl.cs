using Common;
using ClientData;
using UnityGMClient;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The common item cell (the "common" package's GoodsItem): an item's icon on its background,
    /// its count and, as the caller asks, its name, its time limit and a got mark. Clicking it
    /// opens the item's info window, and shows its select frame where asked.
    /// </summary>
    public class GoodsItemCtrl : MonoBehaviour
    {
        public enum goodItemStyle
        {
            Default,
            VIP_Privilege,
        }

        // 奖励列表里物品的缩放
        public static float minScale = 0.6f;

        private static GameObject s_Prefab;
        private static NGUIAssetItem s_PrefabAsset;

        /// <summary>The cell's prefab, loaded on first use.</summary>
        public static GameObject prefab
        {
            get
            {
                if (s_Prefab == null)
                {
                    s_PrefabAsset = new NGUIAssetItem("common", "GoodsItem");
                    s_PrefabAsset.Load(() =>
                    {
                        s_Prefab = s_PrefabAsset.Prefab as GameObject;
                    });
                }
                return s_Prefab;
            }
        }

        [SerializeField] private UITextureEx m_TxBG;
        [SerializeField] private UITextureEx m_TxIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelCount;
        [SerializeField] private UILabel m_LabelMature;
        [SerializeField] private GameObject m_GotMark;
        [SerializeField] private GameObject m_SelectFrame;
        [SerializeField] private GameObject m_Gray;

        private ClientItemData m_ItemData;
        private bool m_ShowTips;
        private bool m_ToggleShow;
        private GameObject m_Obj;

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        public ClientItemData ItemData
        {
            get { return m_ItemData; }
        }

        public static GoodsItemCtrl Create(GameObject parent)
        {
            return NGUITools.AddChild(parent, prefab).GetComponent<GoodsItemCtrl>();
        }

        void Awake()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnClickItem;
        }

        /// <param name="bGot">Shows the got mark: the reward has been taken.</param>
        /// <param name="bShowName">Shows the item's name under it.</param>
        /// <param name="bShowTips">A click opens the item's info window.</param>
        /// <param name="bShowMature">Shows how long the item lasts.</param>
        /// <param name="depth">Raised this much above the widgets around it.</param>
        /// <param name="bGray">Shows the item greyed, not yet to be had.</param>
        /// <param name="bToggleShow">A click shows the select frame.</param>
        public void Show(ClientItemData itemData, bool bGot = false, bool bShowName = false, bool bShowTips = true,
            bool bShowMature = false, int depth = 0, bool bGray = false, bool bToggleShow = true,
            goodItemStyle style = goodItemStyle.Default)
        {
            m_ItemData = itemData;
            m_ShowTips = bShowTips;
            m_ToggleShow = bToggleShow;

            m_TxBG.SetMainTexture("CommonTex/", style == goodItemStyle.VIP_Privilege ? "ItemBG_7" : BagWndData_Def.SpriteName_ItemBG[0]);
            m_TxIcon.SetMainTexture("ItemIcon/", string.IsNullOrEmpty(itemData.ConfigData.f_IconName) ? "0_default" : itemData.ConfigData.f_IconName);

            m_LabelCount.gameObject.SetActive(itemData.IsShowCount);
            m_LabelCount.text = string.Format("x{0}", itemData.Count);
            m_LabelName.gameObject.SetActive(bShowName);
            m_LabelName.text = Localization.Get(itemData.ConfigData.f_Name);
            m_LabelMature.gameObject.SetActive(bShowMature);
            m_LabelMature.text = BagWndData_Def.GetStrValidTime(itemData.MatureTimestamp);
            m_GotMark.SetActive(bGot);
            m_Gray.SetActive(bGray);
            m_SelectFrame.SetActive(false);

            if (depth != 0)
            {
                foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
                {
                    widget.depth += depth;
                }
            }
            cachedGameObject.SetActive(true);
        }

        /// <summary>A reward of a table, as GameHelper parses it.</summary>
        public void Show(GameHelper.RewardItem reward, bool bGot = false, bool bShowName = false, bool bShowTips = true,
            bool bShowMature = false, int depth = 0, bool bGray = false, bool bToggleShow = true,
            goodItemStyle style = goodItemStyle.Default)
        {
            Show(ClientItemData.CreateItem(reward.ItemID, (uint)reward.ItemCount, (int)reward.HoldTime),
                bGot, bShowName, bShowTips, bShowMature, depth, bGray, bToggleShow, style);
        }

        /// <summary>A reward as the server sends it.</summary>
        public void Show(RewardItemElem reward, bool bGot = false, bool bShowName = false, bool bShowTips = true,
            bool bShowMature = false, int depth = 0, bool bGray = false, bool bToggleShow = true,
            goodItemStyle style = goodItemStyle.Default)
        {
            Show(ClientItemData.CreateItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune),
                bGot, bShowName, bShowTips, bShowMature, depth, bGray, bToggleShow, style);
        }

        /// <summary>The item among role creation's rewards: named, scaled to the cell's width.</summary>
        public void ShowCreatRole(ClientItemData itemData, int cellWidth)
        {
            Show(itemData, false, true);
            if (m_TxBG.width > 0)
            {
                SetScale(Mathf.Min(1f, (float)cellWidth / m_TxBG.width));
            }
        }

        public void Hide()
        {
            m_ItemData = null;
            cachedGameObject.SetActive(false);
        }

        public void SetScale(float scale)
        {
            transform.localScale = new Vector3(scale, scale, 1f);
        }

        /// <summary>Dragging on the cell drags the scroll view it lies in.</summary>
        public void AddScrollView(UIScrollView scrollView)
        {
            UIDragScrollView drag = cachedGameObject.GetComponent<UIDragScrollView>();
            if (drag == null)
            {
                drag = cachedGameObject.AddComponent<UIDragScrollView>();
            }
            drag.scrollView = scrollView;
        }

        private void OnClickItem(GameObject go)
        {
            if (m_ItemData == null)
            {
                return;
            }
            if (m_ToggleShow)
            {
                m_SelectFrame.SetActive(!m_SelectFrame.activeSelf);
            }
            if (m_ShowTips)
            {
                UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, m_ItemData);
            }
        }
    }
}
