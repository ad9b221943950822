/*
 * Shows one baby action card as an item cell: name, icon, either an owned count with a use button
 * or a mall price with a buy button, a lock label, and a movable flag. Clicks go to the IHandler
 * given in Reset(config, handler). That overload must run before the parameterless Reset, which
 * reads the stored config.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public class UI_BabyActionCardItem : UI_BaseWidget
	{
		/// <summary>
		/// Implemented by the owning list. Clicks do nothing until a handler has been set through
		/// Reset.
		/// </summary>
		public interface IHandler
		{
			void OnClickUse(UI_BabyActionCardItem self);
			void OnClickBuy(UI_BabyActionCardItem self);
		}

		#region Tweak
		[SerializeField]
		UITextureEx bg;
		[SerializeField]
		UILabel m_labelName;
		[SerializeField]
		GameObject m_objFlagCanMove;
		[SerializeField]
		UITexture m_textureIcon;
		[SerializeField]
		UILabel m_labelCount;
		[SerializeField]
		GameObject m_btnUse;
		[SerializeField]
		GameObject m_btnBuy;
		[SerializeField]
		UILabel m_labelPrice;
		[SerializeField]
		UILabel m_lockdLabel;
		#endregion

		void Start()
		{
			UIEventListener.Get(m_btnUse).onClick = OnClickUse;
			UIEventListener.Get(m_btnBuy).onClick = OnClickBuy;
		}

		void OnClickUse(GameObject go)
		{
			if (m_handler != null)
			{
				m_handler.OnClickUse(this);
			}
		}

		void OnClickBuy(GameObject go)
		{
			if (m_handler != null)
			{
				m_handler.OnClickBuy(this);
			}
		}

		Item_t_animation_card m_config;
		public Item_t_animation_card Config { get { return m_config; } }
		ImageAssetItem m_assetImage;

		IHandler m_handler;

		public void Reset(Item_t_animation_card config, IHandler handler)
		{
			m_config = config;
			m_handler = handler;
			Reset();
		}

		/// <summary>
		/// A locked card hides the buttons, the count and the price, showing only the lock label.
		/// Otherwise, owning any of the item shows the use button and a count such as "x3" on
		/// background sprite 0. With none owned, it shows the buy button and the first mall price
		/// on background sprite 3.
		/// </summary>
		public void Reset()
		{
			ClientItemData sourceItemData = ClientItemData.CreateItem(m_config.f_item);
			var curCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(m_config.f_item);
			var hasItem = curCount != 0;
			if (Config_t_animation_card.IsLockedBabyAction(m_config))
			{
				m_lockdLabel.cachedGameObject.SetActive(true);
				m_btnUse.SetActive(false);
				m_btnBuy.SetActive(false);
				m_labelCount.gameObject.SetActive(false);
				m_labelPrice.gameObject.SetActive(false);
			}
			else
			{
				m_lockdLabel.cachedGameObject.SetActive(false);
				m_btnUse.SetActive(hasItem);
				m_btnBuy.SetActive(!hasItem);
				m_labelCount.gameObject.SetActive(hasItem);
				m_labelPrice.gameObject.SetActive(!hasItem);
				if (hasItem)
				{
					m_labelCount.text = "x" + curCount.ToString();
				}
				else
				{
					ClientGoodsData clientGoodsData = CSingleton<ClientMall>.Singleton.GetGoodsByID(m_config.f_item);
					m_labelPrice.text = clientGoodsData.FirstPrice.CurrentPrice.ToString();
				}
			}

			m_labelName.text = sourceItemData.ConfigData.f_Name;
			// An f_anim_type of 3 marks the card as movable.
			var canMove = m_config.f_anim_type == 3;
			m_objFlagCanMove.SetActive(canMove);

			string textureName = CSingleton<ClientItem>.Singleton.GetItemIconName(sourceItemData.ConfigData);
			m_assetImage = new ImageAssetItem("ItemIcon/", textureName);
			m_assetImage.Load(() =>
			{
				m_textureIcon.mainTexture = m_assetImage.TexObject;
			});
			if (hasItem)
			{
				bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[0]);
			}
			else
			{
				bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[3]);
			}
		}

		/// <summary>
		/// Clears the icon and destroys the last loaded image asset.
		/// </summary>
		void OnDestroy()
		{
			if (m_assetImage != null)
			{
				m_textureIcon.mainTexture = null;
				m_assetImage.Destroy();
				m_assetImage = null;
			}
		}
	}
}
