/*
 * Drives one selectable mode circle on the sacrifice screen. ShowInfo binds the item to a stage ID
 * and the owning window and draws that stage's game mode. RefreshItemInfo then compares this stage
 * with the player's current stage of the god to set the percentage text, the lock tint and the
 * finished flag. A click shows a tip when finished and opens the window's start panel when
 * unlocked and bound; otherwise it does nothing.
 */
using ClientData;
using Dance;
using System;
using UnityEngine;

namespace Modules.UI
{
    public class FetaModelItemCtrl : MonoBehaviour
    {
        /// <summary>
        /// 模式
        /// </summary>
        [SerializeField]
        private UISprite modelBgSpr;

        [SerializeField]
        private UISprite upBgSpr;

        [SerializeField]
        private UISprite bottomBgSpr;

        [SerializeField]
        private UISprite frameSpr;

        [SerializeField]
        private UILabel modelNameLbl;

        [SerializeField]
        private UILabel valLbl;


        #region ========================== Private Variables ==========================
        private uint val;

        private eDanceGameMode gameMode;

        private bool isLock;

        private bool isFinished;

        private GameObject obj;

        private uint currStageId;

        private UI_FetaWnd CurrWnd;
        #endregion

        #region ========================== Private Properties =========================

        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }

        #endregion

        void Start()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnClickModel;
        }

        void OnClickModel(GameObject go)
        {
            if(isFinished)
            {
                UIMessageMgr.ShowMessageTipsById("祭祀完成，不能继续祭祀!");
                return;
            }

            // isLock is only set by RefreshItemInfo, so before the first refresh an unfinished,
            // bound item opens the start panel.
            if (null != CurrWnd && !isLock)
            {
                CurrWnd.OpenFetaStartWnd();
            }
        }


        /// <summary>
        /// 显示基本信息
        /// </summary>
        /// <param name="stageId"></param>
        /// <param name="wnd"></param>
        public void ShowInfo(uint stageId,UI_FetaWnd wnd)
        {
            // Clears the finished state so a reused item can be clicked again until the next
            // refresh decides otherwise.
            isFinished = false;
            CurrWnd = wnd;
            currStageId = stageId;

            var stageCfg = Config_t_god_sacrifice.Singleton.GetConfig(stageId);
            if (stageCfg != null)
            {
                // If the stage has no config, gameMode keeps its previous value, and the sprite
                // and name below use that value.
                gameMode = (eDanceGameMode)stageCfg.f_Pattern;
            }

            // The sprite name is the enum name with a _big suffix.
            modelBgSpr.spriteName = string.Format("{0}_big",gameMode);
            modelNameLbl.text = Localization.Get(gameMode.ToString());

            cachedGameObject.SetActive(true);
        }


        /// <summary>
        /// 刷新“圆圈”信息 
        /// </summary>
        public void RefreshItemInfo(UnityGMClient.GodSacrificeInfo info)
        {
            isFinished = false;
            if (info != null)
            {
                // Both positions are looked up in the same god's stage order, so this item and the
                // current progress can be compared.
                int currStageIndex = Config_t_god.Singleton.GetStageIndex(info.m_nGodID, currStageId);
                int nowStageIndex = Config_t_god.Singleton.GetStageIndex(info.m_nGodID, info.m_nStageID);


                if(currStageId == info.m_nStageID)//当前模式信息
                {
                    double var = Convert.ToDouble(info.m_nScore) / Convert.ToDouble(info.m_nTarget);
                    if (var > 0)
                    {
                        // The ratio is turned into a percentage and cut at the decimal point, so
                        // it is truncated, not rounded. A score of 37 against a target of 50 gives
                        // 74.0000 and shows 74%; a ratio of 0.7499 also shows 74%.
                        string perStr = (var * 100).ToString("0.0000");
                        if (perStr.Contains("."))
                        {
                            valLbl.text = perStr.Substring(0, perStr.IndexOf(".")) + "%";
                        }
                        else
                        {
                            valLbl.text = "0%";
                        }

                    }
                    else
                    {
                        valLbl.text = "0%";
                    }
                }
                else if(currStageIndex > nowStageIndex) //没有达到当前模式
                {
                    valLbl.text = "0%";
                }
                else if(currStageIndex == nowStageIndex) //以前最高
                {
                    // This item sits at the same position as the current stage but has a different
                    // ID. The ratio uses the P0 format, which rounds to a whole percent.
                    valLbl.text = (1.0 * info.m_nScore / info.m_nTarget).ToString("P0");
                }
                else
                {
                    // This stage comes before the current one, so it counts as done and clicks are
                    // refused.
                    valLbl.text = "100%";
                    isFinished = true;
                }

                // Stages after the current one are locked and drawn black; all others are drawn
                // white.
                isLock = (currStageIndex > nowStageIndex);

                modelBgSpr.color = isLock ? Color.black : Color.white;
                frameSpr.color = isLock ? Color.black : Color.white;
                upBgSpr.color = isLock ? Color.black : Color.white;
                bottomBgSpr.color = isLock ? Color.black : Color.white;
            }
        }

    }
}
