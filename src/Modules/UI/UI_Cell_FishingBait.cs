/*
 * Shows one fishing-bait entry in a list, with a name, an icon, an owned count and buttons whose
 * visibility depends on ownership and shop availability. The owner creates a cell with
 * Instantiate, then calls InitUI with itself as IHandler plus the bait and item configs. Clicks on
 * the buy and equip buttons go back through that handler with the cell itself, so the owner can
 * read FishingBait. InitUI ends with Reset(false), so an owner that wants the equipped look must
 * call Reset(true) after it.
 */
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
	public class UI_Cell_FishingBait : UI_BaseWidget
	{
		/// <summary>
		/// Implemented by the list owner; each method receives the clicked cell.
		/// </summary>
		public interface IHandler
		{
			void OnClickBuy(UI_Cell_FishingBait w);

			void OnClickEquip(UI_Cell_FishingBait w);
		}

		#region SerializeField
		[SerializeField]
		private UISprite m_SpriteBg;
		[SerializeField]
		private UISprite m_SpriteEquip;
		[SerializeField]
		private UITexture m_TxIcon;
		[SerializeField]
		private UILabel m_LabelCount;
		[SerializeField]
		private GameObject m_BtnEquip;
		[SerializeField]
		private UILabel m_LabEquip;
		[SerializeField]
		private GameObject m_BtnBuy;
		[SerializeField]
		private GameObject m_ObjLock;
		[SerializeField]
		private UILabel m_LabelRes;
		[SerializeField]
		private UILabel m_LabelName;
		#endregion

		private GameObject m_Obj;

		private IHandler m_handler;

		private ImageAssetItem m_ImageItem;


		private Item_t_fishing_bait m_FishingBait;

		public Item_t_fishing_bait FishingBait
		{
			get { return m_FishingBait; }
		}

		/// <summary>
		/// Caches gameObject on first access so later reads skip the engine property.
		/// </summary>
		public GameObject cachedGameObject
		{
			get
			{
				if (null == m_Obj)
					m_Obj = gameObject;
				return m_Obj;
			}
		}

		/// <summary>
		/// Listeners are wired once here; InitUI only swaps m_handler, so a reused cell keeps these
		/// bindings.
		/// </summary>
		void Awake()
		{        
			UIEventListener.Get(m_BtnEquip).onClick = OnEquipClick;
			UIEventListener.Get(m_BtnBuy).onClick = OnBuyClick;
			UIEventListener.Get(cachedGameObject).onClick = OnSelfClick;
		}

		public UI_Cell_FishingBait Instantiate(Transform parent)
		{
			return base.Instantiate<UI_Cell_FishingBait>(parent);
		}

		public void InitUI(IHandler handler, Item_t_fishing_bait m_FishingBaitConfig,Item_t_item m_itemConfig)
		{
			m_handler = handler;
			m_FishingBait = m_FishingBaitConfig;

			m_LabelName.text = m_itemConfig.f_Name;
			// ClearTx destroys any earlier icon asset and nulls m_ImageItem, so the null check
			// below always starts a fresh icon load for this item.
			ClearTx();
			if (m_ImageItem == null)
			{
				m_ImageItem = new ImageAssetItem("ItemIcon/", m_itemConfig.f_IconName);
				// The texture is assigned in the callback once loading finishes; until then
				// m_TxIcon stays empty.
				m_ImageItem.Load(() =>
				{
					m_TxIcon.mainTexture = m_ImageItem.TexObject;
				});
			}

			// A non-zero owned count shows the equip path; zero shows buy if the mall has goods
			// with this item ID, otherwise the lock. For example, 3 owned gives the purple
			// background and the label x3.
			var curCount = ClientItem.Singleton.GetItemAllCount(m_itemConfig.f_ItemID);
			if (curCount != 0)
			{
				m_SpriteBg.spriteName = "item_purple";
				m_LabelCount.text = $"x{curCount}";
				m_LabelCount.cachedGameObject.SetActive(true);
				// m_ObjLock is cleared in this branch, so a reused cell that was locked does not
				// keep the lock showing.
				m_ObjLock.SetActive(false);
				m_BtnBuy.SetActive(false);
				m_BtnEquip.SetActive(true);
			}
			else
			{
				m_LabelCount.cachedGameObject.SetActive(false);
				m_BtnEquip.SetActive(false);
				m_SpriteBg.spriteName = "item_grey";
				var hasItem = ClientMall.Singleton.GetGoodsByID(m_itemConfig.f_ItemID) != null;
				m_BtnBuy.SetActive(hasItem);
				m_ObjLock.SetActive(!hasItem);
				m_LabelRes.text = m_itemConfig.f_Description;
			}

			Reset(false);
		}

		public void ClearTx()
		{
			if(m_ImageItem != null)
			{
				m_ImageItem.Destroy();
				m_ImageItem = null;
				m_TxIcon.mainTexture = null;
			}
		}
		void OnSelfClick(GameObject go)
		{

		}
		void OnBuyClick(GameObject go)
		{
			if (m_handler != null)
				m_handler.OnClickBuy(this);
		}
		void OnEquipClick(GameObject go)
		{
			if (m_handler != null)
				m_handler.OnClickEquip(this);
		}

		/// <summary>
		/// true shows the equipped sprite and picks the first localization key for the caption;
		/// false hides the sprite and picks the other key.
		/// </summary>
		public void Reset(bool selected)
		{                
			m_SpriteEquip.cachedGameObject.SetActive(selected);
			m_LabEquip.text = selected ? Localization.Get("取消装备") : Localization.Get("装备");
		}
	}
}
