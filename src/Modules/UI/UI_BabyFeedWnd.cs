using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// Feeds a baby or child with configured food items, showing its 3D model and its growth or
    /// vitality value. Create passes the baby ID as extra data. OnShowWnd builds the model, sizes
    /// it by stage, and lists the food items for that stage. A row click reports back through the
    /// IHandler interface. That sends a feed request, or opens quick-buy if none are owned. A feed
    /// that makes the baby grow into a child closes the window.
    /// </summary>
    public class UI_BabyFeedWnd : UI_AutoSortDepthWnd,
        UI_BabyFeedItem.IHandler
    {
        [SerializeField]
        private UITexture m_textureModel;
        [SerializeField]
        private BackAndForthWindow m_anim;
        [SerializeField]
        private UI_BabyFeedItem m_objItem;
        [SerializeField]
        private UIScrollView m_scroll;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UILabel m_labelName;
        [SerializeField]
        private UILabel m_labelValue;
        [SerializeField]
        private UI_BabyTexture m_babyTexture;
        [SerializeField]
        private GameObject m_helpBtn;
        private uint m_babyID;
        /// <summary>
        /// Set on each show and read by the help button to pick its text.
        /// </summary>
        private bool m_isChild;
        
        protected override UIFlag UIFlag { get { return UIFlag.ui_baby_feed; } }

        public static void Create(uint babyID)
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_feed, UIFlag.none, false, babyID, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Clicking the full-screen background texture closes the window.
            UIEventListener.Get(m_textureModel.gameObject).onClick = delegate { Hide(); };
            UIEventListener.Get(m_helpBtn).onClick = delegate 
            {
                string content;
                if (m_isChild)
                {
                    content = Localization.Get("喂养儿童宝宝，可以[ff0000]恢复[-]活力值。活力值，可用于学习、旅行。");
                }
                else
                {
                    content = Localization.Get("喂养婴儿宝宝，可以[ff0000]增加[-]成长值。成长值升满后，婴儿宝宝自动成长为儿童宝宝。");
                }

                UIMessageMgr.ShowMessageBoxOnlyOK(content);
            };

            // The blurred screenshot is taken once at awake, not on each show.
            m_textureModel.mainTexture = UI_VagueBackgroundWnd.GetVagueScreenShot(gameObject);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Unlike the sibling windows, the ID is read after the base show runs.
            m_babyID = (uint)wndData.ExData;

            var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
            m_babyTexture.BabyRenderer.CreateModel(baby);
            // The vehicle costume is removed from the displayed model.
            m_babyTexture.BabyRenderer.ShowingBaby.PutOffOneCostume(ItemCloth_3rdType.Vehicle);
            m_isChild = (baby.EnumStage == BabyInfo.Stage.Child);
            // A child gets a 210 by 420 texture and any other stage gets 360 by 720.
            int size = m_isChild ? 210 : 360;
            m_babyTexture.UITextureObj.SetDimensions(size, size*2);
            m_anim.Show();
            m_labelName.text = baby.ColoredName;
            ResetValue();

            // The Baby stage lists baby food and any other stage lists child food.
            int categoryType = (baby.m_nStage == (byte)BabyInfo.Stage.Baby) ? (byte)ItemMaxType.ItemMaxType_feed_baby : (byte)ItemMaxType.ItemMaxType_feed_child;
            var list = Config_t_item.Singleton.GetAssignmentList((ushort)categoryType);
            for (int i = 0; i < list.Count; ++i)
            {
                m_objItem.Instantiate<UI_BabyFeedItem>(m_grid.transform).ShowAndReset(list[i].f_ItemID, this);
            }

            Invoke("ResetScroll", 0.0f);
        }

        private void ResetValue()
        {
            var constant = Config_t_baby_constant.Singleton.Array[0];
            var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
            // The Baby stage shows growth against the growth cap, and every other stage shows
            // vitality against the vitality cap, from the same m_nValue.
            if(baby.m_nStage == (byte)BabyInfo.Stage.Baby)
            {
                UInt32 max = constant.f_GrowthValue;
                string format = Localization.Get("成长值：{0}/{1}");
                m_labelValue.text = string.Format(format, baby.m_nValue, max);
            }
            else
            {
                UInt32 max = constant.f_VitalityValue;
                string format = Localization.Get("活力值：{0}/{1}");
                m_labelValue.text = string.Format(format, baby.m_nValue, max);
            }
        }

        private void ResetScroll()
        {
            m_grid.Reposition();
            m_scroll.ResetPosition();
        }


        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = Close;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Hide();
        }

        void UI_BabyFeedItem.IHandler.OnClick(UI_BabyFeedItem self)
        {
            var count = CSingleton<ClientItem>.Singleton.GetItemAllCount(self.ItemId);
            if (count > 0)
            {
                var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
                // Only children are capped here, by the vitality maximum. Baby-stage feeding has
                // no cap check on the client.
                if (baby.m_nStage == (byte)BabyInfo.Stage.Child)
                {
                    UInt32 max = Config_t_baby_constant.Singleton.Array[0].f_VitalityValue;
                    if (baby.m_nValue >= max)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("活力值已满"));
                        return;
                    }
                }

                CSingleton<ClientBaby>.Singleton.Feed(baby.m_nID, self.ItemId, 1, (UInt32 msgcode, bool grow2Child) =>
                {
                    if (0 == msgcode)
                    {
                        // Growing into a child closes the window, since its stage-specific item
                        // list and value no longer apply.
                        if (grow2Child)
                        {
                            UIMessageMgr.ShowMessageTips(Localization.Get("已成长为儿童"));
                            Close();
                        }
                        else
                        {
                            self.ResetSelf();
                            ResetValue();
                            // The eating animation picks its child variant from the stage on the
                            // baby object that was fetched before the request.
                            m_babyTexture.BabyRenderer.PlayEatAnim(baby.EnumStage == BabyInfo.Stage.Child);
                            UIMessageMgr.ShowMessageTips(Localization.Get("喂养成功"));
                        }
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgcode.ToString()));
                    }
                });
            }
            else
            {
                // After a quick purchase, ResetSelf refreshes the row's item count.
                UI_QuickBuyWnd.CreateWnd(self.ItemId, 1, self.ResetSelf);
            }
        }
    }
}
