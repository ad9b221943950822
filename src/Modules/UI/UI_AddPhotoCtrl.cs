/*
 * Lets the player fill an empty photo slot from the camera or the photo library. A photo cell
 * click broadcast records the slot index and, for an empty cell, opens the choice menu. Either
 * button hides the menu and asks for an Android runtime permission. Once it is granted,
 * PhotoCreatHelp gets the slot index, the 512 size, the viewed role's server ID as a string and a
 * texture name built from server ID, role ID and index. Listeners added in Awake are removed in
 * OnDestroy, so the two must stay paired.
 */
using ClientData.RoleData.Achievement;
using Common;
using Common.Messenger;
using static GameConfig;
using System;
using System.Collections;
using UnityEngine;

namespace Modules.UI
{
    public class UI_AddPhotoCtrl : MonoBehaviour
    {
        /// <summary>
        /// Edge size passed to PhotoCreatHelp.SetSize for both the camera and the library path.
        /// </summary>
        private int m_photoSize = 512;

        [SerializeField] private UIButton m_buttonClose;
        [SerializeField] private UIButton m_butonCamera;
        [SerializeField] private UIButton m_buttonPhotoLibrary;

        [SerializeField] private GameObject m_body;

        /// <summary>
        /// Index of the last clicked photo cell. It is updated even when the cell is not empty and
        /// the menu stays closed, so the button handlers use whichever cell was clicked last.
        /// </summary>
        private uint m_index;



        void Awake()
        {
            RegisterMessage();
        }
        void RegisterMessage()
        {
            EventDelegate.Add(m_buttonClose.onClick, ButtonCloseClick);
            EventDelegate.Add(m_butonCamera.onClick, ButtonCameraClick);
            EventDelegate.Add(m_buttonPhotoLibrary.onClick, ButtonPhotoLibraryClick);
            
            Messenger<UI_Cell_PhotoNew>.AddListener("OnPhotoCellClick", OnPhotoCellClick);
        }

        void RemoveMessage()
        {
            EventDelegate.Remove(m_buttonClose.onClick, ButtonCloseClick);
            EventDelegate.Remove(m_butonCamera.onClick, ButtonCameraClick);
            EventDelegate.Remove(m_buttonPhotoLibrary.onClick, ButtonPhotoLibraryClick);
            Messenger<UI_Cell_PhotoNew>.RemoveListener("OnPhotoCellClick", OnPhotoCellClick);
        }

        void OnPhotoCellClick(UI_Cell_PhotoNew data)
        {
            // Only a cell in the Null state opens the camera/library menu.
            if (data.GetState() == CellPhotoState.Null)
            {
                m_body.SetActive(true);
            }
            m_index = data.Index;
        }

        void ButtonCloseClick()
        {
            m_body.SetActive(false);
        }

        void ButtonPhotoLibraryClick()
        {
            m_body.SetActive(false);
            // OpenPhotoLibrary is the callback, so the library only opens after the permission
            // check calls back.
            DraritoSDKManager.Singleton.CheckPermissionToAndroid(Permissions.ReadExternalStorage,OpenPhotoLibrary);  //添加运行时权限
        }

        void OpenPhotoLibrary()
        {
            PhotoCreatHelp.instance.SetIndex(m_index).SetSize(m_photoSize).SetAvartarFromPhotoLibrary(UI_PersonalInfoNewWnd.roleInfo.SereverID.ToString(),
                PhotoCreatHelp.GetTextureName(UI_PersonalInfoNewWnd.roleInfo.SereverID,
                UI_PersonalInfoNewWnd.roleInfo.RoleID, m_index));
        }
        void ButtonCameraClick()
        {
            m_body.SetActive(false);
            DraritoSDKManager.Singleton.CheckPermissionToAndroid(Permissions.ReadExternalStorage, StartCamera);
        }
        
        private void StartCamera()
        {
            Debug.Log("kmt----StartCamera");
            // The camera request goes through YieldShowCamera, which waits one frame before
            // calling PhotoCreatHelp.
            StartCoroutine(YieldShowCamera());
        }

        IEnumerator YieldShowCamera()
        {
            // Yielding a non-null value makes Unity resume this coroutine on the next frame.
            yield return 1;
            PhotoCreatHelp.instance.SetIndex(m_index).SetSize(m_photoSize).SetAvartarFromCamera(UI_PersonalInfoNewWnd.roleInfo.SereverID.ToString(),
                PhotoCreatHelp.GetTextureName(UI_PersonalInfoNewWnd.roleInfo.SereverID,
                UI_PersonalInfoNewWnd.roleInfo.RoleID, m_index));
            yield break;
        }

        void OnDestroy()
        {
            // Unregisters the button and broadcast listeners added in Awake, so a destroyed
            // control gets no more cell clicks.
            RemoveMessage();
        }
    }
}
