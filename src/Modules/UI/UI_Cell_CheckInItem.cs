/*
 * A single daily check-in cell. Show picks the reward item and count that match the current
 * player's sex, keeps the resulting item data for the item-info window opened on click, sets the
 * icon and day label, and calls RefreshState. RefreshState draws the background and the signed-in
 * marks from the stored info, and the window calls it again after a check-in succeeds. It reads
 * m_ItemInfo, so it needs a prior Show; Hide sets that field to null.
 */
namespace Modules.UI
{
	using UnityEngine;
	using ClientData;
	using UnityGMClient.Network.Utility;
	using UnityGMClient;
	// 签到界面的，每天签到协议
	public class UI_Cell_CheckInItem : MonoBehaviour 
	{
		private GameObject m_Obj;
		private Transform m_Trans;
		[SerializeField]
		private GameObject m_AlreadySignedIn;
		[SerializeField]
		private UITextureEx m_TxIcon;
		[SerializeField]
		private UILabel m_LabelCount;
		[SerializeField]
		private UILabel m_LabelDay;
		[SerializeField]
		private UISprite m_SpriteState;
		[SerializeField]
		private UISprite m_SpriteCheckHui;
		CheckInItemnfo m_ItemInfo;
		private ClientItemData itemData;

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
			UIEventListener.Get(cachedGameObject).onClick = TipsClick;
		}
        private void TipsClick(GameObject _go)
        {
            //打开道具详细信息
            UIManager.ShowUISync(UIFlag.ui_item_info,UIFlag.none,itemData, UIFlag.none);
        }
        public void Show(CheckInItemnfo info)
		{
			m_ItemInfo = info;
            
			Sex_Type curSexType = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            uint itemCount = info.GetRewardItemCount(curSexType);
			itemData = ClientItemData.CreateItem(info.GetRewardItemID(curSexType),itemCount);
            // The count label is shown only when more than one item is given; a single item shows
            // no number.
            if (itemCount > 1)
			{
				m_LabelCount.cachedGameObject.SetActive(true);
				m_LabelCount.text = itemCount.ToString();
			}else
			{
				m_LabelCount.cachedGameObject.SetActive(false);
			}
			
			RefreshState();
			m_TxIcon.SetMainTexture("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData), true, false, false);
			m_LabelDay.text = info.Config.f_DayStr;
			
			cachedGameObject.SetActive(true);
		}
		
		public void Hide()
		{
			m_ItemInfo = null;
			cachedGameObject.SetActive(false);
		}
		
		public void RefreshState()
		{
			bool isSignedIn = m_ItemInfo.GetCheckState() == CheckInItemState.AlreadyCheckIn;
			// The day-7 cell takes the second background name from
			// UI_CheckInWnd.SpriteName_ItemBG; every other day takes the first.
			if(m_ItemInfo.Config.f_Days == 7)
			{
				m_SpriteState.spriteName = UI_CheckInWnd.SpriteName_ItemBG[1];
			}else
			{
				m_SpriteState.spriteName = UI_CheckInWnd.SpriteName_ItemBG[0];
			}
			
			// Alpha 1 shows the grey overlay on signed-in days; alpha 0 hides it on the rest.
			m_SpriteCheckHui.alpha = isSignedIn?1:0;
			m_AlreadySignedIn.SetActive(isSignedIn);
		}
	}
}
