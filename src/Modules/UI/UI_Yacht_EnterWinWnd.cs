/*
 * Shows a notice for a party that has not started yet. The party ID comes in the window data, and
 * the change-room button is offered only when that ID matches the player's own party. OnShowWnd
 * refreshes the texts and the button state on every show, while InitWndOnAwake binds the two
 * button handlers once. The change button opens the create-room window under the select-room flow
 * and then closes this one.
 */
using ClientData;
using GM.LogicEvent;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Yacht_EnterWinWnd : UIWndBase
    {
        #region 序列化
        [SerializeField] private GameObject m_ChangeBtn;//展开房间
        [SerializeField] private GameObject m_CloseBtn;//关闭

        [SerializeField] UILabel Content;
        [SerializeField] UILabel BtnLabel;
        [SerializeField] UILabel TipsLabel;
        [SerializeField] UITextureEx TxBg;

        #endregion


        //变量

        private uint partyID;

        UnityGMClient.PartyInfo myParty;



        #region 生命周期

        /// <summary>
        /// 设置窗口标识
        /// 继承UIWndBase必须重写此方法
        /// 调用时机:Awake()方法里被自动调用
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_yacht_enterpartywarn;
        }

        /// <summary>
        /// 此方法会在Awake方法之前, Init方法会在awake方法之后调用
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            TxBg.SetMainTexture("CommonTex/", "panel_bg_new", true);
            if (wndData != null && wndData.ExData != null)
            {
                // ExData is unboxed straight to uint, so it must hold a boxed uint; any other
                // boxed type throws InvalidCastException here.
                partyID = (uint)wndData.ExData;
                Content.text = Localization.Get("该派对暂未开启\n请关注开启时间");
                BtnLabel.text = Localization.Get("修改房间");
                TipsLabel.text = Localization.Get("提示");

                // The player's party info is read again on each show, so the button state follows
                // the current party rather than one cached at awake.
                myParty = CSingleton<ClientParty>.Singleton.myPartyInfo;

                //是否是自己的派对,是 -->修改按钮可用;
                if (myParty.m_nPartyID == partyID)
                {
                    m_ChangeBtn.SetActive(true);
                }
                else
                {
                    m_ChangeBtn.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 初始化类, 初始化方法, 仅进行一次初始化
        /// Awake方法会在Init方法调用之前被调用
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Assigning onClick replaces any earlier delegate instead of adding one, so binding
            // again would not double the handlers.
            UIEventListener.Get(m_ChangeBtn).onClick = OnClickChange;
            UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        }
        #endregion


        #region 成员方法
        private void OnClickClose(GameObject go)
        {
            Close();
        }
        private void OnClickChange(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_yacht_createroom, UIFlag.none, false, false);
            Close();
        }
        #endregion
    }
}
