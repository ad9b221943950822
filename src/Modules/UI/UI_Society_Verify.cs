/*
 * Lists pending friend applications with per-item and bulk accept/reject, and shows the selected
 * applicant's model through UI_Society_Model. Show activates the panel, subscribes to the friend
 * result messages, builds the recycled cells once, and calls GetData after one frame. GetData is
 * the single refresh path. Each accept or refuse result clears the selection if it hit the
 * selected applicant, then calls GetData again, so the first remaining applicant becomes selected.
 * Hide resets selection and data and unsubscribes, so Show and Hide work as a pair.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Society_Verify : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Root;
        [SerializeField]
        private GameObject m_BtnAgreeAll;
        [SerializeField]
        private GameObject m_BtnRejectAll;
        [SerializeField]
        private GameObject m_NoFriend;
        [SerializeField]
        private GameObject m_Prefab_Cell;
        [SerializeField]
        private UIWrapContentHelper m_CellContent;
        [SerializeField]
        private UI_Society_Model m_ModelCtrl;
        [SerializeField]
        private UITexture m_textureDabai;
        
        
        /// <summary>
        /// 0 means no selection; GetData then picks the first applicant.
        /// </summary>
        private uint m_CurrentSelectRoleID;
        private int m_NowInfoCount;
        /// <summary>
        /// Pooled cells indexed by wrap slot, filled on the first Show.
        /// </summary>
        private List<UI_Cell_FriendApply> m_ListCell = new List<UI_Cell_FriendApply>();
        private List<FriendInfo> m_ListInfo = new List<FriendInfo>();
        /// <summary>
        /// Records whether the message listeners are attached, so registering and removing happen
        /// at most once each.
        /// </summary>
        private bool isShow;

        private FriendInfo m_TempFriendInfo;
        private Common.ImageAssetItem m_imageAsset;
        void Awake()
        {
            UIEventListener.Get(m_BtnAgreeAll).onClick = OnClickBtnAgreeAll;
            UIEventListener.Get(m_BtnRejectAll).onClick = OnClickBtnRejectAll;
            m_CellContent.onInitItem = OnInitializeItem;
            // The background image loads once per component lifetime and is released in OnDestroy.
            m_imageAsset = new Common.ImageAssetItem("UI_BG/", "dabai_xiaohuli_1");
            m_imageAsset.Load(() =>
                              {
                                  m_textureDabai.mainTexture = m_imageAsset.TexObject;
                              });
        }


        void OnDestroy()
        {
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
        }
        private void RegisterMessage()
        {
            // The guard prevents adding the same listeners twice when Show is called repeatedly.
            if (!isShow)
            {
                isShow = true;
                Messenger<bool, uint, string>.AddListener("OnFriendRefuseApplyRes", OnFriendRefuseApplyRes);
                Messenger<uint>.AddListener("OnFriendAcceptApplySuc", OnFriendAgreeFriendApplySuc);
                Messenger.AddListener("OnFriendAcceptApplyAll", OnFriendAgreeFriendApplyAll);
            }
        }

        private void RemoveMessage()
        {
            if (isShow)
            {
                isShow = false;
                Messenger<bool, uint, string>.RemoveListener("OnFriendRefuseApplyRes", OnFriendRefuseApplyRes);
                Messenger<uint>.RemoveListener("OnFriendAcceptApplySuc", OnFriendAgreeFriendApplySuc);
                Messenger.RemoveListener("OnFriendAcceptApplyAll", OnFriendAgreeFriendApplyAll);
            }
        }

        public IEnumerator Show()
        {
            m_Root.SetActive(true);
            m_ModelCtrl.ShowUI();
            RegisterMessage();

            // Cells are created from the prefab only on the first Show; later shows reuse
            // m_ListCell. New cells start hidden until OnInitializeItem fills them.
            if (!m_CellContent.WasInitPrefab)
            {
                List<GameObject> listObj = m_CellContent.PrepareCell(m_Prefab_Cell);

                for (int i = 0, count = listObj.Count; i < count; ++i)
                {
                    var cell = listObj[i].GetComponent<UI_Cell_FriendApply>();
                    m_ListCell.Add(cell);
                    cell.cachedGameObject.SetActive(false);
                }
            }

            // Waits a frame after preparing cells before the data range is applied.
            yield return null;
            GetData();
        }

        private void GetData(bool isResetPanel = false)
        {
            m_ListInfo = CSingleton<ClientFriend>.Singleton.ListFriendApply;
            // Sorted with FriendInfoRules.sortRule, so cell order follows that rule rather than
            // arrival order.
            m_ListInfo.Sort(FriendInfoRules.sortRule);

            m_NowInfoCount = m_ListInfo.Count;
            // Keeps an existing selection; with three applicants and no selection, the first
            // sorted one becomes selected.
            if (m_CurrentSelectRoleID == 0 && m_NowInfoCount > 0)
            {
                m_CurrentSelectRoleID = m_ListInfo[0].RoleID;
            }

            m_CellContent.SetItemRange(m_NowInfoCount);

            // isResetPanel true also resets the panel itself, but every call here passes false or
            // nothing, which only repositions children.
            if (isResetPanel)
            {
                m_CellContent.ResetPanelAndClildPos();
            }
            else
            {
                m_CellContent.ResetChildPositions();
            }
            

            // With no applicants, the placeholder is shown and the model and bulk buttons are
            // hidden.
            if (m_NowInfoCount == 0)
            {
                m_NoFriend.SetActive(true);
                m_ModelCtrl.HideModel();
                m_BtnAgreeAll.SetActive(false);
                m_BtnRejectAll.SetActive(false);
            }
            else
            {
                m_NoFriend.SetActive(false);
                m_BtnAgreeAll.SetActive(true);
                m_BtnRejectAll.SetActive(true);
                ShowModel();
            }
        }

        private void ShowModel()
        {
            StartCoroutine(m_ModelCtrl.ShowModel(m_CurrentSelectRoleID));
        }

        public void Hide()
        {
            if (m_Root.activeSelf)
            {
                m_Root.SetActive(false);
            }

            m_TempFriendInfo = null;
            m_CurrentSelectRoleID = 0;
            m_ListInfo = new List<FriendInfo>();
            m_ModelCtrl.HideModel();
            RemoveMessage();

            for (int i = 0, count = m_ListCell.Count; i < count; ++i)
            {
                m_ListCell[i].Hide();
            }
        }

        public bool IsSelected(uint roleId)
        {
            return m_CurrentSelectRoleID.Equals(roleId);
        }

        /// <summary>
        /// wrapIndex picks the pooled cell and minIndex is the data index. Slots past the data
        /// count are hidden: with 2 applicants, index 2 hides its cell.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (minIndex >= m_NowInfoCount)
            {
                m_ListCell[wrapIndex].Hide();
                return;
            }
            m_ListCell[wrapIndex].Show(m_ListInfo[minIndex], this);
        }

        public void CellClickAgreeApply(FriendInfo info)
        {
            // Stored while the request is pending and cleared when a result arrives.
            m_TempFriendInfo = info;
            CSingleton<ClientFriend>.Singleton.FriendAcceptApply(info.RoleID);
        }

        public void CellClickFriendRefuse(FriendInfo info)
        {
            m_TempFriendInfo = info;
            CSingleton<ClientFriend>.Singleton.FriendRefuseApply(info.RoleID);
        }

        /// <summary>
        /// Clicking the already selected applicant does nothing; otherwise the model reloads and
        /// every cell refreshes its selection state.
        /// </summary>
        public void CellClickSelected(uint roleId)
        {
            if (m_CurrentSelectRoleID != roleId)
            {
                m_CurrentSelectRoleID = roleId;
                ShowModel();

                for (int i = 0, count = m_ListCell.Count; i < count; ++i)
                {
                    m_ListCell[i].UpdateSelected();
                }
            }
        }

        private void OnClickBtnAgreeAll(GameObject go)
        {
            CSingleton<ClientFriend>.Singleton.FriendAcceptAll();
        }

        private void OnClickBtnRejectAll(GameObject go)
        {
            // Reject-all reuses the accept-all call with false.
            CSingleton<ClientFriend>.Singleton.FriendAcceptAll(false);
        }

        private void OnFriendRefuseApplyRes(bool isOK, uint roleID, string strError)
        {
            if (!isOK)
            {
                // The server's error string is used as a localization key for the message box.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(strError));
            }

            m_TempFriendInfo = null;
            // Clearing the selection lets GetData select the new first applicant.
            if (m_CurrentSelectRoleID == roleID)
            {
                m_CurrentSelectRoleID = 0;
            }

            GetData();
        }

        private void OnFriendAgreeFriendApplySuc(uint roleID)
        {
            if (m_CurrentSelectRoleID.Equals(roleID))
            {
                m_CurrentSelectRoleID = 0;
            }
            GetData(false);
            m_TempFriendInfo = null;
        }

        private void OnFriendAgreeFriendApplyAll()
        {
            // After accepting all, the selection resets so GetData picks the first of any
            // applicants still listed.
            m_CurrentSelectRoleID = 0;
            GetData(false);
            m_TempFriendInfo = null;
        }
    }
}
