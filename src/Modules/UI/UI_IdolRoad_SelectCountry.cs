/*
 * Shows the chapter selection popup. On each show it clones one `CountryItem` per chapter config
 * and passes the whole list to the first item's `InitItem`, starting from index 0. The static
 * `HasOpenChapterCount` is reset on each show. `TweenToTargetPos` reads it to spring the scroll
 * view down to the open chapters.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_IdolRoad_SelectCountry : UI_PopupWnd
    {
        [SerializeField] UITexture BgTexture;
        [SerializeField] UIScrollView ScrollView;
        [SerializeField] UIGrid Grid;
        [SerializeField] GameObject CountryPrefab;
        private ImageAssetItem BgAsset;
        private List<CountryItem> countryList = new List<CountryItem>();
        /// <summary>
        /// Static, so it is shared by all instances. It is reset to 0 in `OnShowWnd`.
        /// </summary>
        [HideInInspector] public static int HasOpenChapterCount;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_selectcountry;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            if (BgAsset == null)
            {
                BgAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd");
                BgAsset.Load(() =>
                {
                    BgTexture.mainTexture = BgAsset.TexObject;
                });
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            HasOpenChapterCount = 0;
            Item_t_idolroad_chapter[] configs = Config_t_idolroad_chapter.Singleton.Array;
            for (int i = 0, len = configs.Length; i < len; i++)
            {
                CountryItem item = NGUITools.AddChild(Grid.gameObject, CountryPrefab).GetComponent<CountryItem>();
                countryList.Add(item);
            }
            // Requires at least one chapter config, because `countryList[0]` is read here.
            countryList[0].InitItem(0, configs, countryList, this, true);
        }

        public void TweenToTargetPos()
        {
            // Rows of three, rounded up. Fewer than 3 rows cause no scroll; otherwise the view
            // moves up by (rows − 2) × 250. For example, 10 open chapters give 4 rows and y = 500.
            int lineCount = HasOpenChapterCount / 3;
            if (HasOpenChapterCount % 3 > 0)
            {
                lineCount += 1;
            }
            if (lineCount < 3)
                return;
            lineCount -= 2;
            float y = lineCount * 250;
            SpringPanel.Begin(ScrollView.gameObject, ScrollView.transform.localPosition + new Vector3(0, y, 0), 13);
        }

        private void OnDestroy()
        {
            if (BgAsset != null)
            {
                BgAsset.Destroy();
                BgTexture.mainTexture = null;
            }
        }
    }
}
