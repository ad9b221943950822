/*
 * Shows a tooltip for a currency or item icon while it is held down. Start hooks NGUI's press
 * event, resolves the icon sprite and UI camera, and, for some sprite names, loads the title and
 * tips from the item config. A press broadcasts ShowLittleTips with localized texts and a point
 * below the icon, and a release broadcasts HideLittleTips. AutoAdd is an editor action that sets
 * up the collider and the keys from the sprite name.
 */
using UnityEngine;

public class LittleTipsComponet : MonoBehaviour {
	[SerializeField]
	private Vector3 m_Offset=new Vector3(0,-50,0);
	[SerializeField]
	private string m_Title;
	[SerializeField]
	private string m_Tips;

	[SerializeField]
	private UISprite m_SpriteIcon;

	/// <summary>
	/// This is static, so the first camera found by any instance is reused by all of them.
	/// </summary>
	public static Camera m_Camera;

	void Start(){
		// NGUI calls onPress with true when the press starts and false when it ends. Assigning
		// with = replaces any earlier onPress handler on this object.
		UIEventListener listener=UIEventListener.Get(gameObject);
		listener.onPress=OnPressObj;

		if(m_SpriteIcon==null){
			m_SpriteIcon=gameObject.GetComponent<UISprite>();
		}

		if(m_Camera==null){
			m_Camera=UICamera.FindCameraForLayer(gameObject.layer).GetComponent<Camera>();
		}

		// Runs after the sprite lookup because it switches on the sprite name. A matching name
		// overwrites any serialized title and tips.
		LocalizationGet();
	}

	private void LocalizationGet(){
		Item_t_item itemConfig=null;
		// Only six sprite names are read from the config by item id; for other names the
		// serialized or SetTitle/SetTips values stay. The name and description stored here later
		// go through Localization.Get as keys.
		switch(m_SpriteIcon.spriteName){
		case "new/courtyard_glod":
			itemConfig = Config_t_item.Singleton.GetConfig(90);
			m_Title = itemConfig.f_Name;
			m_Tips = itemConfig.f_Description;
			break;
		case "new/spirit_power":
			itemConfig = Config_t_item.Singleton.GetConfig(334);
			m_Title = itemConfig.f_Name;
			m_Tips = itemConfig.f_Description;
			break;
        case "new/item_world_epistar":
            itemConfig = Config_t_item.Singleton.GetConfig(312);
            m_Title = itemConfig.f_Name;
            m_Tips = itemConfig.f_Description;
            break;
		case "fishcoin":
			itemConfig = Config_t_item.Singleton.GetConfig(93);
			m_Title = itemConfig.f_Name;
			m_Tips = itemConfig.f_Description;
			break;
		case "new/redgem":
			itemConfig = Config_t_item.Singleton.GetConfig(91);
			m_Title = itemConfig.f_Name;
			m_Tips = itemConfig.f_Description;
			break;
		case "new/family":
			itemConfig = Config_t_item.Singleton.GetConfig(98);
			m_Title = itemConfig.f_Name;
			m_Tips = itemConfig.f_Description;
			break;
		}
	}

	/// <summary>
	/// Returns this so calls can be chained. Values set before Start runs can still be overwritten
	/// there for the six config-backed sprite names.
	/// </summary>
	public LittleTipsComponet SetTitle(string _data){
		m_Title=_data;
		return this;
	}

	public LittleTipsComponet SetTips(string _data){
		m_Tips=_data;
		return this;
	}

	public LittleTipsComponet SetSprite(UISprite _data){
		m_SpriteIcon=_data;
		return this;
	}

	/// <summary>
	/// 用户长按触发的回调函数
	/// </summary>
	/// <param name="_obj">Object.</param>
	/// <param name="_isShow">If set to <c>true</c> is show.</param>
	private void OnPressObj(GameObject _obj,bool _isShow){
		if(m_Camera==null){
			m_Camera=UICamera.FindCameraForLayer(gameObject.layer).GetComponent<Camera>();
		}

		if(_isShow){
            // Goes through screen space so that m_Offset is measured in pixels, then converts back
            // with the same camera to get the world point sent to listeners.
            Vector3 screenPos = m_Camera.WorldToScreenPoint(m_SpriteIcon.transform.position);
            Vector3 worldPos=m_Camera.ScreenToWorldPoint(screenPos+m_Offset);
			Common.Messenger.Messenger<UISprite,string,string,Vector3>.Broadcast("ShowLittleTips",m_SpriteIcon,Localization.Get(m_Title),Localization.Get(m_Tips),worldPos);
		}else{
			Common.Messenger.Messenger.Broadcast("HideLittleTips");
		}

	}

	/// <summary>
	/// Editor helper run from the context menu. It ensures a trigger BoxCollider 130x60 in size,
	/// centred 45 units right of the pivot, then maps the sprite name to localization keys.
	/// </summary>
	[ContextMenu("Execute")]
	public void AutoAdd(){
		BoxCollider _collider=gameObject.GetComponent<BoxCollider>();

		if(_collider==null){
			_collider=gameObject.AddComponent<BoxCollider>();
		}
		_collider.isTrigger=true;
		_collider.center=new Vector3(45,0,0);
		_collider.size=new Vector3(130,60,1);

		UISprite _us=gameObject.GetComponent<UISprite>();
		if(_us!=null){
			m_SpriteIcon=_us;
			// Unknown sprite names log an error and leave the title and tips unchanged, but the
			// collider set up above stays.
			switch(_us.spriteName){
			case "new/gold":
				m_Title="Gold_Name";
				m_Tips="Gold_Des";
				break;
			case "new/gem":
				m_Title="Diamond_Name";
				m_Tips="Diamond_Des";
				break;
			case "starStone":
				m_Title="Rubasse_Name";
				m_Tips="Rubasse_Des";
				break;
			case "new/heart":
				m_Title="Strength_Name";
				m_Tips="Strength_Des";
				break;
			case "new/contribution":
				m_Title="Contribution_Name";
				m_Tips="Contribution_Des";
				break;
			case "gemStar":
				m_Title="DiamondStar_Name";
				m_Tips="DiamondStar_Des";
				break;
			case "new/pt":
				m_Title="Coupon_Name";
				m_Tips="Coupon_Des";
				break;
			case "goldStar":
				m_Title="GoldStar_Name";
				m_Tips="GoldStar_Des";
				break;
			case "points":
				m_Title="Integral_Name";
				m_Tips="Integral_Des";
				break;
			case "spiritStone":
				m_Title="GoldBell_Name";
				m_Tips="GoldBell_Des";
				break;
			case "new/s_group_c_little":
				m_Title="DanceGroupCoin_Name";
				m_Tips="DanceGroupCoin_Des";
				break;
			case "spirit_ball":
				m_Title="SpiritBall_Name";
				m_Tips="SpiritBall_Des";
				break;
			case "new/coin1_small":
				m_Title="SpriteWishCoin";
				m_Tips="SpriteWishCoin_Des";
				break;
			case "new/coin2_small":
				m_Title="AngelWishCoin";
				m_Tips="AngelWishCoin_Des";
				break;
			case "sprite_hatch_coin":
				m_Title="SpriteHatchCoin";
				m_Tips="SpriteHatchCoin_Des";
				break;
			case "Idol_icon":
				m_Title="IdolCoin";
				m_Tips="IdolCoin_Des";
				break;
			case "lovetree_water_small":
				m_Title="LoveTreeCoin";
				m_Tips="LoveTree_Des";
				break;
			case "sakuraCoin":
				m_Title="SakuraCoin";
				m_Tips="Sakura_Des";
				break;
			case "keycoin":
				m_Title="KeyCoin_Name";
				m_Tips="KeyCoin_Des";
				break;
			case "new/family":
				m_Title="FamilyItem_Name";
				m_Tips="FamilyItem_Des";
				break;
			case "energy":
				m_Title="IdolEnergy_Name";
				m_Tips="IdolEnergy_Des";
				break;
			case "fishcoin":
				m_Title="FishCoin";
				m_Tips="FishCoin_Des";
				break;
			case "new/courtyard_glod":
				m_Title="HomeCoin";
				m_Tips="HomeCoin_Des";
				break;
			case "sirenShopCoin":
				m_Title="sirenShopCoin";
				m_Tips="sirenShopCoin_Des";
				break;
			case "new/spirit_power":
				m_Title="SpiritPower";
				m_Tips="SpiritPower_Des";
				break;
            case "new/item_world_epistar":
                m_Title = "Item_world_epistar";
                m_Tips = "Item_world_epistar_Des";
                break;
			default:
				Debug.LogError("_us.spriteName=="+_us.spriteName);
				break;
			}
			// Stops NGUI from resizing the collider to the sprite, which would undo the fixed size
			// set above.
			_us.autoResizeBoxCollider=false;
		}
	}
}
