/*
 * A reusable tile that shows a bag item's name, count and icon, with a detail button and an
 * optional click callback. LoadPrefab loads the tile prefab asynchronously. Copy places an
 * instance under a parent at a uniform scale. Show fills the tile from ClientItemData and starts
 * loading the icon, and AddScrollView lets a drag on the tile scroll a list. The icon asset is
 * released when the tile is destroyed.
 */
using Common;
using ClientData;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Baby_Item : MonoBehaviour
    {

        [SerializeField]
        private UITexture m_itemIcon;
        [SerializeField]
        private UILabel m_nameLabel;
        [SerializeField]
        private UILabel m_countLabel;
        [SerializeField]
        private GameObject m_DetailBtn;

        private ClientItemData m_itemData;
        private ImageAssetItem m_imageAsset;

        /// <summary>
        /// Click callback set by Show. When it is null, clicking the tile does nothing.
        /// </summary>
        private System.Action<ClientItemData> m_callback;

        private UIDragScrollView m_dragScrollView;

        /// <summary>
        /// Looks up the component once and caches it. AddScrollView relies on the component being
        /// on the tile.
        /// </summary>
        public UIDragScrollView dragScrollView
        {
            get
            {
                if (m_dragScrollView == null)
                {
                    m_dragScrollView = GetComponent<UIDragScrollView>();
                }

                return m_dragScrollView;
            }
        }

        private GameObject m_obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (m_obj == null)
                {
                    m_obj = gameObject;
                }

                return m_obj;
            }
        }

        private Transform m_trans;
        public Transform cachedTransform
        {
            get
            {
                if (m_trans == null)
                {
                    m_trans = transform;
                }

                return m_trans;
            }
        }

        /// <summary>
        /// The asset handle is passed back with the prefab so the caller can release it later;
        /// UI_Baby_ShowItemWnd keeps it for OnHideWnd.
        /// </summary>
        public static void LoadPrefab(System.Action<NGUIAssetItem, GameObject> onLoaded)
        {
            var asset = new NGUIAssetItem("common", "ui_baby_item");
            asset.Load(() =>
            {
                onLoaded.Invoke(asset, asset.Prefab as GameObject);
            });
        }

        /// <summary>
        /// Scale is applied to x and y. For example, 0.8 draws the tile at 80 percent size.
        /// </summary>
        public static UI_Baby_Item Copy(GameObject parent, GameObject prefab, float scale)
        {
            var item = NGUITools.AddChild(parent, prefab).GetComponent<UI_Baby_Item>();
            var size = new Vector2(scale, scale);
            item.cachedTransform.localScale = size;
            return item;
        }

        public void Show(ClientItemData data, System.Action<ClientItemData> act = null)
        {
            m_itemData = data;
            m_callback = act;

            //获得物品名字
            m_nameLabel.text = data.ConfigData.f_Name;

            //获得物品数量
            m_countLabel.text = data.Count.ToString();

            // Sets the common item background on the tile root each time Show runs.
            transform.GetComponent<UITextureEx>().SetMainTexture("CommonTex/", "ItemBG_0", true, false);

            //获得物品icon
            m_imageAsset = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(data.ConfigData), true, false);
            // The icon is set only when loading finishes. The asset is released in OnDestroy
            // through ClearIcon.
            m_imageAsset.Load(() =>
            {
                m_itemIcon.mainTexture = m_imageAsset.TexObject;
            });

            // Assigning onClick replaces any earlier handler, so calling Show again does not stack
            // handlers.
            UIEventListener.Get(m_DetailBtn).onClick = OnClickShowItemInfo;
            UIEventListener.Get(cachedGameObject).onClick = OnClickSelf;

            cachedGameObject.SetActive(true);
        }

        private void OnClickShowItemInfo(GameObject go)
        {
            // Opens the item info window for the item this tile shows.
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, m_itemData, UIFlag.none);
        }

        private void OnClickSelf(GameObject go)
        {
            if (m_callback != null)
            {
                m_callback(m_itemData);
            }
        }

        private void OnDestroy()
        {
            ClearIcon();
        }

        /// <summary>
        /// Releases the icon asset only if one was loaded, and clears the texture it set.
        /// </summary>
        private void ClearIcon()
        {
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
                m_itemIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Links the drag component to the list's scroll view and turns it on.
        /// </summary>
        public void AddScrollView(UIScrollView view)
        {
            dragScrollView.scrollView = view;
            dragScrollView.enabled = true;
        }
    }
}
