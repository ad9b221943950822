/*
 * Lets the player preview, buy and save a profile theme and background inside a personal-info
 * window. Awake splits the dress-up goods into a background list and a theme list, and Start wires
 * the tab manager, the buttons and two wrap-content helpers whose rows are filled through
 * LoadTagAsset. A cell click comes back through OnClick, which records the selected cell and
 * previews it with SetDressedUp. Saving either sends a change request or opens a quick-buy window.
 * The server's success messages reach ChangeThemeSucRes and ChangeBgSucRes, which update the
 * equipped cell, the row highlights and the preview. Those two listeners are added only when Init
 * runs with isAddListener true, and Dispose removes them.
 */
using ClientData;
using Common;
using Common.Messenger;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Modules.UI
{
    public class UI_DressedUpCtrl : UI_BaseWidget, UI_Cell_DressedUp.IHandler
    {
        [SerializeField] private UI_PersonalInfoNewWnd m_Wnd;
        [SerializeField] private UITexture m_TxBg;
        [SerializeField] private UI_TagManager m_TagManager;
        [SerializeField] private TweenPosition m_RightTween;
        [SerializeField] private UISprite m_BtnCanalPreview;
        [SerializeField] private UISprite m_BtnSavePreview;
        [SerializeField] private UISprite m_BtnClose;
        [SerializeField] private UISprite m_BtnSave;
        [SerializeField] private BoxCollider m_Collider;
        [SerializeField] private GameObject m_GoBack;
        [SerializeField] private GameObject m_DressedUpRowPrefab;
        [SerializeField] private UIWrapContentHelper m_WrapContentHelpTheme;
        [SerializeField] private UIWrapContentHelper m_WrapContentHelpBg;
        [SerializeField] private GameObject m_Right;
        [SerializeField] private UITexture m_TxThemeBG;
        [SerializeField] private UI_TagManager m_ThemeTagManager;
        /// <summary>
        /// Theme background texture. SetTheme loads a new one only while this is null, so
        /// ClearTheme must run first.
        /// </summary>
        private ImageAssetItem m_ThemeBgImage;
        [SerializeField] private UITexture m_TxDressedUpBg;
        [SerializeField] private GameObject m_bgRoot;
        [SerializeField] private UIScrollView m_ScrollTheme;
        [SerializeField] private UIScrollView m_ScrollBG;
        [SerializeField] private GameObject m_Arrow;
        /// <summary>
        /// Particle-effect background asset. Its spawned instances are kept in m_BgObjList.
        /// </summary>
        private EffectAssetItem m_DressedUpBgEffect;
        private ImageAssetItem m_DressedUpBgImage;

        /// <summary>
        /// Panel backdrop, loaded in OnShowWndSync and released by ClearData.
        /// </summary>
        private ImageAssetItem m_ImageAsset;
        /// <summary>
        /// Effect instances spawned by SetDressedUpBg, so that ClearBg can destroy them.
        /// </summary>
        private List<GameObject> m_BgObjList = new List<GameObject>();
        /// <summary>
        /// Theme item ID that SaveTheme sends. It is written both when a cell is selected and when
        /// a cell is equipped.
        /// </summary>
        private uint m_CurrSelectTheme;
        private uint m_CurrSelectBg;

        private TagType m_selectedTag;

        /// <summary>
        /// Last known worn dress-up. It is refreshed on show and replaced by the server result
        /// after a successful save.
        /// </summary>
        private ClientData.CurrDressedUp m_CurrSelectData = new ClientData.CurrDressedUp();
        /// <summary>
        /// The selected cells are the ones being previewed, and the equipped cells are the ones
        /// saved as worn. Both pairs are compared by reference, so the same data in another cell
        /// counts as different.
        /// </summary>
        private UI_Cell_DressedUp m_selectedTheme;
        private UI_Cell_DressedUp m_selectedBg;
        private UI_Cell_DressedUp m_EquipTheme;
        private UI_Cell_DressedUp m_EquipBg;

        /// <summary>
        /// Row components in the order PrepareCell returned them. The wrap helper's wrapIndex
        /// indexes straight into these lists.
        /// </summary>
        private readonly List<UI_Cell_DressedUpRow> _listThemeRow = new List<UI_Cell_DressedUpRow>();
        private readonly List<UI_Cell_DressedUpRow> _listBgRow = new List<UI_Cell_DressedUpRow>();

        private List<ClientData.ClientDressupData> cards;
        private List<ClientData.ClientDressupData> _listCurTheme = new List<ClientData.ClientDressupData>();
        private List<ClientData.ClientDressupData> _listCurBg = new List<ClientData.ClientDressupData>();

        private GameObject m_Obj;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        /// <summary>
        /// Set only on the buy path of SaveTheme and SaveBg, so a finished purchase triggers a
        /// save. Both methods reset it at entry.
        /// </summary>
        private bool isQuickSave;

        /// <summary>
        /// The values match the tab indices of m_TagManager, because ints are cast or parsed
        /// straight into this enum.
        /// </summary>
        public enum TagType
        {
            Theme = 0,
            Bg = 1
        }


        public void Awake()
        {
            // Everything except Bg and DefaultBg lands in the theme list, so any other data type
            // shows under the theme tab.
            m_CurrSelectData = ClientData.ClientPlayer.Singleton.GetCurrDressedUp;
            cards = ClientData.ClientDressup.Singleton.GetDressUpGoods();

            for (int i = 0; i < cards.Count; i++)
            {
                var e = cards[i];
                if (cards[i].DataType == DataType.Bg || cards[i].DataType == DataType.DefaultBg)
                {
                    _listCurBg.Add(e);
                }
                else
                {
                    _listCurTheme.Add(e);
                }
            }

            // LINQ OrderBy is stable, so the second OrderBy becomes the main key and keeps the
            // f_FirstOrder order within each group. For example, A (order 5, not owned), B (order
            // 3, owned) and C (order 9, owned) sort to C, A, B first and then to C, B, A. The
            // theme list keeps its source order.
            _listCurBg = _listCurBg.OrderByDescending(x => x.DressupConfig.f_FirstOrder).OrderBy(x => (x.Have || x.DressupConfig.f_Default == 1) ? -1 : 1).ToList();
        }


        public void Start()
        {
            // These callbacks must be in place before LoadTagAsset, because the helper calls them
            // to fill rows once the item range is set.
            m_WrapContentHelpTheme.onInitItem = OnInitializeThemeItem;
            m_WrapContentHelpBg.onInitItem = OnInitializeBgItem;

            ColliderState(false);
            m_selectedTag = TagType.Theme;

            m_TagManager.onChooseHandle += OnChooseHandle;
            UIEventListener.Get(m_BtnCanalPreview.cachedGameObject).onClick = OnCanalPreviewClick;
            UIEventListener.Get(m_BtnSavePreview.cachedGameObject).onClick = OnSavePreviewClick;
            UIEventListener.Get(m_BtnClose.cachedGameObject).onClick = OnCloseClick;
            UIEventListener.Get(m_BtnSave.cachedGameObject).onClick = OnSaveClick;
            UIEventListener.Get(m_GoBack).onClick = OnCloseClick;
            LoadTagAsset();
        }

        void OnDisable()
        {
            ColliderState(false);
        }

        /// <summary>
        /// Each flag reloads one preview from m_Curr. An ID of zero builds default data with ID 0.
        /// A non-zero ID is read from ClientPlayer's current dress-up instead.
        /// </summary>
        public void Init(CurrDressedUp m_Curr, bool isInitBg = true, bool isInitTheme = true, bool isAddListener = false)
        {
            if (isInitBg)
            {
                ClientDressupData data = null;
                if (m_Curr.m_nBackground == 0)
                {
                    data = ClientDressupData.CreateDressup(0, DataType.DefaultBg);
                }
                else
                {
                    data = ClientDressupData.CreateDressup(ClientPlayer.Singleton.GetCurrDressedUp.m_nBackground, DataType.Bg);
                }

                SetDressedUp(data);
            }

            if (isInitTheme)
            {
                ClientDressupData data = null;
                if (m_Curr.m_nTheme == 0)
                {
                    data = ClientDressupData.CreateDressup(0, DataType.DefaultTheme);
                }
                else
                {
                    data = ClientDressupData.CreateDressup(ClientPlayer.Singleton.GetCurrDressedUp.m_nTheme, DataType.Theme);
                }

                SetDressedUp(data);
            }

            if (isAddListener)
            {
                // Listeners are registered only on request, and Dispose removes them by the same
                // names.
                Messenger<CurrDressedUp>.AddListener("OnChangeThemeSuc", ChangeThemeSucRes);
                Messenger<CurrDressedUp>.AddListener("OnChangeBgSuc", ChangeBgSucRes);
            }
        }

        
        /// <summary>
        /// Cells are prepared once per helper, guarded by WasInitPrefab, and their row components
        /// are collected in that same order. Each call then sets the item range to the current list
        /// size and resets the scroll positions, so switching tabs starts at the top.
        /// </summary>
        void LoadTagAsset()
        {
           
            if (m_selectedTag == TagType.Theme)
            {
                if (!m_WrapContentHelpTheme.WasInitPrefab)
                {
                    var Gos = m_WrapContentHelpTheme.PrepareCell(m_DressedUpRowPrefab);

                    for (int i = 0, max = Gos.Count; i < max; ++i)
                    {
                        UI_Cell_DressedUpRow row = Gos[i].GetComponent<UI_Cell_DressedUpRow>();
                        if (row)
                        {
                            _listThemeRow.Add(row);
                        }
                    }
                }


                m_WrapContentHelpTheme.SetItemRange(_listCurTheme.Count);

                m_WrapContentHelpTheme.ResetPanelAndClildPos();

            }
            else
            {
                if (!m_WrapContentHelpBg.WasInitPrefab)
                {
                    var Gos = m_WrapContentHelpBg.PrepareCell(m_DressedUpRowPrefab);

                    for (int i = 0, max = Gos.Count; i < max; ++i)
                    {
                        UI_Cell_DressedUpRow row = Gos[i].GetComponent<UI_Cell_DressedUpRow>();
                        if (row)
                        {
                            _listBgRow.Add(row);
                        }
                    }
                }

                m_WrapContentHelpBg.SetItemRange(_listCurBg.Count);
                m_WrapContentHelpBg.ResetPanelAndClildPos();
            }


        }

        /// <summary>
        /// The wrap helper passes the row's slot and the range of data indices it should show, and
        /// the row fills its cells from the theme list. Both scroll views are handed to the row.
        /// </summary>
        void OnInitializeThemeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            _listThemeRow[wrapIndex].InitData(minIndex, maxIndex, _listCurTheme, this, m_ScrollBG, m_ScrollTheme);
        }

        void OnInitializeBgItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            _listBgRow[wrapIndex].InitData(minIndex, maxIndex, _listCurBg, this, m_ScrollBG, m_ScrollTheme);
        }

        /// <summary>
        /// Re-reads the worn dress-up from the player and disables the preview collider before
        /// opening at the given tab.
        /// </summary>
        public void ShowDressedUp(int index = 0)
        {     
            m_CurrSelectData = ClientData.ClientPlayer.Singleton.GetCurrDressedUp;
            ColliderState(false);
            OnShowWndSync(index);
        }

        /// <summary>
        /// The collider is turned on while a cell is being previewed (OnClick) and off again by
        /// BackDressedUp, ShowDressedUp and OnDisable.
        /// </summary>
        public void ColliderState(bool state)
        {
            m_Collider.enabled = state;
        }

        void OnShowWndSync(int index)
        {
            ///打开的时候清除上一次缓存数据
            ClearData();
            m_TagManager.SetSelectedIndex(index);
            m_selectedTag = (TagType)index;

            if (m_ImageAsset == null)
            {
                m_ImageAsset = new ImageAssetItem("Personal/Theme/", "default_theme_BG1", true, false);
                m_ImageAsset.Load(() =>
                {
                    this.m_TxBg.mainTexture = m_ImageAsset.TexObject;
                }
                );
            }

            cachedGameObject.SetActive(true);
            m_RightTween.PlayReverse();

            // Save-preview buttons appear only while the selected theme cell differs from the
            // equipped one. On a first open both are null, so the buttons stay hidden and the back
            // button shows.
            bool saveState = (m_selectedTheme != m_EquipTheme);

            SetBtnState(saveState);
        }

        public void HideDressedUp()
        {
            // Plays the window tweens in the opposite direction to the show path and re-enables
            // the window's buttons.
            m_RightTween.PlayForward();
            m_Wnd.WndLeftAmnim.PlayReverse();
            m_Wnd.WndRightAmnim.PlayReverse();
            m_Wnd.WndFoldTopAnim2.PlayReverse();
            m_Wnd.BtnState(true);
            ClearData();
        }

        /// <summary>
        /// Hides every cell in both row lists, releases the background, theme and backdrop assets,
        /// and removes the success listeners. The equipped-cell references are kept.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0, max = _listThemeRow.Count; i < max; ++i)
            {
                _listThemeRow[i].HideAllItem();
            }

            for (int i = 0, max = _listBgRow.Count; i < max; ++i)
            {
                _listBgRow[i].HideAllItem();
            }

            ClearBg();
            ClearTheme();
            ClearData();
            Messenger<CurrDressedUp>.RemoveListener("OnChangeThemeSuc", ChangeThemeSucRes);
            Messenger<CurrDressedUp>.RemoveListener("OnChangeBgSuc", ChangeBgSucRes);
            m_selectedTheme = null;
            m_selectedBg = null;
        }

        void OnChooseHandle(int index)
        {
            // Parses the number's string form into TagType, so 0 gives Theme and 1 gives Bg, then
            // refills the rows for that tab.
            m_selectedTag = (TagType)System.Enum.Parse(typeof(TagType), index.ToString());
            LoadTagAsset();
        }

        void OnCloseClick(GameObject go)
        {
            Show = false;
            HideDressedUp();
        }

        void OnSaveClick(GameObject go)
        {
            if (m_selectedTag == TagType.Theme)
            {
                SaveTheme();
            }
            else if (m_selectedTag == TagType.Bg)
            {
                SaveBg();
            }
        }

        /// <summary>
        /// Does the same as OnSaveClick for the tab currently shown.
        /// </summary>
        void OnSavePreviewClick(GameObject go)
        {
            if (m_selectedTag == TagType.Theme)
            {
                SaveTheme();
            }
            else if (m_selectedTag == TagType.Bg)
            {
                SaveBg();
            }
        }

        public void SaveTheme()
        {
            isQuickSave = false;
            // Needs a selected theme cell, because both this check and the branches below read
            // m_selectedTheme. There are three outcomes: the cell is already equipped and only a
            // tip is shown; the item is owned and a change request goes out; or the item is not
            // owned and is either bought or refused.
            if (IsEquipCard(m_selectedTheme))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("保存成功"));
            }
            else if (ClientPlayer.Singleton.IsHaveDressedUp(m_CurrSelectTheme))
            {
                // ID 6901 is sent as 0, the same value ChangeThemeSucRes maps back to 6901.
                if (m_CurrSelectTheme == 6901)
                {
                    m_CurrSelectTheme = 0;
                }
                ClientPlayer.Singleton.SendMsgChangeTheme(m_CurrSelectTheme);
            }
            else
            {
                if (m_selectedTheme.GoodData != null)//可以购买
                {
                    // Marks the purchase as a quick save, so OnBuySuc calls SaveTheme again once
                    // the buy callback fires.
                    isQuickSave = true;
                    OnBuyClick(m_selectedTheme);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("保存失败，您保存了非卖主题:{0}"), m_selectedTheme.Data.ItemConfig.f_Name));
                }

            }
        }

        public void SaveBg()
        {
            isQuickSave = false;
            // An equipped background needs no request, so the view is restored right away instead
            // of in ChangeBgSucRes.
            if (IsEquipCard(m_selectedBg))
            {
                ShowObj();
                BackDressedUp();
                UIMessageMgr.ShowMessageTips(Localization.Get("保存成功"));
            }
            else if (ClientPlayer.Singleton.IsHaveDressedUp(m_CurrSelectBg))
            {
                // ID 6900 is sent as 0, and ChangeBgSucRes maps 0 back to 6900.
                if (m_CurrSelectBg == 6900)
                {
                    m_CurrSelectBg = 0;
                }
                ClientPlayer.Singleton.SendMsgChangeBackground(m_CurrSelectBg);
            }
            else
            {
                if (m_selectedBg.GoodData != null)//可以购买
                {
                    isQuickSave = true;
                    OnBuyClick(m_selectedBg);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("保存失败，您保存了非卖背景:{0}"), m_selectedBg.Data.ItemConfig.f_Name));
                }
            }
        }

        void OnCanalPreviewClick(GameObject go)
        {
            // Restores the normal view, then reloads the worn dress-up for the current tab only,
            // and only when the selection differs from the equipped cell. The selected-cell fields
            // are left unchanged.
            BackDressedUp();
            ShowObj();
            var IsTheme = m_selectedTag == TagType.Theme;
            bool theme = IsTheme && (m_EquipTheme != m_selectedTheme);
            bool bg = m_selectedTag == TagType.Bg && (m_EquipBg != m_selectedBg);
            Init(ClientData.ClientPlayer.Singleton.GetCurrDressedUp, bg, theme, false);
        }

        public void BackDressedUp()
        {
            // Ends the preview by disabling the collider, playing the window tweens forward,
            // sliding the right panel back and hiding the preview buttons.
            ColliderState(false);
            m_Wnd.WndRightAmnim.PlayForward();
            m_Wnd.WndFoldTopAnim2.PlayForward();
            m_RightTween.PlayReverse();
            SetBtnState(false);
        }

        public void ClearData()
        {
            if (m_ImageAsset != null)
            {
                m_ImageAsset.Destroy();
                m_ImageAsset = null;
                m_TxBg.mainTexture = null;
            }

        }

        /// <summary>
        /// Default and non-default types share the same slot, so a default background cell is
        /// compared with m_selectedBg. Any other type returns false.
        /// </summary>
        bool IsSelectedCard(UI_Cell_DressedUp w)
        {
            switch (w.Data.DataType)
            {
                case DataType.DefaultBg:
                    return m_selectedBg == w;
                case DataType.DefaultTheme:
                    return m_selectedTheme == w;

                case DataType.Bg:
                    return m_selectedBg == w;
                case DataType.Theme:
                    return m_selectedTheme == w;
            }
            return false;
        }

        bool IsEquipCard(UI_Cell_DressedUp w)
        {
            switch (w.Data.DataType)
            {
                case DataType.DefaultBg:
                    return m_EquipBg == w;
                case DataType.DefaultTheme:
                    return m_EquipTheme == w;

                case DataType.Bg:
                    return m_EquipBg == w;
                case DataType.Theme:
                    return m_EquipTheme == w;
            }
            return false;
        }

        /// <summary>
        /// Besides storing the equipped cell, overwrites the matching m_CurrSelect ID so the ID
        /// follows what is worn. Types not listed are ignored.
        /// </summary>
        void SetEquipDressup(UI_Cell_DressedUp w)
        {
            switch (w.Data.DataType)
            {
                case DataType.DefaultTheme:
                    m_EquipTheme = w;
                    m_CurrSelectTheme = w.Data.ItemID;
                    break;

                case DataType.DefaultBg:
                    m_EquipBg = w;
                    m_CurrSelectBg = w.Data.ItemID;
                    break;

                case DataType.Theme:
                    m_EquipTheme = w;
                    m_CurrSelectTheme = w.Data.ItemID;
                    break;
                case DataType.Bg:
                    m_EquipBg = w;
                    m_CurrSelectBg = w.Data.ItemID;
                    break;
            }
        }

        /// <summary>
        /// Same routing as SetEquipDressup, but it fills the selected slot.
        /// </summary>
        void SetSelectDressup(UI_Cell_DressedUp w)
        {
            switch (w.Data.DataType)
            {
                case DataType.DefaultTheme:
                    m_selectedTheme = w;
                    m_CurrSelectTheme = w.Data.ItemID;
                    break;

                case DataType.DefaultBg:
                    m_selectedBg = w;
                    m_CurrSelectBg = w.Data.ItemID;
                    break;

                case DataType.Theme:
                    m_selectedTheme = w;
                    m_CurrSelectTheme = w.Data.ItemID;
                    break;

                case DataType.Bg:
                    m_CurrSelectBg = w.Data.ItemID;
                    m_selectedBg = w;
                    break;
            }
        }

        /// <summary>
        /// Default and non-default data share one loader per kind. Types not listed are ignored.
        /// </summary>
        public void SetDressedUp(ClientDressupData data)
        {
            switch (data.DataType)
            {
                case DataType.DefaultTheme:
                    SetTheme(data);
                    break;

                case DataType.DefaultBg:
                    SetDressedUpBg(data);
                    break;

                case DataType.Theme:
                    SetTheme(data);
                    break;
                case DataType.Bg:
                    SetDressedUpBg(data);
                    break;
            }
        }

        void ChangeArrow(bool isDefaultTheme)
        {
            // MakePixelPerfect resizes the sprite to its native size before it is placed, because
            // the two sprites use different offsets.
            var sp = m_Arrow.gameObject.GetComponent<UISprite>();

            if (isDefaultTheme)
            {
                sp.spriteName = "s_bg_arrow";
                sp.MakePixelPerfect();
                sp.transform.localPosition = new Vector3(-380f, -10, 0);
            }
            else
            {
                sp.spriteName = "s_arrow";
                sp.MakePixelPerfect();
                sp.transform.localPosition = new Vector3(-372f, -2, 0);
            }
        }

        void SetTheme(ClientDressupData data)
        {

            var isDefaultTheme = data.DataType == DataType.DefaultTheme;

            // ID 6901 also counts as the default theme, which matches the way SaveTheme and
            // ChangeThemeSucRes handle that ID.
            if (data.ItemID == 6901)
            {
                isDefaultTheme = true;
            }


            ChangeArrow(isDefaultTheme);

            for (int i = 0; i < m_ThemeTagManager.TagArray.Count; i++)
            {
                // Each theme tag cell receives the new item ID so it can update its own button.
                m_ThemeTagManager.TagArray[i].m_Cell.SetThemeButton(data.ItemID);
            }

            // Clearing first lets the null check below load the new texture. Otherwise the
            // previous theme's image would stay.
            ClearTheme();
            // A non-default theme takes its resource name plus "_BG"; for example, a resource
            // "sea" loads "sea_BG".
            string name = isDefaultTheme ? string.Format("default_theme_BG") : string.Format("{0}_BG", data.DressupConfig.f_Resources);
            if (m_ThemeBgImage == null)
            {
                m_ThemeBgImage = new ImageAssetItem("Personal/Theme/", name, false, false);
                // Loading is asynchronous, so the texture appears only when the callback runs.
                m_ThemeBgImage.Load(() =>
                {
                    this.m_TxThemeBG.mainTexture = m_ThemeBgImage.TexObject;
                }
                );
            }
        }

        void ClearTheme()
        {
            // Both the texture component and the loaded asset must exist before anything is
            // released.
            if (m_TxThemeBG != null)
            {
                if (m_ThemeBgImage != null)
                {
                    m_ThemeBgImage.Destroy();
                    m_ThemeBgImage = null;
                    m_TxThemeBG.mainTexture = null;


                }
            }
        }

        /// <summary>
        /// Releases all three kinds of background: the effect asset, every effect instance it
        /// spawned, and the background image. The texture is detached afterwards so no freed
        /// texture stays shown.
        /// </summary>
        void ClearBg()
        {
            if (m_DressedUpBgEffect != null)
            {
                m_DressedUpBgEffect.Destroy();
                m_DressedUpBgEffect = null;
            }

            if (m_BgObjList.Count > 0)
            {
                for (int i = 0; i < m_BgObjList.Count; i++)
                {
                    Object.Destroy(m_BgObjList[i]);
                    m_BgObjList[i] = null;
                }

                m_BgObjList.Clear();
            }

            if (m_DressedUpBgImage != null)
            {
                m_DressedUpBgImage.Destroy();
                m_DressedUpBgImage = null;
                m_TxDressedUpBg.mainTexture = null;
            }
        }

        public void SetDressedUpBg(ClientDressupData data)
        {
            // The window's own backdrop stays visible until the new background finishes loading,
            // and each load callback hides it again.
            m_Wnd.TxBg.gameObject.SetActive(true);
            ClearBg();
            // There are three cases. Default data or ID 6900 loads the fixed default image. A
            // non-empty f_Effect spawns a particle effect. Anything else loads the image named by
            // f_Resources.
            if (data.DataType == DataType.DefaultBg || data.ItemID == 6900)
            {
                if (m_DressedUpBgImage == null)
                {
                    m_DressedUpBgImage = new ImageAssetItem("Personal/Bg", "personal_default_bg", true, false);
                    m_DressedUpBgImage.Load(() =>
                    {
                        this.m_TxDressedUpBg.mainTexture = m_DressedUpBgImage.TexObject;
                        m_Wnd.TxBg.gameObject.SetActive(false);
                    }
                    );
                }
            }
            else
            {
                var effectName = data.DressupConfig.f_Effect;

                if (!string.IsNullOrEmpty(effectName))
                {
                    if (m_DressedUpBgEffect == null)
                    {
                        m_DressedUpBgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Info, effectName);

                        m_DressedUpBgEffect.Load(() =>
                        {
                            GameObject objPalyer = (GameObject)GameObject.Instantiate(m_DressedUpBgEffect.Prefab);
                            objPalyer.SetActive(true);
                            // Assigning transform.parent keeps the world position, so scale and
                            // position are reset afterwards to put the effect at m_bgRoot's
                            // origin.
                            objPalyer.transform.parent = m_bgRoot.transform;
                            objPalyer.AddComponent<UISelfParticalEffectAutoSort>();

                            objPalyer.transform.localScale = Vector3.one;
                            objPalyer.transform.localPosition = Vector3.zero;
                            Transform[] tLists = objPalyer.GetComponentsInChildren<Transform>(true);
                            // Every child, inactive ones included, is moved to the NGUI layer so
                            // the UI camera renders the whole effect.
                            for (int i = 0; i < tLists.Length; i++)
                            {
                                tLists[i].gameObject.layer = LayerMask.NameToLayer("NGUI");
                            }

                            // Tracked so that ClearBg destroys the instance on the next switch or
                            // on Dispose.
                            m_BgObjList.Add(objPalyer);
                            m_Wnd.TxBg.gameObject.SetActive(false);

                        }
                        );
                    }
                }
                else
                {
                    if (m_DressedUpBgImage == null)
                    {
                        m_DressedUpBgImage = new ImageAssetItem("Personal/Bg", data.DressupConfig.f_Resources, true, false);
                        m_DressedUpBgImage.Load(() =>
                        {
                            this.m_TxDressedUpBg.mainTexture = m_DressedUpBgImage.TexObject;
                            m_Wnd.TxBg.gameObject.SetActive(false);
                        }
                        );
                    }
                }
            }
        }

        public void SetBtnState(bool isOpen)
        {
            // The preview buttons and the back button are mutually exclusive.
            m_BtnSavePreview.cachedGameObject.SetActive(isOpen);
            m_BtnCanalPreview.cachedGameObject.SetActive(isOpen);

            m_GoBack.SetActive(!isOpen);
        }

        /// <summary>
        /// Called by the cells as their handler. It switches to preview mode, highlights the
        /// clicked data in every row of its own list and updates the selection. The background tab
        /// hides the rest of the window so the whole background shows, while the theme tab keeps it
        /// and slides the panels out.
        /// </summary>
        public void OnClick(UI_Cell_DressedUp w)
        {
            if (w != null)
            {
                SetBtnState(true);
                ColliderState(true);
                if (m_selectedTag == TagType.Bg)
                {
                    HideObj();
                    m_RightTween.PlayReverse();
                }
                else
                {
                    ShowObj();
                    m_RightTween.PlayForward();
                    m_Wnd.WndRightAmnim.PlayReverse();
                    m_Wnd.WndFoldTopAnim2.PlayReverse();
                }

                if (w.Data.DataType == DataType.Bg || w.Data.DataType == DataType.DefaultBg)
                {
                    for (int i = 0; i < _listBgRow.Count; i++)
                    {
                        _listBgRow[i].SelectUI(w.Data);
                    }
                }
                else
                {
                    for (int i = 0; i < _listThemeRow.Count; i++)
                    {
                        _listThemeRow[i].SelectUI(w.Data);
                    }
                }

                // Both branches end the same way: the clicked data is previewed unless that cell
                // is the equipped one. Only a cell that was not selected before is recorded as the
                // new selection.
                if (!IsSelectedCard(w))
                {
                    SetSelectDressup(w);

                    if (!IsEquipCard(w))
                    {
                        SetDressedUp(w.Data);//设置当前选择状态
                        return;
                    }
                }
                else
                {
                    if (!IsEquipCard(w))
                    {
                        SetDressedUp(w.Data);//设置当前选择状态
                    }
                }
            }
        }

        void HideObj()
        {
            // Hides the window's other objects and message, and switches the character tween, for
            // a full background preview.
            m_Wnd.HideObj(true);
            m_Wnd.HideMessage(true);
            m_Wnd.ChangeCharacterTween(false);

            m_Right.SetActive(false);
        }

        void ShowObj()
        {
            // Undoes HideObj, except for the message, which this method leaves as it is.
            m_Wnd.HideObj(false);
            m_Wnd.ChangeCharacterTween(true);

            m_Right.SetActive(true);
        }


        public void OnBuyClick(UI_Cell_DressedUp w)
        {
            if (w != null && w.GoodData != null)
            {
                // Opens quick buy for one unit. The lambda reads isQuickSave when the purchase
                // completes, not when the window opens.
                UI_QuickBuyWnd.CreateWnd(w.GoodData.ItemID, 1, () =>
                {
                    OnBuySuc(w, isQuickSave);
                }, false
                );
            }
        }

        public void OnBuySuc(UI_Cell_DressedUp w, bool isQuickSave)
        {
            // Unlocks the bought cell first, so a follow-up save can use it. The save is for the
            // tab shown when the callback runs.
            w.SelectUnlock();

            if (isQuickSave)
            {
                if (m_selectedTag == TagType.Theme)
                {
                    SaveTheme();
                }
                else if (m_selectedTag == TagType.Bg)
                {
                    SaveBg();
                }
            }
        }

        public void ChangeThemeSucRes(ClientData.CurrDressedUp currDressedUp)
        {
            // A theme of 0 means default and is rewritten to 6901 on the passed object itself, so
            // the highlight loop matches cells with ID 6901. The stored m_CurrSelectData keeps the
            // rewritten value.
            bool isDefaultTheme = currDressedUp.m_nTheme == 0;
            if (isDefaultTheme)
            {
                currDressedUp.m_nTheme = 6901;
            }
            string tips = isDefaultTheme ? Localization.Get("保存默认装扮成功") : Localization.Get("保存装扮:{0}成功");
            // The name in the tip comes from the selected cell, not from the server result.
            UIMessageMgr.ShowMessageTips(isDefaultTheme ? tips : string.Format(tips, m_selectedTheme.Data.ItemConfig.f_Name));
            SetEquipDressup(m_selectedTheme);
            m_CurrSelectData = currDressedUp;

            for (int i = 0; i < _listThemeRow.Count; i++)
            {
                UI_Cell_DressedUp[] gos = _listThemeRow[i].m_ArryItem;
                for (int j = 0; j < gos.Length; j++)
                {
                    if (gos[j].Data != null)
                    {
                        if (gos[j].Data.ItemID == currDressedUp.m_nTheme)
                        {
                            gos[j].SelectState(true);
                        }
                        else
                        {
                            gos[j].SelectState(false);
                        }
                    }
                }
            }

            // Reloads only the theme preview from the result, then leaves preview mode.
            Init(currDressedUp, false, true, false);

            BackDressedUp();
        }

        public void ChangeBgSucRes(ClientData.CurrDressedUp currDressedUp)
        {
            // A background of 0 is rewritten to 6900, in the same way ChangeThemeSucRes handles
            // themes.
            bool isDefaultTheme = currDressedUp.m_nBackground == 0;
            if (isDefaultTheme)
            {
                currDressedUp.m_nBackground = 6900;
            }
            ShowObj();
            string tips = isDefaultTheme ? Localization.Get("保存默认装扮成功") : Localization.Get("保存装扮:{0}成功");

            UIMessageMgr.ShowMessageTips(isDefaultTheme ? tips : string.Format(tips, m_selectedBg.Data.ItemConfig.f_Name));
            //保存成功
            SetEquipDressup(m_selectedBg);
            m_CurrSelectData = currDressedUp;

            for (int i = 0; i < _listBgRow.Count; i++)
            {
                UI_Cell_DressedUp[] gos = _listBgRow[i].m_ArryItem;
                for (int j = 0; j < gos.Length; j++)
                {
                    if (gos[j].Data != null)
                    {
                        // Cells whose item ID is 0 are always marked selected as well, so they
                        // stay highlighted whatever background is saved.
                        if (gos[j].Data.ItemID == currDressedUp.m_nBackground || gos[j].Data.ItemID == 0)
                        {
                            gos[j].SelectState(true);
                        }
                        else
                        {
                            gos[j].SelectState(false);
                        }
                    }
                }
            }

            // Reloads only the background preview, then leaves preview mode. ShowObj already ran
            // above.
            Init(currDressedUp, true, false, false);
            BackDressedUp();
        }

    }
}
