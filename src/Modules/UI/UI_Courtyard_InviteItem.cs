/*
 * Row cell for the invite list. Given a data index, it shows one player's head, frame, sex icon,
 * levels, name and VIP icon, and mirrors a toggle into the parent window's chosen role IDs. Cells
 * are recycled, so every ResetData call replaces the frame asset and VIP icon and resets the
 * toggle from the window's list.
 */
using Common;
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Modules.UI
{    public class UI_Courtyard_InviteItem :MonoBehaviour
    {
        [SerializeField] private UITexture m_Tex_Head;
        [SerializeField] private UITexture m_Tex_Frame;
        [SerializeField] private UILabel m_Label_Name;
        [SerializeField] private UISprite m_Sprite_Sex;
        [SerializeField] private UILabel m_Label_Level;
        [SerializeField] private UILabel m_Label_CourtyardLevel;
        [SerializeField] private UIToggle toggle;
        [SerializeField] private GameObject m_Obj_VIPRoot;

        private UI_VIPIcon vipPrefab = null;

        private ImageAssetItem frameAsset;
        private string frameName;
        /// <summary>
        /// Set in ResetData; null until the cell is first filled.
        /// </summary>
        private UI_Courtyard_Invite wnd;
        private UnityGMClient.HomeFriendsInfo curInfo;
        private Sex_Type gender;

        /// <summary>
        /// True while vipPrefab holds a live icon; ResetData uses it to decide whether to destroy
        /// an icon before creating one.
        /// </summary>
        private bool isCreated = false;

        private void Awake()
        {
            EventDelegate.Add(toggle.onChange, OnToggleChange);
        }

        public void InitData(int min, int max, List<UnityGMClient.HomeFriendsInfo> list, UI_Courtyard_Invite wnd)
        {
            // Indexes past the end of the list hide the cell instead of reading data.
            if (min >= list.Count)
            {
                HideItem();
                return;
            }

            ResetData(list[min], wnd);
        }

        private void ResetData(UnityGMClient.HomeFriendsInfo info, UI_Courtyard_Invite _wnd)
        {
            this.wnd = _wnd;
            curInfo = info;

            // The previous frame asset is released before the frame for the new row is loaded.
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
            this.frameName = ItemCommonDef.GetPlayerFrameName(info.m_nFriendHeadFrame);
            this.frameAsset = new ImageAssetItem("ItemIcon/", this.frameName, true, false);
            this.frameAsset.Load(delegate
            {
                m_Tex_Frame.mainTexture = this.frameAsset.TexObject;
            });


            // Sex value 1 maps to girl and the female icon; every other value maps to boy and the
            // male icon.
            gender = info.m_nFriendSex == 1 ? Sex_Type.Girl : Sex_Type.Boy;
            this.m_Sprite_Sex.spriteName = info.m_nFriendSex == 1 ? "icon_female" : "icon_male";

            // The head photo loads asynchronously, using the local player's server ID and the
            // friend's role ID.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(UnityGMClient.Network.Utility.CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,info.m_nFriendRoleID, gender, (PhotoItem _data) =>
                    {
                        m_Tex_Head.mainTexture = _data.texture;
                    }
            );

            this.m_Label_Level.text = string.Format("Lv. {0}", info.m_nFriendLevel);
            this.m_Label_Name.text = info.m_strFriendName;
            this.m_Label_CourtyardLevel.text = string.Format("Lv. {0}", info.m_nFriendHomeLevel);

            // A nonzero VIP level always rebuilds the icon, since a recycled cell may have shown a
            // different level; level 0 removes any existing icon.
            if (info.m_nFriendVIPLevel != 0)
            {
                if (!isCreated)
                {
                    vipPrefab = UI_VIPIcon.AddNewVipIcon(info.m_nFriendVIPLevel, m_Obj_VIPRoot.transform, Vector3.zero, 0.6f, false);
                    isCreated = true;
                }
                else
                {
                    GameObject.DestroyImmediate(vipPrefab.gameObject);
                    vipPrefab = UI_VIPIcon.AddNewVipIcon(info.m_nFriendVIPLevel, m_Obj_VIPRoot.transform, Vector3.zero, 0.6f, false);
                }
            }
            else
            {
                if (isCreated)
                {
                    GameObject.DestroyImmediate(vipPrefab.gameObject);
                    isCreated = false;
                }
            }

            this.InitValue();
        }

        private void InitValue()
        {
            // Sets the toggle from the parent's selection, so a recycled cell shows the state of
            // the row it now holds.
            if (wnd.chooseRoleID.Contains(curInfo.m_nFriendRoleID))
            {
                toggle.Set(true);
            }
            else
            {
                toggle.Set(false);
            }
        }

        private void OnToggleChange()
        {
            // Changes before the cell receives data are ignored because wnd is still null.
            if(wnd!=null)
                wnd.ChooseItem(curInfo.m_nFriendRoleID, toggle.value);
        }

        public void HideItem()
        {
            this.gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            if (this.frameAsset != null)
            {
                this.frameAsset.Destroy();
                m_Tex_Head = null;
            }
        }
    }
}
