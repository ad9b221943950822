/*
 * Drives the honor window: a main page with three entry items, sub-pages for titles and
 * achievements, and a paged pokedex detail view that shows three entries per page, each with a
 * loaded player model. OnShowWnd registers message and swipe handlers and loads five textures, and
 * OnHideWnd undoes each of these. Navigation state lives in typeIndex (which sub-page) and uiIndex
 * (how deep), which SetMainRunnerState, the close button and the detail handler read and write
 * together. The detail view opens when a pokedex card broadcasts RefreshPokedexDetailedInfoState;
 * paging then fills the grid through a coroutine that ClearItemInfo stops and tears down. Red
 * point providers watch the three entry items and the two page arrows.
 */
using UnityEngine;
using Common.Messenger;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Modules.UI
{
    /// <summary>
    /// Implements ILittleRedPointable so the red point system can poll GetLittleRedPoint for the
    /// markers this window owns.
    /// </summary>
    public class UI_HonorWnd : UIWndBase,ILittleRedPointable
    {
        [SerializeField] private UILabel titleFlagLbl;
        [SerializeField] private UIAnimation.Actions.ActionRunner mainRunner;
        [SerializeField] private GameObject closeBtn;
        //称号、图鉴和成就的Item
        [SerializeField] private UITexture titleTex;
        [SerializeField] private UITexture pakedexTex;
        [SerializeField] private UITexture achievementTex;
        //两种背景
        [SerializeField] private UITexture bgTex;
        [SerializeField] private UITexture bgPokdex;

        [SerializeField] private UIAnimation.Actions.ActionRunner pokedexRunner;
        /// <summary>
        /// Each card is given its array position in ShowUI, and the card uses that position as its
        /// pokedex type.
        /// </summary>
        [SerializeField] private UI_PokedexItemCtrl[] pokedexItemArray;
        [SerializeField] private GameObject pokedexNode;
        [SerializeField] private UIScrollView pokedexInfoScrollView;
        [SerializeField] private UIGrid pokedexInfoGrid;
        /// <summary>
        /// Cloned into pokedexInfoGrid once per shown entry by ShowCurrPokedexInfo; the clones are
        /// destroyed by ClearItemInfo.
        /// </summary>
        [SerializeField] private UI_PokedexItemInfoCtrl itemInfoTemplate;
        [SerializeField] private CUIPanelResetHelper CUIPanelResetHelper;


        [SerializeField] private GameObject achievementNode;

        [SerializeField] private UI_TitleCtrl titleCtrl;

        [SerializeField] private GameObject leftArrowBtn;
        [SerializeField] private GameObject rightArrowBtn;
        
        [SerializeField] private GameObject BtnHelp;

        private Common.ImageAssetItem titleAssetItem;
        private Common.ImageAssetItem pakedexAssetItem;
        private Common.ImageAssetItem achievementAssetItem;
        private Common.ImageAssetItem bgAssetItem;
        private Common.ImageAssetItem bgPokdexAssetItem;
        /// <summary>
        /// Passed to the help window; the title and achievement items set it, and the close button
        /// resets it to Honor.
        /// </summary>
        private HelpType CurHelpType = HelpType.Honor;
        //1:图鉴 2:成就 3:称号
        private int typeIndex = -1;
        //0:主界面 1:子界面 2:图鉴详情
        private int uiIndex;
        //图鉴显示页数相关
        private List<UI_PokedexItemInfoCtrl> allItemInfoList = new List<UI_PokedexItemInfoCtrl>();
        /// <summary>
        /// Entries of the current page only, at most three, copied from ClientHonor's
        /// CurrPokdexList by ShowItemByBeginIndex.
        /// </summary>
        private List<Item_t_pokedex> currPokedexCfgList = new List<Item_t_pokedex>();
        /// <summary>
        /// Player models created for the current page; ClearItemInfo destroys each one by its
        /// number, so every loaded model has to be added here.
        /// </summary>
        private List<NewPlayer.UIPlayer> UICharacterList = new List<NewPlayer.UIPlayer>();
        /// <summary>
        /// Reused buffer that GetCanGetPokedexPages refills on every red point check.
        /// </summary>
        private List<int> canRevieveRewardPages = new List<int>();
        private ClientData.ePokedexType currShowPokedex = ClientData.ePokedexType.None;
        private int totalPages;
        /// <summary>
        /// One-based page number; the arrow handlers keep it within 1..totalPages.
        /// </summary>
        private int currIndex = 1;
        /// <summary>
        /// True while one info item shows its detail button; RefreshDeatailBtnState uses it as a
        /// toggle.
        /// </summary>
        private bool isShowingBtn = false;
        /// <summary>
        /// Runs on the shared UICoroutine host rather than on this window, so ClearItemInfo has to
        /// stop it explicitly.
        /// </summary>
        private Coroutine showInfoCoroutine;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_honor;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            //右上角操作按钮
            UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
            //第一个界面的三个Item
            UIEventListener.Get(titleTex.cachedTransform.parent.gameObject).onClick = OnClickTitleItem;
            UIEventListener.Get(pakedexTex.cachedTransform.parent.gameObject).onClick = OnClickPokedexItem;
            UIEventListener.Get(achievementTex.cachedTransform.parent.gameObject).onClick = OnClickAchievementItem;

            UIEventListener.Get(leftArrowBtn).onClick = OnClickArrowLeft;
            UIEventListener.Get(rightArrowBtn).onClick = OnClickArrowRight;

            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;

            // Keeps the top-left anchor and the currency anchor inside the device safe area.
            SafeArea.AddComponent(this.transform.Find("Panel_19/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(this.transform.Find("Panel_19/UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG"});
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Removed again in OnHideWnd; if the two calls fall out of step, a hidden window keeps
            // receiving these broadcasts.
            Messenger<bool, ClientData.ePokedexType>.AddListener("RefreshPokedexDetailedInfoState", RefreshPokedexDetailedInfoState);
            Messenger<UI_PokedexItemInfoCtrl>.AddListener("RefreshPokedexDetailedBtnState", RefreshDeatailBtnState);
            // Horizontal swipes go to the same handlers as the arrow buttons; the static direction
            // and events are reset in OnHideWnd.
            SlideInPage.slideDir = eSlideInPage.Horizontal;
            SlideInPage.EvSlideLeft += SlideLeft;
            SlideInPage.EvSlideRight += SlideRight;
            // Held false while textures start loading and the cards are filled, then set back to
            // true below.
            ReadyShow = false;

            //称号部分
            titleAssetItem = new Common.ImageAssetItem("UI_BG/", "title");
            // Loading finishes through a callback; OnHideWnd destroys the asset item and clears
            // the texture.
            titleAssetItem.Load(() =>
            {
                titleTex.mainTexture = titleAssetItem.TexObject;
            });
            //图鉴部分
            pakedexAssetItem = new Common.ImageAssetItem("UI_BG/", "pakedex");
            pakedexAssetItem.Load(() =>
            {
                pakedexTex.mainTexture = pakedexAssetItem.TexObject;
            });
            //成就部分
            achievementAssetItem = new Common.ImageAssetItem("UI_BG/", "achievement");
            achievementAssetItem.Load(() =>
            {
                achievementTex.mainTexture = achievementAssetItem.TexObject;
            });

            //背景图片(荣誉)
            bgAssetItem = new Common.ImageAssetItem("UI_BG/", "HornBG");
            bgAssetItem.Load(() =>
            {
                bgTex.mainTexture = bgAssetItem.TexObject;
            });
            //背景图片(图鉴)
            bgPokdexAssetItem = new Common.ImageAssetItem("UI_BG/", "BG_achievement");
            bgPokdexAssetItem.Load(() =>
            {
                bgPokdex.mainTexture = bgPokdexAssetItem.TexObject;
            });


            //图鉴界面
            for (int i = 0, size = pokedexItemArray.Length; i < size; ++i)
            {
                // Each card registers its own refresh listener here, and the matching HideUI call
                // is made in OnHideWnd.
                pokedexItemArray[i].ShowUI(i);
            }
            IsShowCommonBG(true);
            ReadyShow = true;

            // The world map is hidden while this window is open and shown again in OnHideWnd.
            Common.AppInterface.GUIModule.WorldMapCtrl.SetActive(false);

            //是否开启成就界面
            if (!ClientData.ClientPlayer.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunctionSwitch_Achievement))
            {
                achievementTex.color = Color.gray;
                achievementTex.cachedTransform.parent.Find("Spr_title_bg").GetComponent<UISprite>().color = Color.gray;
            }
        }

        /// <summary>
        /// Exactly one of the two backgrounds is active: the honor background for the main page,
        /// the pokedex background otherwise.
        /// </summary>
        void IsShowCommonBG(bool isShow) { bgTex.cachedGameObject.SetActive(isShow); bgPokdex.cachedGameObject.SetActive(!isShow); }

        public override void OnReadShow()
        {
            // Starts on the main page with index -1, so no sub-node is toggled, and makes sure the
            // pokedex node is hidden.
            base.OnReadShow();
            SetMainRunnerState(true);
            pokedexNode.SetActive(false);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger<bool, ClientData.ePokedexType>.RemoveListener("RefreshPokedexDetailedInfoState", RefreshPokedexDetailedInfoState);
            Messenger<UI_PokedexItemInfoCtrl>.RemoveListener("RefreshPokedexDetailedBtnState", RefreshDeatailBtnState);
            SlideInPage.slideDir = eSlideInPage.None;
            SlideInPage.EvSlideLeft -= SlideLeft;
            SlideInPage.EvSlideRight -= SlideRight;

            // Runners are stopped before their textures are released below.
            mainRunner.Stop();
            pokedexRunner.Stop();

            //称号部分
            if (titleAssetItem != null)
            {
                titleAssetItem.Destroy();
                titleAssetItem = null;
                titleTex.mainTexture = null;
            }
            //图鉴部分
            if (pakedexAssetItem != null)
            {
                pakedexAssetItem.Destroy();
                pakedexAssetItem = null;
                pakedexTex.mainTexture = null;
            }
            //成就部分
            if (achievementAssetItem != null)
            {
                achievementAssetItem.Destroy();
                achievementAssetItem = null;
                achievementTex.mainTexture = null;
            }
            //背景图片
            if (bgAssetItem != null)
            {
                bgAssetItem.Destroy();
                bgAssetItem = null;
                bgTex.mainTexture = null;
            }
            //背景图片
            if (bgPokdexAssetItem != null)
            {
                bgPokdexAssetItem.Destroy();
                bgPokdexAssetItem = null;
                bgPokdex.mainTexture = null;
            }
            //图鉴
            if (pokedexItemArray != null)
            {
                for (int i = 0, size = pokedexItemArray.Length; i < size; ++i)
                {
                    pokedexItemArray[i].HideUI();
                }
            }
            // Also destroys any loaded player models and info items left from the detail view.
            ClearItemInfo();
            Common.AppInterface.GUIModule.WorldMapCtrl.SetActive(true);
        }

        //state:true:荣誉界面 false:其他界面 index:界面索引
        private void SetMainRunnerState(bool state, int index = -1)
        {
            // Switches between the main page (state true) and a sub-page (false). Index selects
            // which sub-node is toggled, so returning to the main page has to pass the same
            // typeIndex that opened it, or that node stays active. Both arrows are hidden because
            // paging exists only inside the pokedex detail.
            leftArrowBtn.SetActive(false);
            rightArrowBtn.SetActive(false);
            IsShowCommonBG(state);
            typeIndex = index;
            // Only depths 0 and 1 are set here; depth 2 is set by RefreshPokedexDetailedInfoState.
            uiIndex = state ? 0 : 1;
            mainRunner.gameObject.SetActive(state);

            // With state false the chosen sub-node is shown, with true it is hidden; index -1
            // matches none of the branches.
            if (typeIndex.Equals(1))//图鉴
            {
                ClearItemInfo();
                pokedexNode.SetActive(!state);
            }
            else if (typeIndex.Equals(2))//成就
            {
                achievementNode.SetActive(!state);
            }
            else if (typeIndex.Equals(3))//称号
            {
                titleCtrl.SetNodeState(!state);
            }

            if (state)
            {
                titleFlagLbl.text = Localization.Get("HonorTitleFlag_0");
                if (typeIndex.Equals(1))//图鉴
                {
                    pokedexRunner.Stop();
                }
                else if (typeIndex.Equals(3))
                {
                    //移除玩家偏好称号
                    //1、将PlayerPrefs已经记录的可激活称号ID字符串按"|"分割转换成IList
                    //2、遍历可激活称号ID字符串，长度大于0时，逐一查找PlayerPrefs是否包含偏好称号key的缓存，有则删除
                    //3、最后将包含PlayerPrefs已经记录可激活称号ID的缓存删除
                    string playerId = ClientData.ClientPlayer.Singleton.RoleInfo.RoleID.ToString();

                    // Keys are prefixed with the role ID so that the flags of different roles on
                    // one device stay apart. The PlayerNewTitleIDDic list itself is kept, while
                    // the PlayerCanActivateTitleID list is deleted after its flags are cleared.
                    if (PlayerPrefs.HasKey(playerId + "PlayerNewTitleIDDic"))
                    {
                        // Empty entries are dropped, so "12|15|" yields the two IDs 12 and 15.
                        string[] array = PlayerPrefs.GetString(playerId + "PlayerNewTitleIDDic").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string titleId in array)
                        {
                            if (PlayerPrefs.HasKey(playerId + "PlayerNewTitleID" + titleId))
                            {
                                PlayerPrefs.DeleteKey(playerId + "PlayerNewTitleID" + titleId);
                            }
                        }
                    }

                    if (PlayerPrefs.HasKey(playerId + "PlayerCanActivateTitleID"))
                    {
                        string[] array = PlayerPrefs.GetString(playerId + "PlayerCanActivateTitleID").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string titleId in array)
                        {
                            if (PlayerPrefs.HasKey(playerId + "PlayerNewTitleID" + titleId))
                            {
                                PlayerPrefs.DeleteKey(playerId + "PlayerNewTitleID" + titleId);
                            }
                        }
                        PlayerPrefs.DeleteKey(playerId + "PlayerCanActivateTitleID");
                    }
                }
            }
            else
            {
                // The sub-page title comes from the index, e.g. 2 gives the key HonorTitleFlag_2.
                titleFlagLbl.text = Localization.Get(string.Format("HonorTitleFlag_{0}", index.ToString()));
            }
        }

        //右上角关闭按钮响应
        private void OnClickCloseBtn(GameObject go)
        {
            // The help type goes back to Honor before any navigation, so the help button on the
            // main page shows the general help again.
            if (CurHelpType.Equals(HelpType.TitleNode) || CurHelpType.Equals(HelpType.Achievement))
            {
                CurHelpType = HelpType.Honor;
            }
            if (uiIndex.Equals(0))
            {
                UIManager.HideUIWnd(UIID);
            }
            else if (uiIndex.Equals(1))
            {
                // Passing the current typeIndex hides the sub-node that was opened and returns to
                // depth 0.
                SetMainRunnerState(true, typeIndex);
            }
            else if (uiIndex.Equals(2))
            {
                if (typeIndex.Equals(1))//图鉴
                {
                    // At depth 2 the close button only broadcasts the detail-off message; the
                    // handler drops back to depth 1, restarts the runner and sets currShowPokedex
                    // to the type passed here.
                    Messenger<bool, ClientData.ePokedexType>.Broadcast("RefreshPokedexDetailedInfoState", false, ClientData.ePokedexType.XGGY);
                }
            }
        }
        //点击称号界面
        private void OnClickTitleItem(GameObject go)
        {
            // Also sets typeIndex to 3, so closing later clears the new-title flags.
            CurHelpType = HelpType.TitleNode;
            SetMainRunnerState(false, 3);
        }
        //点击图鉴
        private void OnClickPokedexItem(GameObject go)
        {
            // This handler never calls SetMainRunnerState; when the handbook switch is open it
            // creates the separate UI_Illustration window instead.
            if (ClientData.ClientPlayer.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunctionSWitch_HandBook))
            {
                UI_Illustration.Create();
                return;
            }
            UIMessageMgr.ShowMessageTips(Localization.Get("图鉴暂未开启"));
        }
        private void OnClickAchievementItem(GameObject go)
        {
            // The help type changes even when the system is closed and only the tip is shown.
            CurHelpType = HelpType.Achievement;
            if (ClientData.ClientPlayer.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunctionSwitch_Achievement))
            {
                SetMainRunnerState(false, 2);
                return;
            }
            UIMessageMgr.ShowMessageTipsById("All_SystemUnopened");
        }
        //收到图鉴详细信息界面的消息通知
        private void RefreshPokedexDetailedInfoState(bool state, ClientData.ePokedexType pokedexType)
        {
            // Clears the grid on both open and close; on open it starts at page one of the list
            // that the card refreshed just before broadcasting.
            currShowPokedex = pokedexType;
            ClearItemInfo();
            uiIndex = state ? 2 : 1;
            pokedexNode.SetActive(state);
            if (state)
            {
                pokedexRunner.Stop();
            }
            else
            {
                pokedexRunner.Run();
            }

            if (state)
            {
                // Three entries per page, rounded up: 7 entries give ceil(7/3.0) = 3 pages, and an
                // empty list gives 0.
                totalPages = Mathf.CeilToInt((ClientData.ClientHonor.Singleton.CurrPokdexList.Count * 1.0f) / 3);
                currIndex = 1;
                ShowItemByBeginIndex(currIndex);
            }
        }
        private void SlideLeft()
        {
            // A left swipe acts like the left arrow and advances to the next page.
            OnClickArrowLeft(null);
        }
        private void SlideRight()
        {
            OnClickArrowRight(null);
        }
        private void OnClickArrowLeft(GameObject go)
        {
            // The left arrow moves forward and the right arrow moves back, which matches the swipe
            // mapping and the red point checks. Past the last page the index is clamped and
            // nothing is redrawn.
            currIndex++;
            if (currIndex > totalPages)
            {
                currIndex = totalPages;
                return;
            }
            ShowItemByBeginIndex(currIndex);
        }
        private void OnClickArrowRight(GameObject go)
        {
            // Below page one the index is clamped to 1 and the page is left as it is.
            currIndex--;
            if (currIndex < 1)
            {
                currIndex = 1;
                return;
            }
            ShowItemByBeginIndex(currIndex);
        }

        private void OnHelpClick(GameObject go)
        {
            Debug.Log(CurHelpType);
            // Opens the help window with the current CurHelpType as its data.
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, CurHelpType, UIFlag.none);
        }



        //按照下标显示图鉴(每一页)
        private void ShowItemByBeginIndex(int pageIndex)
        {
            // With more than one page, page one shows only the left (next) arrow and the last page
            // only the right (previous) arrow.
            if (totalPages > 1)
            {
                leftArrowBtn.SetActive(true);
                rightArrowBtn.SetActive(true);
                if (pageIndex <= 1)
                {
                    rightArrowBtn.SetActive(false);
                }
                else if (pageIndex >= totalPages)
                {
                    leftArrowBtn.SetActive(false);
                }
            }
            else
            {
                leftArrowBtn.SetActive(false);
                rightArrowBtn.SetActive(false);
            }
            List<Item_t_pokedex> cfgList = ClientData.ClientHonor.Singleton.CurrPokdexList;
            // Counts the entries from this page's start to the end of the list; a negative count
            // means the page lies past the list, and nothing is cleared or drawn. Example: 7
            // entries on page 3 give offset 6, leftNums 1 and endIndex 7, so one entry is shown.
            int leftNums = cfgList.Count - (pageIndex - 1) * 3;
            if (leftNums < 0)
            {
                return;
            }
            // The previous page is torn down before the new range is copied.
            ClearItemInfo();
            currPokedexCfgList.Clear();
            int offset = (pageIndex - 1) * 3;
            int endIndex = Mathf.Min(3, leftNums) + offset;
            for (int i = offset; i < endIndex; ++i)
            {
                currPokedexCfgList.Add(cfgList[i]);
            }
            if (currPokedexCfgList.Count > 0)
            {
                // Kept so that ClearItemInfo can stop it if the page changes before loading ends.
                showInfoCoroutine = UICoroutine.uiCoroutine.StartCoroutine(ShowCurrPokedexInfo());
            }
        }
        //展示图鉴详端信息
        IEnumerator ShowCurrPokedexInfo()
        {
            // Waits one frame after the grid was cleared, then builds one info item per entry in
            // page order. Each model load is awaited before the next one starts, so the items
            // appear one by one.
            yield return null;
            foreach (Item_t_pokedex config in currPokedexCfgList)
            {
                // Every entry is shown on the player's own model, dressed in the entry's outfit
                // for the player's sex.
                uint modelId = ClientData.ClientPlayer.Singleton.RoleInfo.ModelID;
                List<ClientData.ClientItemData> cListItemData = GetClothList(config);
                NewPlayer.UIPlayer player = null;
                bool isLoad = false;
                // The model is added to UICharacterList as soon as it arrives, so ClearItemInfo
                // can destroy it even if the coroutine is stopped partway through a page.
                Common.AppInterface.GUIModule.ShowUIPlayer(modelId, cListItemData, (result) =>
                {
                    isLoad = true;
                    player = result;
                    result.isUpdateAni = false;
                    UICharacterList.Add(result);
                });

                // If the callback never runs, the coroutine waits here until ClearItemInfo stops
                // it.
                while (!isLoad)
                {
                    yield return null;
                }
                GameObject go = pokedexInfoGrid.gameObject.AddChild(itemInfoTemplate.CacheObject);
                UI_PokedexItemInfoCtrl item = go.GetComponent<UI_PokedexItemInfoCtrl>();
                item.ShowUI(config, ClientData.ClientPlayer.Singleton.RoleInfo.RoleSex, player);
                allItemInfoList.Add(item);
                pokedexInfoGrid.Reposition();

                // After each item is added the scroll is reset and every open detail button is
                // closed.
                this.CUIPanelResetHelper.ResetScroll();
                HideBtn();
            }
        }
        //获取玩家装备
        private List<ClientData.ClientItemData> GetClothList(Item_t_pokedex config)
        {
            // Builds the outfit from the entry's male or female equip list, a '|'-separated list
            // of item IDs: "101|102" yields two items when CreateItem returns non-null for both.
            List<ClientData.ClientItemData> clothList = new List<ClientData.ClientItemData>();

            string[] clothArr = null;
            ClientData.Sex_Type sexType = ClientData.ClientPlayer.Singleton.RoleInfo.RoleSex;
            if (sexType == ClientData.Sex_Type.Boy)
            {
                clothArr = config.f_MaleEquipList.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
            else if (sexType == ClientData.Sex_Type.Girl)
            {
                clothArr = config.f_FemaleEquipList.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
            for (int i = 0, size = clothArr.Length; i < size; ++i)
            {
                // An ID that is not a valid unsigned integer makes uint.Parse throw; IDs for which
                // CreateItem returns null are skipped.
                ClientData.ClientItemData tempData = ClientData.ClientItemData.CreateItem(uint.Parse(clothArr[i]));
                if (tempData == null)
                {
                    continue;
                }
                clothList.Add(tempData);
            }
            return clothList;
        }
        //清除当前展示的图鉴详情数据
        void ClearItemInfo()
        {
            // Stops the page coroutine first, so it cannot add items while the lists are cleared;
            // then it hides each item's role model, destroys each loaded model and removes every
            // grid child.
            if (showInfoCoroutine != null)
            {
                UICoroutine.uiCoroutine.StopCoroutine(showInfoCoroutine);
                showInfoCoroutine = null;
            }
            if (allItemInfoList != null)
            {
                for (int i = 0, size = allItemInfoList.Count; i < size; ++i)
                {
                    allItemInfoList[i].HideRoleModel(false);
                }
                for (int i = 0, size = UICharacterList.Count; i < size; ++i)
                {
                    Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(UICharacterList[i].number);
                }
                allItemInfoList.Clear();
                UICharacterList.Clear();

                NGUITools.DestroyChildren(pokedexInfoGrid.transform);
            }
            // Disabling any SpringPanel stops a scroll animation left from the previous page.
            SpringPanel springPanel = pokedexInfoScrollView.gameObject.GetComponent<SpringPanel>();
            if (null != springPanel)
            {
                springPanel.enabled = false;
            }
        }
        //更新详情按钮状态
        private void RefreshDeatailBtnState(UI_PokedexItemInfoCtrl item)
        {
            // Works as a toggle: any click while a button is shown closes all buttons, so opening
            // another item's button takes a second click.
            if (isShowingBtn)
            {
                HideBtn();
                return;
            }
            if (null != item)
            {
                item.ShowBtn();
                isShowingBtn = true;
            }
        }
        //隐藏按钮
        private void HideBtn()
        {
            // Only items whose IsShowing is true are asked to hide their button; afterwards no
            // button counts as shown.
            for (int i = 0, size = allItemInfoList.Count; i < size; ++i)
            {
                if (allItemInfoList[i].IsShowing)
                {
                    allItemInfoList[i].HideBtn();
                }
            }
            isShowingBtn = false;
        }
        //检查图鉴详情界面的左按钮红点
        private bool IsShowLeftRedPoint()
        {
            // Claimable pages above currIndex lie in the left (next) direction. Example: currIndex
            // 2 with claimable pages {1, 4} lights both arrows.
            ClientData.ClientHonor.Singleton.GetCanGetPokedexPages((uint)currShowPokedex, ref canRevieveRewardPages);
            if (canRevieveRewardPages.Count > 0)
            {
                for (int i = 0, size = canRevieveRewardPages.Count; i < size; ++i)
                {
                    if (currIndex < canRevieveRewardPages[i])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        //检查图鉴详情界面的右按钮红点
        private bool IsShowRightRedPoint()
        {
            // Claimable pages below currIndex lie in the right (previous) direction.
            ClientData.ClientHonor.Singleton.GetCanGetPokedexPages((uint)currShowPokedex, ref canRevieveRewardPages);
            if (canRevieveRewardPages.Count > 0)
            {
                for (int i = 0, size = canRevieveRewardPages.Count; i < size; ++i)
                {
                    if (currIndex > canRevieveRewardPages[i])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The handbook and achievement markers are yielded only when their systems are open; the
        /// two arrow markers and the title marker are always yielded. The arrow markers call the
        /// red point checks above on demand, using currIndex at that moment.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            if (ClientData.ClientPlayer.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunctionSWitch_HandBook))
                yield return new LittleRedPoint(eFuncOpenKey.Illustration, pakedexTex.cachedTransform.parent.Find("Spr_title_bg").GetComponent<UISprite>(), new Vector3(108, 26, 0), ClientData.ClientItem.Singleton.ShowHandBookRP);

            yield return new LittleRedPoint(eFuncOpenKey.Honor, leftArrowBtn.transform, 50, new Vector3(-7, 0, 0), IsShowLeftRedPoint);

            yield return new LittleRedPoint(eFuncOpenKey.Honor, rightArrowBtn.transform, 50, new Vector3(7, 0, 0), IsShowRightRedPoint);


            if (ClientData.ClientPlayer.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunctionSwitch_Achievement))
                yield return new LittleRedPoint(eFuncOpenKey.Honor, achievementTex.cachedTransform.parent.Find("Spr_title_bg").GetComponent<UISprite>(), new Vector3(108, 26, 0), ClientData.ClientHonor.Singleton.CanReceiveAchievementRewards);

            yield return new LittleRedPoint(eFuncOpenKey.Honor, titleTex.cachedTransform.parent.Find("Spr_title_bg").GetComponent<UISprite>(), new Vector3(108, 26, 0), ClientData.ClientHonor.Singleton.HadNewTitle);
        }
    }
}
