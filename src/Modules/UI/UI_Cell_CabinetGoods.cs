/*
 * Shows one entry in the blind box cabinet list and handles its buttons. ShowUI finds the style
 * config from the data's m_nType and the series config from that style's f_SeriesID, then picks a
 * layout by cabinet type: an unopened blind box shows the series name, a sex marker and a give
 * button, while other types show the style name with recovery and put-in-bag buttons. Clicks send
 * requests through ClientBlindBox or open controllers held by the blind box window. A gift result
 * arrives through a Messenger listener added in Awake and removed in OnDestroy.
 */
using Common;
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_Cell_CabinetGoods : MonoBehaviour
    {
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelDec;
        [SerializeField] private UISprite m_SpriteBtnGive;
        [SerializeField] private UISprite m_SpriteRecovery;
        [SerializeField] private UISprite m_SpriteBtnToBag;
        [SerializeField] private UISprite m_SpriteSex;
        /// <summary>
        /// Chooses the layout in ShowUI and which panel ClickSelf opens.
        /// </summary>
        private ClientData.BlindBoxFilter_Cabine m_CurrCabineType;
        private ImageAssetItem m_IconElem;
        private ClientData.Sex_Type m_BlindBoxSex;
        private UI_BlindBoxWnd m_BlindBoxWnd;
        /// <summary>
        /// Key of this entry in the dictionary the row passes in; sent with the give, open,
        /// recovery and put-in-bag requests.
        /// </summary>
        private UInt32 m_nID;
        private BlindboxData m_Data;
        private Item_t_blindbox_series m_SeriesConfig;
        private Item_t_blindbox m_BlindBoxConfig;
		private GameObject m_Obj;

		//内部属性
		public GameObject cachedGameObject
		{
			get
			{
				if (m_Obj == null)
				{
					m_Obj = gameObject;
				}
				return m_Obj;
			}
		}
		public void Awake()
        {
            Common.Messenger.Messenger<UInt32>.AddListener(ClientBlindBox.BlindBox_SendBlindBox, OnSendBlindBoxRes);
            // Each button gets its own UIDragScrollView pointed at the scroll view of the cell's
            // existing one, so a drag that starts on a button still scrolls the list; this needs a
            // UIDragScrollView on the cell itself.
            m_SpriteRecovery.cachedGameObject.AddComponent<UIDragScrollView>().scrollView= this.cachedGameObject.GetComponent<UIDragScrollView>().scrollView;
            m_SpriteBtnGive.cachedGameObject.AddComponent<UIDragScrollView>().scrollView = this.cachedGameObject.GetComponent<UIDragScrollView>().scrollView;
            m_SpriteBtnToBag.cachedGameObject.AddComponent<UIDragScrollView>().scrollView = this.cachedGameObject.GetComponent<UIDragScrollView>().scrollView;
        }

        public void Start()
        {
            UIEventListener.Get(m_SpriteBtnGive.cachedGameObject).onClick = ClickGive;
            UIEventListener.Get(m_SpriteBtnToBag.cachedGameObject).onClick = ClickToBag;
            UIEventListener.Get(m_SpriteRecovery.cachedGameObject).onClick = ClickRecovery;
            UIEventListener.Get(cachedGameObject).onClick = ClickSelf;
        }

        public void OnDestroy()
        {
            Common.Messenger.Messenger<UInt32>.RemoveListener(ClientBlindBox.BlindBox_SendBlindBox, OnSendBlindBoxRes);
        }

        private void ClickRecovery(GameObject go)
        {
            if (m_BlindBoxWnd != null)
            {
                // The series currency is narrowed to a byte before the cast to the currency enum,
                // and the price shown is the series recovery price.
                m_BlindBoxWnd.GetRecoveryCtrl.Show(m_nID, (ClientData.MallCurrencyType)(byte)m_SeriesConfig.f_Currency, m_SeriesConfig.f_RecoveryPrice);
            }
        }

        private void ClickGive(GameObject go)
        {
            var _msg =Localization.Get("确认赠送");
            List<FriendInfo> friends = null;
            // Only a Boy or Girl series narrows the friend list to that sex; for any other value,
            // such as Both, null is passed as the list.
            if (m_BlindBoxSex == ClientData.Sex_Type.Boy || m_BlindBoxSex == ClientData.Sex_Type.Girl)
            {
                friends = ClientFriend.Singleton.GetFriendListBySex(m_BlindBoxSex);
            }
           
            UI_SelectFriendWnd.Create(_msg, Send_GiveFriend, false, friends);
        }

        private void Send_GiveFriend(List<FriendInfo> friends)
        {
            // Only the first selected friend receives the box.
            ClientBlindBox.Singleton.SendMsg_SendBlindBox(m_nID, friends[0].RoleID);
        }

        private void ClickToBag(GameObject go)
        {
            // The request is sent only when the player confirms the message box; cancelling sends
            // nothing.
            Common.Messenger.Callback _ok = () => {
                Send_PutInBag();
            };
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("放入背包的商品将可以穿戴使用但不可回收，您确定要放入背包么？"), _ok);
        }
        
        public void Send_PutInBag()
        {
            ClientBlindBox.Singleton.SendMsg_DestroyBlindBox(m_nID, false);
        }

        public void ClickSelf(GameObject go)
        {
            // Unopened blind boxes open the opening panel; every other cabinet type opens the
            // style showcase panel.
            if (m_CurrCabineType== ClientData.BlindBoxFilter_Cabine.BlindBox)
            {
                if (m_BlindBoxWnd!=null)
                {
                    m_BlindBoxWnd.GetOpenBlindBoxCtrl.Show(m_nID, m_SeriesConfig, m_BlindBoxConfig);
                }
            }
            else
            {
                m_BlindBoxWnd.GetShowCtrl.Show(m_BlindBoxConfig, m_SeriesConfig);
            }
        }

        public void HideUI()
        {
            cachedGameObject.SetActive(false);
            // Hiding also releases the icon, so a hidden cell holds no loaded texture.
            CleanData();
        }

        private void CleanData()
        {
            if (m_IconElem!=null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        public void ShowUI(ClientData.BlindBoxFilter_Cabine currType, UI_BlindBoxWnd m_Wnd,UInt32 id, BlindboxData data)
        {
            // Releasing first leaves m_IconElem null, so the check below always passes and the
            // icon is reloaded for the new data on every call.
            CleanData();
            m_BlindBoxWnd = m_Wnd;
            m_CurrCabineType = currType;
            m_nID = id;
            m_Data = data;
            m_BlindBoxConfig = Config_t_blindbox.Singleton.GetConfig(data.m_nType);
            m_SeriesConfig = Config_t_blindbox_series.Singleton.GetConfig(m_BlindBoxConfig.f_SeriesID);
            // True only for the BlindBox filter; it decides which buttons, which name and which
            // icon are shown.
            bool isSeries = m_CurrCabineType == ClientData.BlindBoxFilter_Cabine.BlindBox;
            m_SpriteRecovery.cachedGameObject.SetActive(!isSeries);
            m_SpriteBtnGive.cachedGameObject.SetActive(isSeries);
            m_SpriteBtnToBag.cachedGameObject.SetActive(!isSeries);
            m_BlindBoxSex = (ClientData.Sex_Type)(byte)m_SeriesConfig.f_Gender;
            m_LabelName.text = isSeries ? m_SeriesConfig.f_BlindBoxSeriesName : m_BlindBoxConfig.f_StyleName;
            // Boy selects the "s_boy" sprite and any other sex "s_girl"; the lines below decide
            // whether the marker is visible at all.
            m_SpriteSex.spriteName = m_BlindBoxSex == ClientData.Sex_Type.Boy ? "s_boy" : "s_girl";
            // The marker is shown only for the BlindBox type and then hidden again for Both, so
            // only Boy and Girl series display it.
            m_SpriteSex.cachedGameObject.SetActive(currType == ClientData.BlindBoxFilter_Cabine.BlindBox);
            if (m_BlindBoxSex==ClientData.Sex_Type.Both)
            {
                m_SpriteSex.cachedGameObject.SetActive(false);
            }

            string _IconID = "";
            if (m_IconElem==null)
            {
                if (isSeries)
                {
                    _IconID = m_SeriesConfig.f_IconID;
                }
                else
                {
                    _IconID = m_BlindBoxConfig.f_StylePictureID;
                }
				m_IconElem = new ImageAssetItem("ItemIcon/", _IconID, true);
				m_IconElem.Load(() =>
				{
					this.m_TxIcon.mainTexture = m_IconElem.TexObject;
				});

            }
            cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// A code of 0 counts as success: a tip is shown and the friend selection window, if still
        /// open, is closed; other codes do nothing here.
        /// </summary>
        public void OnSendBlindBoxRes(UInt32 m_nMsgCode)
        {
            if (m_nMsgCode==0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("赠送成功"));
                if (UIManager.IsUIShowing(UIFlag.ui_select_friend))
                {
                    UIManager.HideUIWnd(UIFlag.ui_select_friend);
                }
            }
        }
    }
}
