/*
 * Previews a spirit's skills on the player's model. It builds spirit data from the window's ID,
 * shows a cell for each skill type the spirit fully has, and loads a UI character carrying that
 * spirit. While open it hides the evolve chain window, which is shown again on close. Cells call
 * ChangeSkill, which switches skills on the model one at a time behind an input mask that
 * OnHideWnd removes if the window hides mid-sequence.
 */
using ClientData;
using static Common.AppInterface;
using System.Collections;
using UnityEngine;
using UnityGMClient.Network.Utility;


namespace Modules.UI
{
    /// <summary>
    /// 精灵技能预览界面
    /// </summary>
    public sealed class UI_SpiritSkillPreviewWnd : UIWndBase
    {
        [SerializeField]
        private UICharacterTextureCtrl txModel;

        [SerializeField]
        private GameObject spriteGray;

        [SerializeField]
        private UI_Cell_SkillPreview[] cellSkills;

        [SerializeField]
        private UICenterGrid centerGrid;

        [SerializeField]
        private GameObject btnClose;

        /// <summary>
        /// Skill currently switched on for the model, or None. At most one is on at a time.
        /// </summary>
        private eSpiritSkillType currentUseSkill;
        private ClientSpiritData spiritData;
        private UIWndBase evolveChainWnd;
        /// <summary>
        /// True while UseSkill has the empty mask up, so OnHideWnd can take it down if the window
        /// closes before the coroutine ends.
        /// </summary>
        private bool isShowEmptyMask;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_skill_preview;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(spriteGray).onClick = OnClickBtnClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // ExData must be a boxed uint, and any other type fails the unboxing cast.
            uint exData = (uint)wndData.ExData;
            spiritData = ClientSpiritData.CreateSpiritData(exData);
            evolveChainWnd = UIManager.GetUIWnd(UIFlag.ui_spirit_evolve_chain);
            // Hidden while the preview is open; OnClickBtnClose shows it again.
            evolveChainWnd.SetActiveByRoot(false);

            // cellSkills is indexed by the enum value minus one, so the array needs one cell per
            // type from Zoarium to Fretting in enum order. Cells for skills the spirit lacks are
            // hidden before the grid is repositioned.
            for (eSpiritSkillType type = eSpiritSkillType.Zoarium; type <= eSpiritSkillType.Fretting; ++type)
            {
                if (spiritData.WhetherHasFullSkill(type))
                {
                    cellSkills[((int)type) - 1].OnShow(this);
                }
                else
                {
                    cellSkills[((int)type) - 1].cachedGameObject.SetActive(false);
                }
            }
            centerGrid.Reposition();
            UICoroutine.uiCoroutine.StartCoroutine(ShowModel());
        }

        private IEnumerator ShowModel()
        {
            bool isLoad = false;
            // Loads the player's own model with an empty item list and the previewed spirit. The
            // callback sets the camera field of view to 20 and hands the character to the texture
            // control.
            GUIModule.ShowUIPlayer(
                CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, 
                new System.Collections.Generic.List<ClientItemData>(),
                (result) =>
                {
                    isLoad = true;
                    result.CreateRoleCamera().fieldOfView = 20;
                    txModel.TargetPlayer = result;
                },
                spiritData,
                false,
                true,
                true);
            // Waits frame by frame until the load callback has run.
            while (false == isLoad)
            {
                yield return null;
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // TargetPlayer stays null until the model has loaded, so there may be nothing to destroy yet.
            if (txModel.TargetPlayer != null)
            {
                GUIModule.PlayerManager.DestroyUICharacter(txModel.TargetPlayer.number);
            }
            if (isShowEmptyMask)
            {
                UIMessageMgr.ShowMsgEmptyMask(false, null);
            }
        }

        private void OnClickBtnClose(GameObject go)
        {
            evolveChainWnd.SetActiveByRoot(true);
            UIManager.HideUIWnd(m_UIID);
        }

        public void ChangeSkill(eSpiritSkillType skillType)
        {
            StartCoroutine(UseSkill(skillType));
        }

        private IEnumerator UseSkill(eSpiritSkillType skillType)
        {
            isShowEmptyMask = true;
            UIMessageMgr.ShowMsgEmptyMask(true, null);

            // Choosing the active skill again switches it off and leaves none active.
            if (currentUseSkill == skillType)
            {
                currentUseSkill = eSpiritSkillType.None;
                yield return StartCoroutine(txModel.TargetPlayer.AsyncUseSpiritSkill(skillType, false));
            }
            else
            {
                // Any other active skill is switched off first and waited for, then the new one is
                // switched on, so two skills never run together.
                if (currentUseSkill != eSpiritSkillType.None)
                {
                    yield return StartCoroutine(txModel.TargetPlayer.AsyncUseSpiritSkill(currentUseSkill, false));
                }
                currentUseSkill = skillType;
                yield return StartCoroutine(txModel.TargetPlayer.AsyncUseSpiritSkill(currentUseSkill, true));
            }

            // The mask comes down only after the last skill coroutine has finished.
            isShowEmptyMask = false;
            UIMessageMgr.ShowMsgEmptyMask(false, null);
        }
    }
}
