/*
 * Shows the gift box window for a timed world activity and opens the box after an ad reward. On
 * awake it caches the activity info and the box's rotation tween. When the window is ready a
 * coroutine shakes the box until it is opened, and Update refreshes a countdown once per second
 * and closes the window when time runs out. Clicking the box previews the rewards picked from
 * config by the reward index. A Gift ad result sends a reward request, and a successful response
 * plays the opening effect, shows the rewards, broadcasts and closes. RegisterMessage and
 * RemoveMessage add and remove the two listeners as a pair.
 */
using System.Collections;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;

namespace Modules.UI
{
	public class UI_Activity_World_TuanZiGift : UIWndBase
    {

        [SerializeField]
        private GameObject m_Btn_Close;
        [SerializeField]
        private UISprite m_Spr_Box;
        [SerializeField]
        private UITextureEx m_Tex_Bg;
        [SerializeField]
        private UILabel m_Label_TimeTip;

        /// <summary>
        /// Each shake cycle rotates the box for 0.8 s, then rests it for 2 s.
        /// </summary>
        private float shakeTime = 0.8f;
        private float waitTime = 2.0f;
        private TweenRotation tweenRotation;
        private EffectAssetItem effectAssetItem;
        private ActivityADGifit activityADGifitInfo;
        /// <summary>
        /// Seconds accumulated since the last countdown refresh.
        /// </summary>
        private float timer;

        /// <summary>
        /// Set when the box opens; it ends the shake loop at its next check.
        /// </summary>
        private bool isOpened;
   		public static void Create()
        {
		 	UIManager.ShowUISync(UIFlag.ui_worldupbtn_activity, UIFlag.ui_activity_world_tuanzigift, UIFlag.none, false, null, UIFlag.none);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_activity_world_tuanzigift;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Close).onClick = delegate (GameObject x)
            {
                Close();
            };
            UIEventListener.Get(m_Spr_Box.gameObject).onClick = OnClickBox;
            tweenRotation = m_Spr_Box.gameObject.GetComponent<TweenRotation>();
            // Cached once; if it is null, Update never shows the countdown.
            activityADGifitInfo = CSingleton<ClientActivity>.Singleton.ActivityTuanZiGifit;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_Tex_Bg.SetMainTexture("Activity/Bg/", "bg_tuanzigift",true,false,false);
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            // The shaking starts each time the window becomes ready.
            StartCoroutine(BoxAnimation());
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The message names must match the strings the broadcasters use.
            Messenger<GameMsg_S2C_GetADGiftRewardRes>.AddListener("Str_OnOpenActivityTuanZiGiftReward", OnActivityReward);
            Messenger<EADType>.AddListener("Str_ActivityADRes", ADRewardRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<GameMsg_S2C_GetADGiftRewardRes>.RemoveListener("Str_OnOpenActivityTuanZiGiftReward", OnActivityReward);
            Messenger<EADType>.RemoveListener("Str_ActivityADRes", ADRewardRes);
        }

        void Update()
        {
            if (activityADGifitInfo == null)
                return;
            timer += Time.deltaTime;
            // Once a second the timer resets to 0 and the label is refreshed, dropping any
            // overshoot past 1 s.
            if (timer >= 1.0f)
            {
                timer = 0;
                ShowTimeTips();
            }
        }

        private void ShowTimeTips()
        {
            int serverTime = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            // Seconds left is the activity end time minus the saved server time.
            int leftTime = (int)activityADGifitInfo.m_nEndTime - serverTime;
            if (leftTime > 0)
            {
                System.DateTime t = CommonFunc.ConvertIntDateTime(leftTime);
                m_Label_TimeTip.text = string.Format(Localization.Get("团子离开时间：{0}:{1}:{2}"), t.Hour, t.Minute, t.Second);
            }
            else
            {
                // At zero or below the activity is reported expired and the window closes.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("活动已失效！"));
                Close();
            }
        }

        private void OnClickBox(GameObject go)
        {
            string rewardID = Config_t_tuanzigift.Singleton.Array[0].f_RewardID;
            int itemIndex = (int)activityADGifitInfo.m_nRewardNum;
            // Example: f_RewardID "11|12|13" with reward index 1 selects "12"; empty entries are
            // removed, so "11||12" still gives two entries, and the index must fall inside the
            // result.
            string[] _arr = rewardID.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            uint allRewardID = uint.Parse(_arr[itemIndex]);

            Item_t_drop config = Config_t_drop.Singleton.GetConfig(allRewardID);

            // Each parsed reward element becomes a client item with its count for the preview.
            List<RewardItemElem> elems = GameHelper.ParseRewardItems(config.f_ItemId);
            ClientItemData[] items = new ClientItemData[elems.Count];
            for (int i = 0; i < elems.Count; i++)
            {
                ClientItemData data = ClientItemData.CreateItem(elems[i].m_nItemID, elems[i].m_nCount);
                items[i] = data;
            }
            UI_ItemRewardPreviewWnd.Create(items);
        }

        private void OnSendGetReward(uint _id)
        {
            GameMsg_C2S_GetADGiftReward msg = new GameMsg_C2S_GetADGiftReward();
            // The request carries the ad config id taken from ADRewardRes.
            msg.m_nGiftAD = _id;
            CSingleton<ClientActivity>.Singleton.SendMsg_GetADGiftReward(msg);
        }

        IEnumerator BoxAnimation()
        {
            WaitForSeconds wait = new WaitForSeconds(waitTime);
            WaitForSeconds shake = new WaitForSeconds(shakeTime);
            while (!isOpened)
            {
                if (this.gameObject == null)
                    break;
                // After each shake the rotation is reset to zero so the box rests upright.
                tweenRotation.enabled = true;
                yield return shake;
                tweenRotation.enabled = false;
                m_Spr_Box.transform.localEulerAngles = Vector3.zero;
                yield return wait;
            }
        }

        IEnumerator OpenBox(GameMsg_S2C_GetADGiftRewardRes res)
        {
            // The empty mask is shown for the 2 s the opening effect plays and removed before the
            // rewards appear.
            UIMessageMgr.ShowMsgEmptyMask(true);
            isOpened = true;
            m_Spr_Box.gameObject.SetActive(false);
            // Any earlier effect is destroyed before a new one is loaded and placed at local zero
            // under the box's parent.
            if (effectAssetItem != null)
                effectAssetItem.Destroy();
            effectAssetItem = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_kaibaoxiang_001");
            effectAssetItem.Load(delegate ()
            {
                GameObject obj = GameObject.Instantiate(effectAssetItem.Prefab as GameObject, Vector3.zero, Quaternion.identity, m_Spr_Box.transform.parent);
                obj.transform.localPosition = Vector3.zero;
            });
            yield return new WaitForSeconds(2.0f);

            UIMessageMgr.ShowMsgEmptyMask(false);
            UI_ItemRewardWnd.Create(res.m_listReward);
            // Broadcasts false on the open-gift message before the window closes.
            Messenger<bool>.Broadcast("Str_OnOpenActivityTuanZiGift",false);
            Close();
        }
        void OnActivityReward(GameMsg_S2C_GetADGiftRewardRes res)
        {
            // Only a response code of 0 opens the box; other codes leave it shaking.
            if (res.m_nMsgCode == 0)
            {
                StopCoroutine(BoxAnimation());
                StartCoroutine(OpenBox(res));
            }
        }

        void ADRewardRes(EADType eADType)
        {
            // Only the Gift ad type sends a reward request.
            if (eADType == EADType.EADType_Gift)
            {
                AdDataInfo info = CSingleton<ClientActivity>.Singleton.GetAdInfo(eADType);
                OnSendGetReward(info.m_AdConfig.m_nID);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // The loaded effect is destroyed on hide and the reference dropped, so reopening loads
            // it anew.
            if (effectAssetItem != null)
            {
                effectAssetItem.Destroy();
                effectAssetItem = null;
            }
        }
    }
}
