/*
 * Previews a monthly task's rewards and sells its gold tier. On show it fills three grids from the
 * current month's task setting: double-card rewards, gold rewards and gold display items, with the
 * first and last chosen by the player's sex. It dresses a 3D copy of the player's model in
 * sex-specific display items. It also shows the gold price either plain or struck through beside a
 * discounted price, depending on whether the player holds the discount item. OnShowWnd stores the
 * item and recharge IDs the buy button later uses, and OnDestroy releases the 3D character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Module;
using ClientData;
using static Common.AppInterface;
using UIAnimation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityGMClient.View;
using LoadingBundle = Common.LoadingBundle;


namespace Modules.UI
{
    public class UI_Task_Monthly_RewardPreviewWnd : UI_PopupWnd
    {
        #region Fileds
        [SerializeField] private UITextureEx m_bg;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtr;
        [SerializeField] private UIGrid m_Double;
        [SerializeField] private UIGrid m_Golden1;
        [SerializeField] private UIGrid m_Golden2;
        [SerializeField] private GameObject m_Cell;

        [SerializeField] private GameObject m_Goto;
        [SerializeField] private GameObject m_BuyGoldenReward;
        [SerializeField] private GameObject m_OriginCost;//原价
        [SerializeField] private GameObject m_DiscountCost;//折扣价
        [SerializeField] private UILabel lbl_Discount;
        private ClientData.Sex_Type m_Gender;
        /// <summary>
        /// Chooses which config fields LoadRewardIntoGrid reads for a grid.
        /// </summary>
        enum Style
        {
            DOUBLECARD,
            GOLDREWARD,
            GOLDREWARDCANTAKE
        }
        
        /// <summary>
        /// The character created by ShowUIPlayer; OnDestroy destroys it.
        /// </summary>
        private NewPlayer.UIPlayer m_SelfCharacter;
        #endregion

        #region built-in logic

        

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_task_monthly_rewardpreviewwnd;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
          
            UIEventListener.Get(m_BuyGoldenReward).onClick = OnClickBuyGoldenReward;
            UIEventListener.Get(m_Goto).onClick = OnClickGoto;
        }
        /// <summary>
        /// OnShowWnd fills these three IDs; it sets discountRechargeID only when the player held
        /// the discount item at that time.
        /// </summary>
        private uint discountTicketID;
        private uint originalRechargeID;
        private uint discountRechargeID;
        private void OnClickBuyGoldenReward(GameObject go)
        { 
            // Holding none of the discount item charges the original recharge ID; any other count
            // charges the discounted one.
            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(discountTicketID) == 0)//是否有月卡折扣券
            {
                //没有折扣券
                CSingleton<ClientVIP>.Singleton.Charge(originalRechargeID);
            }
            else
            {
                CSingleton<ClientVIP>.Singleton.Charge(discountRechargeID);
            }
            // The window closes right after the charge request.
            UIManager.HideUIWnd(UIFlag.ui_task_monthly_rewardpreviewwnd);
        }
        private void OnClickGoto(GameObject go)
        {
            UI_VIPWnd.Create(UI_VIPWnd.Widget.MonthCard);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
             
            
            base.OnShowWnd(wndData);
            m_bg.SetMainTexture("UI_BG/", "MonthlyTaskRewardReviewBg", true, false, false);
            // Must be read before the grids load, since two of them pick their fields by sex.
            m_Gender = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            LoadRewardIntoGrid(m_Double, Style.DOUBLECARD);
            LoadRewardIntoGrid(m_Golden1, Style.GOLDREWARD);
            LoadRewardIntoGrid(m_Golden2, Style.GOLDREWARDCANTAKE);
            
            #region 显示人物和服饰
            
            m_CharacterCtr.gameObject.SetActive(true);
            //穿戴服饰
            List<ClientItemData> coreEquipList = new List<ClientItemData>();
            string[] map;
            if (m_Gender == Sex_Type.male)
            { 
                Vector3 pos = m_CharacterCtr.transform.localPosition;
                // Male models move down to y -330 and get a height of 800; female ones keep their
                // prefab layout.
                m_CharacterCtr.transform.localPosition = new Vector3(pos.x, -330, pos.z);
                m_CharacterCtr.GetComponent<UIWidget>().height = 800;
                // Display strings are '|'-separated item IDs, so "1001|1002" gives two items; each
                // entry must parse as an unsigned integer.
                map = CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_ManDisplay.Split('|');
                
            }
            else
            {
                map = CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_WomanDisplayWM.Split('|');

            }

            foreach (string itemID in map)
            {
                ClientItemData equipData = ClientItemData.CreateItem(uint.Parse(itemID));
                coreEquipList.Add(equipData);
            }
            
            //显示3D人物
            byte modelID = CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID;
            // The model loads with no items and is dressed in the callback, once the character
            // exists.
            Common.AppInterface.GUIModule.ShowUIPlayer(modelID,new List<ClientItemData>{}, result =>
            {                   
                m_SelfCharacter = result;
                Camera playerCamera = m_SelfCharacter.CreateRoleCamera();
                m_CharacterCtr.TargetPlayer = m_SelfCharacter;
                m_SelfCharacter.PutOnAllCostumes(coreEquipList);
                // The config stores camera height in hundredths, so 150 becomes 1.5.
                float y= CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_Camera_PositionY/100.0f;
                playerCamera.transform.localPosition = new Vector3(playerCamera.transform.localPosition.x, y,playerCamera.transform.localPosition.z);  
                playerCamera.fieldOfView = CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_Camera_FieldOfView;
                
            }, null, false, true, true);

            #endregion

            #region 金色卡按钮显示初始化
             
            
            originalRechargeID = CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_GoldRechargeID;
            // The display price comes from the recharge entry matching the original ID.
            string originCost = Config_t_Recharge.Singleton.Array
                .FirstOrDefault((x) => x.f_ID == originalRechargeID).f_ShowPrice;
            discountTicketID =  CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_GoldDiscountItemID;
            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(discountTicketID) == 0)//是否有月卡折扣券
            {
                m_OriginCost.SetActive(true);
                m_DiscountCost.SetActive(false);
                //没有折扣券
                //计算商品显示价格
              
                m_OriginCost.transform.GetChild(0).GetComponent<UILabel>().text = originCost;


            }
            else
            {
                m_OriginCost.SetActive(false);
                m_DiscountCost.SetActive(true);
                //有折扣券计算商品displayPrice
                discountRechargeID = CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_GoldRechargeID_D;
                string discountCost = Config_t_Recharge.Singleton.Array
                    .FirstOrDefault((x) => x.f_ID == discountRechargeID).f_ShowPrice;
                // [s]...[-] is NGUI strikethrough markup, so the original price shows crossed out
                // beside the discounted one.
                m_DiscountCost.transform.GetChild(0).GetComponent<UILabel>().text = $"[s] {originCost} [-]";
                //折扣号显示
                m_DiscountCost.transform.GetChild(1).GetComponent<UILabel>().text = discountCost;
                // The ratio of discounted to original recharge diamonds; for example, 480 / 600 =
                // 0.8.
                double discount = Config_t_Recharge.Singleton.Array
                                      .FirstOrDefault((x) => x.f_ID == discountRechargeID).f_RechargeDiamonds / (double)Config_t_Recharge.Singleton.Array
                                      .FirstOrDefault((x) => x.f_ID == originalRechargeID).f_RechargeDiamonds;
                Debug.Log(discount*10);
                Debug.Log(Math.Round(discount*10 ,1));
                // Multiplied by ten and rounded to one decimal for the discount label, so 0.8
                // gives 8 and 0.75 gives 7.5, then formatted into a localized template.
                lbl_Discount.text = Localization.Get(string.Format("{0}折", Math.Round(discount*10 ,1) ));


            }
            #endregion
            
        }
        #endregion

        #region Logic
    
        private void LoadRewardIntoGrid(UIGrid grid, Style style)
        {
            // Destroy only takes effect at the end of the frame, so repositionNow asks the grid to
            // lay out again on a later update, once the old cells are gone.
            grid.repositionNow = true;
            foreach (Transform child in grid.transform)
                UnityEngine.Object.Destroy(child.gameObject);

            switch (style)
            {
                case Style.DOUBLECARD:
                    // Double-card items come from the male or female field according to m_Gender,
                    // as item IDs.
                    string[] map = m_Gender == Sex_Type.male ? CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_DoubleDisplayM.Split('|')  : CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_DoubleDisplayWM.Split('|') ; 
                    foreach (var itemID in
                        map)
                    {
                        UI_Cell_Task_RewardItem rewardItem = NGUITools.AddChild(grid.gameObject, m_Cell)
                            .GetComponent<UI_Cell_Task_RewardItem>();
                        rewardItem.Show(uint.Parse(itemID));
                        // Hooks each cell to the enclosing scroll view, so dragging on a cell
                        // scrolls the list.
                        rewardItem.GetComponent<UIDragScrollView>().scrollView = grid.GetComponentInParent<UIScrollView>();
                    }

                    break;
                case Style.GOLDREWARD:
                    string[] map2 =
                        CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_GoldReward.Split('|');
                     
                    foreach (var itemID in map2)
                    {
                        UI_Cell_Task_RewardItem rewardItem = NGUITools.AddChild(grid.gameObject, m_Cell)
                            .GetComponent<UI_Cell_Task_RewardItem>();
                        // Gold rewards are not split by sex; each raw entry goes to RewardItemElem
                        // instead of being parsed as an ID.
                        rewardItem.Show(new RewardItemElem(itemID));
                        rewardItem.GetComponent<UIDragScrollView>().scrollView = grid.GetComponentInParent<UIScrollView>();
                    }

                    break;
                 case Style.GOLDREWARDCANTAKE:
                     // In this grid the male field is f_GoldDisplayM, and every other sex uses
                     // f_GoldDisplay.
                     string[] map3 = m_Gender == Sex_Type.male ? CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_GoldDisplayM.Split('|')  : CSingleton<ClientTask>.Singleton.GetCurrentMonthlyTaskSettingConfigInfo()[0].f_GoldDisplay.Split('|') ; 
                     foreach (var itemID in
                         map3)
                     {
                         UI_Cell_Task_RewardItem rewardItem = NGUITools.AddChild(grid.gameObject, m_Cell)
                             .GetComponent<UI_Cell_Task_RewardItem>();
                         rewardItem.Show(uint.Parse(itemID));
                         rewardItem.GetComponent<UIDragScrollView>().scrollView = grid.GetComponentInParent<UIScrollView>();
                     }

                     break;
            }
            grid.Reposition();
        }

        #endregion
        private void OnDestroy()
        {
            if (m_SelfCharacter != null)
            {
                // Releases the 3D character through the player manager and clears the references,
                // so nothing points at it.
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_SelfCharacter.number);
                m_CharacterCtr.TargetPlayer = null;
                m_SelfCharacter = null;
            }
        }
    }
}
