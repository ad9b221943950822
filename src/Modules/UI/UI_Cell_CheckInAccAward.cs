/*
 * Shows one cumulative check-in reward as an item icon and a count, and opens the item-info window
 * with that item when the cell is clicked. Show builds fresh item data from the reward element and
 * replaces any icon still loaded from an earlier Show. Hide and CleanIcon release the icon asset,
 * so a reused cell never shows the previous reward's texture.
 */
namespace Modules.UI
{
	using UnityEngine;
	using ClientData;
	using Common;
	using UnityGMClient.Network.Utility;
	using UnityGMClient;
	// 签到界面的，达到累计签到数量 领取奖励 信息
	public class UI_Cell_CheckInAccAward : MonoBehaviour
	{
		private GameObject m_Obj;
		private Transform m_Trans;
		
		[SerializeField]
		private UITexture m_TxIcon;
		[SerializeField]
		private UILabel m_LabelCount;
		
		private ImageAssetItem m_IconElem;
		private ClientItemData m_itemData;
		
		public GameObject cachedGameObject {
			get {
				if(this.m_Obj == null)
				{
					this.m_Obj = base.gameObject;
				}
				
				return this.m_Obj;
			}
		}
		
		public Transform cachedTransform {
			get {
				if(this.m_Trans == null)
				{
					this.m_Trans = base.transform;
				}
				
				return this.m_Trans;
			}
		}
		
		// Use this for initialization
		void Awake () 
		{
			UIEventListener.Get(cachedGameObject).onClick = OnGoClick;
		}
		
		private void OnGoClick(GameObject _go)
		{
			//打开道具详细信息
			UIManager.ShowUISync(UIFlag.ui_item_info,UIFlag.none, m_itemData, UIFlag.none);
		}
		
		public void Show(RewardItemElem elem)
		{
			//生成一个物品信息
			m_itemData = ClientItemData.CreateItem(elem.m_nItemID);
			// The count is cast to ushort, so values above 65535 wrap.
			m_itemData.Count = (ushort)elem.m_nCount;
			
			if(elem.m_nCount>1)
			{
				m_LabelCount.text = elem.m_nCount.ToString();
				m_LabelCount.cachedGameObject.SetActive(true);
			}else
			{
				m_LabelCount.cachedGameObject.SetActive(false);
			}
			
			
			// The old asset is destroyed before a new one is created, so each Show leaves at most
			// one icon asset held.
			CleanIcon();
			m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_itemData.ConfigData), true, false);
			// The texture is assigned only when the asynchronous load completes, not when Show
			// returns.
			m_IconElem.Load(()=>{
				m_TxIcon.mainTexture = m_IconElem.TexObject; 
			});
			
			cachedGameObject.SetActive(true);
		}
		
		public void Hide()
		{
			CleanIcon();
			cachedGameObject.SetActive(false);
		}
		
		private void CleanIcon()
		{
			if(m_IconElem!=null)
			{
				m_IconElem.Destroy();
				m_IconElem = null;
				m_TxIcon.mainTexture = null;
			}
		}
	}
}
