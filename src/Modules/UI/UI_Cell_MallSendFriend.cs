/*
 * Renders one friend row in the gift list and keeps its checkbox in step with the send window's
 * single selected role. Show stores the role and the window, sets the name, the sex-based color
 * and the checkbox, then starts async loads for the frame and the head photo. Toggling the
 * checkbox reports the role, or 0 when unchecked, back to the window, which then calls
 * UpdateSelectedState on its visible cells. Hide drops the window reference, so later checkbox
 * changes are ignored, and releases the frame asset.
 */
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient.Network.Proto;

namespace Modules.UI
{
    public class UI_Cell_MallSendFriend : MonoBehaviour
    {
        private GameObject m_Obj;
        [SerializeField] UICheckBox m_CheckBox;
        [SerializeField] UILabel m_LabelName;
        [SerializeField] UITexture m_TxIcon;
        [SerializeField] UITexture m_TxFrame;
        private UI_MallSendWnd m_SendWnd;
        private uint m_RoleID;
        private ImageAssetItem frameAsset;

        /// <summary>
        /// Looks up gameObject once and reuses the cached reference on later reads.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        void Awake()
        {
            m_CheckBox.onChange = OnCheckBoxChange;
        }

        public void Show(FriendInfo info, UI_MallSendWnd wnd)
        {
            m_RoleID = info.RoleID;
            m_SendWnd = wnd;
            m_LabelName.text = info.Name;
            m_LabelName.color = FriendCommonDef.GetColorBySex(info.Sex);
            // The checked state comes from the window rather than from the cell, so a reused cell
            // reflects the current pick for this role.
            m_CheckBox.Set(wnd.IsSelected(info.RoleID), false);

            // Releases the previous frame asset before a reused cell loads a new one.
            ClearTxIcon();
            string frameName = ItemCommonDef.GetPlayerFrameName(info.frameID);
            frameAsset = new ImageAssetItem("ItemIcon/", frameName);
            frameAsset.Load(() =>
            {
                m_TxFrame.mainTexture = frameAsset.TexObject;
            });
            // The photo is keyed by the local player's server ID together with the friend's role
            // ID and sex.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(UnityGMClient.Network.Utility.CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.RoleID, info.Sex, (PhotoItem _data) =>
            {
                m_TxIcon.mainTexture = _data.texture;
            }
            );
        }

        public void Hide()
        {
            m_SendWnd = null;
            ClearTxIcon();
        }

        private void ClearTxIcon()
        {
            m_TxIcon.mainTexture = null;
            m_TxFrame.mainTexture = null;
            if (null != frameAsset)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
        }

        /// <summary>
        /// 选中回调
        /// </summary>
        /// <param name="box"></param>
        private void OnCheckBoxChange(UICheckBox box)
        {
            if (null == m_SendWnd)
            {
                return;
            }
            // Unchecking sends 0, which clears the selection, because IsSelected compares each
            // cell's role against the stored ID.
            m_SendWnd.SetSelectedRoleID(box.value ? m_RoleID : 0);
        }

        public void UpdateSelectedState()
        {
            if (m_SendWnd == null)
            {
                return;
            }
            m_CheckBox.Set(m_SendWnd.IsSelected(m_RoleID), false);
        }
    }
}
