/*
 * Lets the player pick spirit filter values across five categories and returns the choice through
 * a callback when the window is closed. Create stores the starting filter in a static field and
 * opens the window. OnShowWnd copies that filter into five working lists and builds one toggle
 * button per value, recording each button's category and value in dictionaries. Clicks arrive as a
 * broadcast message carrying the button object, and OnClickFilterOption flips that value in the
 * matching working list. Pressing the close button wraps the five lists into a new SpiritFilter
 * and hands it to the callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Common;
using Common.Messenger;



namespace Modules.UI
{
    public class UI_SpiritFilterWnd : UI_AutoSortDepthWnd
    {
        protected override UIFlag UIFlag
        {
            get { return Modules.UI.UIFlag.ui_spirit_filter; }
        }

        [SerializeField]
        private UITextureEx bg;

        [SerializeField]
        private GameObject btn_Close;
        //精灵种类
        [SerializeField]
        private GameObject cell_Filter;
        /// <summary>
        /// cell_Filter above is the template cloned for every option button. These roots receive
        /// the clones, one root per category, and each category's clones drag the matching scroll
        /// view below.
        /// </summary>
        [SerializeField]
        private GameObject root_SpiritStyle;
        [SerializeField]
        private GameObject root_SpiritStarLevel;
        [SerializeField]
        private GameObject root_SpiritRarity;
        [SerializeField]
        private GameObject root_SpiritSkillStyle;
        [SerializeField]
        private GameObject root_SpiritRace;

        [SerializeField]
        private UIScrollView scrollView_Style;
        [SerializeField]
        private UIScrollView scrollView_StarLevel;
        [SerializeField]
        private UIScrollView scrollView_Rarity;
        [SerializeField]
        private UIScrollView scrollView_SkillStyle;
        [SerializeField]
        private UIScrollView scrollView_Race;

        /// <summary>
        /// Working selection, one list per category. The lists are rebuilt on each show from
        /// pre_Options, toggled by clicks, then passed into the SpiritFilter built on close.
        /// </summary>
        [NonSerialized]
        public List<ClientData.eSpiritStyle> spiritStyles;
        [NonSerialized]
        public List<ClientData.eSpiritStarLevel> spiritStarLevels;
        [NonSerialized]
        public List<ClientData.eSpiritQuality> spiritRarities;
        [NonSerialized]
        public List<ClientData.eSpiritSkillStyle> spiritSkillStyles;
        [NonSerialized]
        public List<ClientData.eSpiritAttribute> spiritRaces;

        /// <summary>
        /// Maps every button made in CreateFilterBtn to its category, which decides which
        /// per-category dictionary holds its value. Its keys are also the buttons destroyed on the
        /// next show.
        /// </summary>
        private Dictionary<GameObject, ClientData.ClientSpirit.eSpiritFilterStyle> dic_FilterBtn;
        /// <summary>
        /// Each of these maps a button to the single value it toggles. A button appears in exactly
        /// one of them, matching its dic_FilterBtn category.
        /// </summary>
        private Dictionary<GameObject, ClientData.eSpiritStyle> dic_FilterSpiritStyle;
        private Dictionary<GameObject, ClientData.eSpiritStarLevel> dic_FilterSpiritStarLevel;
        private Dictionary<GameObject, ClientData.eSpiritQuality> dic_FilterSpiritRarity;
        private Dictionary<GameObject, ClientData.eSpiritSkillStyle> dic_FilterSkillStyle;
        private Dictionary<GameObject, ClientData.eSpiritAttribute> dic_FilterAttribute;

        /// <summary>
        /// Static, so the filter given to the latest Create call survives between shows and seeds
        /// the working lists and initial highlights every time OnShowWnd runs.
        /// </summary>
        private static ClientData.ClientSpirit.SpiritFilter pre_Options;
        /// <summary>
        /// Read from the window data on each show. When null, closing returns nothing.
        /// </summary>
        private Action<ClientData.ClientSpirit.SpiritFilter> OnChooseEndAction;

        /// <summary>
        /// Takes the current filter and a callback. The callback goes to ShowUISync, and OnShowWnd
        /// expects it back as the window's extra data, cast to an action taking a SpiritFilter.
        /// </summary>
        public static void Create(ClientData.ClientSpirit.SpiritFilter Options,Action<ClientData.ClientSpirit.SpiritFilter> res)
        {
            pre_Options = Options;
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_filter, UIFlag.ui_spirit, false, res);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Closing through this button is the only shown path that reports the selection back.
            UIEventListener.Get(btn_Close).onClick = OnClickBtnClose;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Filter cells broadcast this message with their own GameObject. The listener is added
            // and removed with the window's message registration, so clicks are handled only while
            // it is registered.
            Messenger<GameObject>.AddListener(ClientData.ClientSpirit.Str_OnClickFilterOption, OnClickFilterOption);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameObject>.RemoveListener(ClientData.ClientSpirit.Str_OnClickFilterOption, OnClickFilterOption);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // A missing or differently typed extra data yields null here, and the close handler
            // then skips the callback.
            OnChooseEndAction = wndData.ExData as Action<ClientData.ClientSpirit.SpiritFilter>;
            bg.SetMainTexture("CommonTex/", "panel_bg_new");

            // Fresh lists each show, so toggles from an earlier show do not carry over unless they
            // were part of pre_Options.
            spiritStyles = new List<ClientData.eSpiritStyle>();
            spiritStarLevels = new List<ClientData.eSpiritStarLevel>();
            spiritRarities = new List<ClientData.eSpiritQuality>();
            spiritSkillStyles = new List<ClientData.eSpiritSkillStyle>();
            spiritRaces = new List<ClientData.eSpiritAttribute>();

            // Buttons made on the previous show are destroyed before the dictionaries are
            // replaced. Without this, every show would stack another full set of cells under each
            // root.
            if (dic_FilterBtn != null)
            {
                foreach (var old_btn in dic_FilterBtn.Keys)
                {
                    NGUITools.Destroy(old_btn);
                }
            }
            dic_FilterBtn = new Dictionary<GameObject, ClientData.ClientSpirit.eSpiritFilterStyle>();
            dic_FilterSpiritStyle = new Dictionary<GameObject, ClientData.eSpiritStyle>();
            dic_FilterSpiritStarLevel = new Dictionary<GameObject, ClientData.eSpiritStarLevel>();
            dic_FilterSpiritRarity = new Dictionary<GameObject, ClientData.eSpiritQuality>();
            dic_FilterSkillStyle = new Dictionary<GameObject, ClientData.eSpiritSkillStyle>();
            dic_FilterAttribute = new Dictionary<GameObject, ClientData.eSpiritAttribute>();

            // Values are copied item by item, so toggling edits these lists and not the lists
            // inside pre_Options. A null pre_Options or a null category list leaves that category
            // empty, meaning nothing selected.
            if (pre_Options != null)
            {
                if (pre_Options.spiritStyles!=null)
                {
                    foreach (var item in pre_Options.spiritStyles)
	                {
                        spiritStyles.Add(item);
	                }
                }

                if (pre_Options.spiritStarLevels != null)
                {
                    foreach (var item in pre_Options.spiritStarLevels)
	                {
                        spiritStarLevels.Add(item);
	                }
                }
                if (pre_Options.spiritRarities != null)
                {
                    foreach (var item in pre_Options.spiritRarities)
	                {
                        spiritRarities.Add(item);
	                }
                }
                if (pre_Options.spiritSkillStyles != null)
                {
                    foreach (var item in pre_Options.spiritSkillStyles)
	                {
                        spiritSkillStyles.Add(item);
	                }
                }
                if (pre_Options.spiritAttribute != null)
                {
                    foreach (var item in pre_Options.spiritAttribute)
	                {
                        spiritRaces.Add(item);
	                }
                }
            }
            

            //分类过滤按钮
            foreach (var item in Enum.GetValues(typeof(ClientData.ClientSpirit.eSpiritFilterStyle)))
            {
                // Runs once for each value of eSpiritFilterStyle, and each call fills one category
                // root.
                CreateFilterBtn((ClientData.ClientSpirit.eSpiritFilterStyle)item);
            }
        }

        private void OnClickBtnClose(GameObject go)
        {
            // The SpiritFilter receives the current working lists, including any category left
            // empty. The callback runs before Close, while this window is still open.
            ClientData.ClientSpirit.SpiritFilter Options = new ClientData.ClientSpirit.SpiritFilter(
                spiritStyles, spiritStarLevels, spiritRarities, spiritSkillStyles, spiritRaces);
            if (OnChooseEndAction != null)
            {
                OnChooseEndAction(Options);
            }

            Close();
        }

        private void CreateFilterBtn(ClientData.ClientSpirit.eSpiritFilterStyle main_style)
        {
            // Each case clones cell_Filter under its category root, activates the clone, and
            // records its category and value. It marks the clone selected when pre_Options already
            // contains the value and ties its drag to that category's scroll view.
            switch (main_style)
            {
                case ClientData.ClientSpirit.eSpiritFilterStyle.Style:
                    // Style and skill-style values come from lists held by ClientSpirit.Instance,
                    // while star level, rarity and attribute buttons are made for every value of
                    // their enum.
                    foreach (var item in ClientData.ClientSpirit.Instance.list_eSpiritStyle)
                    {
                        GameObject btn_one = NGUITools.AddChild(root_SpiritStyle,cell_Filter);
                        btn_one.SetActive(true);
                        dic_FilterBtn[btn_one] = main_style;
                        dic_FilterSpiritStyle[btn_one] = item;
                        UI_Cell_SpiritFilterBtn cell = btn_one.GetComponent<UI_Cell_SpiritFilterBtn>();
                        // The highlight is checked against pre_Options rather than the working
                        // list. Both hold the same values at this point because OnShowWnd has just
                        // copied one into the other.
                        if (pre_Options != null && pre_Options.spiritStyles != null && pre_Options.spiritStyles.Contains(item))
                        {
                            cell.LoadInfo(item, true);
                        }
                        else
                        {
                            cell.LoadInfo(item, false);
                        }
                        cell.SetDragScrollView(scrollView_Style);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.StarLevel:
                    // Enum.GetValues yields boxed values, hence the casts to the enum type at each
                    // use.
                    foreach (var item in Enum.GetValues(typeof(ClientData.eSpiritStarLevel)))
                    {
                        GameObject btn_one = NGUITools.AddChild(root_SpiritStarLevel, cell_Filter);
                        btn_one.SetActive(true);
                        dic_FilterBtn[btn_one] = main_style;
                        dic_FilterSpiritStarLevel[btn_one] = (ClientData.eSpiritStarLevel)item;
                        UI_Cell_SpiritFilterBtn cell = btn_one.GetComponent<UI_Cell_SpiritFilterBtn>();
                        if (pre_Options != null && pre_Options.spiritStarLevels != null && pre_Options.spiritStarLevels.Contains((ClientData.eSpiritStarLevel)item))
                        {
                            cell.LoadInfo((ClientData.eSpiritStarLevel)item, true);
                        }
                        else
                        {
                            cell.LoadInfo((ClientData.eSpiritStarLevel)item, false);
                        }
                        cell.SetDragScrollView(scrollView_StarLevel);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.Rarity:
                    foreach (var item in Enum.GetValues(typeof(ClientData.eSpiritQuality)))
                    {
                        GameObject btn_one = NGUITools.AddChild(root_SpiritRarity, cell_Filter);
                        btn_one.SetActive(true);
                        dic_FilterBtn[btn_one] = main_style;
                        dic_FilterSpiritRarity[btn_one] = (ClientData.eSpiritQuality)item;
                        UI_Cell_SpiritFilterBtn cell = btn_one.GetComponent<UI_Cell_SpiritFilterBtn>();
                        if (pre_Options != null && pre_Options.spiritRarities != null && pre_Options.spiritRarities.Contains((ClientData.eSpiritQuality)item))
                        {
                            cell.LoadInfo((ClientData.eSpiritQuality)item, true);
                        }
                        else
                        {
                            cell.LoadInfo((ClientData.eSpiritQuality)item, false);
                        }
                        cell.SetDragScrollView(scrollView_Rarity);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.SkillStyle:
                    foreach (var item in ClientData.ClientSpirit.Instance.list_eSpiritSkillStyle)
                    {
                        GameObject btn_one = NGUITools.AddChild(root_SpiritSkillStyle, cell_Filter);
                        btn_one.SetActive(true);
                        dic_FilterBtn[btn_one] = main_style;
                        dic_FilterSkillStyle[btn_one] = item;
                        UI_Cell_SpiritFilterBtn cell = btn_one.GetComponent<UI_Cell_SpiritFilterBtn>();
                        if (pre_Options != null && pre_Options.spiritSkillStyles != null && pre_Options.spiritSkillStyles.Contains(item))
                        {
                            cell.LoadInfo(item, true);
                        }
                        else
                        {
                            cell.LoadInfo(item, false);
                        }
                        cell.SetDragScrollView(scrollView_SkillStyle);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.Attribute:
                    foreach (var item in Enum.GetValues(typeof(ClientData.eSpiritAttribute)))
                    {
                        // None gets no button, so it can only be selected if it arrives in
                        // pre_Options.
                        if((ClientData.eSpiritAttribute)item != ClientData.eSpiritAttribute.None)
                        {
                            GameObject btn_one = NGUITools.AddChild(root_SpiritRace, cell_Filter);
                            btn_one.SetActive(true);
                            dic_FilterBtn[btn_one] = main_style;
                            dic_FilterAttribute[btn_one] = (ClientData.eSpiritAttribute)item;
                            UI_Cell_SpiritFilterBtn cell = btn_one.GetComponent<UI_Cell_SpiritFilterBtn>();
                            if (pre_Options != null && pre_Options.spiritAttribute != null && pre_Options.spiritAttribute.Contains((ClientData.eSpiritAttribute)item))
                            {
                                cell.LoadInfo((ClientData.eSpiritAttribute)item, true);
                            }
                            else
                            {
                                cell.LoadInfo((ClientData.eSpiritAttribute)item, false);
                            }
                            cell.SetDragScrollView(scrollView_Race);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Toggles one value: if it is present in its category list it is removed, and if absent it
        /// is added. For example, with spiritRarities holding one quality, clicking that quality's
        /// button empties the list and a second click adds it back.
        /// </summary>
        private void OnClickFilterOption(GameObject go)
        {
            // Before the first show the dictionaries do not exist, so a click message arriving
            // then is ignored.
            if (dic_FilterBtn == null)
            {
                return;
            }

            // The clicked object must be a button created by this window, because the dictionary
            // indexer throws for any other key.
            switch (dic_FilterBtn[go])
            {
                case ClientData.ClientSpirit.eSpiritFilterStyle.Style:
                    if (spiritStyles.Contains(dic_FilterSpiritStyle[go]))
                    {
                        spiritStyles.Remove(dic_FilterSpiritStyle[go]);
                    }
                    else
                    {
                        spiritStyles.Add(dic_FilterSpiritStyle[go]);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.StarLevel:
                    if (spiritStarLevels.Contains(dic_FilterSpiritStarLevel[go]))
                    {
                        spiritStarLevels.Remove(dic_FilterSpiritStarLevel[go]);
                    }
                    else
                    {
                        spiritStarLevels.Add(dic_FilterSpiritStarLevel[go]);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.Rarity:
                    if (spiritRarities.Contains(dic_FilterSpiritRarity[go]))
                    {
                        spiritRarities.Remove(dic_FilterSpiritRarity[go]);
                    }
                    else
                    {
                        spiritRarities.Add(dic_FilterSpiritRarity[go]);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.SkillStyle:
                    if (spiritSkillStyles.Contains(dic_FilterSkillStyle[go]))
                    {
                        spiritSkillStyles.Remove(dic_FilterSkillStyle[go]);
                    }
                    else
                    {
                        spiritSkillStyles.Add(dic_FilterSkillStyle[go]);
                    }
                    break;
                case ClientData.ClientSpirit.eSpiritFilterStyle.Attribute:
                    if (spiritRaces.Contains(dic_FilterAttribute[go]))
                    {
                        spiritRaces.Remove(dic_FilterAttribute[go]);
                    }
                    else
                    {
                        spiritRaces.Add(dic_FilterAttribute[go]);
                    }
                    break;
                // Reached only for a category value with no case here, and then the click changes
                // nothing.
                default:
                    Debug.Log("unknow filter option");
                    break;
            }
            
        }
    }
}
