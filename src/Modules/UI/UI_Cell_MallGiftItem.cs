/*
 * Shows one reward item's icon inside a gift row. The cell can belong either to the gift window or
 * to the preview window. Each Show overload records its owner and the item ID, loads the icon and
 * activates the cell. A click asks the recorded owner to show info for that item.
 */
using Common;
using UnityEngine;

namespace Modules.UI {
	public class UI_Cell_MallGiftItem : MonoBehaviour
	{
		[SerializeField] private UITextureEx m_TxtBg;
		[SerializeField] private UILabel lblValidTime;
		[SerializeField] private UITexture txIcon;
		
		private UI_Mall_Gift mallGiftWnd;
		private UI_Mall_Gift_PreviewWnd previewWnd;
		private GameObject obj;
		public GameObject cachedGameObject
		{
			get
			{
				if (obj == null)
					obj = gameObject;
				return obj;
			}
		}

		private ImageAssetItem iconAsset;
		private uint itemID;

		void Start()
		{
			UIEventListener.Get(cachedGameObject).onClick = this.OnClickItem;
			if(m_TxtBg != null)
			{
				m_TxtBg.SetMainTexture("CommonTex/", "bg_icon_pink" , true);
			}
		}

		/// <summary>
		/// The two Show overloads differ only in which owner field they set. The other owner field
		/// keeps its earlier value.
		/// </summary>
		public void Show(GameHelper.RewardItem itemElem , UI_Mall_Gift mallGift)
		{
			mallGiftWnd = mallGift;



			itemID = itemElem.ItemID;
			Item_t_item itemInfo = Config_t_item.Singleton.GetConfig(itemElem.ItemID);

			ClearIcon();
			// itemInfo is not null-checked, so the item ID must exist in the item config.
			iconAsset = new ImageAssetItem("ItemIcon/", itemInfo.f_IconName, true);

			iconAsset.Load(() =>
			{
				txIcon.mainTexture = iconAsset.TexObject;
			});

			// The valid-time label is always hidden in these cells.
			lblValidTime.cachedGameObject.SetActive(false);

			cachedGameObject.SetActive(true);
		}

		public void Show(GameHelper.RewardItem itemElem, UI_Mall_Gift_PreviewWnd mallGift)
		{
			previewWnd = mallGift;



			itemID = itemElem.ItemID;
			Item_t_item itemInfo = Config_t_item.Singleton.GetConfig(itemElem.ItemID);

			ClearIcon();
			iconAsset = new ImageAssetItem("ItemIcon/", itemInfo.f_IconName, true);

			iconAsset.Load(() =>
			{
				txIcon.mainTexture = iconAsset.TexObject;
			});

			lblValidTime.cachedGameObject.SetActive(false);

			cachedGameObject.SetActive(true);
		}

		public void Hide()
		{
			if (cachedGameObject.activeSelf)
				cachedGameObject.SetActive(false);
			ClearIcon();
		}

		void OnDestroy()
		{
			ClearIcon();
		}

		void ClearIcon()
		{
			if (iconAsset != null)
			{
				iconAsset.Destroy();
				iconAsset = null;
				txIcon.mainTexture = null;
			}
		}

		/// <summary>
		/// Each owner reference is checked on its own, and every one that is set receives the info
		/// request.
		/// </summary>
		private void OnClickItem(GameObject go)
		{
			if(mallGiftWnd != null)
			{
				mallGiftWnd.ShowGiftInfo(ClientData.ClientItemData.CreateItem(this.itemID));
			}

			if(previewWnd != null)
			{
				previewWnd.ShowGiftInfo(ClientData.ClientItemData.CreateItem(this.itemID));
			}
		}

	}
}
