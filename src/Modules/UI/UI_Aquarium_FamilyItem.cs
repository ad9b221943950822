/*
 * Fills one family member row with name, remark, head photo and frame, plus either a visit button
 * or a send button with an already-sent label. The list window calls one of the two init methods,
 * then later UpdateInfo after sends and UpdateGiftInfo when family aquarium data arrives. The
 * button handlers only send requests to ClientFish and change nothing locally. DestroyItem
 * releases the frame texture the row loaded.
 */
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using System.Collections.Generic;
using ClientData;

namespace Modules.UI
{
	public class UI_Aquarium_FamilyItem : MonoBehaviour
	{
        [SerializeField]
        UITexture m_Tex_Icon;
        [SerializeField]
        UITexture m_Tex_Frame;
        [SerializeField]
        UILabel m_Label_Name;
        [SerializeField]
        UILabel m_Label_Remarks;
        [SerializeField]
        GameObject m_Obj_Send;
        [SerializeField]
        GameObject m_Obj_Visit;
        [SerializeField]
        GameObject m_Btn_Send;
        [SerializeField]
        GameObject m_Obj_LabelSend;
        [SerializeField]
        GameObject m_Obj_Gif;
        [SerializeField]
        GameObject m_Btn_Visit;

        bool isVisit;
        ClientFamilyMember info;
        uint roleID;
        /// <summary>
        /// Replaced by the ClientFish list in UpdateInfo. The initial send state comes from the
        /// flag passed to InitSendShow instead.
        /// </summary>
        List<uint> sendList = new List<uint>();
        ImageAssetItem iconAsset;
        public uint fishID;
        bool isSend;
        /// <summary>
        /// Filled by the dictionary lookup in UpdateGiftInfo.
        /// </summary>
        OtherRolerFish fishInfo;

        public void InitVisitShow(ClientFamilyMember _info)
        {
            isVisit = true;
            info = _info;
            ShowSimpMes();
            ShowModeMes();
        }

        public void InitSendShow(ClientFamilyMember _info ,uint _fishID ,bool isContain)
        {
            isVisit = false;
            info = _info;
            fishID = _fishID;
            isSend = isContain;
            ShowSimpMes();
            ShowModeMes();
        }

        private void ShowSimpMes ()
        {
            // Handlers are assigned, not added, so calling an init method again does not stack
            // them.
            UIEventListener.Get(m_Btn_Send).onClick = OnClickSend;
            UIEventListener.Get(m_Btn_Visit).onClick = OnClickVisit;
            // The click handlers and UpdateGiftInfo use roleID, which stays 0 until this line
            // runs.
            roleID = info.roleID;
            m_Label_Name.text = info.playerInfo.m_strName;
            string resultstr = "";
            // Couples get one of two partner labels depending on whether the local player is
            // married. Others show their own remark, or a default label when the remark is empty.
            if (info.isCouple)
            {
                resultstr = CSingleton<ClientCouple>.Singleton.IsMarried ? Localization.Get("伴侣") : Localization.Get("情侣");
            }
            else
            {
                resultstr = string.IsNullOrEmpty(info.remarks) ? Localization.Get("家属") : info.remarks;
            }
            m_Label_Remarks.text = resultstr;
            // The head photo is looked up by the local player's server ID and the member's role
            // ID, and is set when the load callback fires.
            Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.playerInfo.m_nRoleID
                , (Sex_Type)info.playerInfo.m_nSex, (PhotoItem _data) =>
                {
                    m_Tex_Icon.mainTexture = _data.texture;
                });
            
            // Releases any frame from an earlier init before loading the new one, so a reused row
            // does not hold two assets.
            CleanAsset();
            string resName = ClientData.ItemCommonDef.GetPlayerFrameName(info.playerInfo.m_nHeadFrame);
            iconAsset = new ImageAssetItem("ItemIcon/", resName);
            iconAsset.Load(delegate
            {
                m_Tex_Frame.mainTexture = iconAsset.TexObject;
            });
        }

        private void ShowModeMes()
        {
            if (isVisit)
            {
                m_Obj_Send.SetActive(false);
                m_Obj_Visit.SetActive(true);
            }
            else
            {
                m_Obj_Visit.SetActive(false);
                m_Obj_Send.SetActive(true);
                // In send mode, a member already sent to shows the label instead of the button.
                if (isSend)
                {
                    m_Btn_Send.SetActive(false);
                    m_Obj_LabelSend.SetActive(true);
                }
                else
                {
                    m_Btn_Send.SetActive(true);
                    m_Obj_LabelSend.SetActive(false);
                }
            }
           
        }

        public void UpdateInfo()
        {
            sendList = CSingleton<ClientFish>.Singleton.sendList;
            if (!isVisit)
            {
                // Membership is read from the live shared list rather than the flag given at init.
                if (sendList.Contains(info.roleID))
                {
                    m_Btn_Send.SetActive(false);
                    m_Obj_LabelSend.SetActive(true);
                }
                else
                {
                    m_Btn_Send.SetActive(true);
                }
            }
        }
        public void UpdateGiftInfo()
        {
            Dictionary<uint, OtherRolerFish> friendsFish = CSingleton<ClientFish>.Singleton.familyRolerFish;
            // The marker starts hidden and is shown as soon as any fish in the member's tank has
            // at least one drop entry. A member missing from the dictionary keeps it hidden.
            m_Obj_Gif.SetActive(false);
            if (roleID!= 0)
            {
                if (friendsFish.TryGetValue(roleID, out fishInfo))
                {
                    foreach (var item in fishInfo.m_mapFish)
                    {
                        if (item.Value.m_listDrop.Count >0)
                        {
                            m_Obj_Gif.SetActive(true);
                            return;
                        }
                    }   
                }
            }else
            {
                // roleID 0 is treated as invalid and only logged.
                UnityEngine.Debug.Log("RolerID Error:"+roleID);
            }

        }

        private void OnClickSend(GameObject go)
        {
            // Sends the member and the fish chosen for this window. The row's send state changes
            // later through UpdateInfo, not here.
            GameMsg_C2S_SendFamily s = new GameMsg_C2S_SendFamily();
            s.m_nFamilyID = roleID;
            s.m_nFishType = fishID;
            CSingleton<ClientFish>.Singleton.SendSendFish(s);
        }
        private void OnClickVisit(GameObject go)
        {
            // Only the request is sent; this row does not handle the reply.
            GameMsg_C2S_Visit s = new GameMsg_C2S_Visit();
            s.m_nFamilyID = roleID;
            CSingleton<ClientFish>.Singleton.SendVisit(s);
        }
        private void CleanAsset()
        {
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                m_Tex_Frame.mainTexture = null;
            }
        }
        public void DestroyItem()
        {
            CleanAsset();
        }
    }
}
