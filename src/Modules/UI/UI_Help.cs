/*
 * Paged picture help window. OnShowWnd takes a HelpType from the window data, loads its config,
 * resets to page 1, rebuilds one toggle dot per page when there is more than one page, and then
 * calls refreshUI. Each page shows one text entry and up to three images. The left and right
 * buttons step the page and redraw. Images load asynchronously from "Help/" under the name
 * type_index.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;

namespace Modules.UI
{
    public class UI_Help : UIWndBase
    {
        [SerializeField] GameObject BtnClose;
        [SerializeField] Transform BtnLeft;
        [SerializeField] Transform BtnRight;

        [SerializeField] UITexture texture1;
        [SerializeField] UITexture texture2;
        [SerializeField] UITexture texture3;

        [SerializeField] UILabel TipLabel;
        [SerializeField] UIGrid RedPointGrid;
        [SerializeField] GameObject RedPointPrefab;

        /// <summary>
        /// Page number, 1-based, ranging from 1 to config.PageCount.
        /// </summary>
        int curPageCount = 1; // 记录当前页数
        List<UIToggle> redPointToggleList = new List<UIToggle>();

        Item_t_help config;
        HelpType type;

        /// <summary>
        /// Opens the window with helpType as extra data, which OnShowWnd then reads.
        /// </summary>
        public static void Create(HelpType helpType, UIFlag hideFlag = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, helpType);
        }

        #region GameFun
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_help;
        }

        protected override void Start()
        {
            base.Start();

            UIEventListener.Get(BtnClose).onClick = OnCloseClick;
            UIEventListener.Get(BtnLeft.gameObject).onClick = OnLeftClick;
            UIEventListener.Get(BtnRight.gameObject).onClick = OnRightClick;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null)
                if (wndData.ExData != null)
                {
                    // ExData must hold a boxed HelpType, or the unboxing throws.
                    type = (HelpType)wndData.ExData;
                    config = Config_t_help.Singleton.GetItemByType(type);
                    curPageCount = 1;
                    // The dot grid is only shown when there are two or more pages.
                    RedPointGrid.gameObject.SetActive(config.PageCount > 1);
                    foreach (UIToggle oldPoint in redPointToggleList)
                        if (oldPoint != null)
                            NGUITools.Destroy(oldPoint.gameObject);
                    redPointToggleList.Clear();
                    // 创建小红点
                    if (config.PageCount > 1)
                        for (int i = 0; i < config.PageCount; i++)
                        {
                            // Dots from an earlier show are removed first. Indexes 0 to
                            // PageCount-1 are this show's dots.
                            GameObject point = NGUITools.AddChild(RedPointGrid.gameObject, RedPointPrefab);
                            point.SetActive(true);
                            redPointToggleList.Add(point.GetComponent<UIToggle>());
                        }
                    // 刷新UI
                    refreshUI();
                }
        }
        #endregion

        /// <summary>
        /// Redraws text, arrows, dots and images for curPageCount.
        /// </summary>
        private void refreshUI()
        {
            // 显示文字
            if (config.TextArray.Length >= curPageCount)
                TipLabel.text = Localization.Get(config.TextArray[curPageCount - 1]);
            else
                TipLabel.text = "";

            // 处理左右切换按钮
            if (config.PageCount <= 1)
            {
                BtnLeft.gameObject.SetActive(false);
                BtnRight.gameObject.SetActive(false);
            }
            else
            {
                // The first page hides the left arrow and the last page hides the right one. With
                // 3 pages, page 2 shows both.
                if (curPageCount == 1)
                {
                    BtnLeft.gameObject.SetActive(false);
                    BtnRight.gameObject.SetActive(true);
                }
                else if (curPageCount == config.PageCount)
                {
                    BtnLeft.gameObject.SetActive(true);
                    BtnRight.gameObject.SetActive(false);
                }
                else
                {
                    BtnLeft.gameObject.SetActive(true);
                    BtnRight.gameObject.SetActive(true);
                }

                // Exactly one dot is on, at index curPageCount - 1.
                for (int i = 0; i < config.PageCount; i++)
                {
                    redPointToggleList[i].value = (i == curPageCount - 1);
                }
            }

            // 显示图片
            texture1.gameObject.SetActive(false);
            texture2.gameObject.SetActive(false);
            texture3.gameObject.SetActive(false);

            // Page p covers images (p-1)*3+1 to p*3. With 7 images, page 2 loads images 4, 5 and 6
            // into slots 1 to 3 and stops at 6. Page 3 loads only image 7, into slot 1.
            int llastcount = (curPageCount - 1) * 3;
            UITexture[] textureArray = new UITexture[3] { texture1, texture2, texture3 };
            for (int i = llastcount + 1; i <= config.ImageArray.Length; i++)
            {
                // (i-1) % 3 maps an image number to its slot, so images 1, 4 and 7 use texture1.
                textureArray[(i - 1) % 3].gameObject.SetActive(true);
                getTexture(type, i, textureArray[(i - 1) % 3]);
                if (i % 3 == 0)
                    break;
            }
        }



        void getTexture(HelpType type, int index, UITexture texture)
        {
            // For image 4, the name is the enum member's name followed by "_4".
            string name = type.ToString() + "_" + index.ToString();
            // A new asset item is created on every call, and the callback sets the texture once
            // loading finishes.
            ImageAssetItem asset = new ImageAssetItem("Help/", name);
            asset.Load(() =>
            {
                texture.mainTexture = asset.TexObject;
            });
        }

        #region OnCLick

        void OnCloseClick(GameObject go)
        {
            Close();
        }

        void OnLeftClick(GameObject go)
        {
            // On page 1, a left click only redraws the same page.
            if (curPageCount > 1)
                curPageCount--;
            refreshUI();
        }

        void OnRightClick(GameObject go)
        {
            // Stops at config.PageCount, so on the last page a right click only redraws.
            if (curPageCount < config.PageCount)
                curPageCount++;
            refreshUI();
        }
        #endregion
    }

}
