/*
 * One row of a couple-posture or mount-card list: Reset or ResetMount fills name, icon, price or
 * remaining time and chooses which of the buy, use and stop buttons show. Button clicks are
 * forwarded with the row itself to an IHandler supplied by the owner, and are ignored while none
 * is set. The icon asset loaded by either reset is released in OnDisable.
 */
using System;
using UnityEngine;

using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;

public class UI_CouplePostureItem : UI_BaseWidget
{
	[SerializeField]UITextureEx m_spriteBG;
	[SerializeField]UILabel m_labelName;
	[SerializeField]UITexture m_textureIcon;
	[SerializeField]UILabel m_labelTime;
	[SerializeField]UILabel m_labelPrice;
	[SerializeField]GameObject m_btnBuy;
	[SerializeField]GameObject m_btnUse;
	[SerializeField]GameObject m_btnStop;
	[SerializeField]GameObject m_objUsing;

	ImageAssetItem m_iconAsset;

	Item_t_animation_card m_data;

	public Item_t_animation_card Data
	{
		get
		{
			return m_data;
		}
	}

	CoupleAction m_coupleAction;

	public CoupleAction CoupleActionItem
	{
		get
		{
			return m_coupleAction;
		}
	}

	IHandler m_handler;

	public interface IHandler
	{
		void OnClickBuy(UI_CouplePostureItem w);
		void OnClickUse(UI_CouplePostureItem w);
		void OnClickStop(UI_CouplePostureItem w);
	}

	void Start()
	{
		m_spriteBG.SetMainTexture("CommonTex/","ItemBG_9");
		UIEventListener.Get(m_btnBuy).onClick = OnClickBuy;
		UIEventListener.Get(m_btnUse).onClick = OnClickUse;
		UIEventListener.Get(m_btnStop).onClick = OnClickStop;
	}

	void OnClickBuy(GameObject go)
	{
		if (m_handler != null)
		{
			m_handler.OnClickBuy(this);
		}
	}

	void OnClickUse(GameObject go)
	{
		if (m_handler != null)
		{
			m_handler.OnClickUse(this);
		}
	}

	void OnClickStop(GameObject go)
	{
		if (m_handler != null)
		{
			m_handler.OnClickStop(this);
		}
	}

	public UI_CouplePostureItem Instantiate(Transform parent)
	{
		// Adds a drag-scroll component to this template before cloning, so the clone carries it,
		// wired to the UIScrollView on the parent's parent.
		gameObject.AddComponent<UIDragScrollView>().scrollView = parent.transform.parent.GetComponent<UIScrollView>();
		return Instantiate<UI_CouplePostureItem>(parent);
	}
		
	/// <summary>
	/// A card counts as owned when the couple data has an action for its item, and as in use when
	/// that action is flagged used. Owned cards show time left; unowned ones show the mall price
	/// looked up by the card's f_id, or 0 if no goods entry is found.
	/// </summary>
	public void Reset(Item_t_animation_card data, IHandler handler)
	{
		m_handler = handler;

		m_data = data;

		m_coupleAction = CSingleton<ClientCouple>.Singleton.GetCoupleAction(data.f_item);

		Item_t_item config = Config_t_item.Singleton.GetConfig(data.f_item);

		bool owned = (m_coupleAction != null);
		bool usered = owned && m_coupleAction.m_bUsed;

		m_labelName.text = config.f_Name;

		GameHelper.LoadItemIcon(config, (Texture2D tex, ImageAssetItem asset) =>
		{
			m_textureIcon.mainTexture = tex;
			m_iconAsset = asset;
		});

		m_labelTime.gameObject.SetActive(owned);
		m_labelPrice.gameObject.SetActive(!owned);
		if (owned)
		{
			TimeSpan timeSpan = Common.CommonFunc.ConvertIntDateTime(m_coupleAction.m_nExpiredTime) - CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
			// Picks the largest whole unit: 1 day 5 hours shows days 1; 5 hours 30 minutes shows
			// hours 5; 40 minutes shows minutes 40. Once expired every unit is zero or negative
			// and the minutes branch shows that value.
			int days = (int)timeSpan.TotalDays;
			int hours = (int)timeSpan.TotalHours;
			int minutes = (int)timeSpan.TotalMinutes;

			if (days > 0)
			{
				m_labelTime.text = string.Format(Localization.Get("{0}天"), days);
			}
			else if (hours > 0)
			{
				m_labelTime.text = string.Format(Localization.Get("{0}小时"), hours);
			}
			else
			{
				m_labelTime.text = string.Format(Localization.Get("{0}分钟"), minutes);
			}
		}
		else
		{
			ClientGoodsData goodsData = CSingleton<ClientMall>.Singleton.GetGoodsByID(data.f_id);
			uint price = (goodsData != null ? goodsData.HighestPrices.OriginalPrice : 0);
			m_labelPrice.text = price.ToString();
		}
		// Buy for unowned; use for owned but idle; stop plus the in-use marker for the one in use.
		m_btnBuy.SetActive(!owned);
		m_btnUse.SetActive(owned && !usered);
		m_btnStop.SetActive(owned && usered);
		m_objUsing.SetActive(owned && usered);
	}

	/// <summary>
	/// Mount variant: no price or buy button, use and stop moved to a fixed position, and in use
	/// when the player's CurSetHorseCardID equals the card's f_id. The time label is left as the
	/// prefab or an earlier Reset set it.
	/// </summary>
	public void ResetMount(Item_t_animation_card data, IHandler handler)
	{
		m_handler = handler;

		m_data = data;
		
		m_labelPrice.cachedGameObject.SetActive(false);
		m_btnBuy.SetActive(false);
		m_btnUse.transform.localPosition = new Vector3(4,-99,0);
		m_btnStop.transform.localPosition= new Vector3(4,-99,0);

		Item_t_item config = Config_t_item.Singleton.GetConfig(data.f_item);

		m_labelName.text = config.f_Name;

		GameHelper.LoadItemIcon(config, (Texture2D tex, ImageAssetItem asset) =>
		{
			m_textureIcon.mainTexture = tex;
			m_iconAsset = asset;
		});

		bool used = CSingleton<ClientPlayer>.Singleton.CurSetHorseCardID == data.f_id;
		m_objUsing.SetActive(used);
		m_btnUse.SetActive(!used);
		m_btnStop.SetActive(used);
	}

	/// <summary>
	/// Releases the icon asset when the row is disabled.
	/// </summary>
	void OnDisable()
	{
		if (m_iconAsset != null)
		{
			m_iconAsset.Destroy();
			m_iconAsset = null;
		}
	}
}
