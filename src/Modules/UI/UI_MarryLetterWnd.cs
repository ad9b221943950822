/*
 * Shows an invitation to join another player's room. The window gets a RoomInviterInfo as window
 * data on show and displays both people in it, left and right, each with a name coloured by sex
 * and a head photo that loads asynchronously. The background image is loaded per showing and
 * released on hide. OK closes the window and asks GameLogic to enter the inviter's room; Cancel
 * only closes it.
 */
using UnityEngine;
using UnityGMClient;
using Common.Messenger;
using UnityEngine.UI;
using ClientData;
using UnityGMClient.MessageStruct;
using Common;
using UnityGMClient.Protocol;
using UnityGMClient.Utility;
using Common.Data;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    /// <summary>
    /// 对方邀您进入房间，界面
    /// </summary>
    public class UI_MarryLetterWnd : UI_VagueBackgroundWnd
    {
        [SerializeField]
        private UITexture txBG;
        [SerializeField]
        private GameObject btnOK;
        [SerializeField]
        private GameObject btnCancel;

        [SerializeField]
        private UITexture txLeftIcon;
        [SerializeField]
        private UITexture txRightIcon;
        [SerializeField]
        private UILabel lblLeftName;
        [SerializeField]
        private UILabel lblRightName;

        /// <summary>
        /// Set from the window data on every show and cleared on hide; OK passes it to GameLogic.
        /// </summary>
        private RoomInviterInfo inviterInfo;
        /// <summary>
        /// Held so the loaded background can be destroyed on hide; a new one is created on each
        /// show.
        /// </summary>
        private ImageAssetItem bgAsset;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_marry_letter; }
        }

        protected override void SetWndFlag()
        {
            base.SetWndFlag();
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Buttons are wired once at awake, so the handlers stay in place across repeated show
            // and hide cycles.
            UIEventListener.Get(btnOK).onClick = OnClickBtnOK;
            UIEventListener.Get(btnCancel).onClick = OnClickBtnCancel;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // ExData must be a RoomInviterInfo: the cast throws on any other type, and a null
            // value fails at the first field access below.
            inviterInfo = (RoomInviterInfo)wndData.ExData;

            // 加载底图
            bgAsset = new ImageAssetItem("UI_BG/", "BG_MarryLetter");
            // The texture is assigned in the load callback, so the background stays empty until
            // loading finishes.
            bgAsset.Load(delegate
            {
                txBG.mainTexture = bgAsset.TexObject;
            });
            // 左
            lblLeftName.text = inviterInfo.m_listInfo[0].m_strName;
            // Entry 0 of m_listInfo fills the left side and entry 1 the right, so the list needs
            // at least two entries or the indexing throws.
            lblLeftName.color = MarryCommonDef.GetLoversNameColor((Sex_Type)inviterInfo.m_listInfo[0].m_nSex);
            // Photos are looked up on the local player's own server id, and the callback sets the
            // icon whenever the photo arrives.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                inviterInfo.m_listInfo[0].m_nRoleId, (Sex_Type)inviterInfo.m_listInfo[0].m_nSex, delegate (PhotoItem _data)
            {
                txLeftIcon.mainTexture = _data.texture;
            });
            // 右
            lblRightName.text = inviterInfo.m_listInfo[1].m_strName;
            lblRightName.color = MarryCommonDef.GetLoversNameColor((Sex_Type)inviterInfo.m_listInfo[1].m_nSex);
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                inviterInfo.m_listInfo[1].m_nRoleId, (Sex_Type)inviterInfo.m_listInfo[1].m_nSex, delegate (PhotoItem _data)
            {
                txRightIcon.mainTexture = _data.texture;
            });
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Clearing the texture before destroying the asset keeps the UITexture from pointing
            // at a released texture; the null check makes a second hide harmless.
            inviterInfo = null;
            if (bgAsset != null)
            {
                txBG.mainTexture = null;
                bgAsset.Destroy();
                bgAsset = null;
            }
        }

        protected void OnClickClose(GameObject go)
        {
            base.OnClickClose(go);
        }

        private void OnClickBtnOK(GameObject go)
        {
            OnClickClose(go);
            // Uses the invitation data received in OnShowWnd to enter the inviter's room.
            CSingleton<GameLogic>.Singleton.GotoInvitersRoom(inviterInfo);
        }
        private void OnClickBtnCancel(GameObject go)
        {
            OnClickClose(go);
        }
    }
}
