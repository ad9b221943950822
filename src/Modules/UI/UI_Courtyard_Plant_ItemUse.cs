/*
 * Shows a quantity dialog for using a courtyard seed or fertilizer item on several fields at once,
 * then sends the matching one-click request. Create opens the window with a CourtyBuyHelp, and
 * OnShowWnd stores it in curInfo before ShowInfo fills the labels. ShowInfo computes maxUseCount
 * and starts the count at that maximum. The add, reduce and submit handlers then keep curNum
 * within the limits and refresh the cost or time labels. OnClickSure hands the actual send to the
 * main plant panel's PreparePlantAction and closes the dialog, and OnHideWnd releases the loaded
 * icon textures.
 */
using UnityEngine;
using System;
using UnityGMClient.Network.Utility;
using UnityGMClient;
using ClientData;
using Common;
using Common.Messenger;
using Vocation.ViewModel;
using UnityGMClient.Net;
using HotFix.Framework;
using HotFix.Framework.Module;
using Modules.Usual.UI;
namespace Modules.UI
{
    /// <summary>
    /// Branches on curInfo.itemType in nearly every handler: seed mode shows a harvest reward and
    /// maturity time, fertilizer mode shows time reduction. Item types other than seed and
    /// fertilizer only get the common icon and name.
    /// </summary>
    public class UI_Courtyard_Plant_ItemUse : UIWndBase
    {
        [SerializeField]
        private UITextureEx m_Tex_BG;
        [SerializeField]
        private UILabel m_ModeName;
        [SerializeField]
        private GameObject m_Btn_Close;
        [SerializeField]
        private GameObject m_Btn_Sure;
        [SerializeField]
        private GameObject m_Btn_Cancel;
        [SerializeField]
        private UITexture m_Tex_Icon;
        [SerializeField]
        private UILabel m_Label_Name;
        [SerializeField]
        private UIInput m_Input;
        [SerializeField]
        private GameObject m_Btn_Add;
        [SerializeField]
        private GameObject m_Btn_Redice;
        [SerializeField]
        private GameObject m_Obj_Get;
        [SerializeField]
        private UITexture m_Tex_Cost;
        [SerializeField]
        private UILabel m_Label_Cost;
        [SerializeField]
        private GameObject m_Obj_Tip;
        [SerializeField]
        private UILabel m_Label_RipeTime;
        [SerializeField]
        private UILabel m_Label_Tip;

        uint curNum = 0;//当前使用编号
        uint ownCount = 0;
        /// <summary>
        /// Upper bound for curNum. ShowInfo computes it as the smallest of the owned count, the
        /// usable field count and, where applied, the daily allowance.
        /// </summary>
        uint maxUseCount = 0;
        /// <summary>
        /// Remaining daily allowance. It is only read for seeds, and for fertilizer while visiting
        /// another player's courtyard.
        /// </summary>
        uint dayUseCount = 0;
        /// <summary>
        /// Seconds of growth saved by one fertilizer item, read from the fertilizer config.
        /// </summary>
        uint perReduceTime = 0;
        /// <summary>
        /// Parsed seed output reward. Its ItemCount times curNum gives the number shown in
        /// m_Label_Cost.
        /// </summary>
        GameHelper.RewardItem currency;
        CourtyBuyHelp curInfo;
        private ImageAssetItem bgAsset;
        private ImageAssetItem iconAssets;
        private ImageAssetItem getAssets;
        /// <summary>
        /// Main plant window, looked up on each show. OnClickSure routes both actions through it.
        /// </summary>
        UI_Courtyard_Plant_main plantPanel;
        /// <summary>
        /// Opens this dialog under the courtyard UI and passes info through as the window's ExData,
        /// where OnShowWnd reads it back.
        /// </summary>
        public static void Create(CourtyBuyHelp info)
        {
            UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_plant_useseed, UIFlag.none, false, info, UIFlag.none);
        }
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_plant_useseed;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.m_Btn_Close).onClick = OnClickReturn;
            UIEventListener.Get(this.m_Btn_Add).onClick = OnClickAdd;
            UIEventListener.Get(this.m_Btn_Redice).onClick = OnClickRedice;
            UIEventListener.Get(this.m_Btn_Cancel).onClick = OnClickCancel;
            UIEventListener.Get(this.m_Btn_Sure).onClick = OnClickSure;
            // Pressing submit in the text field runs the same clamping as the buttons, so typed
            // values are also kept within range.
            EventDelegate.Add(m_Input.onSubmit, OnClickSubmit);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // When wndData is null, curInfo keeps whatever it held from the previous showing.
            if (wndData != null)
            {
                curInfo = (CourtyBuyHelp)wndData.ExData;
            }
            if (curInfo == null)
            {
                return;
            }
            // Cast with as, so plantPanel is null when the main plant window is not a
            // UI_Courtyard_Plant_main.
            plantPanel = UIManager.GetUIWnd(UIFlag.ui_courtyard_plant_main) as UI_Courtyard_Plant_main;
            ShowInfo();

        }
        public override void RegisterMessage()
        {
            base.RegisterMessage();
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
        }

        void ShowInfo()
        {
            m_Tex_BG.SetMainTexture("CommonTex", "panel_bg_new");
            // Initial value; both item-type branches below overwrite it with maxUseCount.
            curNum = 1;
            ownCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(curInfo.itemID);
            if(curInfo.itemType == EHomeItemType.EHomeItemType_Seed)
            {
                dayUseCount = CSingleton<ClientCourtyard>.Singleton.DayPlantCount();
                m_ModeName.text = Localization.Get("播  种");
                m_Label_Tip.text = Localization.Get("成熟时间");
                currency = GameHelper.ParseReward(Config_t_home_seed.Singleton.GetConfig(curInfo.itemID).f_Output);
                m_Obj_Get.SetActive(true);
                uint freeField = CSingleton<ClientCourtyard>.Singleton.GetFreeField();
                // Example: owning 5 seeds with 3 free fields gives 3; a daily allowance of 4 on
                // the next line leaves it at 3.
                maxUseCount = ownCount < freeField ? ownCount : freeField;
                maxUseCount = maxUseCount < dayUseCount ? maxUseCount : dayUseCount;
                // The dialog opens at the maximum usable count rather than at one.
                curNum = maxUseCount;
                m_Input.value = curNum.ToString();
                getAssets = new ImageAssetItem("ItemIcon/", Config_t_item.Singleton.GetConfig(currency.ItemID).f_IconName);
                getAssets.Load(() => {
                    this.m_Tex_Cost.mainTexture = getAssets.TexObject;
                });
                // Total reward shown for the whole batch, for example 3 seeds times an ItemCount
                // of 2 shows 6.
                m_Label_Cost.text = (curNum * currency.ItemCount).ToString();

                uint perSeedTime = Config_t_home_seed.Singleton.GetConfig(curInfo.itemID).f_MatureTime;
                // Formats seconds as HH:MM:SS, for example 3725 becomes 01:02:05. Hours are not
                // wrapped at 24.
                m_Label_RipeTime.text = string.Format("{0}:{1}:{2}", (perSeedTime/3600).ToString("D2"), (perSeedTime%3600/60).ToString("D2"), (perSeedTime%60).ToString("D2"));
            }
            else if(curInfo.itemType == EHomeItemType.EHomeItemType_Feri)
            {
                m_ModeName.text = Localization.Get("施  肥");
                m_Label_Tip.text = Localization.Get("减少时间");
                perReduceTime = Config_t_home_fertilizer.Singleton.GetConfig(curInfo.itemID).f_AccelerationTime;
                m_Obj_Get.SetActive(false);
                // Caps fertilizer by GetCanFieldCount instead of the free-field count used for
                // seeds.
                maxUseCount = ownCount < CSingleton<ClientCourtyard>.Singleton.GetCanFieldCount() ? ownCount : CSingleton<ClientCourtyard>.Singleton.GetCanFieldCount();
                
                // The daily fertilizing allowance limits the count only while in another player's
                // courtyard. In the player's own courtyard, ownership and field count alone set
                // the cap.
                if (CSingleton<ClientCourtyard>.Singleton.selfState == eCourtyardRoomState.OtherOutRoom)
                {
                    dayUseCount = CSingleton<ClientCourtyard>.Singleton.DayShifeiCount();
                    maxUseCount = maxUseCount < dayUseCount ? maxUseCount : dayUseCount;
                }
                curNum = maxUseCount;
                m_Input.value = curNum.ToString();
                m_Label_RipeTime.text = string.Format("{0}:{1}:{2}", (perReduceTime / 3600).ToString("D2"), (perReduceTime % 3600 / 60).ToString("D2"), (perReduceTime % 60).ToString("D2"));
            }

            // Icon and name are filled for every item type, after the type-specific setup.
            Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(curInfo.itemID);
            iconAssets = new ImageAssetItem("ItemIcon/", itemConfig.f_IconName);
            iconAssets.Load(() => {
                this.m_Tex_Icon.mainTexture =  iconAssets.TexObject;
            });
            m_Label_Name.text = itemConfig.f_Name;
        }

        private void OnClickReturn(GameObject go)
        {
            Close();
        }
        private void OnClickAdd(GameObject go)
        {
            // Increments first and then clamps, so pressing at the maximum leaves curNum
            // unchanged.
            curNum++;
            curNum = curNum > maxUseCount ? maxUseCount : curNum;
            m_Input.value = curNum.ToString();
            if (curInfo.itemType == EHomeItemType.EHomeItemType_Seed)
            {
                m_Label_Cost.text = (curNum * currency.ItemCount).ToString();
            }
            else if (curInfo.itemType == EHomeItemType.EHomeItemType_Feri)
            {
                // Rewrites the label with the single-item reduction time in HH:MM:SS form, the
                // same text ShowInfo set.
                m_Label_RipeTime.text = string.Format("{0}:{1}:{2}", (perReduceTime / 3600).ToString("D2"), (perReduceTime % 3600 / 60).ToString("D2"), (perReduceTime % 60).ToString("D2"));
            }
            // Runs for every item type, after the type-specific update above.
            m_Label_Cost.text = (curNum * currency.ItemCount).ToString();
        }
        private void OnClickRedice(GameObject go)
        {
            // One is the floor. Decreasing can never exceed maxUseCount, so no upper clamp is
            // needed here.
            if (curNum <= 1)
            {
                return;
            }
            curNum--;
            if (curInfo.itemType == EHomeItemType.EHomeItemType_Seed)
            {
                m_Label_Cost.text = (curNum * currency.ItemCount).ToString();
            }
            else if (curInfo.itemType == EHomeItemType.EHomeItemType_Feri)
            {
                m_Label_RipeTime.text = string.Format("{0}:{1}:{2}", (perReduceTime / 3600).ToString("D2"), (perReduceTime % 3600 / 60).ToString("D2"), (perReduceTime % 60).ToString("D2"));
            }
            m_Input.value = curNum.ToString();
        }
        void OnClickCancel(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Only the seed type and the two fertilizer room states below act. In any other case
        /// nothing is sent and the dialog stays open.
        /// </summary>
        void OnClickSure(GameObject go)
        {          
            if(curInfo.itemType == EHomeItemType.EHomeItemType_Seed)
            {

                // Sending is deferred into the callback given to PreparePlantAction. Close runs
                // right after, and the callback reads curInfo and curNum, which OnHideWnd leaves
                // intact.
                plantPanel.PreparePlantAction(eCourtyardPlantAction.jiayuan_bozhong, () =>
                {
                    AppInterface.RoomModule.GetRoom().LocalPlayer.player.SetPlantActionObjAssetShow(eCourtyardPlantAction.jiayuan_bozhong);
                    // Broadcasts false on the plant-panel click event while the one-click action
                    // is in progress.
                    Messenger<bool>.Broadcast("str_OnPlantPanelCanClick", false);
                    var msg = new GameMsg_C2S_OneClick_Plant();
                    msg.m_nSeedType = curInfo.itemID;
                    // The count goes into a byte field of the request.
                    msg.m_nSeedNumber = (byte)curNum;

                    CSingleton<ClientCourtyard>.Singleton.SendOneClick_Plant(msg, () =>
                    {

                    });
                });
               

                Close();
                return;
            }
            else if(curInfo.itemType == EHomeItemType.EHomeItemType_Feri)
            {
                // In the player's own courtyard, the server reply carries how many items were
                // actually used.
                if(CSingleton<ClientCourtyard>.Singleton.selfState == eCourtyardRoomState.SelfOutRoom)
                {
                    plantPanel.PreparePlantAction(eCourtyardPlantAction.jiayuan_shifei, () =>
                    {
                        AppInterface.RoomModule.GetRoom().LocalPlayer.player.SetPlantActionObjAssetShow(eCourtyardPlantAction.jiayuan_shifei);
                        Messenger<bool>.Broadcast("str_OnPlantPanelCanClick", false);
                        var msg = new GameMsg_C2S_OneClick_Fertilize();
                        msg.m_nFertilizeType = curInfo.itemID;
                        msg.m_nFertilizeNumber = (byte)curNum;
                        CSingleton<ClientCourtyard>.Singleton.SendOneClick_FertilizePlant(msg, (int useCount) => {
                            // Example: requesting 5 with a reply of 3 reports that 2 crops were
                            // already at the limit and 2 fertilizers were returned. A reply above
                            // curNum shows no message.
                            if (useCount < curNum)
                            {
                                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("施肥成功，{0}个作物已达上限，返还{1}个肥料"), curNum - useCount, curNum - useCount));
                            }
                            else if (useCount == curNum)
                            {
                                UIMessageMgr.ShowMessageTips(Localization.Get("施肥成功"));
                            }
                        });
                    });                 

                    Close();
                }
                else if(CSingleton<ClientCourtyard>.Singleton.selfState == eCourtyardRoomState.OtherOutRoom)
                {
                    plantPanel.PreparePlantAction(eCourtyardPlantAction.jiayuan_shifei, () =>
                    {
                        AppInterface.RoomModule.GetRoom().LocalPlayer.player.SetPlantActionObjAssetShow(eCourtyardPlantAction.jiayuan_shifei);
                        Messenger<bool>.Broadcast("str_OnPlantPanelCanClick", false);
                        // The visit request targets the courtyard currently shown, identified by
                        // CurHomeID.
                        uint roleId = CSingleton<ClientCourtyard>.Singleton.CurHomeID;
                        var msg = new GameMsg_C2S_VisitOneClickFertilizer();
                        msg.m_nVisitRoleID = roleId;
                        msg.m_nFertilizeType = curInfo.itemID;
                        msg.m_nFertilizeNumber = (byte)curNum;
                        CSingleton<ClientCourtyard>.Singleton.SendOneClickFertilizerOther(msg, () =>
                        {

                        });
                    });

                    Close();
                }

            }
        }

        void OnClickSubmit()
        {
            // Strips spaces before parsing, so input such as "1 2" is read as 12.
            string numStr = m_Input.value.Replace(" ", "");
            if (String.IsNullOrEmpty(numStr))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请输入正确的数量"));
                return;
            }
            uint newNum = uint.Parse(numStr);
            // Typed values above the maximum are clamped down, and the next line raises zero to
            // one.
            curNum = newNum > maxUseCount ? maxUseCount : newNum;
            // When maxUseCount is itself 0, the line above yields 0 and this still turns it into
            // 1.
            curNum = curNum == 0 ? 1 : curNum;
            m_Input.value = curNum.ToString();
            if (curInfo.itemType == EHomeItemType.EHomeItemType_Seed)
            {
                m_Label_Cost.text = (curNum * currency.ItemCount).ToString();
            }
            
            else if(curInfo.itemType == EHomeItemType.EHomeItemType_Feri)
            {
                // Unlike the buttons, this path shows the total reduction for the whole batch.
                uint allReduceTime = perReduceTime * curNum;
                // Hour format is used only above one full hour. Example: 1800 s times 3 is 5400,
                // and 5400/3600 = 1, so it shows 90 minutes, while 4 items (7200 s) show 2 hours 0
                // minutes.
                if (allReduceTime / 3600 > 1)
                {
                    m_Label_RipeTime.text = string.Format("{0}{1}{2}{3}",allReduceTime / 3600, Localization.Get("小时"), (allReduceTime % 3600) / 60, Localization.Get("分钟"));
                }
                else
                {
                    m_Label_RipeTime.text = string.Format("{0}{1}", allReduceTime / 60, Localization.Get("分钟"));
                }
            }

           
        }

        /// <summary>
        /// Destroys the two icon assets loaded in ShowInfo and clears the references, so the next
        /// showing loads them fresh.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (iconAssets != null)
            {
                iconAssets.Destroy();
                iconAssets = null;
            }
            if (getAssets != null)
            {
                getAssets.Destroy();
                getAssets = null;
            }
        }


    }
}
