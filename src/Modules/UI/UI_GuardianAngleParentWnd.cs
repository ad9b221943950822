/*
 * Base class for the guardian-angle windows: each subclass supplies a UIFlag, which becomes
 * m_UIID, and gets a close button that reopens a parent window under ui_guardian_angle. The class
 * holds the boss texture control; ShowBossImage replaces the displayed boss model behind an input
 * mask, and hiding destroys any boss model still shown.
 */
using static Common.AppInterface;
using NewPlayer;
using System.Collections;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public abstract class UI_GuardianAngleParentWnd : UIWndBase
    {
        [SerializeField]
        private GameObject closeBtn;
        [SerializeField]
        private UISacrificeBossTextureCtrl bossTexCtrl;

        protected abstract UIFlag UIFlag { get; }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
        }
        
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            //销毁boss纹理
            if(bossTexCtrl!=null && bossTexCtrl.TargetBoss!=null)
            {
                GUIModule.DestroyUISacrificeBoss(bossTexCtrl.TargetBoss.number);
                bossTexCtrl.TargetBoss = null;
            }
        }
        
        protected virtual void OnClickCloseBtn(GameObject go)
        {
            Close();
            UIFlag flag = UIFlag.none;
            // Close targets: start-feta and feta-rank return to feta; feta, sacrifice and pray
            // return to ui_guardian_angle; any other window opens nothing.
            if (m_UIID == UIFlag.ui_start_feta)
            {
                flag = UIFlag.ui_feta;
            }
            else if (m_UIID == UIFlag.ui_feta || m_UIID == UIFlag.ui_sacrifice || m_UIID == UIFlag.ui_pray)
            {
                flag = UIFlag.ui_guardian_angle;
            }
            else if (m_UIID == UIFlag.ui_feta_rank)
            {
                flag = UIFlag.ui_feta;
            }

            if (flag != UIFlag.none)
            {
                UIManager.ShowUISync(UIFlag.ui_guardian_angle, flag, UIFlag.none, true, null, UIFlag.none);
            }
        }
        protected virtual IEnumerator ShowBossImage(uint godId)
        {
            // The mask stays up through the wait, the removal of the old model and the load of the
            // new one, and is lifted once the create callback has set TargetBoss and isLoad.
            UIMessageMgr.ShowMsgEmptyMask(true, null);
            yield return new WaitForSeconds(0.25f);//卡顿时等待销毁完成了才加载
            if (bossTexCtrl.TargetBoss != null)
            {
                GUIModule.DestroyUISacrificeBoss(bossTexCtrl.TargetBoss.number);
                bossTexCtrl.TargetBoss = null;
                // Lets one frame pass after destroying the old model before creating the new one.
                yield return null;
            }
            bool isLoad = false;
            GUIModule.CreateUISacrificeBoss(godId, (ub) =>
            {
                bossTexCtrl.TargetBoss = ub;
                isLoad = true;
            });
            while (!isLoad)
            {
                yield return null;
            }
            UIMessageMgr.ShowMsgEmptyMask(false, null);

        }
    }
}
