/*
 * Action panel for one photo slot of the personal-info window: it opens when a photo cell is
 * clicked and offers camera, library, set-as-head-icon, delete and cancel. The clicked slot's
 * Index is stored in m_index, and every button acts on that slot using the role from
 * UI_PersonalInfoNewWnd.roleInfo. Messenger listeners for cell clicks, finished edits and the
 * close request are added in Awake and removed in OnDestroy.
 */
using System;
using System.Collections;
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityEngine;
using Common.Utils;
using UIAnimation.Actions;

namespace Modules.UI
{
    /// <summary>
    /// 头像操作界面
    /// </summary>
    class UI_PhotoDetailCtrl : MonoBehaviour
    {
        [SerializeField]
        GameObject m_body;
        [SerializeField]
        UITexture m_TextureIcon;
        [SerializeField]
        GameObject m_BtnCamera;
        [SerializeField]
        GameObject m_BtnPhotoLibrary;
        [SerializeField]
        GameObject m_BtnSetHeadIcon;
        [SerializeField]
        GameObject m_BtnDelete;
        [SerializeField]
        GameObject m_BtnCancel;
        [SerializeField]
        private UIAnimation.Actions.ActionRunner m_ActionRunner;

        uint m_index;
        /// <summary>
        /// Size passed to PhotoCreatHelp for photos taken or picked here.
        /// </summary>
        int m_photoSize = 512;
        void Awake()
        {
            RegisterMessage();
        }
        void RegisterMessage()
        {
            UIEventListener.Get(m_BtnCamera).onClick = CameraClick;
            UIEventListener.Get(m_BtnPhotoLibrary).onClick = PhotoLibraryClick;
            UIEventListener.Get(m_BtnSetHeadIcon).onClick = HeadIconClick;
            UIEventListener.Get(m_BtnDelete).onClick = DeleteClick;
            UIEventListener.Get(m_BtnCancel).onClick = CancelClick;
            Messenger<UI_Cell_PhotoNew>.AddListener("OnPhotoCellClick", OnPhotoCellClick);

            Messenger<Texture, uint>.AddListener("OnPhotoEditOver", OnPhotoEditOver);
            Messenger.AddListener("Str_OnPhotoDetailCtrlClose", OnCloseUI);

        }
        void RemoveMessage()
        {
            Messenger<UI_Cell_PhotoNew>.RemoveListener("OnPhotoCellClick", OnPhotoCellClick);
            Messenger<Texture, uint>.RemoveListener("OnPhotoEditOver", OnPhotoEditOver);
            Messenger.RemoveListener("Str_OnPhotoDetailCtrlClose", OnCloseUI);
        }
        /// <summary>
        /// The panel opens only for cells whose state is not Null, NoUnlock or Loading, yet the
        /// action runner runs on every click.
        /// </summary>
        void OnPhotoCellClick(UI_Cell_PhotoNew data)
        {
            if (data.GetState() != CellPhotoState.Null && data.GetState() != CellPhotoState.NoUnlock && data.GetState() != CellPhotoState.Loading)
            {
                m_body.SetActive(true);
                m_TextureIcon.mainTexture = data.GetTexture().mainTexture;
                m_index = data.Index;
            }
            m_ActionRunner.Run();
        }
        /// <summary>
        /// Shows the newly edited texture; the slot index is not compared with m_index.
        /// </summary>
        void OnPhotoEditOver(Texture data, uint _index)
        {
            m_TextureIcon.mainTexture = data;
        }

        /// <summary>
        /// Camera and library differ only in the source; both pass the server id and a texture name
        /// built from server, role and slot.
        /// </summary>
        void CameraClick(GameObject go)
        {
            PhotoCreatHelp.instance.SetIndex(m_index)
                .SetSize(m_photoSize)
                .SetAvartarFromCamera(UI_PersonalInfoNewWnd.roleInfo.SereverID.ToString(), PhotoCreatHelp.GetTextureName(UI_PersonalInfoNewWnd.roleInfo.SereverID,
               UI_PersonalInfoNewWnd.roleInfo.RoleID, m_index));
        }
        void PhotoLibraryClick(GameObject go)
        {
            PhotoCreatHelp.instance.SetIndex(m_index)
                .SetSize(m_photoSize)
                .SetAvartarFromPhotoLibrary(UI_PersonalInfoNewWnd.roleInfo.SereverID.ToString(), PhotoCreatHelp.GetTextureName(UI_PersonalInfoNewWnd.roleInfo.SereverID,
                UI_PersonalInfoNewWnd.roleInfo.RoleID, m_index));
        }
        /// <summary>
        /// When the slot's photo is cached, its texture is copied onto the entry flagged
        /// isHeadIcon, OnHeadIconChange is broadcast, and the change-head-image quest action is
        /// reported. The server post is sent whether or not the cached photo was found. The cache
        /// lookup matches the ClientPlayer role, while the request uses
        /// UI_PersonalInfoNewWnd.roleInfo.
        /// </summary>
        void HeadIconClick(GameObject go)
        {
            Hashtable ht = new Hashtable();
            ht.Add("serverid", UI_PersonalInfoNewWnd.roleInfo.SereverID);
            ht.Add("playerid", UI_PersonalInfoNewWnd.roleInfo.RoleID);
            ht.Add("index", m_index);
            PhotoItem item = PhotoLoadHelp.instance.list.Find(p => { return p.serverID == CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID && p.playerID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID && p.index == m_index; });
            if (item!=null)
            {
                var t_item = (PhotoLoadHelp.instance.list.Find(p => { return p.serverID == CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID && p.playerID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID && p.isHeadIcon == true; }));
                t_item.texture = item.texture;
                Messenger<PhotoItem>.Broadcast("OnHeadIconChange", t_item);
                CSingleton<ClientTask>.Singleton.SendMsgGetQuestAction(EQuestAction.EQuestAction_ChangeHeadImage, 0);
            }
            WebServer.instance.Post("photo", "setheadicon", ht, result =>
            {

            }, false);
            m_body.SetActive(false);
        }

        /// <summary>
        /// Removes the photo from the loader's cache and from the role info, then hides the panel.
        /// </summary>
        void DeleteClick(GameObject go)
        {
            PhotoLoadHelp.instance.DeletePhotoItem(UI_PersonalInfoNewWnd.roleInfo.SereverID, UI_PersonalInfoNewWnd.roleInfo.RoleID, m_index, true);
            UI_PersonalInfoNewWnd.roleInfo.DeletePhoto(m_index);
            m_body.SetActive(false);
        }
        /// <summary>
        /// Stops the action runner started by a cell click and hides the panel.
        /// </summary>
        void CancelClick(GameObject go)
        {
            m_ActionRunner.Stop();
            m_body.SetActive(false);
        }

        void OnDestroy()
        {
            RemoveMessage();
        }
        /// <summary>
        /// Close requests go through the cancel path, which ignores its argument.
        /// </summary>
        void OnCloseUI()
        {
            CancelClick(null);
        }
    }
}
