/*
 * Shows one growth-guide entry. InitInfo fills the title, description and unlock-level labels from
 * a config row, then compares the player's role level with the row's level to decide between the
 * unlock hint and the go button. The button, wired in Start, passes the stored row's trace id to
 * CommonFunJump.
 */
using UnityEngine;

namespace Modules.UI
{
    public class GuideItem : MonoBehaviour
    {
        [SerializeField] UILabel titleLbl;
        [SerializeField] UILabel descLbl;
        [SerializeField] UILabel openLvLbl;
        [SerializeField] GameObject goBtn;

        private GameObject mObj;
        /// <summary>
        /// Reads gameObject on first access and returns the stored reference after that.
        /// </summary>
        public GameObject CachedObj
        {
            get
            {
                if (null == mObj)
                {
                    mObj = gameObject;
                }
                return mObj;
            }
        }

        Item_t_guidance_of_growth CurrConfig = null;

        void Start()
        {
            UIEventListener.Get(goBtn).onClick = ClickGoBtn;
        }

        private void ClickGoBtn(GameObject go)
        {
            CommonFunJump.Singleton.FunctionJump((int)CurrConfig.f_TraceID);
        }

        public void InitInfo(Item_t_guidance_of_growth cfg)
        {
            // A null row changes nothing: the labels and CurrConfig keep their old values and the
            // object is not activated.
            if (null != cfg)
            {
                CurrConfig = cfg;
                titleLbl.text = string.Format("< {0} >", cfg.f_FunctionName);
                descLbl.text = cfg.f_FunctionDescribe;
                openLvLbl.text = string.Format(Localization.Get("GuideGrowthOpenLv"), cfg.f_Level.ToString());
                uint roleLv = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.Level;
                // With role level 10 and f_Level 15, the hint shows and the button hides. At level
                // 15 the hint hides, and the button shows only if f_TraceID is nonzero.
                openLvLbl.cachedGameObject.SetActive(roleLv < cfg.f_Level);
                goBtn.SetActive(roleLv >= cfg.f_Level && cfg.f_TraceID != 0);
                CachedObj.SetActive(true);
            }
        }
    }
}
