/*
 * Shows one completed achievement as a medal cell with points, name, description, an optional
 * title, the completion date, and an icon loaded from an image asset. UI_AchievementAchieveWnd
 * clones a hidden template with Clone, fills each copy with ShowUI, and hides it with HideUI,
 * which also releases the loaded texture.
 */
using System;
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 成就小奖牌UI
    /// </summary>
    public class UI_AchievementAchieveItem : MonoBehaviour
    {

        [SerializeField] private UILabel pointLbl;
        [SerializeField] private UITexture iconTex;
        [SerializeField] private UILabel nameLbl;
        [SerializeField] private UILabel descLbl;
        [SerializeField] private UILabel timeLbl;
        [SerializeField] private UILabel titleLbl;
        [SerializeField] private GameObject titleNode;


        /// <summary>
        /// Lazily cached gameObject, filled on first access by CacheObject.
        /// </summary>
        private GameObject obj;



        public GameObject CacheObject
        {
            get
            {
                if (obj == null)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }


        private ImageAssetItem assetItem;
        /// <summary>
        /// A null info is ignored. ClearTex runs first and sets assetItem to null, so every call
        /// creates a fresh loader, and the icon appears only when its load callback fires. The
        /// title node shows only for a nonzero f_TitleID. The date is written only when server info
        /// exists, with a 4-digit year and 2-digit month and day; for example, month 3 becomes 03.
        /// The cell is activated last.
        /// </summary>
        public void ShowUI(AchievementItemInfo info)
        {
            if (info != null)
            {
                if (info.config != null)
                {
                    ClearTex();
                    if (assetItem == null)
                    {
                        assetItem = new ImageAssetItem("Pokedex/", "QXHY");
                    }
                    if (assetItem != null)
                    {
                        assetItem.Load(() =>
                        {
                            iconTex.mainTexture = assetItem.TexObject;
                            iconTex.MakePixelPerfect();
                        });
                    }
                    pointLbl.text = info.config.f_PointReward.ToString();
                    nameLbl.text = info.config.f_AchieveName;
                    descLbl.text = info.config.f_AchieveDescribe;
                    if(info.config.f_TitleID > 0)
                    {
                        var titleConfig = Config_t_title.Singleton.GetConfig(info.config.f_TitleID);
                        if (titleConfig != null)
                        {
                            // f_TitleColor acts as the format pattern and f_TitleName fills {0}.
                            titleLbl.text = string.Format(titleConfig.f_TitleColor,titleConfig.f_TitleName);
                        }
                    }
                    titleNode.SetActive(info.config.f_TitleID != 0);
                }
                if (info.info != null)
                {
                    DateTime dt = CommonFunc.ConvertIntDateTime(info.info.m_nCompleteTime);
                    timeLbl.text = string.Format(CommonFunc.TimeFormat_1, dt.Year.ToString("D4"),
                        dt.Month.ToString("D2"), dt.Day.ToString("D2"));
                }

                CacheObject.SetActive(true);
            }
        }

        public void HideUI()
        {
            ClearTex();
            CacheObject.SetActive(false);
        }

        /// <summary>
        /// Destroys the loader and clears the texture only if a loader exists; otherwise it does
        /// nothing.
        /// </summary>
        private void ClearTex()
        {
            if (assetItem != null)
            {
                assetItem.Destroy();
                assetItem = null;
                iconTex.mainTexture = null;
            }
        }

        /// <summary>
        /// Copies this object under parent and returns the copy inactive; ShowUI activates it.
        /// </summary>
        public UI_AchievementAchieveItem Clone(GameObject parent)
        {
            UI_AchievementAchieveItem item = NGUITools.AddChild(parent, CacheObject).GetComponent<UI_AchievementAchieveItem>();
            item.CacheObject.SetActive(false);
            return item;
        }
    }
}
