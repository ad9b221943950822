/*
 * Lets the player spend gold star sand on one star until it reaches its required count. A tap adds
 * one unit and sends it at once; holding the button adds units at an accelerating rate in Update
 * and sends the total on release. The server response rereads the owned count and, when the star
 * is finished, opens the reward window; once that closes, this window broadcasts the star ID and
 * hides. A blurred screen capture serves as background on each show and is destroyed on hide.
 */
using UnityEngine;
using Config;
using Common;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityGMClient;
using ClientData;

namespace Modules.UI
{
    public class UI_ConstellationInjectSandWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_SpGold;
        [SerializeField]
        private BackAndForthWindow m_animWindow;
        [SerializeField]
        private GameObject m_BtnClose;
        [SerializeField]
        private GameObject m_BtnInject;
        [SerializeField]
        private UITexture m_TxBG;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelStarCount;
        [SerializeField]
        private UILabel m_LabelInjectCount;
        [SerializeField]
        private UISprite m_SpriteStar;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UIScrollView m_scrollView;
        [SerializeField]
        private UI_AdWnd m_ADWnd;

        /// <summary>
        /// Gold star sand owned, read on show and after each server response.
        /// </summary>
        private uint m_GoldStarSandCount;
        private ClientStarData m_StarData;
        private Content m_content;
        /// <summary>
        /// Units counted but not yet sent; kept at most m_GoldStarSandCount, and reset to 0 on
        /// press, after sending and on each response.
        /// </summary>
        private uint m_InjectStarCount = 0;
        /// <summary>
        /// Seconds between hold steps; restarts at 0.8 on each press and halves after each step,
        /// down to 0.02.
        /// </summary>
        private float timeOfAdd = 0.8f;
        private bool beginInject = false;
        /// <summary>
        /// Cleared after a hold sends its total, so the click that follows the release adds no
        /// further unit; set again on the next press.
        /// </summary>
        private bool isOnClick = true;
        /// <summary>
        /// Seconds accumulated since the last hold step.
        /// </summary>
        private float pressTime = 0;

        #region override
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_constellation_inject_sand;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = this.OnClickBtnClose;
            UIEventListener.Get(m_BtnInject).onClick = this.OnClickBtnInject;
            UIEventListener.Get(m_BtnInject).onPress = this.OnPressBtnInject;
            UIEventListener.Get(m_SpGold).onClick = this.OnClickGold;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger<GameMsg_S2C_StarSign_InjectSandRes>.AddListener("OnInjectStarSandRes", this.OnInjectStarSandRes);
            Common.Messenger.Messenger<EADType>.AddListener("Str_ActivityADRes", OnActivityADRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<GameMsg_S2C_StarSign_InjectSandRes>.RemoveListener("OnInjectStarSandRes", this.OnInjectStarSandRes);
            Common.Messenger.Messenger<EADType>.RemoveListener("Str_ActivityADRes", OnActivityADRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // ExData must hold a boxed Content; it is read before base.OnShowWnd.
            m_content = (Content)wndData.ExData;
            base.OnShowWnd(wndData);
            m_GoldStarSandCount = ClientItem.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldStar));
            uint ID = m_content.StarID;
            m_StarData = ClientStarSign.Singleton.GetStarData(ID);
            m_LabelName.text = m_StarData.Config.f_StarName;
            RefreshLabel();
            // Light rewards come from the male list for boys and the female list otherwise.
            List<GameHelper.RewardItem> items = GameHelper.ParseRewards(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? m_StarData.Config.f_LightRewardM : m_StarData.Config.f_LightRewardF);
        
            // Reward cells from an earlier showing are removed before this showing's cells are added.
            NGUITools.DestroyChildren(m_grid.transform);
            for(int i = 0 ; i < items.Count ; i ++)
            {
                GoodsItemCtrl item = GoodsItemCtrl.Create(m_grid.gameObject);
                item.Show(items[i], false, false, true);
                item.AddScrollView(m_scrollView);
            }
            m_grid.Reposition();
            UICoroutine.uiCoroutine.StartCoroutine(LoadBlurBG());
            // When CanClick is false the inject button is tinted black, its collider disabled, and
            // the ad window gets the same flag.
            m_BtnInject.GetComponent<UISprite>().color = m_content.CanClick ? Color.white : Color.black;
            m_BtnInject.GetComponent<BoxCollider>().enabled = m_content.CanClick;
            m_ADWnd.m_CanClickEx = m_content.CanClick;
        }

        private void RefreshLabel()
        {
            // The remaining count excludes pending units; since InjectOneStar keeps those at most
            // the owned amount, the unsigned subtraction does not wrap.
            m_LabelStarCount.text = (m_GoldStarSandCount - m_InjectStarCount).ToString();
            // Below the target the current count is blue and the target red; at or above it the
            // whole text is red. The fill is the share reached: 3 current plus 2 pending of 10
            // gives 0.5.
            if(m_StarData.CurrentCount + m_InjectStarCount < m_StarData.Config.f_StarSandNum)
            {
                m_LabelInjectCount.text = string.Format("[0000CD]{0}[-][ff4040]/{1}[-]", m_StarData.CurrentCount + m_InjectStarCount, m_StarData.Config.f_StarSandNum.ToString());
            }
            else
            {
                m_LabelInjectCount.text = string.Format("[ff4040]{0}/{1}", m_StarData.CurrentCount + m_InjectStarCount, m_StarData.Config.f_StarSandNum.ToString());
            }
            m_SpriteStar.fillAmount = (float)(m_StarData.CurrentCount + m_InjectStarCount)  / m_StarData.Config.f_StarSandNum;
        }

        private System.Collections.IEnumerator LoadBlurBG()
        {
            // ReadyShow stays false until the capture ends. Waiting for the end of the frame lets
            // the blurred frame render before the camera of this window's layer is captured at
            // full screen size.
            ReadyShow = false;
            RapidBlurEffect.RenderStart();
            yield return new WaitForEndOfFrame();
            m_TxBG.mainTexture = CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(gameObject.layer), new Rect(0f, 0f, Screen.width, Screen.height));
            RapidBlurEffect.RenderEnd();
            ReadyShow = true;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            m_StarData = null;
            // The captured texture is created on every showing, so it is destroyed here.
            if (m_TxBG.mainTexture != null)
            {
                UnityEngine.Object.Destroy(m_TxBG.mainTexture);
                m_TxBG.mainTexture = null;
            }
        }

        #endregion

        /// <summary>
        /// Adds one pending unit if both the owned sand and the star's remaining room allow it. If
        /// one more would exceed the owned amount, the pending count is set to that amount and the
        /// labels are not refreshed; if it would pass the target, nothing changes. Example: owning
        /// 5 with 8 of 10 done, steps go 0 to 1 to 2, and a third is refused as 2 + 1 + 8 &gt; 10.
        /// </summary>
        private void InjectOneStar()
        {
            if (m_InjectStarCount + 1 > m_GoldStarSandCount)
            {
                m_InjectStarCount = m_GoldStarSandCount;
                return;
            }
            else if(m_InjectStarCount + 1 + m_StarData.CurrentCount > m_StarData.Config.f_StarSandNum)
                return;
            else
                m_InjectStarCount++;
            RefreshLabel();
            if (m_InjectStarCount + m_StarData.CurrentCount > m_StarData.Config.f_StarSandNum)
                beginInject = false;
        }

        private void SendInjectMsg(uint count)
        {
            // The wait indicator stays up until OnInjectStarSandRes clears it.
            UIMessageMgr.ShowMsgWait(true);
            ClientStarSign.Singleton.InjectStarSand(m_StarData.ID, count);
        }

        private void Update()
        {
            // While held, one unit is added each time pressTime reaches the interval; intervals
            // run 0.8, 0.4, 0.2, 0.1, 0.05, 0.025 seconds, then 0.02 onward. pressTime is reset to
            // 0 rather than reduced, so at most one step happens per frame.
            if (beginInject)
            {
                pressTime += Time.deltaTime;
                if(pressTime >= timeOfAdd)
                {
                    timeOfAdd *= 0.5f;
                    pressTime = 0;
                    InjectOneStar();
                    if (timeOfAdd < 0.02f)
                        timeOfAdd = 0.02f;
                }
            }
        }

        private bool IsEnoughResource()
        {
            // The count is unsigned, so this fails only at exactly zero owned.
            if(m_GoldStarSandCount <= 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("EStarSignError_ResourceNotEnough"));
                return false;
            }
            return true;
        }

        private void OnPressBtnInject(GameObject go, bool isPress)
        {
            // Pressing resets the timer, interval and pending count. Releasing with no sand shows
            // the tip and sends nothing; releasing after at least one hold step sends the pending
            // total.
            beginInject = isPress;
            if(isPress)
            {
                timeOfAdd = 0.8f;
                pressTime = 0;
                m_InjectStarCount = 0;
                isOnClick = true;
            }
            else
            {
                if (!IsEnoughResource())
                    return;
                if (m_InjectStarCount > 0)
                {
                    isOnClick = false;
                    SendInjectMsg(m_InjectStarCount);
                    m_InjectStarCount = 0;
                }
            }
        }

        private void OnClickBtnInject(GameObject go)
        {
            // Handles a tap: one unit is added and sent as a count of 1, and nothing is sent when
            // the star has no room left. Skipped after a hold that already sent its total.
            if (!isOnClick || !IsEnoughResource())
                return;
            InjectOneStar();
            if (m_InjectStarCount > 0)
            {
                SendInjectMsg(m_InjectStarCount);
                m_InjectStarCount = 0;
            }
        }
        private void OnClickBtnClose(GameObject go)
        {
            // The close animation is started and Close is set as its completion callback.
            m_animWindow.Hide();
            m_animWindow.OnHide = Close;
        }

        private void OnClickGold(GameObject go)
        {
            UI_ItemInfoWnd.Create(ClientItemData.CreateItem(8u));
        }

        private void OnInjectStarSandRes(GameMsg_S2C_StarSign_InjectSandRes msg)
        {
            // Pending units are cleared and the owned count reread after the server's answer.
            m_InjectStarCount = 0;
            m_GoldStarSandCount = ClientItem.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldStar));
            RefreshLabel();
            UIMessageMgr.ShowMsgWait(false);
            // Code 0 means success; any other code is shown as a localized message keyed by the
            // code's number.
            if(msg.m_nMsgCode == 0)
            {
                if (msg.m_record.bFinished)
                {
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_constellation_inject_sand, msg.m_listRewards, UIFlag.none);
                    // The listener removes itself in OnRewardWndCloseHandle, so it handles a
                    // single close of the reward window.
                    Common.Messenger.Messenger.AddListener("ItemRewardWndClose", this.OnRewardWndCloseHandle);
                }
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()));
            }
        }

        private void OnRewardWndCloseHandle()
        {
            Common.Messenger.Messenger.RemoveListener("ItemRewardWndClose", this.OnRewardWndCloseHandle);
            // Listeners receive the finished star's ID before this window is hidden.
            Common.Messenger.Messenger<uint>.Broadcast("InjectStarSandFull", m_StarData.ID);
            UIManager.HideUIWnd(UIID);
        }

        private void OnActivityADRes(EADType adType)
        {
            // Only star advertisement results trigger an injection, using the count of the first
            // male reward entry in the ad config.
            if (adType != EADType.EADType_Star)
            {
                return;
            }
            AdDataInfo adInfo = ClientActivity.Singleton.GetAdInfo(adType);
            this.SendInjectMsg(adInfo.m_AdConfig.m_listRewardMale[0].m_nCount);
        }

        /// <summary>
        /// Window data built by UI_ConstellationStarWidget: the star to inject into and whether
        /// injecting is allowed.
        /// </summary>
        public struct Content
        {
            public uint StarID;
            public bool CanClick;
        }
    }
}
