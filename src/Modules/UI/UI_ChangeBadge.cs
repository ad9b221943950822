/*
 * Shows a small panel for choosing where a dance group badge image comes from, and passes the
 * choice on. An OnBadgeClick message opens m_body, and each button closes it again. The camera and
 * library buttons then ask PhotoCreatHelp for a 128-pixel badge keyed by the player's server id
 * and the current dance group id; the default button broadcasts SetDefaultBadge. Listeners are
 * added in Awake and removed in OnDestroy, so they last as long as the component rather than the
 * visible panel.
 */
using Common;
using Common.Messenger;
using System.Collections;
using UnityEngine;

namespace Modules.UI
{
    public class UI_ChangeBadge : MonoBehaviour
    {
        [SerializeField]
        private UIButton m_buttonClose;

        [SerializeField]
        private UIButton m_butonCamera;

        [SerializeField]
        private UIButton m_buttonPhotoLibrary;

        [SerializeField]
        private UIButton m_buttonPhotoDefault;

        [SerializeField]
        private GameObject m_body;

        /// <summary>
        /// Edge size passed to PhotoCreatHelp.SetSize for both library and camera badges.
        /// </summary>
        private int m_badgeSize = 128;

        // Use this for initialization
        void Awake()
        {
            RegisterMessage();
        }

        #region MyRegion

        private void RegisterMessage()
        {
            EventDelegate.Add(m_buttonClose.onClick, ButtonCloseClick);
            EventDelegate.Add(m_butonCamera.onClick, ButtonCameraClick);
            EventDelegate.Add(m_buttonPhotoLibrary.onClick, ButtonPhotoLibraryClick);
            EventDelegate.Add(m_buttonPhotoDefault.onClick, ButtonPhotoDefaultClick);

            Messenger.AddListener("OnBadgeClick", OnBadgeClick);
        }

        private void RemoveMessage()
        {

            EventDelegate.Remove(m_buttonClose.onClick, ButtonCloseClick);
            EventDelegate.Remove(m_butonCamera.onClick, ButtonCameraClick);
            EventDelegate.Remove(m_buttonPhotoLibrary.onClick, ButtonPhotoLibraryClick);

            Messenger.RemoveListener("OnBadgeClick", OnBadgeClick);
        }

        private void OnBadgeClick()
        {
            // Works while m_body is hidden because the listener belongs to this component, which
            // stays alive.
            m_body.SetActive(true);
        }
        
        /// <summary>
        /// Button关闭点击
        /// </summary>
        private void ButtonCloseClick()
        {
            m_body.SetActive(false);
        }

        /// <summary>
        /// 图库获取点击
        /// </summary>
        private void ButtonPhotoLibraryClick()
        {
            m_body.SetActive(false);
            // The first argument is Badge followed by the player's server id; the second is the
            // current dance group id as text.
            PhotoCreatHelp.instance.SetPhotoType(PhotoType.Badge).SetSize(m_badgeSize).SetAvartarFromPhotoLibrary(
                "Badge" + 
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.SereverID.ToString(),
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nID.ToString());
        }

        /// <summary>
        /// 摄像头点击
        /// </summary>
        private void ButtonCameraClick()
        {
            m_body.SetActive(false);
            StartCoroutine(YieldShowCamera());
        }

        private IEnumerator YieldShowCamera()
        {
            // Yielding once moves the camera request to a later frame, after m_body has been
            // deactivated.
            yield return 1;

            PhotoCreatHelp.instance.SetPhotoType(PhotoType.Badge).SetSize(m_badgeSize).SetAvartarFromCamera(
                "Badge" +
                    UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.SereverID.ToString(),
                    UnityGMClient.Network.Utility.CSingleton<ClientData.ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nID.ToString());
        }

        private void ButtonPhotoDefaultClick()
        {
            m_body.SetActive(false);
            // Only the message is sent here; listeners for SetDefaultBadge apply the default
            // badge.
            Messenger.Broadcast("SetDefaultBadge");
        }

        private void OnDestroy()
        {
            RemoveMessage();
        }

        #endregion
    }
}
