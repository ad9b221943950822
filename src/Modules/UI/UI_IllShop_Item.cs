/*
 * One mall entry cell. InitItem shows the entry's name, its price and the icon of the first item
 * id, and builds a ClientItemData so the window can try the item on. Clicking the cell passes that
 * item to the window. The exchange button checks the gender, then opens the buy window with the
 * mall config as its data.
 */
using ClientData;
using Common;
using ConfigData;
using UILib;
using UnityEngine;
using UnityGameUITool;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public class UI_IllShop_Item : MonoBehaviour
	{
		[SerializeField]
		private UILabel Name;
		[SerializeField]
		private UILabel Price;
		[SerializeField]
		private UITexture Icon;
		[SerializeField]
		private GameObject BtnExchange;
		[SerializeField]
		private Transform EquipRoot;
		private ImageAssetItem iconAsset;
		private Item_t_Illustratedhandbook_Mall config;
		private ClientItemData m_Item;
		private UI_IllShop mWnd;
		private GameObject m_Obj;
		/// <summary>
		/// Caches gameObject on the first access.
		/// </summary>
		public GameObject cachedGameObject
		{
			get
			{
				if (this.m_Obj == null)
				{
					this.m_Obj = base.gameObject;
				}
				return this.m_Obj;
			}
		}
		private void Awake()
		{
			UIEventListener.Get(this.BtnExchange).onClick = new UIEventListener.VoidDelegate(this.OnExchangeClick);
			UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSelf);
		}
		public void InitItem(Item_t_Illustratedhandbook_Mall config, UI_IllShop wnd)
		{
			base.gameObject.SetActive(true);
			this.config = config;
			this.mWnd = wnd;
			// Only the first id in ItemIdArray is used; m_Item and the icon are set only when
			// Config_t_item has that id.
			uint num = uint.Parse(config.ItemIdArray[0]);
			Item_t_item item_t_item = null;
			if (Config_t_item.Singleton.configDic.ContainsKey(num))
			{
				item_t_item = Config_t_item.Singleton.configDic[num];
			}
			if (item_t_item != null)
			{
				this.m_Item = ClientItemData.CreateItem(num);
				this.iconAsset = new ImageAssetItem("ItemIcon/", item_t_item.f_IconName, true, false);
				this.iconAsset.Load(delegate
				{
					this.Icon.mainTexture = this.iconAsset.TexObject;
				});
			}
			this.Name.text = config.f_ItemName;
			// The price text is the second element of MaterialItemArray.
			this.Price.text = config.MaterialItemArray[1];
			this.CheckClothEquiped(wnd);
		}
		public void HideItem()
		{
			base.gameObject.SetActive(false);
			if (this.iconAsset != null)
			{
				this.iconAsset.Destroy();
				this.Icon.mainTexture = null;
			}
			this.m_Item = null;
		}
		public void CheckClothEquiped(UI_IllShop wnd)
		{
			// Without an item, the equipped marker is left as it is.
			if (this.m_Item == null)
			{
				return;
			}
			if (wnd.IsTryOnByItem(this.m_Item))
			{
				this.EquipRoot.gameObject.SetActive(true);
				return;
			}
			this.EquipRoot.gameObject.SetActive(false);
		}
		private void OnClickSelf(GameObject go)
		{
			this.mWnd.OnClickItem(this.m_Item);
		}
		private void OnExchangeClick(GameObject go)
		{
			uint itemId = uint.Parse(this.config.ItemIdArray[0]);
			Item_t_item config = Config_t_item.Singleton.GetConfig(itemId);
			Sex_Type roleSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
			// The gender check applies only when the item's f_Type1 is 0; a mall gender of 2
			// passes for either sex, and any other value must equal the role's sex.
			if (config.f_Type1 == 0 && this.config.f_Gender != 2 && this.config.f_Gender != (int)roleSex)
			{
				UIMessageMgr.ShowMessageTips(Localization.Get("性别不符"));
				return;
			}
			// The mall config goes to ui_illbuy as its extra data.
			UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illbuy, UIFlag.none, false, this.config, UIFlag.none);
		}
	}
}
