/*
 * Asks the player whether to feed every fish or only the fish with hangers, then sends one feed
 * request to ClientFish. The mode comes from the check boxes. The confirm button checks that a
 * mode is set and that the chosen list is not empty, and a food shortage reported back by the
 * request leads to a quick-buy offer.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_Aquarium_FeedAllFishWnd : UIWndBase
    {
        [SerializeField] private GameObject m_Btn_Close;
        [SerializeField] private UICheckBox[] modeChooseArray;
        [SerializeField] private UITextureEx m_Tex_BG;
        [SerializeField] private GameObject m_Btn_Sure;
        [SerializeField] private GameObject m_Btn_Cancel;

        //模式选择 1-投喂所有鱼 2.投喂已挂件的鱼
        private int chooseState = 0;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_feedallfish;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            for (var i = 0; i < modeChooseArray.Length; i++)
            {
                modeChooseArray[i].onChange = OnModeChoose;
            }
            UIEventListener.Get(m_Btn_Close).onClick = (x) => Close();
            UIEventListener.Get(m_Btn_Sure).onClick = OnClickSure;
            UIEventListener.Get(m_Btn_Cancel).onClick = (x) => Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_Tex_BG.SetMainTexture("CommonTex/", "panel_bg");
        }

        private void OnModeChoose(UICheckBox box)
        {
            // Uncheck events are ignored. The first box selects mode 1 and any other box selects
            // mode 2.
            if (!box.value) return;
            chooseState = (box.mIndex == 0) ? 1 : 2;
        }

        private void OnClickSure(GameObject go)
        {
            if (chooseState == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("选择要投喂的模式"));
                return;
            }

            // The list is only counted; the request itself carries just the mode flag.
            var feedList = chooseState == 1 ? CSingleton<ClientFish>.Singleton.GetAllFishList() : CSingleton<ClientFish>.Singleton.GetHangerFishIDList();
            int goalCount = feedList.Count;
            if (goalCount > 0)
            {
                // The first callback receives the missing food count and shows it. On OK it opens
                // quick buy for a fixed item with that amount, broadcasting a food count update
                // after buying. The last callback closes this window.
                CSingleton<ClientFish>.Singleton.SendFeedAllFish(x =>
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(
                    string.Format(Localization.Get("鱼饲料不足，还差{0}个补满，点击确认购买"), x),
                     () =>
                     {
                         UI_QuickBuyWnd.CreateWnd(94,x, () =>
                         {
                             Messenger.Broadcast("str_UpdateFoodCount");
                         },true);
                     }
                    );
                }, chooseState == 1, () => Close());
            }
            else
            {
                // An empty list shows a mode-specific message and closes the window once it is
                // acknowledged.
                UIMessageMgr.ShowMessageBoxOnlyOK(chooseState == 1 ? Localization.Get("没有鱼") : Localization.Get("没有饥饿的鱼"), () =>
                {
                    Close();
                });
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

        }
    }
}
