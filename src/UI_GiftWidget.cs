/*
 * Gift entry in a present list: ShowAndReset binds a present config and click callback, then
 * ResetSelf shows name, price, icon and the held count. The icon texture is cached after its first
 * load and reused on later refreshes; ShowAndReset clears the cache so a recycled widget loads its
 * new icon. Both the gift and buy buttons call the same callback, which must be set through
 * ShowAndReset before any click.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

public class UI_GiftWidget : MonoBehaviour
{
	[SerializeField]GameObject m_button;
	[SerializeField]GameObject m_btnPresent;
	[SerializeField]GameObject m_btnBuy;
	[SerializeField]UILabel m_name;
	[SerializeField]UITexture m_icon;
	[SerializeField]UILabel m_count;
	[SerializeField]UILabel m_popValue;
	[SerializeField]UITextureEx texIconBg;

	Item_t_present m_data;
	ImageAssetItem m_imgAsset;
	private Texture2D m_textureIcon;
	System.Action<UI_GiftWidget> m_onClick;

	public Texture2D Icon
	{
		get
		{
			return m_textureIcon;
		}
	}

	public Item_t_present Present
	{
		get
		{
			return m_data;
		}
	}

	/// <summary>
	/// Clones the template under parent with unit local scale; the template must carry a
	/// UI_GiftWidget.
	/// </summary>
	public static UI_GiftWidget Instantiate(GameObject template, Transform parent)
	{
		GameObject go = GameObject.Instantiate<GameObject>(template);
		go.transform.parent = parent;
		go.transform.localScale = Vector3.one;
		return go.GetComponent<UI_GiftWidget>();
	}

	void Start()
	{
		UIEventListener.Get(m_button).onClick = OnClickButton;
		UIEventListener.Get(m_btnPresent).onClick = OnClickButton;
		UIEventListener.Get(m_btnBuy).onClick = OnClickBuy;
		texIconBg.SetMainTexture("CommonTex/","bg_icon_pink");
	}

	public void ShowAndReset(Item_t_present data, System.Action<UI_GiftWidget> onClick)
	{
		m_data = data;
		m_onClick = onClick;

		gameObject.SetActive(true);
		m_textureIcon = null;//复用后，就先不显示图标

		ResetSelf();
	}

	public void ResetSelf()
	{
		uint price;
		string currency;
		// Only the price is shown; the currency output is ignored.
		GameHelper.TryGetPrice(m_data.f_ItemID, out price, out currency);
		m_name.text = Modules.UI.UI_CellGiftItem.GetGiftName(m_data);
		m_popValue.text = price.ToString();
		if (m_textureIcon) //解决刷新时，图标加载不出来的问题
		{
			m_icon.mainTexture = m_textureIcon;
		}
		else
		{
			m_imgAsset = new ImageAssetItem("ItemIcon/", m_data.f_Icon, true, false);
			m_imgAsset.Load(() =>
				{
					m_icon.mainTexture = m_imgAsset.TexObject;
					m_textureIcon = m_imgAsset.TexObject;
				});
		}
		// Holding at least one copy shows the count and the present button; zero shows the buy
		// button instead.
		uint cnt = CSingleton<ClientItem>.Singleton.GetItemAllCount(m_data.f_ItemID);
		bool hasCount = (cnt != 0);
		m_count.gameObject.SetActive(hasCount);
		if (hasCount)
		{
			m_count.text = string.Format("x{0}", cnt);
		}
		m_btnPresent.gameObject.SetActive(hasCount);
		m_btnBuy.gameObject.SetActive(!hasCount);
	}

	void OnClickButton(GameObject go)
	{
		m_onClick(this);
	}

	void OnClickBuy(GameObject go)
	{
		m_onClick(this);
	}

	/// <summary>
	/// Releases the last loaded icon asset when the widget is destroyed.
	/// </summary>
	void OnDestroy()
	{
		if (m_imgAsset != null)
		{
			m_imgAsset.Destroy();
			m_imgAsset = null;
		}
	}
}
