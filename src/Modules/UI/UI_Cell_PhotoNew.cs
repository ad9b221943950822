/*
 * Shows one numbered photo slot in a player's profile grid and keeps it in one of four states:
 * locked, empty, loading or holding a photo. InitUI turns a zero-based position into a one-based
 * slot index and locks slots beyond the player's PhotoItemCount. For other slots it asks
 * PhotoLoadHelp for the stored photo and switches to HasPhoto only if the callback still matches
 * this cell. Messenger events for deleted and edited photos update the cell whose index matches,
 * and clicks are broadcast so the owning window can react. Listeners are added in Awake and
 * removed in OnDestroy.
 */
using Common.Messenger;
using ExcelConfig;
using ClientData;
using UILib;
using UnityEngine;
using Common;

namespace Modules.UI
{
    public class UI_Cell_PhotoNew : MonoBehaviour
    {
		[SerializeField]
		private UISprite m_SpriteBackGroud;

		[SerializeField]
		private UISprite m_SpriteState;

		[SerializeField]
		private UITexture m_TextureIcon;

		[SerializeField]
		private CellPhotoType m_CellType;

		private GameObject m_Obj;
		public GameObject cachedGameObject
		{
			get
			{
				if (null == m_Obj)
				{
					m_Obj = gameObject;
				}

				return m_Obj;
			}
		}
		//记录index,从1开始
		private uint m_index = 10000;

        private CellPhotoState m_photoState ;

		private CommonPlayerInfo m_roleInfo;

		void Awake()
		{
			UIEventListener.Get(m_SpriteBackGroud.cachedGameObject).onClick = OnCellPhotoClick;
			
			RegisteMessage();
		}

        //注册消息监听
        private void RegisteMessage()
        {			
			Messenger<uint>.AddListener("OnPhotoDelete", OnPhotoDelete);
			Messenger<Texture, uint>.AddListener("OnPhotoEditOver", OnPhotoEditOver);
		}

        private void RemoveMessage()
        {			
			Messenger<uint>.RemoveListener("OnPhotoDelete", OnPhotoDelete);
			Messenger<Texture, uint>.RemoveListener("OnPhotoEditOver", OnPhotoEditOver);
		}
		


		void OnCellPhotoClick(GameObject go)
		{
			// These tips only inform the player, because the click is broadcast below in every
			// state, so listeners must check GetState themselves.
			if (GetState() == CellPhotoState.Loading)
			{
				UIMessageMgr.ShowMessageTips(Localization.Get("图片正在加载中..."));
			}
			else if (GetState() == CellPhotoState.Lock)
			{
				UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("此格子VIP{0}开启"), UnLockVipLevel(m_index)));
            }

			Debug.Log("Str_OnPhotoCellClick");
			Messenger<UI_Cell_PhotoNew>.Broadcast("OnPhotoCellClick", this);
		}

		//页面显示时初始化ui相关
		public void InitUI(int _index, CommonPlayerInfo _roleInfo)
		{
			// Nothing is done when neither the slot nor the player has changed, so a repeated
			// refresh does not start a new load. The starting value of 10000 makes an early call
			// count as a change, so InitUI(0, p) sets m_index to 1.
			if (_index + 1 != m_index || _roleInfo != m_roleInfo)
			{
				m_index = (uint)(_index + 1);
				m_roleInfo = _roleInfo;

				// 未解锁的格子
				if (m_index > _roleInfo.PhotoItemCount)
				{
					SetLockState();
					return;
				}

				if (_roleInfo.HasPhoto(m_index))
				{
					m_photoState = CellPhotoState.Loading;
					// The callback may arrive after this cell has been reused for another slot, so
					// a result whose index or player no longer matches is dropped.
					PhotoLoadHelp.instance.LoadPhotoItem(_roleInfo.SereverID, _roleInfo.RoleID, m_index, false, false, (PhotoItem _data) =>
					{
						if (_data != null && _data.index == m_index && _roleInfo == m_roleInfo)
						{
							SetHasPhotoState();
							SetAvartar(_data.texture);
						}
					});
				}
				//空闲格子
				else
				{
					SetNullState();
				}
			}
		}

		//页面显示时初始化ui相关
		public void InitUI(int _index)
		{
			gameObject.name = _index.ToString();//record index
			
			// The player is taken from whichever profile window is open: the other-player window
			// when it is showing, otherwise the personal one.
			CommonPlayerInfo roleInfo;
			//个人信息界面
            if (UIManager.IsUIShowing(UIFlag.ui_other_player_info_new) == false)
			{
				roleInfo = UI_PersonalInfoNewWnd.roleInfo;
			}
			//他人信息界面
            else
			{
				roleInfo = UI_OtherPlayerInfoNewWnd.m_RoleInfo;
			}

			// Unlike the two-argument overload, only the index decides whether to reload here.
			if (_index + 1 != m_index)
			{
				m_index = (uint)(_index + 1);

				// 未解锁的格子
				if (m_index > roleInfo.PhotoItemCount)
				{
					SetLockState();
					return;
				}

				if (roleInfo.HasPhoto(m_index))
				{
					m_photoState = CellPhotoState.Loading;
					PhotoLoadHelp.instance.LoadPhotoItem(roleInfo.SereverID, roleInfo.RoleID, m_index, false, false, (PhotoItem _data) =>
					{
						if (_data != null && _data.index == m_index)
						{
							SetHasPhotoState();
							SetAvartar(_data.texture);
						}
					});
				}
				//空闲格子
				else
				{
					SetNullState();
				}
			}
		}

		//页面关闭时隐藏
		public void HideUI()
		{
			cachedGameObject.SetActive(false);
		}

		void SetLockState()
		{
			m_photoState = CellPhotoState.Lock;
			m_SpriteState.cachedGameObject.SetActive(true);
			m_TextureIcon.enabled = false;
		}

		void SetNullState()
		{
			m_photoState = CellPhotoState.Null;
			m_SpriteState.cachedGameObject.SetActive(false);
			m_TextureIcon.enabled = false;        
		}

		void SetHasPhotoState()
		{
			m_photoState = CellPhotoState.HasPhoto;
			// This leaves the icon's enabled flag alone, and SetAvartar turns it on once a texture
			// is present.
			m_SpriteState.cachedGameObject.SetActive(false);
		}
		
        public CellPhotoState GetState()
        {
			return m_photoState;			        
		}

		public UITexture GetTexture()
		{
			return m_TextureIcon;
		}

		public uint Index
		{
			get
			{
				return m_index;
			}
		}

		public void SetAvartar(Texture data)
		{
			// A null texture changes nothing, so the previous image and enabled flag stay as they
			// were.
			if (data != null)
			{				
				m_TextureIcon.enabled = true;
				m_TextureIcon.mainTexture = data;
			}
		}

		void OnPhotoDelete(uint _index)
		{
			// Every cell receives this broadcast, and only the one with the matching one-based
			// index reacts.
			if (_index == m_index)
			{
				SetNullState();                
			}
		}

		void OnPhotoEditOver(Texture _texture , uint _index)
		{
			if (_index == m_index)
			{
				SetHasPhotoState();
				SetAvartar(_texture);
			}
		}


		void OnDestroy()
		{
			RemoveMessage();
		}

		private uint UnLockVipLevel(uint _data)
		{
			// This returns the VIP level of the first entry, in dictionary order, whose f_PhotoNum
			// is at least the slot index. For example, slot 5 matches an entry with f_PhotoNum 5,
			// because 4 < 5.
			foreach (Item_t_vip _item in Config_t_vip.Singleton.configDic.Values)
			{
				if (_data -1 < _item.f_PhotoNum)
				{
					return _item.f_VIP;
				}
			}

            // When no entry allows that many photos, the number of entries is returned as the
            // level.
            return (uint)Config_t_vip.Singleton.configDic.Count;
		}
    }
}
