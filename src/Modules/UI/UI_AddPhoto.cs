/*
 * Shows a popup that fills an empty photo slot from the camera or the photo library. A cell click
 * arrives through the "OnPhotoCellClick" messenger event: it records the cell's slot index and
 * opens the body only when the cell is empty. Either source button hides the body and asks the SDK
 * manager to check the Android photo permission, passing the matching open method as the
 * follow-up. That method hands PhotoCreatHelp the slot index, the image size and a texture name
 * built from the role's server and role IDs. Listeners are added in Awake and removed in
 * OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_AddPhoto : MonoBehaviour
    {
        [SerializeField] private UIButton m_buttonClose;
        [SerializeField] private UIButton m_butonCamera;
        [SerializeField] private UIButton m_buttonPhotoLibrary;
        [SerializeField] private GameObject m_body;

        /// <summary>
        /// Passed through SetSize on both the camera path and the library path.
        /// </summary>
        private int m_photoSize = 512; //拍照时存储图片的大小
        /// <summary>
        /// Slot of the most recently clicked cell. The follow-ups read it when they run, so a later
        /// cell click changes the target slot.
        /// </summary>
        private uint m_index;

        void Awake()
        {
            RegisterMessage();
        }

        /// <summary>
        /// Each registration here has a matching removal in RemoveMessage, which OnDestroy calls,
        /// so new buttons or messages must be added to both methods.
        /// </summary>
        private void RegisterMessage()
        {
            EventDelegate.Add(m_buttonClose.onClick, ButtonCloseClick);
            EventDelegate.Add(m_butonCamera.onClick, ButtonCameraClick);
            EventDelegate.Add(m_buttonPhotoLibrary.onClick, ButtonPhotoLibraryClick);
            Common.Messenger.Messenger<UI_Cell_PhotoNew>.AddListener("OnPhotoCellClick", OnPhotoCellClick);
        }

        private void RemoveMessage()
        {
            EventDelegate.Remove(m_buttonClose.onClick, ButtonCloseClick);
            EventDelegate.Remove(m_butonCamera.onClick, ButtonCameraClick);
            EventDelegate.Remove(m_buttonPhotoLibrary.onClick, ButtonPhotoLibraryClick);
            Common.Messenger.Messenger<UI_Cell_PhotoNew>.RemoveListener("OnPhotoCellClick", OnPhotoCellClick);
        }

        private void OnPhotoCellClick(UI_Cell_PhotoNew data)
        {
            // Only an empty cell opens the source chooser; clicking a filled cell just updates
            // m_index.
            if (data.GetState() == CellPhotoState.Null)
            {
                m_body.SetActive(true);
            }
            m_index = data.Index;
        }

        //关闭窗口
        private void ButtonCloseClick()
        {
            m_body.SetActive(false);
        }

        //打开相册
        private void ButtonPhotoLibraryClick()
        {
            m_body.SetActive(false);
            // OpenPhotoLibrary is passed to the permission check as its follow-up rather than
            // called here directly.
            DraritoSDKManager.Singleton.CheckPermissionToAndroid(GameConfig.Permissions.Permission_photo,OpenPhotoLibrary);
        }

        private void OpenPhotoLibrary()
        {
            // SetIndex and SetSize are chained on the shared instance before the load call, so
            // they must run first to take effect for this request.
            Common.PhotoCreatHelp.instance
                .SetIndex(m_index)
                .SetSize(m_photoSize)
                .SetAvartarFromPhotoLibrary(UI_PersonalInfoNewWnd.roleInfo.SereverID.ToString(), Common.PhotoCreatHelp.GetTextureName(UI_PersonalInfoNewWnd.roleInfo.SereverID, UI_PersonalInfoNewWnd.roleInfo.RoleID,m_index,false));
        }

        //打开相机
        private void ButtonCameraClick()
        {
            m_body.SetActive(false);
            DraritoSDKManager.Singleton.CheckPermissionToAndroid(GameConfig.Permissions.Permission_photo,StartCamera);
        }
        private void StartCamera()
        {
            Debug.Log("dev----StartCamera");
            // The camera is started from a coroutine so it can wait one frame first.
            StartCoroutine(YieldShowCamera());
        }

        private IEnumerator YieldShowCamera()
        {
            // In Unity, yielding any plain value such as 1 resumes the coroutine on the next
            // frame.
            yield return 1;
            // Same arguments as the library path; only the image source differs.
            Common.PhotoCreatHelp.instance
            .SetIndex(m_index)
            .SetSize(m_photoSize)
            .SetAvartarFromCamera(UI_PersonalInfoNewWnd.roleInfo.SereverID.ToString(),Common.PhotoCreatHelp.GetTextureName(UI_PersonalInfoNewWnd.roleInfo.SereverID, UI_PersonalInfoNewWnd.roleInfo.RoleID,m_index,false));    
        }

        void OnDestroy()
        {
            RemoveMessage();
        }
    }
}
