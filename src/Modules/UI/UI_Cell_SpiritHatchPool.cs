/*
 * Drives one spirit hatch pool panel, in either a common mode with a row of selectable pool
 * buttons or a time-limited mode for a single configured pool. One of the two Load overloads must
 * run first, because each sets the current pool that the hatch, detail and selection handlers
 * read. The parameterless Load also builds the button-to-point map and the initial selection that
 * CommonElfSelected depends on. Hatch clicks check the player's hatch-coin count, then either open
 * the coin purchase window or send a hatch request for the current pool. An ad check at Awake
 * repositions the single-hatch button, and an ad-result message triggers a single hatch.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SpiritHatchPool : MonoBehaviour
    {

        [SerializeField]
        GameObject btn_HatchOne;
        [SerializeField]
        GameObject btn_HatchTen;
        [SerializeField]
        GameObject btn_HatchDetails;
        [SerializeField]
        GameObject btn_HatchRewards;
        [SerializeField]
        GameObject[] typeBtnArray;

        [SerializeField]
        UITextureEx m_HatchPoolMainBg;
        [SerializeField]
        UIScrollView m_ScrollView;
        [SerializeField]
        GameObject m_CommonPoolBtnRoot;
        [SerializeField]
        List<GameObject> m_CommonBtnList;
        [SerializeField]
        List<GameObject> m_CommonPointList;
        [SerializeField]
        GameObject m_TimeLimited;
        /// <summary>
        /// Maps each common pool button to the indicator point at the same list position; filled by
        /// the parameterless Load.
        /// </summary>
        Dictionary<GameObject, GameObject> m_CommonDic;
        /// <summary>
        /// The pool that hatch requests and the details window use; set by either Load overload or
        /// by selecting a common pool button.
        /// </summary>
        Item_t_spirit_hatch_constant pool;
        /// <summary>
        /// Currently highlighted common pool button; CommonElfSelected restyles it back to the
        /// unselected look when another button is chosen.
        /// </summary>
        GameObject selectedBtn;
        public const string btn_Selected = "icon_Selected";
        public const string btn_Unselected = "icon_UnSelected";
        public const string point_Selected = "point_Selected";
        public const string point_Unslected = "point_Unselected";
        // Use this for initialization
        void Awake()
        {
            UIEventListener.Get(btn_HatchOne).onClick = OnClickHatchOne;
            UIEventListener.Get(btn_HatchTen).onClick = OnClickHatchTen;
            UIEventListener.Get(btn_HatchDetails).onClick = OnClickBtnHatchDetails;
            UIEventListener.Get(btn_HatchRewards).onClick = OnClickBtnHatchRewards;

            // Every common pool button shares one handler, which finds the chosen pool from the
            // button's position in m_CommonDic.
            foreach (var btn in m_CommonBtnList)
            {
                UIEventListener.Get(btn).onClick = CommonElfSelected;
            }

            // Ad results arrive through the messenger; the listener is removed in OnDestroy so a
            // destroyed panel is not called back.
            Common.Messenger.Messenger<EADType>.AddListener("Str_ActivityADRes", ActivityADRes);
            CheckAd();
        }

        private void OnDestroy()
        {
            if(m_CommonDic !=null)
            {
                m_CommonDic.Clear();
            }
            selectedBtn = null;
            Common.Messenger.Messenger<EADType>.RemoveListener("Str_ActivityADRes", ActivityADRes);
        }

        /// <summary>
        /// Switches the common pool selection: it loads the pool config, swaps the background,
        /// enlarges the new button and point, and shrinks the previous ones. It needs the
        /// parameterless Load to have run, since it reads m_CommonDic and restyles selectedBtn.
        /// </summary>
        void CommonElfSelected(GameObject go)
        {
            if(go == selectedBtn)
            {
                return;
            }
          
            // Child 3 of a pool button is shown only while that button is selected; child 2 holds
            // the icon sprite.
            go.transform.GetChild(3).gameObject.SetActive(true);

            // Pool IDs follow button order starting at 10001, so the button at index 2 selects
            // pool 10003.
            pool = Config_t_spirit_hatch_constant.Singleton.GetConfig((uint)(m_CommonDic.Keys.ToList().IndexOf(go) + 10001));
            m_HatchPoolMainBg.SetMainTexture("Activity/TextureBg/", pool.f_BackgroundPic, true, true, false);

            UISprite btn = go.transform.GetChild(2).GetComponent<UISprite>();
            btn.spriteName = btn_Selected;
            // Selected style: a 136x120 icon placed at (18.2, 29) and a 24x24 point at x -7.38;
            // the unselected style below uses an 88x88 icon at (8.5, 31.42) and a 14x14 point at x
            // -8.
            btn.width = 136;
            btn.height = 120;
            btn.gameObject.transform.localPosition = new Vector3(18.2f, 29f, 0);

            UISprite point = m_CommonDic[go].GetComponent<UISprite>();
            point.spriteName = point_Selected;
            point.width = 24;
            point.height = 24;
            point.gameObject.transform.localPosition = new Vector3(-7.38f, point.gameObject.transform.localPosition.y, point.gameObject.transform.localPosition.z);

            if (selectedBtn != go)
            {

                selectedBtn.transform.GetChild(3).gameObject.SetActive(false);
                UISprite btn2 = selectedBtn.transform.GetChild(2).GetComponent<UISprite>();
                btn2.spriteName = btn_Unselected;
                btn2.width = 88;
                btn2.height = 88;

                btn2.gameObject.transform.localPosition = new Vector3(8.5f, 31.42f, 0);
                UISprite point2 = m_CommonDic[selectedBtn].GetComponent<UISprite>();
                point2.spriteName = point_Unslected;
                point2.width = 14;
                point2.height = 14;
                point2.gameObject.transform.localPosition = new Vector3(-8f, point2.gameObject.transform.localPosition.y, point2.gameObject.transform.localPosition.z);
            }
            // Recorded last so that the next selection restyles this button as the previous one.
            selectedBtn = go;
            Debug.Log(pool.f_HatchPoolID.ToString() + "  " + go.name);
        }

        void OnClickHatchOne(GameObject go)
        {
           
            CallHatchEgg(ESpriteHatchType.ESpriteHatchType_Once);
        }

        void OnClickHatchTen (GameObject go)
		{
            CallHatchEgg(ESpriteHatchType.ESpriteHatchType_Ten);
        }

		void OnClickBtnHatchDetails( GameObject go )
		{
            if (pool != null)
            {
                // The current pool ID is passed so the detail window shows the pool that is
                // selected.
                UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_hatch_detailwnd, UIFlag.none, false, pool.f_HatchPoolID, UIFlag.none);
            }
        }

		void OnClickBtnHatchRewards( GameObject go )
		{
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_hatch_rewardwnd, UIFlag.none, false);
        }


        /// <summary>
        /// Sets up common mode. It takes the first config entry with pool type 0 and default theme
        /// 1 (at least one must exist), maps buttons to points and styles that pool's button as
        /// selected.
        /// </summary>
        public void Load()
        {
           
            btn_HatchRewards.SetActive(false);
            m_CommonPoolBtnRoot.SetActive(true);
            pool = Config_t_spirit_hatch_constant.Singleton.Array.Where(s => { return s.f_PoolType == 0 && s.f_DefaultTheme == 1; }).ToList()[0];
            m_HatchPoolMainBg.SetMainTexture("Activity/TextureBg/", pool.f_BackgroundPic, true, true, false);

            m_CommonDic = new Dictionary<GameObject, GameObject>();
            for (int i = 0; i < m_CommonBtnList.Count; i++)
            {
                // Reads the point list at each button index, so the point list must be at least as
                // long as the button list.
                m_CommonDic[m_CommonBtnList[i] ] = m_CommonPointList[i];
            }
           
            // Reverses the ID mapping used in CommonElfSelected, so pool 10001 styles the button
            // at index 0.
            UISprite btn = m_CommonBtnList[(int)pool.f_HatchPoolID - 10001].transform.GetChild(2).GetComponent<UISprite>();
            m_CommonBtnList[(int)pool.f_HatchPoolID - 10001].transform.GetChild(3).gameObject.SetActive( true);
            btn.spriteName = btn_Selected;
            btn.width = 136;
            btn.height = 120;
            btn.gameObject.transform.localPosition = new Vector3(18.2f, 29f, 0);

            UISprite point = m_CommonPointList[(int)pool.f_HatchPoolID - 10001].GetComponent<UISprite>();
            point.spriteName = point_Selected;
            point.width = 24;
            point.height = 24;
            point.gameObject.transform.localPosition = new Vector3(-7.38f, point.gameObject.transform.localPosition.y, point.gameObject.transform.localPosition.z);

            selectedBtn = m_CommonBtnList[(int)pool.f_HatchPoolID - 10001];
        }
       
        /// <summary>
        /// Sets up time-limited mode for the given pool. Type buttons and the common pool row are
        /// hidden, and the reward button is shown only when the pool's activity flag equals 1.
        /// </summary>
        public void Load(Item_t_spirit_hatch_constant item)
        {
            pool = item;
            foreach (var btn in typeBtnArray)
            {
                btn.SetActive(false);
            }

            btn_HatchRewards.SetActive(item.f_OpenActivity  == 1);
            m_TimeLimited.SetActive(true);

            // Keeps the text before the first space and turns hyphens into dots, so the period
            // label shows only the date part of each time.
            string startTime = item.f_HatchStartTime.Split(new char[] { ' ' })[0].Replace('-','.');
            string endTime = item.f_HatchEndTime.Split(new char[] { ' ' })[0].Replace('-', '.');

            m_TimeLimited.transform.GetChild(2).GetComponent<UILabel>().text = string.Format("{0}～{1}", startTime, endTime);
            m_HatchPoolMainBg.SetMainTexture("Activity/TextureBg/", pool.f_BackgroundPic, true, true, false);

            m_CommonPoolBtnRoot.SetActive(false);
         
        }

     
        /// <summary>
        /// A single hatch costs 1 coin and a ten hatch costs 10. With too few coins, the purchase
        /// window opens preset to the shortfall; for example, holding 3 coins and choosing ten
        /// presets 7. Otherwise the request is sent for the current pool.
        /// </summary>
        void CallHatchEgg(ESpriteHatchType type)
        {
            uint needCoin = 0;
            if (type == ESpriteHatchType.ESpriteHatchType_Once)
            {
                needCoin = 1;
            }
            else
            {
                needCoin = 10;
            }
            
            if (mySpriteHatchCoin < needCoin)
            {
                uint itemId = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SpriteHatchCoin);
                // If the coin item has no item config, the purchase window is not opened and a
                // localized retry tip is shown instead.
                if (Config_t_item.Singleton.GetConfig(itemId) == null)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("未知错误，请重试"));
                    return;
                }

                // This subtraction only runs when the held count is below the cost, so the
                // unsigned result stays positive.
                UI_BuyCoinWnd.initCount = needCoin - mySpriteHatchCoin;
                UI_BuyCoinWnd.CreateUI(Config_t_consume.eConsumeItemType.SpriteHatchCoin);
                return;
            }

            CSingleton<ClientSpirit>.Singleton.SendMsgHatch(type, pool.f_HatchPoolID);
        }

        /// <summary>
        /// Accumulates frame time so the reward check below runs about twice a second rather than
        /// every frame.
        /// </summary>
        float timer = 0;
        void Update()
        {
            timer += Time.deltaTime;
            if (timer >= 0.5)
            {
                if (btn_HatchRewards.activeSelf)
                {
                    // Child 0 of the reward button is shown only while a hatch reward can be
                    // received.
                    btn_HatchRewards.transform.GetChild(0).gameObject.SetActive(CSingleton<ClientActivity>.Singleton.CheckIsHatchRewardCanReceive());
                }
                timer = 0;
            }
        }

        /// <summary>
        /// Recomputed on each read from the inventory total for the consume item mapped to hatch
        /// coins, so it reflects purchases made in between.
        /// </summary>
        uint mySpriteHatchCoin { get { return CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SpriteHatchCoin)); } }
    
        /// <summary>
        /// Requests ad info, sending the stored config time for the hatch-sprite ad, or 0 when none
        /// is stored yet. When the reply arrives it stores the reply, then moves the single-hatch
        /// button to x 0 if an ad config exists and the player's level reaches its level; otherwise
        /// the button goes to x -155.3.
        /// </summary>
        void CheckAd()
        {
            uint configTime = 0;
            var adInfo = CSingleton<ClientActivity>.Singleton;
            if (adInfo.ContainsAd(EADType.EADType_HatchSprite))
            {
                configTime = adInfo.GetAdInfo(EADType.EADType_HatchSprite).m_nConfigTime;
            }
            CSingleton<ClientActivity>.Singleton.SendGetActivityADTypeRes(12, configTime, msg =>
            {
                CSingleton<ClientActivity>.Singleton.AddAdInfo(msg);
                AdInfoConfigData config = adInfo.GetAdInfo(EADType.EADType_HatchSprite).m_AdConfig;
                bool isOpen = config != null && CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= config.m_nLevel;
                btn_HatchOne.transform.localPosition = isOpen ? new Vector3(0, -277.4f) : new Vector3(-155.3f, -277.4f);
            });
        }

        /// <summary>
        /// Only hatch-sprite ad results count; each one starts a single hatch as if the button were
        /// clicked, and the null sender is fine because the click handler ignores it.
        /// </summary>
        void ActivityADRes(EADType type)
        {
            if (type != EADType.EADType_HatchSprite)
            {
                return;
            }
            OnClickHatchOne(null);
        }
    }
}
