/*
 * Displays one player search result: VIP level, name and level, group, constellation, age and role
 * icon. It also has an add button and an icon button that hand the player back to the owning
 * UI_SearchFriendWnd. ShowInfo stores the player and the window, fills the labels and loads the
 * icon. The click handlers use those stored values, and Hide releases the icon asset and
 * deactivates the cell.
 */
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_SearchFriendCell : MonoBehaviour
    {
        [UnityEngine.SerializeField]
        private UITexture m_TexIcon;

        [UnityEngine.SerializeField]
        private UILabel m_LblVipLv;

        [UnityEngine.SerializeField]
        private UILabel m_LblRoleName;

        [UnityEngine.SerializeField]
        private UILabel m_LblDGName;

        [UnityEngine.SerializeField]
        private GameObject m_ObjAddBtn;

        [UnityEngine.SerializeField]
        private GameObject btnClickIcon;

        private UnityGMClient.BasePlayerInfo m_FindPlayerInfo;

        private ImageAssetItem m_IconElem;

        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        void Awake()
        {
            // Both handlers are wired once here but depend on m_wnd, which only ShowInfo sets, so
            // clicks before the first ShowInfo do nothing.
            UIEventListener.Get(m_ObjAddBtn).onClick = OnClickAddBtn;
            UIEventListener.Get(btnClickIcon).onClick = OnClickOpenRoleInfo;
        }

        private void OnClickAddBtn(GameObject go)
        {
            if (null != m_wnd && null != m_FindPlayerInfo)
            {
                m_wnd.ApplyFiends(m_FindPlayerInfo);
            }
        }

        private UI_SearchFriendWnd m_wnd;
        public void ShowInfo(UnityGMClient.BasePlayerInfo info, UI_SearchFriendWnd wnd)
        {
            // A null info leaves the cell, its stored player and its visibility unchanged.
            if (null != info)
            {
                m_FindPlayerInfo = info;
                m_wnd = wnd;

                // When the player hides VIP, the VIP label is turned off instead of showing a
                // level.
                if (info.m_bHideVIP)
                {
                    m_LblVipLv.cachedGameObject.SetActive(false);
                }
                else
                {
                    m_LblVipLv.cachedGameObject.SetActive(true);
                    m_LblVipLv.text = string.Format(Localization.Get("All_VipLevel"), info.m_nVipLev.ToString());
                }

                string strLev = string.Format(Localization.Get("All_PlayerLevel"), info.m_nLev.ToString());

                m_LblRoleName.text = string.Format("{0}    {1}", info.m_strName, strLev);

                // An empty group name falls back to a localized no-group text; the constellation
                // text is looked up by a key built from the constellation number.
                string strDGName = !string.IsNullOrEmpty(info.m_strDanceGroupName) ? info.m_strDanceGroupName : Localization.Get("All_NoGroup");

                string strConstellation = Localization.Get("All_Constell_" + info.m_nConstellation.ToString());

                string strAgeTips;

                // Age is the server clock's current year minus the number in the first four
                // characters of the birthday; a birthday starting with year Y gives current year
                // minus Y. An empty birthday shows a fixed placeholder instead.
                if (info.m_strBirthDay != "")
                {
                    strAgeTips = string.Format(Localization.Get("All_PlayerAge"), (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton).CurDtServerTime.Year - int.Parse(info.m_strBirthDay.Substring(0, 4)));
                }
                else
                {
                    strAgeTips = "XXX";
                }

                m_LblDGName.text = string.Format("{0}    {1}    {2}", strDGName, strConstellation, strAgeTips);

                // Releases the previous icon asset before loading a new one, so reusing the cell
                // for another player does not keep the old texture loaded.
                ClearTxIcon();

                m_IconElem = new ImageAssetItem("RoleIcon/", CommonFunc.GetDefaultRoleIconName(info.m_nRoleID, (Sex_Type)info.m_nSex), false);
                // The texture is assigned in the load callback, once the asset is available.
                m_IconElem.Load(() =>
                {
                    m_TexIcon.mainTexture = m_IconElem.TexObject;
                });
                cachedGameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            ClearTxIcon();
            cachedGameObject.SetActive(false);
        }

        private void ClearTxIcon()
        {
            // Does nothing when no icon is loaded, so repeated Hide calls destroy the asset only
            // once.
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TexIcon.mainTexture = null;
            }
        }

        private void OnClickOpenRoleInfo(GameObject go)
        {
            if (m_wnd != null)
            {
                m_wnd.ShowRoleInfo(m_FindPlayerInfo.m_nRoleID);
            }
        }
    }
}
